/*
 * Drives a level the way a player does, through Game.Play and Game.Click, and checks what the
 * scripts do: flight and its limits, lives lost on penguins, points for the fish and the winner at
 * the end. Each test starts by laying out a fresh "scene1", since the engine's state is static and
 * shared.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The match, laid out and played by the start as a player plays it.</summary>
public class MatchTests
{
    /// <summary>
    /// A bird's move in one frame: 5 / 60.
    /// </summary>
    const float Step = Game.Speed / 60;

    /// <summary>
    /// Internal so that DanceTests can use it; the music is set before LayOut, which hands it to
    /// the level's AudioSource.
    /// </summary>
    internal static void Level(AudioClip music)
    {
        Game.music = music;
        SceneManager.LoadScene("scene1");
        Game.LayOut();
    }

    /// <summary>
    /// A one-sample clip: beat detection hears only silence, so the penguins keep their places.
    /// </summary>
    static void Silence() => Level(AudioClip.Create("silence", 1, 1, 44100, false));

    static GameObject[] Birds() => new[] { GameObject.Find("pajaropapel1"), GameObject.Find("pajaropapel2") };

    /// <summary>Each time, the birds whose axis is 1 fly down onto the penguin below them and up off it.</summary>
    static void HitPenguins(int times, float bird1, float bird2)
    {
        for (int hit = 0; hit < times; hit++)
        {
            // 60 frames down take a bird from y 0 through the penguin at y -4.2; 20 frames up
            // (about 1.67) take it off again, so each round is one contact.
            Game.Play(60, 0, -bird1, 0, -bird2);
            Game.Play(20, 0, bird1, 0, bird2);
        }
    }

    /// <summary>Flies the birds on those axes until one of them has caught the fish at (0, 0), a second at most.</summary>
    static Transform ChaseFish(float h1, float h2)
    {
        Transform fish = GameObject.Find("pescado_0").transform;
        // The fish leaves x 0 once it is caught; a bird starting 5 away needs 49 frames to be less
        // than 1 from it.
        for (int frame = 0; frame < 60 && fish.position.x == 0; frame++)
        {
            Game.Play(1, h1, 0, h2, 0);
        }
        return fish;
    }

    [Fact]
    public void BirdsFlyOnTheirAxesAndStopOneStepPastTheEdges()
    {
        Silence();
        GameObject[] birds = Birds();
        Game.Play(10, 1, 0, 1, 0);
        // Ten frames right move each bird 10 steps, about 0.833.
        Assert.Equal(-5 + 10 * Step, birds[0].transform.position.x, 1e-4);
        Assert.Equal(5 + 10 * Step, birds[1].transform.position.x, 1e-4);
        foreach (GameObject bird in birds)
        {
            Assert.True(bird.GetComponent<Animator>().GetBool("vuela"));
            Assert.True(bird.transform.GetComponentInChildren<ParticleSystem>().isPlaying);
        }
        // Moving right, bird 1 is unflipped and bird 2 flipped.
        Assert.False(birds[0].GetComponent<SpriteRenderer>().flipX);
        Assert.True(birds[1].GetComponent<SpriteRenderer>().flipX);

        Game.Play(1, -1, 0, -1, 0);
        Assert.True(birds[0].GetComponent<SpriteRenderer>().flipX);
        Assert.False(birds[1].GetComponent<SpriteRenderer>().flipX);

        Game.Play(1, 0, 0, 0, 0);
        Assert.All(birds, bird => Assert.False(bird.transform.GetComponentInChildren<ParticleSystem>().isPlaying));

        // Player 1 up, player 2 down.
        Game.Play(5, 0, 1, 0, -1);
        Assert.Equal(5 * Step, birds[0].transform.position.y, 1e-4);
        Assert.Equal(-5 * Step, birds[1].transform.position.y, 1e-4);
        Assert.True(birds[0].GetComponent<Animator>().GetBool("subir"));
        Assert.True(birds[1].GetComponent<Animator>().GetBool("bajar"));
        Assert.All(birds, bird => Assert.False(bird.GetComponent<Animator>().GetBool("vuela")));

        // 200 frames are enough to reach every edge; each bird ends one step past ±8.25 and ±4.4.
        Game.Play(200, -1, 1, 1, -1);
        Assert.Equal(-8.25f - Step, birds[0].transform.position.x, 1e-4);
        Assert.Equal(4.4f + Step, birds[0].transform.position.y, 1e-4);
        Assert.Equal(8.25f + Step, birds[1].transform.position.x, 1e-4);
        Assert.Equal(-4.4f - Step, birds[1].transform.position.y, 1e-4);
    }

    [Fact]
    public void EachPenguinHitCostsALifeAndTheTenthPutsTheBirdOut()
    {
        Silence();
        GameObject[] birds = Birds();
        controles one = birds[0].GetComponent<controles>();
        controles2 two = birds[1].GetComponent<controles2>();
        HitPenguins(1, 1, 1);
        Assert.Equal(9, one.vida);
        Assert.Equal(9, two.vida);
        // One life lost of ten: 2.75 × 0.9 = 2.475.
        Assert.Equal(2.475f, GameObject.Find("barraVida1").transform.localScale.x, 1e-4);
        Assert.Equal(2.475f, GameObject.Find("barraVida2").transform.localScale.x, 1e-4);

        HitPenguins(9, 1, 1);
        Assert.Equal(0, one.vida);
        Assert.Equal(0, two.vida);
        Assert.Null(GameObject.Find("particulas1"));
        Assert.Null(GameObject.Find("particulas2"));

        Vector3[] places = { birds[0].transform.position, birds[1].transform.position };
        foreach (GameObject bird in birds)
        {
            // A bird that is out gets the fish and a penguin on top of it; nothing it holds may
            // change.
            GameObject.Find("pescado_0").transform.position = bird.transform.position;
            GameObject.Find("pinguino2").transform.position = bird.transform.position;
            Game.Play(1, 0, 1, 0, 1);
            Assert.Equal(bird.transform.position, GameObject.Find("pescado_0").transform.position);
        }
        Assert.Equal(places, new[] { birds[0].transform.position, birds[1].transform.position });
        Assert.Equal(0, one.vida);
        Assert.Equal(0, two.vida);
        Assert.Equal(0, GameObject.Find("barraVida1").transform.localScale.x, 1e-4);
        Assert.Equal(0, GameObject.Find("barraVida2").transform.localScale.x, 1e-4);
        Assert.Equal("Player 1: 0", one.puntuaje.text);
        Assert.Equal("Player 2: 0", two.puntuaje.text);
    }

    [Theory]
    [InlineData(1, 1, 0)]
    [InlineData(2, 0, -1)]
    public void CatchingTheFishScoresTenAndPutsItAgain(int player, float h1, float h2)
    {
        Silence();
        Transform fish = ChaseFish(h1, h2);
        Assert.Equal($"Player {player}: 10", GameObject.Find("puntuaje" + player).GetComponent<Text>().text);
        // The fish moved somewhere in x [-8.25, 8.25] and y [-1, 1].
        Assert.NotEqual(0, fish.position.x);
        Assert.InRange(fish.position.x, -8.25f, 8.25f);
        Assert.InRange(fish.position.y, -1f, 1f);
    }

    [Fact]
    public void WhenBothAreOutTheHigherScoreWinsAndTheCreditsButtonShows()
    {
        Silence();
        // Bird 1 out with 0 points while bird 2 still flies: no winner yet.
        HitPenguins(10, 1, 0);
        Assert.Null(GameObject.Find("polloVictoria"));
        Assert.Null(GameObject.Find("polloVictoria2"));
        Assert.Null(GameObject.Find("botonCreditos"));

        ChaseFish(0, -1);
        // After the catch bird 2 is near x 0.92; 15 steps left take it to about -0.33, within 1 of
        // penguin 2 at x 0.
        Game.Play(15, 0, 0, -1, 0);
        HitPenguins(10, 0, 1);
        Assert.Null(GameObject.Find("polloVictoria"));
        // Bird 2, with 10 points to 0, is the winner once both are out.
        Assert.NotNull(GameObject.Find("polloVictoria2"));
        Assert.NotNull(GameObject.Find("botonCreditos"));

        Game.Click("cargarCreditos");
        Assert.Equal("creditos", SceneManager.GetActiveScene().name);
    }
}

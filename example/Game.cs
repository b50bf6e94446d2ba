/*
 * Runs the game's scripts from a console loop. Main may load a WAV file as the levels' music, then
 * loads "Main", lays it out and prints one state line after each input line. A five-word line
 * plays frames with four axis values; a one-word line is sent to botones as a method name. LayOut
 * empties the per-screen sets started and touching before it builds objects, so each new screen's
 * objects get Start again. Play steps Time by 1/60 s a frame, messages active root objects, then
 * lets Collide fire trigger calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NAudio.Wave;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part for the scripts. It lays out the objects that each screen
/// holds, clicks the buttons of botones, and plays frames: Start once, then Update on each active
/// object, then the collisions of the colliders' boxes as OnTriggerEnter2D.
/// </summary>
public static class Game
{
    /// <summary>The side of every collider's box, around its object's position.</summary>
    public const float BoxSize = 1f;
    /// <summary>
    /// Both birds get this as velocidad, and the tests take one frame's move as Speed / 60, about
    /// 0.0833.
    /// </summary>
    public const float Speed = 5f;

    /// <summary>The levels' music.</summary>
    public static AudioClip music = AudioClip.Create("silence", 44100, 1, 44100, false);

    /// <summary>
    /// Root objects already sent Start on this screen; HashSet.Add returns true only on an object's
    /// first active frame.
    /// </summary>
    static readonly HashSet<GameObject> started = new HashSet<GameObject>();
    /// <summary>
    /// Pairs whose boxes overlap now, in the order of the frame's root list; a pair fires
    /// OnTriggerEnter2D once per contact.
    /// </summary>
    static readonly HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

    public static void Main(string[] args)
    {
        // The first argument is read as a WAV file's path.
        if (args.Length > 0)
        {
            music = ReadWav(args[0]);
        }
        SceneManager.LoadScene("Main");
        LayOut();
        Console.WriteLine(State());
        // ReadLine returns null at the end of input, which ends the loop.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // RemoveEmptyEntries lets repeated spaces pass, so "60  1 0 -1 0" still has five
            // words.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 5)
            {
                // The four numbers are h1 v1 h2 v2; "60 1 0 -1 0" plays one second with player 1
                // pushed right and player 2 left.
                float[] axes = words.Skip(1).Select(float.Parse).ToArray();
                Play(int.Parse(words[0]), axes[0], axes[1], axes[2], axes[3]);
            }
            else if (words.Length == 1)
            {
                // For example "cargarCreditos".
                Click(words[0]);
            }
            // The state is printed even after a line of another length.
            Console.WriteLine(State());
        }
    }

    /// <summary>A WAV file as a clip; BeatDetection listens to its first channel.</summary>
    static AudioClip ReadWav(string path)
    {
        using WaveFileReader reader = new WaveFileReader(path);
        // Gives the file as floats, interleaved by channel.
        ISampleProvider provider = reader.ToSampleProvider();
        // SampleCount counts frames, so a stereo file needs twice that many floats.
        float[] samples = new float[reader.SampleCount * reader.WaveFormat.Channels];
        // Read may return fewer floats than asked, so the loop goes on until the buffer is full or
        // Read returns 0.
        for (int done = 0, read; done < samples.Length && (read = provider.Read(samples.AsSpan(done))) > 0; done += read)
        {
        }
        // The length given here is per channel, which matches the buffer's size.
        AudioClip clip = AudioClip.Create(path, (int)reader.SampleCount, reader.WaveFormat.Channels, reader.WaveFormat.SampleRate, false);
        clip.SetData(samples, 0);
        return clip;
    }

    /// <summary>Clicks the button of the screen's botones that calls that method.</summary>
    public static void Click(string method)
    {
        // Remembered so that a scene load made by the method can be seen.
        Scene before = SceneManager.GetActiveScene();
        GameObject.Find("botones").SendMessage(method);
        // LoadScene always makes a new Scene object, so reloading the same name also counts as a
        // change.
        if (SceneManager.GetActiveScene() != before)
        {
            LayOut();
        }
    }

    /// <summary>Lays out the objects of the screen just loaded: its botones and, on a level, the match.</summary>
    public static void LayOut()
    {
        // These sets hold objects of the screen before, which must not block Start or a first
        // contact now.
        started.Clear();
        touching.Clear();
        // Every screen gets botones, levels and menus alike.
        new GameObject("botones").AddComponent<botones>();
        // Only names such as "scene1" are levels; "Main", "niveles" and "creditos" end here.
        if (!SceneManager.GetActiveScene().name.StartsWith("scene"))
        {
            return;
        }
        GameObject sound = new GameObject("musica");
        AudioSource source = sound.AddComponent<AudioSource>();
        source.clip = music;
        sound.AddComponent<BeatDetection>();
        // Play records the current Time.time, so the clip plays from the moment the level is laid
        // out.
        source.Play();
        new GameObject("captura").AddComponent<CapturaSonidoMusica>().AudioBeat = sound;
        for (int i = 1; i <= 6; i++)
        {
            // x = (i - 1) % 3 * 5 - 5 gives -5, 0, 5 for penguins 1 to 3 at y -4.2 and again for 4
            // to 6 at y 4.06.
            Body("pinguino" + i, (i - 1) % 3 * 5 - 5, i <= 3 ? -4.2f : 4.06f).tag = "pinguino" + i;
        }
        Body("pescado_0", 0, 0).tag = "pez";
        // Both start inactive, so Find cannot see them until a script activates one.
        GameObject winner1 = Off(new GameObject("polloVictoria"));
        GameObject winner2 = Off(new GameObject("polloVictoria2"));

        // Bird 1 starts at (-5, 0) and bird 2 at (5, 0), between the penguin rows.
        controles one = Bird("pajaropapel1", "particulas1", -5).AddComponent<controles>();
        one.velocidad = Speed;
        one.boton_Horizontal = "Horizontal1";
        one.boton_Vertical = "Vertical1";
        one.barraVida1 = Bar("barraVida1");
        one.puntuaje = Score("puntuaje1", "Player 1: 0");
        one.polloVictoria = winner1;
        one.polloVictoria2 = winner2;
        // Only player 1's script holds the credits button, which also starts inactive.
        one.botonCreditos = Off(new GameObject("botonCreditos")).AddComponent<Button>();

        controles2 two = Bird("pajaropapel2", "particulas2", 5).AddComponent<controles2>();
        two.velocidad = Speed;
        two.boton_Horizontal = "Horizontal2";
        two.boton_Vertical = "Vertical2";
        two.barraVida2 = Bar("barraVida2");
        two.puntuaje = Score("puntuaje2", "Player 2: 0");
        // Both birds share the same two winner objects.
        two.polloVictoria = winner1;
        two.polloVictoria2 = winner2;
    }

    static GameObject Body(string name, float x, float y)
    {
        GameObject body = new GameObject(name);
        body.transform.position = new Vector2(x, y);
        // A Collider2D is what makes Play pass the object to Collide.
        body.AddComponent<Collider2D>();
        return body;
    }

    static GameObject Bird(string name, string particles, float x)
    {
        GameObject bird = Body(name, x, 0);
        bird.AddComponent<Animator>();
        bird.AddComponent<SpriteRenderer>();
        GameObject child = new GameObject(particles);
        // Parented, the child is not a root object, so Play never messages it; it is reached
        // through its parent.
        child.transform.parent = bird.transform;
        child.AddComponent<ParticleSystem>();
        return bird;
    }

    static GameObject Bar(string name)
    {
        GameObject bar = new GameObject(name);
        // 2.75 is the full bar; the tests expect 2.475 after one lost life and 0 at none.
        bar.transform.localScale = new Vector2(2.75f, 0.35f);
        return bar;
    }

    static Text Score(string name, string text)
    {
        Text score = new GameObject(name).AddComponent<Text>();
        score.text = text;
        return score;
    }

    static GameObject Off(GameObject thing)
    {
        thing.SetActive(false);
        return thing;
    }

    /// <summary>Plays frames of 1/60 s with those axes for player 1 and player 2.</summary>
    public static void Play(int frames, float h1, float v1, float h2, float v2)
    {
        // The axes stay as set for all the frames of this call.
        Input.SetAxis("Horizontal1", h1);
        Input.SetAxis("Vertical1", v1);
        Input.SetAxis("Horizontal2", h2);
        Input.SetAxis("Vertical2", v2);
        for (int f = 0; f < frames; f++)
        {
            // A fixed step: 60 frames advance Time.time by one second.
            Time.deltaTime = 1f / 60;
            Time.time += Time.deltaTime;
            // One snapshot per frame: objects made during this frame's Updates wait until the next
            // frame.
            GameObject[] objects = SceneManager.GetActiveScene().GetRootGameObjects();
            // Every Start of a frame runs before its first Update; an object inactive on its first
            // frames gets Start when it first runs active.
            foreach (GameObject o in objects.Where(o => o.activeSelf && started.Add(o)))
            {
                o.SendMessage("Start");
            }
            // activeSelf is read as each object comes up, so one deactivated by an earlier Update
            // this frame gets no Update.
            foreach (GameObject o in objects.Where(o => o.activeSelf))
            {
                o.SendMessage("Update");
            }
            // Boxes are checked after all the frame's moves.
            Collide(objects.Where(o => o.activeSelf && o.GetComponent<Collider2D>() != null).ToArray());
        }
    }

    /// <summary>Each pair of boxes that begins to overlap gets OnTriggerEnter2D, once until they part.</summary>
    static void Collide(GameObject[] bodies)
    {
        // j starts past i, so each pair is checked once.
        for (int i = 0; i < bodies.Length; i++)
        {
            for (int j = i + 1; j < bodies.Length; j++)
            {
                GameObject a = bodies[i], b = bodies[j];
                Vector3 p = a.transform.position, q = b.transform.position;
                // Boxes centered on the positions overlap only if both gaps are below BoxSize: a
                // bird at (-5, -3.3) and a penguin at (-5, -4.2) are 0.9 apart and touch; exactly
                // 1 does not.
                if (Math.Abs(p.x - q.x) >= BoxSize || Math.Abs(p.y - q.y) >= BoxSize)
                {
                    // Once parted, the pair can fire again on its next contact.
                    touching.Remove((a, b));
                }
                else if (touching.Add((a, b)))
                {
                    // Each side gets the other's collider, a before b.
                    a.SendMessage("OnTriggerEnter2D", b.GetComponent<Collider2D>());
                    b.SendMessage("OnTriggerEnter2D", a.GetComponent<Collider2D>());
                }
            }
        }
    }

    /// <summary>One line: the time, the birds, the penguins' heights, the fish, the winner, the credits button, the screen.</summary>
    public static string State()
    {
        string screen = SceneManager.GetActiveScene().name;
        // Screens other than levels have no bird, so only the time and screen are printed.
        if (GameObject.Find("pajaropapel1") == null)
        {
            return $"t={Time.time:0.00} | {screen}";
        }
        controles one = GameObject.Find("pajaropapel1").GetComponent<controles>();
        controles2 two = GameObject.Find("pajaropapel2").GetComponent<controles2>();
        string penguins = string.Join(" ", Enumerable.Range(1, 6).Select(i => GameObject.Find("pinguino" + i).transform.position.y));
        // Active winner objects joined by "+", printed as "none" when there are none.
        string winner = string.Join("+", new[] { "polloVictoria", "polloVictoria2" }.Where(n => GameObject.Find(n) != null));
        return $"t={Time.time:0.00} | P1 {Where(one.gameObject)} vida {one.vida} \"{one.puntuaje.text}\" bar {one.barraVida1.transform.localScale.x:0.000}"
            + $" | P2 {Where(two.gameObject)} vida {two.vida} \"{two.puntuaje.text}\" bar {two.barraVida2.transform.localScale.x:0.000}"
            + $" | penguins {penguins} | fish {Where(GameObject.Find("pescado_0"))} | winner {(winner == "" ? "none" : winner)}"
            + $" | credits {(GameObject.Find("botonCreditos") != null ? "on" : "off")} | {screen}";
    }

    /// <summary>
    /// Positions with two decimals, for example "(-5.00, 0.00)".
    /// </summary>
    static string Where(GameObject o) => $"({o.transform.position.x:0.00}, {o.transform.position.y:0.00})";
}

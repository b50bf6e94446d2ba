/*
 * Controls player 2's bird and decides the match once it dies. Each frame while its life is above
 * zero, Update calls mover, which reads two input axes, keeps the bird inside a fixed box, moves
 * it, and sets Animator flags and particles to match the direction. Trigger contacts with
 * penguin-tagged objects cost one life and shrink the health bar; contact with a fish-tagged
 * object moves the fish and adds 10 points. After death, Update polls the object "pajaropapel1"
 * and, once its life is also zero, shows the winner object; a tie goes to player 2.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class controles2 : MonoBehaviour {

    /// <summary>
    /// Per-frame horizontal and vertical displacement, both rebuilt by mover from raw axis input
    /// times velocidad times Time.deltaTime.
    /// </summary>
    public float velocidadProta, velocidad, velocidadVProta;

    public bool derecha;

    public Vector2 vectormov;

    public string jugador;

    /// <summary>
    /// Input axis names read with Input.GetAxisRaw and Input.GetAxis, so they must match axes
    /// defined in the project's input settings.
    /// </summary>
    public string boton_Horizontal;
    public string boton_Vertical;

    private float posiciony;
    private float posicionx;

    public GameObject barraVida2;

    /// <summary>
    /// polloVictoria is shown when player 1 wins and polloVictoria2 when player 2 wins or ties.
    /// </summary>
    public GameObject polloVictoria;
    public GameObject polloVictoria2;

    public float vidaPlayer1;
    public float puntosPlayer2;

    /// <summary>
    /// Starts at 10 and drops by 1 per penguin hit, so ten hits bring it exactly to 0.
    /// </summary>
    public float vida = 10.0f;

    public Text puntuaje;

    /// <summary>
    /// Health bar scale; each hit takes off a tenth of 2.75, so after 10 hits the width is about 0.
    /// </summary>
    private float tamanioHorizontal = 2.75f;
    private float tamanioVertical = 0.35f;

    void FixedUpdate() {
    }

    void OnCollisionEnter2D(Collision2D col)
    {

    }

    private void Star()
    {

    }

    private void recolocaPez()
    {
        // The fish is located by name each time; the x range matches the bird's horizontal limits
        // of ±8.25.
        GameObject pez = GameObject.Find("pescado_0");
        pez.GetComponent<Transform>().position = new Vector2(Random.Range(-8.25f, 8.25f), Random.Range(-1f, 1f));
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // A dead bird ignores every trigger, so it can neither lose more life nor score.
        if (vida > 0)
        {
            if (col.gameObject.tag == "pinguino1" || col.gameObject.tag == "pinguino2" || col.gameObject.tag == "pinguino3"
                || col.gameObject.tag == "pinguino4" || col.gameObject.tag == "pinguino5" || col.gameObject.tag == "pinguino6")
            {
                GetComponent<Animator>().SetBool("vuela", false);
                GetComponent<Animator>().SetBool("subir", false);
                GetComponent<Animator>().SetBool("bajar", false);

                // Only zeroes speed until the next mover call recomputes it from input.
                velocidadProta = 0f;
                vida = vida - 1;
                tamanioHorizontal = tamanioHorizontal - (2.75f / 10f);
                barraVida2.transform.localScale = new Vector2(tamanioHorizontal, tamanioVertical);

                // Shifts the bird slightly left and up in its local space on each hit.
                gameObject.transform.Translate(-0.001f, 0.001f, 0f);

                // Exact comparison works because 10.0 minus whole numbers stays exact in float.
                if(vida == 0f)
                {
                    // GameObject.Find returns only active objects, so the particles must still be
                    // active when the last life is lost.
                    GameObject particulas2 = GameObject.Find("particulas2");
                    particulas2.SetActive(false);
                }
                
            }

            if (col.gameObject.tag == "pez")
            {
                recolocaPez();

                puntosPlayer2 = puntosPlayer2 + 10;
                puntuaje.text = "Player 2: " + puntosPlayer2.ToString();
            }
        }
    }

    void OnCollisonExit2D(Collision2D col)
    {

    }

    private void mover()
    {
        // Snaps the bird back to the edge but still applies input, so one frame's step can move it
        // past ±8.25 before it is snapped back again on the next frame.
        if (GetComponent<Transform>().position.x <= -8.25f)
        {
            posiciony = GetComponent<Transform>().position.y;
            transform.position = new Vector2(-8.25f, posiciony);
            // Example: axis 1, velocidad 5, deltaTime 0.02 gives 0.1 units this frame; with axis
            // -1 the same numbers give -0.1.
            velocidadProta = Input.GetAxisRaw(boton_Horizontal) * velocidad * Time.deltaTime;

        }
        else
        {
            if (GetComponent<Transform>().position.x >= 8.25f)
            {
                posiciony = GetComponent<Transform>().position.y;
                transform.position = new Vector2(8.25f, posiciony);
                velocidadProta = Input.GetAxisRaw(boton_Horizontal) * velocidad * Time.deltaTime;
            }
            else
            {
                velocidadProta = Input.GetAxisRaw(boton_Horizontal) * velocidad * Time.deltaTime;
            }
        }


        // Same clamping as the horizontal case, with ±4.4 limits on y.
        if (GetComponent<Transform>().position.y <= -4.4f) {
            posicionx = GetComponent<Transform>().position.x;
            transform.position = new Vector2(posicionx, -4.4f);
            velocidadVProta = Input.GetAxisRaw(boton_Vertical) * velocidad * Time.deltaTime;
        }
        else {
            if (GetComponent<Transform>().position.y >= 4.4f) {
                posicionx = GetComponent<Transform>().position.x;
                transform.position = new Vector2(posicionx, 4.4f);
                velocidadVProta = Input.GetAxisRaw(boton_Vertical) * velocidad * Time.deltaTime;
            }
            else {
                velocidadVProta = Input.GetAxisRaw(boton_Vertical) * velocidad * Time.deltaTime;
            }

        }



        // Nine branches cover every sign combination of horizontal and vertical speed. Vertical
        // movement picks "subir" or "bajar", otherwise "vuela". Particles play while moving right,
        // or left without vertical input, and stop only when the bird is fully still.
        if (velocidadProta > 0f && velocidadVProta == 0f)
        {
            GetComponent<Animator>().SetBool("vuela", true);
            GetComponent<Animator>().SetBool("subir", false);
            GetComponent<Animator>().SetBool("bajar", false);
            if (GetComponentInChildren<ParticleSystem>().isPlaying == false)
            {
                GetComponentInChildren<ParticleSystem>().Play();
            }

        }
        else if (velocidadProta > 0f && velocidadVProta > 0f)
        {

            GetComponent<Animator>().SetBool("vuela", false);
            GetComponent<Animator>().SetBool("subir", true);
            GetComponent<Animator>().SetBool("bajar", false);
            if (GetComponentInChildren<ParticleSystem>().isPlaying == false)
            {
                GetComponentInChildren<ParticleSystem>().Play();
            }

        }
        else if (velocidadProta > 0f && velocidadVProta < 0f)
        {

            GetComponent<Animator>().SetBool("vuela", false);
            GetComponent<Animator>().SetBool("subir", false);
            GetComponent<Animator>().SetBool("bajar", true);
            if (GetComponentInChildren<ParticleSystem>().isPlaying == false)
            {
                GetComponentInChildren<ParticleSystem>().Play();
            }

        }
        else if (velocidadProta == 0f && velocidadVProta == 0f)
        {

            GetComponent<Animator>().SetBool("vuela", true);
            GetComponent<Animator>().SetBool("subir", false);
            GetComponent<Animator>().SetBool("bajar", false);
            if (GetComponentInChildren<ParticleSystem>().isPlaying == true)
            {
                GetComponentInChildren<ParticleSystem>().Stop();
            }

        }
        else if (velocidadProta == 0f & velocidadVProta > 0f)
        {

            GetComponent<Animator>().SetBool("vuela", false);
            GetComponent<Animator>().SetBool("subir", true);
            GetComponent<Animator>().SetBool("bajar", false);

        }
        else if (velocidadProta == 0f & velocidadVProta < 0f)
        {

            GetComponent<Animator>().SetBool("vuela", false);
            GetComponent<Animator>().SetBool("subir", false);
            GetComponent<Animator>().SetBool("bajar", true);
        }
        else if (velocidadProta < 0f & velocidadVProta == 0f)
        {

            GetComponent<Animator>().SetBool("vuela", true);
            GetComponent<Animator>().SetBool("subir", false);
            GetComponent<Animator>().SetBool("bajar", false);
            if (GetComponentInChildren<ParticleSystem>().isPlaying == false)
            {
                GetComponentInChildren<ParticleSystem>().Play();
            }
        }
        else if (velocidadProta < 0f & velocidadVProta > 0f)
        {

            GetComponent<Animator>().SetBool("vuela", false);
            GetComponent<Animator>().SetBool("subir", true);
            GetComponent<Animator>().SetBool("bajar", false);

        }
        else if (velocidadProta < 0f & velocidadVProta < 0f)
        {

            GetComponent<Animator>().SetBool("vuela", false);
            GetComponent<Animator>().SetBool("subir", false);
            GetComponent<Animator>().SetBool("bajar", true);
        }

        // Translate without a Space argument moves in the bird's local space.
        vectormov = new Vector2(velocidadProta, velocidadVProta);
        transform.Translate(vectormov);

        //girar sprite
        if (Input.GetAxis(boton_Horizontal) > 0)
        {
            // flipX true means facing right, and derecha records that.
            GetComponent<SpriteRenderer>().flipX = true;
            derecha = true;
          
        }
        if (Input.GetAxis(boton_Horizontal) < 0)
        {

            GetComponent<SpriteRenderer>().flipX = false;
            derecha = false;
        }

    }

    /// <summary>
    /// Returns 1 only when player 1's vida is exactly 0, otherwise 0; it also stores that value in
    /// vidaPlayer1.
    /// </summary>
    private int compruebaPlayer1()
    {

            // Requires an active object named "pajaropapel1" that has a controles component.
            vidaPlayer1 = GameObject.Find("pajaropapel1").GetComponent<controles>().vida;
            if (vidaPlayer1 == 0)
            {
                return 1;
            }
            
       

        return 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (vida > 0)
        {
            mover();
        }
        else
        {
            // Runs every frame once this bird is dead; once player 1 is also dead, the winner
            // object is set active again on every frame.
            if(compruebaPlayer1() == 1)
            {
                // Player 1's score is read fresh from its component each frame.
                float puntosPlayer1 = GameObject.Find("pajaropapel1").GetComponent<controles>().puntosPlayer1;
                // Using >= here means a tie activates player 2's winner object.
                if(puntosPlayer2 >= puntosPlayer1)
                {
                    polloVictoria2.SetActive(true);
                }
                else
                {
                    polloVictoria.SetActive(true);
                }
                
            }
        }
    }


}

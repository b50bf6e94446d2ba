/*
 * Drives player one. While vida is above zero, each Update reads two input axes and keeps the
 * player inside a box. It then moves the player, sets the animator flags and particle emission,
 * and flips the sprite to face the input direction. Trigger contacts with any penguin tag cost one
 * life and shrink the health bar. Contacts with "pez" add 10 points and move the fish. Once vida
 * is zero, Update polls the other player's controles2 on "pajaropapel2". When that player is also
 * at zero, it shows the winner object and the credits button.
 */
using UnityEngine;
using UnityEngine.UI;

public class controles : MonoBehaviour {

    /// <summary>
    /// Horizontal step for the current frame. mover recomputes it, and a penguin hit zeroes it.
    /// </summary>
    public float velocidadProta = 0.0f;

    /// <summary>
    /// Speed in units per second, scaled by the axis value and Time.deltaTime in mover.
    /// </summary>
    public float velocidad;
    public float velocidadVProta = 0.0f;
    /// <summary>
    /// Starts at 10, and each penguin hit takes off 1. Ten hits bring it to exactly 0, which ends
    /// movement.
    /// </summary>
    public float vida = 10.0f;
    public bool derecha;

    public Vector2 vectormov;

    public string jugador;
    /// <summary>
    /// Axis names as defined in the Input Manager, read by both GetAxisRaw and GetAxis.
    /// </summary>
    public string boton_Horizontal;
    public string boton_Vertical;

    private float posiciony;
    private float posicionx;

    /// <summary>
    /// Health bar x scale. Each hit removes 0.275, a tenth of 2.75, so ten hits shrink it to about
    /// zero.
    /// </summary>
    private float tamanioHorizontal=2.75f;
    private float tamanioVertical = 0.35f;
    public GameObject barraVida1;

    public GameObject polloVictoria;
    public GameObject polloVictoria2;
    public float puntosPlayer1;
    public float vidaPlayer2;
    public Text puntuaje;
    public Button botonCreditos;

    void FixedUpdate()
    {
    }

    void OnCollisionEnter2D(Collision2D col)
    {

    }

    void Star()
    {

    }

    /// <summary>
    /// Moves the object named "pescado_0" to a random spot, with x between -8.25 and 8.25 and y
    /// between -1 and 1.
    /// </summary>
    void recolocaPez()
    {
        GameObject go = GameObject.Find("pescado_0");

        Transform t = go.GetComponent<Transform>();

        t.position = new Vector2(Random.Range(-8.25f, 8.25f), Random.Range(-1.0f, 1.0f));

    }

    void OnTriggerEnter2D(Collider2D col)
    {
        //Si vida es mayor que 0 la barra de vida baja y si es igual a 0 me la quita
        if (vida > 0) 
        {
            // Any of the six penguin tags counts as a hit.
            if (col.gameObject.tag == "pinguino1" || col.gameObject.tag == "pinguino2" || col.gameObject.tag == "pinguino3" || col.gameObject.tag == "pinguino4" || col.gameObject.tag == "pinguino5" || col.gameObject.tag == "pinguino6")
            {
                // Clears all three animator flags and stops horizontal motion for this frame.
                // mover sets them again on the next Update.
                GetComponent<Animator>().SetBool("vuela", false);
                GetComponent<Animator>().SetBool("subir", false);
                GetComponent<Animator>().SetBool("bajar", false);
                velocidadProta = 0.0f;
                vida = vida - 1;
                tamanioHorizontal = tamanioHorizontal - 0.275f;
                barraVida1.transform.localScale = new Vector2(tamanioHorizontal, tamanioVertical);
                // Small nudge up and to the left in local space.
                gameObject.transform.Translate(-0.001f, 0.001f, 0.0f);
                //Cuando vida sea igual a 0 las particulas del personaje se quitarán
                if (vida == 0)
                {
                    // Reached when vida drops to exactly 0, because it falls in whole steps from
                    // 10. The player's particle object is then hidden.
                    GameObject go = GameObject.Find("particulas1");
                    go.SetActive(false);
                }
            }
            // Fish pickups sit inside the vida > 0 check, so a defeated player cannot score.
            if (col.gameObject.tag == "pez")
            {
                recolocaPez();
                puntosPlayer1 = puntosPlayer1 + 10;
                // Example: after three fish the label reads "Player 1: 30".
                puntuaje.text = "Player 1: " + puntosPlayer1.ToString();
            }
        }

    }

    void OnCollisonExit2D(Collision2D col)
    {

    }

    void mover()
    {

        // Past the left edge the player is snapped back to -8.25. Input is still read, so holding
        // left can move the player slightly past the edge again, to be snapped back on the next
        // frame.
        if (GetComponent<Transform>().position.x <= -8.25f)
        {
            posiciony = GetComponent<Transform>().position.y;
            transform.position = new Vector2(-8.25f, posiciony);
            // For keys, GetAxisRaw gives -1, 0 or 1. With velocidad 5 and a 0.02 s frame, the step
            // is 0.1 units.
            velocidadProta = Input.GetAxisRaw(boton_Horizontal) * velocidad * Time.deltaTime;

        }
        else if (GetComponent<Transform>().position.x >= 8.25f)
        {
            posiciony = GetComponent<Transform>().position.y;
            transform.position = new Vector2(8.25f, posiciony);
            velocidadProta = Input.GetAxisRaw(boton_Horizontal) * velocidad * Time.deltaTime;
        }
        else
        {
            velocidadProta = Input.GetAxisRaw(boton_Horizontal) * velocidad * Time.deltaTime;
        }


        // The same clamping applies vertically at ±4.4.
        if (GetComponent<Transform>().position.y <= -4.4f)
        {
            posicionx = GetComponent<Transform>().position.x;
            transform.position = new Vector2(posicionx, -4.4f);
            velocidadVProta = Input.GetAxisRaw(boton_Vertical) * velocidad * Time.deltaTime;

        }
        else if (GetComponent<Transform>().position.y >= 4.4f)
        {
            posicionx = GetComponent<Transform>().position.x;
            transform.position = new Vector2(posicionx, 4.4f);
            velocidadVProta = Input.GetAxisRaw(boton_Vertical) * velocidad * Time.deltaTime;
        }
        else
        {
            velocidadVProta = Input.GetAxisRaw(boton_Vertical) * velocidad * Time.deltaTime;
        }


        // The sign of the vertical step picks the flag: positive sets subir, negative sets bajar,
        // and zero sets vuela. Particles start on any rightward move and on a level leftward move.
        // They stop only when both steps are zero; otherwise they keep their current state.
        if (velocidadProta> 0.0f && velocidadVProta==0.0f) {
            GetComponent<Animator>().SetBool("vuela", true);
            GetComponent<Animator>().SetBool("subir", false);
            GetComponent<Animator>().SetBool("bajar", false);
            if (!GetComponentInChildren<ParticleSystem>().isPlaying) {
                GetComponentInChildren<ParticleSystem>().Play();
            }
        }
        else if (velocidadProta > 0.0f && velocidadVProta > 0.0f)
        {
            GetComponent<Animator>().SetBool("vuela", false);
            GetComponent<Animator>().SetBool("subir", true);
            GetComponent<Animator>().SetBool("bajar", false);
            if (!GetComponentInChildren<ParticleSystem>().isPlaying){
                GetComponentInChildren<ParticleSystem>().Play();
            }
        }
        else if (velocidadProta > 0.0f && velocidadVProta < 0.0f)
        {
            GetComponent<Animator>().SetBool("vuela", false);
            GetComponent<Animator>().SetBool("subir", false);
            GetComponent<Animator>().SetBool("bajar", true);
            if (!GetComponentInChildren<ParticleSystem>().isPlaying) {
                GetComponentInChildren<ParticleSystem>().Play();
            }

        }
        else if (velocidadProta == 0.0f && velocidadVProta == 0.0f)
        {
            GetComponent<Animator>().SetBool("vuela", true);
            GetComponent<Animator>().SetBool("subir", false);
            GetComponent<Animator>().SetBool("bajar", false);
            if (GetComponentInChildren<ParticleSystem>().isPlaying)
            {
                GetComponentInChildren<ParticleSystem>().Stop();
            }
        }
        else if (velocidadProta == 0.0f & velocidadVProta > 0.0f)
        {
            GetComponent<Animator>().SetBool("vuela", false);
            GetComponent<Animator>().SetBool("subir", true);
            GetComponent<Animator>().SetBool("bajar", false);
        }
        else if (velocidadProta == 0.0f & velocidadVProta < 0.0f)
        {
            GetComponent<Animator>().SetBool("vuela", false);
            GetComponent<Animator>().SetBool("subir", false);
            GetComponent<Animator>().SetBool("bajar", true);
        }
        else if (velocidadProta < 0.0f & velocidadVProta == 0.0f)
        {
            GetComponent<Animator>().SetBool("vuela", true);
            GetComponent<Animator>().SetBool("subir", false);
            GetComponent<Animator>().SetBool("bajar", false);
            if (!GetComponentInChildren<ParticleSystem>().isPlaying)
            {
                GetComponentInChildren<ParticleSystem>().Play();
            }
        }
        else if (velocidadProta < 0.0f & velocidadVProta > 0.0f)
        {
            GetComponent<Animator>().SetBool("vuela", false);
            GetComponent<Animator>().SetBool("subir", true);
            GetComponent<Animator>().SetBool("bajar", false);
        }
        else if (velocidadProta < 0.0f & velocidadVProta < 0.0f)
        {
            GetComponent<Animator>().SetBool("vuela", false);
            GetComponent<Animator>().SetBool("subir", false);
            GetComponent<Animator>().SetBool("bajar", true);
        }

        // Translate uses local space by default, so the step follows the object's own rotation.
        vectormov = new Vector2(velocidadProta, velocidadVProta);
        transform.Translate(vectormov);

        //Si el personaje quiere ir a la derecha se gira
        if (Input.GetAxis(boton_Horizontal) >0.0f)
        {
            // Facing uses the smoothed GetAxis, not the raw value. When the axis is 0, neither
            // branch runs and the last facing is kept in derecha.
            GetComponent<SpriteRenderer>().flipX = false;
            derecha = true;
        }
        //Si el perso quiere ir a la izquierda se gira
        if (Input.GetAxis(boton_Horizontal) < 0.0f)
        {
            GetComponent<SpriteRenderer>().flipX = true;
            derecha = false;
        }

    }

    int compruebaPlayer2()
    {

        // Reads the other player's vida and stores it in vidaPlayer2. It returns 1 only when that
        // value is exactly 0.
        vidaPlayer2 = GameObject.Find("pajaropapel2").GetComponent<controles2>().vida;
        if (vidaPlayer2 == 0.0f)
        {
            return 1;
        }
        else
        {
            return 0;
        }


    }

    // Update is called once per frame
    void Update () {
        // Movement runs only while this player has life left.
        if (vida > 0.0f)
        {
            mover();
        }
        else 
        {
            // Checked every frame after this player's defeat. Once both players are at 0, points
            // decide the winner, and a tie goes to player one because of the >= comparison.
            // Example: 40 against 40 activates polloVictoria.
            if (compruebaPlayer2() == 1)
            {
                float puntosPlayer2 = GameObject.Find("pajaropapel2").GetComponent<controles2>().puntosPlayer2;
                if (puntosPlayer1 >= puntosPlayer2)
                {
                    polloVictoria.SetActive(true);
                }
                else
                {
                    polloVictoria2.SetActive(true);
                }
                // The credits button appears whichever player wins.
                botonCreditos.gameObject.SetActive(true);
            }


        }
        }
   }

/*
 * Hooks into a BeatDetection component and makes tagged penguin objects jump in time with the
 * music. On each hi-hat, snare or kick event it starts a coroutine for that beat type. Each
 * coroutine handles one lower group of penguins and one upper group. The lower group flips between
 * y = -4.2 and a raised height, and the upper group flips between y = 4.06 and a lowered height.
 * Every coroutine finishes in a single step, so each beat moves every matching penguin at once.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Collections;

public class CapturaSonidoMusica : MonoBehaviour
{
    /// <summary>
    /// Must hold a BeatDetection component, because Start reads it with GetComponent; an object
    /// without one fails at startup.
    /// </summary>
    public GameObject AudioBeat;
    //Asocia en este campo el objeto que contiene el script beatDetction (la musica)

    // Use this for initialization
    void Start()
    {
        // The handler is attached in Start, so beats raised before this script starts are not
        // routed here.
        AudioBeat.GetComponent<BeatDetection>().CallBackFunction = MyCallbackEventHandler;
    }

    public void MyCallbackEventHandler(BeatDetection.EventInfo eventInfo)
    {
        // Any event type other than these three falls through the switch and moves nothing.
        switch (eventInfo.messageInfo)
        {
            /*-------------------------------------------------------------*/
            /* Captura en que momento del ritmo se han lanzado los eventos */
            /*-------------------------------------------------------------*/
            case BeatDetection.EventType.HitHat: // Beat de alta frecuencia , estabilizador de tempo
                // StartCoroutine runs the coroutine up to its first yield right away, so the
                // penguins move inside this callback rather than on a later frame.
                StartCoroutine(saltaPinguino1());
                break;
            case BeatDetection.EventType.Snare: // Snare , contratiempo
                StartCoroutine(saltaPinguino2());
                break;
            case BeatDetection.EventType.Kick: // Kick  beat de baja frecuencia
                StartCoroutine(saltaPinguino3());
                break;
        }
    }


    /// <summary>
    /// Hi-hat pair: pinguino1 toggles between -4.2 and -1.9, and pinguino4 toggles between 4.06 and
    /// 1.9. Example: a pinguino1 at y = -4.2 goes to -1.9, and the next hi-hat sends it back to
    /// -4.2.
    /// </summary>
    IEnumerator saltaPinguino1()
    {
        GameObject[] gameObjs;
        float posx;

        gameObjs = GameObject.FindGameObjectsWithTag("pinguino1");
        for (int i = 0; i < gameObjs.Length; i++)
        {
            posx = gameObjs[i].GetComponent<Transform>().position.x;
            // Exact float comparison. It matches because the resting value is written with the
            // same literal. A penguin at any other y, including the raised one, is sent to the
            // resting height.
            if (gameObjs[i].transform.position.y == -4.2f)
            {
                gameObjs[i].transform.position = new Vector2(posx, -1.9f);
            }
            else
            {

                gameObjs[i].transform.position = new Vector2(posx, -4.2f);
            }
        }

        gameObjs = GameObject.FindGameObjectsWithTag("pinguino4");
        for (int i = 0; i < gameObjs.Length; i++)
        {
            // The x position is kept, and only y changes. Assigning a Vector2 also sets z to 0.
            posx = gameObjs[i].GetComponent<Transform>().position.x;
            if (gameObjs[i].transform.position.y == 4.06f)
            {
                gameObjs[i].transform.position = new Vector2(posx, 1.9f);
            }
            else
            {

                gameObjs[i].transform.position = new Vector2(posx, 4.06f);
            }
        }
        // Ends the coroutine without waiting, so nothing is spread over frames.
        yield break;
    }

    /// <summary>
    /// Snare pair: pinguino2 toggles between -4.2 and -0.85, and pinguino5 toggles between 4.06 and
    /// 1.
    /// </summary>
    IEnumerator saltaPinguino2()
    {
        GameObject[] gameObjs;
        float posx;

        gameObjs = GameObject.FindGameObjectsWithTag("pinguino2");
        // Logs how many pinguino2 objects were found, once per snare.
        print(gameObjs.Length);
        for (int i = 0; i < gameObjs.Length; i++)
        {
            posx = gameObjs[i].GetComponent<Transform>().position.x;
            if (gameObjs[i].transform.position.y == -4.2f)
            {
                gameObjs[i].transform.position = new Vector2(posx, -0.85f);
            }
            else
            {

                gameObjs[i].transform.position = new Vector2(posx, -4.2f);
            }
        }

        gameObjs = GameObject.FindGameObjectsWithTag("pinguino5");
        for (int i = 0; i < gameObjs.Length; i++)
        {
            posx = gameObjs[i].GetComponent<Transform>().position.x;
            if (gameObjs[i].transform.position.y == 4.06f)
            {
                gameObjs[i].transform.position = new Vector2(posx, 1f);
            }
            else
            {

                gameObjs[i].transform.position = new Vector2(posx, 4.06f);
            }
        }
        yield break;
    }


    /// <summary>
    /// Kick pair: pinguino3 toggles between -4.2 and -3, and pinguino6 toggles between 4.06 and 3.
    /// These are the smallest jumps of the three beats.
    /// </summary>
    IEnumerator saltaPinguino3()
    {
        GameObject[] gameObjs;
        float posx;

        gameObjs = GameObject.FindGameObjectsWithTag("pinguino3");
        print(gameObjs.Length);
        for (int i = 0; i < gameObjs.Length; i++)
        {
            posx = gameObjs[i].GetComponent<Transform>().position.x;
            if (gameObjs[i].transform.position.y == -4.2f)
            {
                gameObjs[i].transform.position = new Vector2(posx, -3f);
            }
            else
            {

                gameObjs[i].transform.position = new Vector2(posx, -4.2f);
            }
        }

        gameObjs = GameObject.FindGameObjectsWithTag("pinguino6");
        for (int i = 0; i < gameObjs.Length; i++)
        {
            posx = gameObjs[i].GetComponent<Transform>().position.x;
            if (gameObjs[i].transform.position.y == 4.06f)
            {
                gameObjs[i].transform.position = new Vector2(posx, 3f);
            }
            else
            {

                gameObjs[i].transform.position = new Vector2(posx, 4.06f);
            }
        }
        yield break;

    }

}

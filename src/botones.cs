/*
 * Parameterless public methods, each loading one fixed scene by name through
 * SceneManager.LoadScene, so they can be wired to UI button events.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class botones : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void cargarPantallaNiveles()
    {
        // Loading by name only works for scenes added to the build settings.
        SceneManager.LoadScene("niveles");
    }

    public void cargarPantalla1()
    {
        SceneManager.LoadScene("scene1");
    }

    public void cargarPantalla2()
    {
        SceneManager.LoadScene("scene2");
    }

    public void cargarPantalla3()
    {
        SceneManager.LoadScene("scene3");
    }

    public void cargarMenu()
    {
        SceneManager.LoadScene("Main");
    }

    public void cargarCreditos()
    {
        SceneManager.LoadScene("creditos");
    }
}

/*
 * Checks that each of botones' six methods makes the named screen the active scene. The attribute
 * below stops xUnit from running tests at once, because SceneManager, Time, Input and Game's sets
 * are static.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's objects are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    [Fact]
    public void EachButtonLoadsItsScreen()
    {
        // Methods are called directly, not through Game.Click, so no screen gets laid out.
        botones menu = new GameObject("botones").AddComponent<botones>();
        (Action click, string screen)[] buttons =
        {
            (menu.cargarPantallaNiveles, "niveles"), (menu.cargarPantalla1, "scene1"), (menu.cargarPantalla2, "scene2"),
            (menu.cargarPantalla3, "scene3"), (menu.cargarMenu, "Main"), (menu.cargarCreditos, "creditos"),
        };
        // The scene is checked right after each call.
        foreach ((Action click, string screen) in buttons)
        {
            click();
            Assert.Equal(screen, SceneManager.GetActiveScene().name);
        }
    }
}

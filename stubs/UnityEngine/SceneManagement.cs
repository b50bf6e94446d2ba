// A plain stand-in of the Unity engine's scenes, which can't run here: a scene is the list of the
// objects made while it is the active one.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public class Scene
    {
        internal readonly List<GameObject> objects = new List<GameObject>();

        public string name { get; internal set; }

        public GameObject[] GetRootGameObjects() => objects.Where(o => o.transform.parent == null).ToArray();
    }

    public static class SceneManager
    {
        static Scene active = new Scene { name = "" };

        public static Scene GetActiveScene() => active;

        /// <summary>Makes that scene the active one: the objects of the scene before are dropped.</summary>
        public static void LoadScene(string sceneName) => active = new Scene { name = sceneName };
    }
}

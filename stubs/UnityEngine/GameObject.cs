// A plain stand-in of the Unity engine, which can't run here: the objects of a scene and their
// components, with only the members that the game's scripts, BeatDetection and the start call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>An object of the active scene; a new one joins that scene with its Transform.</summary>
    public class GameObject
    {
        readonly List<Component> components = new List<Component>();

        public string name;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.GetActiveScene().objects.Add(this);
        }

        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal IEnumerable<GameObject> children => SceneManager.GetActiveScene().objects.Where(o => o.transform.parent == transform);

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>Calls the method of that name, private ones too, on each component of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                object[] arguments = method?.GetParameters().Length == 1 ? new[] { value } : null;
                method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
        }

        /// <summary>The active object of that name, or null: an inactive object is not found.</summary>
        public static GameObject Find(string name) => Active().FirstOrDefault(o => o.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Active().Where(o => o.tag == tag).ToArray();

        static IEnumerable<GameObject> Active() => SceneManager.GetActiveScene().objects.Where(o => o.activeInHierarchy);
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>The component on this object, else on its active children, depth first.</summary>
        public T GetComponentInChildren<T>() where T : class =>
            GetComponent<T>() ?? gameObject.children.Where(c => c.activeSelf)
                .Select(c => c.transform.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
    }

    public class MonoBehaviour : Component
    {
        /// <summary>Runs the routine to its end at once: the scripts' routines never wait a frame.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
            }
        }

        /// <summary>The engine's log, kept apart from what the start prints.</summary>
        public static void print(object message) => System.Console.Error.WriteLine(message);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent;

        public void Translate(Vector3 translation) => position = position + translation;

        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
    }
}

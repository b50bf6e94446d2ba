// A plain stand-in of the Unity engine's UI, which can't run here: only what the scripts use.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Button : Component
    {
    }
}

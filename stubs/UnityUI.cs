// Stand-in for UnityEngine.Events, UnityEngine.UI and UnityEngine.SceneManagement: events, the UI
// components the scripts use, and scene loading (a load asked for happens at the frame's end).
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        internal List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Text : MonoBehaviour
    {
        string _text = "";
        public string text { get { Host.MainThreadOnly(); return _text; } set { Host.MainThreadOnly(); _text = value; } }
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class InputField : MonoBehaviour
    {
        static InputField focused;
        /// <summary>
        /// Text is a plain field here; unlike Unity, setting it fires no onValueChanged event.
        /// </summary>
        public string text = "";
        public bool isFocused => focused == this;
        public void Select() => focused = this;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        internal static Scene active;
        internal static string pending;
        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => pending = sceneName;
    }
}

// Stand-in for UnityEngine.Events, UnityEngine.UI and UnityEngine.SceneManagement: events, the UI
// components the scripts use, and scene loading (a load asked for happens at the frame's end).
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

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
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class InputField : MonoBehaviour
    {
        static InputField focused;
        public string text = "";
        public bool isFocused => focused == this;
        public void Select() => focused = this;
    }
}

namespace UnityEngine.SceneManagement
{
    using UnityEngine.Events;

    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        internal static Scene active;
        internal static string pending;
        /// <summary>Host: raised after a load, for the host to build the new scene's objects.</summary>
        public static event UnityAction<Scene> sceneLoaded;
        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => pending = sceneName;
        internal static void RaiseLoaded() => sceneLoaded?.Invoke(active);
    }
}

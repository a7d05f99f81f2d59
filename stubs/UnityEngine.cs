// Stand-in for the Unity engine's core: objects, components, coroutines and the frame loop that
// Unity's player runs. Host is the player's own part, used by the example and the tests alone.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original) => Host.Copy(original);

        /// <summary>
        /// Takes a GameObject and its children out at once, where Unity waits until the end of the
        /// frame. A component passed here is left in place, though Unity would remove it.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject) Host.Remove(gameObject);
        }

        /// <summary>
        /// Marks the root of a child's hierarchy as kept, whereas Unity only warns for an object
        /// that has a parent and keeps nothing.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            Transform root = (target as GameObject ?? ((Component)target).gameObject).transform;
            while (root.parent != null) root = root.parent;
            root.gameObject.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject gameObject in Host.objects.ToArray())
                if (gameObject.activeInHierarchy)
                    foreach (Component component in gameObject.components)
                        if (component is T found) return found;
            return null;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true, kept, destroyed;
        public Transform transform { get; internal set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only Awake runs on activation; OnEnable and OnDisable, which Unity calls, are called
        /// nowhere in this stub.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) Host.Awake(this);
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
                if (component is T found) return found;
            return null;
        }

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy) Host.Awake(this);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            Host.coroutines.Add(coroutine);
            Host.Step(coroutine);
            return coroutine;
        }

        public void StopCoroutine(IEnumerator routine) => Host.coroutines.RemoveAll(c => c.routine == routine);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal int frame;
        internal float waited;
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        Vector3 _position;
        /// <summary>
        /// Only this property checks the thread here, while Unity checks most of its API.
        /// </summary>
        public Vector3 position { get { Host.MainThreadOnly(); return _position; } set { Host.MainThreadOnly(); _position = value; } }
        public Vector3 localScale = Vector3.one;
        /// <summary>Host: the children, for the player to look into a scene.</summary>
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Positions stay as they were, whereas Unity's SetParent keeps the world position by
        /// default.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            bool was = gameObject.activeInHierarchy;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            if (!was && gameObject.activeInHierarchy) Host.Awake(gameObject);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    /// <summary>The player's part: the world of objects, one frame in Unity's order, Instantiate.</summary>
    public static class Host
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static int frame;
        static Thread mainThread;
        static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();

        /// <summary>Throws, as Unity does, where its objects are touched off the main thread.</summary>
        internal static void MainThreadOnly()
        {
            if (mainThread != null && Thread.CurrentThread != mainThread)
                throw new InvalidOperationException("Unity objects can only be used from the main thread.");
        }

        /// <summary>Runs the action on the main thread in the next frame.</summary>
        internal static void Post(Action action) => posted.Enqueue(action);

        /// <summary>Ends every object and starts an empty world in the named scene.</summary>
        public static void Clear(string scene)
        {
            mainThread = Thread.CurrentThread;
            posted.Clear();
            foreach (GameObject gameObject in objects.ToArray()) Remove(gameObject);
            coroutines.Clear();
            LeanTween.Clear();
            PlayerPrefs.values.Clear();
            Input.EndFrame();
            Application.quitRequested = false;
            SceneManager.pending = null;
            SceneManager.active = new Scene { name = scene };
        }

        /// <summary>Runs one frame of the given length: posted calls, Start, Update, coroutines, tweens, scene load.</summary>
        public static void Frame(float seconds)
        {
            frame++;
            mainThread = Thread.CurrentThread;
            Time.deltaTime = seconds;
            while (posted.TryDequeue(out Action action))
                try { action(); } catch (Exception e) { Debug.LogError(e); }
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in objects.ToArray())
                if (gameObject.activeInHierarchy)
                    foreach (Component component in gameObject.components.ToArray())
                        if (component is MonoBehaviour behaviour) behaviours.Add(behaviour);
            foreach (MonoBehaviour behaviour in behaviours)
                if (Live(behaviour) && !behaviour.started)
                {
                    behaviour.started = true;
                    if (Call(behaviour, "Start") is IEnumerator routine) behaviour.StartCoroutine(routine);
                }
            foreach (MonoBehaviour behaviour in behaviours)
                if (Live(behaviour) && behaviour.started) Call(behaviour, "Update");
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (!coroutines.Contains(coroutine) || coroutine.frame >= frame) continue;
                if (!coroutine.owner.gameObject.activeInHierarchy) { coroutines.Remove(coroutine); continue; }
                // Only WaitForSeconds and WaitUntil hold a coroutine back. Anything else, a
                // yielded Coroutine too, resumes in the next frame, whereas Unity waits for a
                // nested coroutine to finish.
                bool ready = coroutine.wait switch
                {
                    WaitForSeconds wait => (coroutine.waited += seconds) >= wait.seconds - 1e-4f,
                    WaitUntil wait => wait.predicate(),
                    _ => true,
                };
                if (ready) Step(coroutine);
            }
            LeanTween.Advance(seconds);
            Input.EndFrame();
            // The loaded scene brings no objects of its own, unlike Unity, which builds the new
            // scene's contents.
            if (SceneManager.pending != null)
            {
                string path = SceneManager.pending;
                SceneManager.pending = null;
                foreach (GameObject gameObject in objects.ToArray())
                    if (gameObject.transform.parent == null && !gameObject.kept) Remove(gameObject);
                SceneManager.active = new Scene { name = path.Substring(path.LastIndexOf('/') + 1) };
            }
        }

        static bool Live(MonoBehaviour behaviour) => behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        static object Call(MonoBehaviour behaviour, string method)
        {
            MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try { return info?.Invoke(behaviour, null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
        }

        internal static void Step(Coroutine coroutine)
        {
            try
            {
                if (coroutine.routine.MoveNext())
                {
                    coroutine.wait = coroutine.routine.Current;
                    coroutine.frame = frame;
                    coroutine.waited = 0;
                    return;
                }
            }
            catch (Exception e) { Debug.LogError(e); }
            coroutines.Remove(coroutine);
        }

        internal static void Awake(GameObject gameObject)
        {
            if (!gameObject.activeInHierarchy) return;
            foreach (Component component in gameObject.components.ToArray())
                if (component is MonoBehaviour behaviour && !behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake");
                }
            foreach (Transform child in gameObject.transform.children.ToArray()) Awake(child.gameObject);
        }

        internal static void Remove(GameObject gameObject)
        {
            foreach (Transform child in gameObject.transform.children.ToArray()) Remove(child.gameObject);
            gameObject.destroyed = true;
            gameObject.transform.SetParent(null);
            objects.Remove(gameObject);
        }

        internal static GameObject Copy(GameObject original)
        {
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = Clone(original, map);
            foreach (object made in map.Values)
                if (made is Component component && !(made is Transform)) RemapFields(component, map);
            Awake(copy);
            return copy;
        }

        static GameObject Clone(GameObject original, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { active = original.active };
            copy.components.Clear();
            map[original] = copy;
            foreach (Component component in original.components)
            {
                // A shallow copy of every field, private ones too, so a list or array field is
                // shared with the original. Unity's Instantiate copies only serialized fields and
                // gives the copy its own lists.
                Component made = (Component)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(component, null);
                made.gameObject = copy;
                if (made is MonoBehaviour behaviour) behaviour.awoken = behaviour.started = false;
                if (made is Transform transform)
                {
                    transform.children = new List<Transform>();
                    transform.SetParent(null);
                    copy.transform = transform;
                }
                copy.components.Add(made);
                map[component] = made;
            }
            foreach (Transform child in original.transform.children.ToArray())
                Clone(child.gameObject, map).transform.SetParent(copy.transform);
            return copy;
        }

        // A field that points inside the original points at the matching copy, any other stays.
        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is Object original) return map.TryGetValue(original, out object made) ? made : original;
            // Listeners added with AddListener are carried over and rebound to the copy, whereas
            // Unity copies only listeners saved with the object, not ones added in code.
            if (value is UnityEvent unityEvent)
            {
                UnityEvent copy = new UnityEvent();
                foreach (UnityAction call in unityEvent.listeners)
                    copy.AddListener(call.Target != null && map.TryGetValue(call.Target, out object target)
                        ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, call.Method) : call);
                return copy;
            }
            if (value != null && value.GetType().IsValueType && !value.GetType().IsPrimitive && !value.GetType().IsEnum)
                RemapFields(value, map);
            return value;
        }

        static void RemapFields(object target, Dictionary<object, object> map)
        {
            for (Type type = target.GetType(); type != typeof(Component) && type != typeof(ValueType); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    field.SetValue(target, Remap(field.GetValue(target), map));
        }
    }
}

// Stand-in for the Unity engine's object model (UnityEngine.Object, Component, Behaviour,
// MonoBehaviour, GameObject, Transform). Unity itself is a host program that is not rebuilt here:
// this is a plain working replacement written from the game's calls, driven by Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; } = "";

        public static Object Instantiate(Object original)
        {
            return Engine.Clone(original);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.Root.m_dontDestroyOnLoad = true;
        }

        /// <summary>
        /// Returns the bare name, whereas Unity's Object.ToString adds the type in parentheses, as
        /// "name (Type)".
        /// </summary>
        public override string ToString() { return name; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }

        public void SendMessageUpwards(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            // The options argument is never read. In Unity, RequireReceiver makes the call log an
            // error when no component along the chain has the method.
            for (Transform t = transform; t != null; t = t.parent)
                foreach (Component c in t.gameObject.m_components.ToArray())
                    Engine.SendMessage(c, methodName);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;

        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class Coroutine
    {
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal object m_waitFor;
        internal bool m_done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();
        internal readonly List<KeyValuePair<string, float>> m_invokes = new List<KeyValuePair<string, float>>();
        internal bool m_awoken, m_started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine();
            co.m_stack.Push(routine);
            m_coroutines.Add(co);
            Engine.StepCoroutine(this, co);
            return co;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in m_coroutines) co.m_done = true;
            m_coroutines.Clear();
        }

        public void Invoke(string methodName, float time)
        {
            m_invokes.Add(new KeyValuePair<string, float>(methodName, Time.time + time));
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get { return m_parent; } }

        public Vector3 position
        {
            // World position is only the parent's position plus localPosition. Unity also applies
            // the parents' rotation and scale, so localScale has no effect on it here.
            get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
            set { localPosition = m_parent == null ? value : value - m_parent.position; }
        }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            if (m_parent != null) m_parent.m_children.Remove(this);
            else Engine.s_roots.Remove(gameObject);
            m_parent = newParent;
            if (newParent != null)
            {
                newParent.m_children.Add(this);
                gameObject.m_isPrefab = newParent.gameObject.m_isPrefab;
            }
            else if (!gameObject.m_isPrefab) Engine.s_roots.Add(gameObject);
            position = world;
            Engine.OnActivated(gameObject);
        }

        public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_isPrefab;
        internal bool m_dontDestroyOnLoad;

        public Transform transform { get; private set; }

        /// <summary>A new object lands in the open scene, or in a prefab while Engine builds one.</summary>
        public GameObject(string name = "GameObject")
        {
            this.name = name;
            m_isPrefab = Engine.s_buildingPrefab > 0;
            transform = (Transform)Attach(new Transform());
            if (!m_isPrefab) Engine.s_roots.Add(this);
        }

        internal GameObject Root
        {
            get { Transform t = transform; while (t.parent != null) t = t.parent; return t.gameObject; }
        }

        public bool activeSelf { get { return m_activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (m_isPrefab) return false;
                for (Transform t = transform; t != null; t = t.parent)
                    if (!t.gameObject.m_activeSelf) return false;
                return Engine.s_roots.Contains(Root);
            }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            m_activeSelf = value;
            if (value) Engine.OnActivated(this);
            else Engine.OnDeactivated(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = Attach((Component)Activator.CreateInstance(type));
            Engine.FillSerializedFields(c, 0);
            Engine.OnAdded(c);
            return c;
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            c.name = name;
            m_components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
                if (c is T t) return t;
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(this, found, includeInactive);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.m_components)
                if (c is T t) found.Add(t);
            foreach (Transform child in go.transform.m_children)
                Collect(child.gameObject, found, includeInactive);
        }

        public static GameObject Find(string name)
        {
            // Matches the bare name only, whereas Unity's GameObject.Find also accepts a path with
            // '/' and walks the hierarchy along it.
            return Engine.AllObjects().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }
    }
}

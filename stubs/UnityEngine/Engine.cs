// Stand-in for the Unity player loop: scene loading, Awake/Start/Update/LateUpdate, coroutines,
// Invoke, messages by name, Instantiate and the serializer's defaults. A plain replacement for the
// host program, stepped frame by frame by the start program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> s_roots = new List<GameObject>();
        internal static int s_buildingPrefab;
        static bool s_loading;
        static readonly Dictionary<string, Action> s_sceneBuilders = new Dictionary<string, Action>();
        static readonly Dictionary<string, Action> s_afterAwake = new Dictionary<string, Action>();
        static string s_pendingScene;
        static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();

        static readonly List<Action> s_deferred = new List<Action>();

        /// <summary>Runs an action at the start of the next frame, on the game's loop (for plug-in callbacks).</summary>
        public static void Defer(Action action) { lock (s_deferred) s_deferred.Add(action); }

        public static string ActiveSceneName { get; private set; } = "";
        public static int SceneLoadCount { get; private set; }
        public static bool QuitRequested { get; internal set; }

        /// <summary>Registers the code that builds a scene, as a scene file would; afterAwake sets
        /// the state the scene starts in once its objects are awake (such as a panel that starts hidden).</summary>
        public static void RegisterScene(string name, Action builder, Action afterAwake = null)
        {
            s_sceneBuilders[name] = builder;
            s_afterAwake[name] = afterAwake;
        }

        /// <summary>Asks for a scene; it is loaded at the end of the current frame.</summary>
        public static void RequestScene(string name) { s_pendingScene = name; }

        /// <summary>Builds a prefab: objects made in the builder are kept out of the scene.</summary>
        public static GameObject MakePrefab(string name, Action<GameObject> build)
        {
            s_buildingPrefab++;
            try { GameObject go = new GameObject(name); build?.Invoke(go); return go; }
            finally { s_buildingPrefab--; }
        }

        /// <summary>Ends the running game, persistent objects included (a new start of the player).</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_roots.ToArray()) OnDeactivated(go);
            s_roots.Clear();
            lock (s_deferred) s_deferred.Clear();
            s_pendingScene = null;
            QuitRequested = false;
            Time.time = 0;
            admob.Admob.Reset();
        }

        public static void LoadScene(string name)
        {
            s_pendingScene = null;
            SceneLoadCount++;
            // Objects left behind only have their coroutines stopped; no OnDisable or OnDestroy is
            // sent, which Unity does for the objects of a scene it unloads.
            foreach (GameObject go in s_roots.ToArray())
                if (!go.m_dontDestroyOnLoad) { OnDeactivated(go); s_roots.Remove(go); }
            ActiveSceneName = name;
            s_loading = true;
            try { s_sceneBuilders[name](); }
            finally { s_loading = false; }
            foreach (GameObject go in s_roots.ToArray()) OnActivated(go);
            s_afterAwake[name]?.Invoke();
            SceneManagement.SceneManager.OnLoaded(name);
        }

        public static IReadOnlyList<GameObject> Roots { get { return s_roots; } }

        public static IEnumerable<GameObject> AllObjects()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject root in s_roots.ToArray()) Walk(root.transform, all);
            return all;
        }

        static void Walk(Transform t, List<GameObject> all)
        {
            all.Add(t.gameObject);
            foreach (Transform c in t.m_children) Walk(c, all);
        }

        static IEnumerable<MonoBehaviour> ActiveBehaviours()
        {
            return AllObjects().Where(go => go.activeInHierarchy)
                .SelectMany(go => go.m_components.OfType<MonoBehaviour>().ToArray()).ToArray();
        }

        // ---------------------------------------------------------------- life cycle

        internal static void OnAdded(Component c)
        {
            if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy) Wake(mb);
        }

        internal static void OnActivated(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            List<GameObject> subtree = new List<GameObject>();
            Walk(go.transform, subtree);
            foreach (GameObject g in subtree.Where(x => x.activeInHierarchy))
                foreach (MonoBehaviour mb in g.m_components.OfType<MonoBehaviour>().ToArray())
                    Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (mb.m_awoken) return;
            if (s_loading) return;
            mb.m_awoken = true;
            SendMessage(mb, "Awake");
        }

        internal static void OnDeactivated(GameObject go)
        {
            List<GameObject> subtree = new List<GameObject>();
            Walk(go.transform, subtree);
            foreach (GameObject g in subtree)
                foreach (MonoBehaviour mb in g.m_components.OfType<MonoBehaviour>())
                    mb.StopAllCoroutines();
        }

        /// <summary>One frame: Start where due, Update, coroutines, Invoke, LateUpdate, then a pending scene load.</summary>
        public static void Step(float deltaTime)
        {
            Action[] deferred;
            lock (s_deferred) { deferred = s_deferred.ToArray(); s_deferred.Clear(); }
            foreach (Action action in deferred) action();
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;

            foreach (MonoBehaviour mb in ActiveBehaviours())
            {
                if (mb.m_started || !mb.isActiveAndEnabled) continue;
                mb.m_started = true;
                object result = SendMessage(mb, "Start");
                if (result is IEnumerator routine) mb.StartCoroutine(routine);
            }
            foreach (MonoBehaviour mb in ActiveBehaviours())
                if (mb.m_started && mb.isActiveAndEnabled) SendMessage(mb, "Update");
            foreach (MonoBehaviour mb in ActiveBehaviours())
            {
                foreach (Coroutine co in mb.m_coroutines.ToArray())
                    if (!co.m_done && Ready(co.m_waitFor)) StepCoroutine(mb, co);
                mb.m_coroutines.RemoveAll(co => co.m_done);
                foreach (var call in mb.m_invokes.ToArray())
                    if (call.Value <= Time.time) { mb.m_invokes.Remove(call); SendMessage(mb, call.Key); }
            }
            foreach (MonoBehaviour mb in ActiveBehaviours())
                if (mb.m_started && mb.isActiveAndEnabled) SendMessage(mb, "LateUpdate");
            if (s_pendingScene != null) LoadScene(s_pendingScene);
        }

        static bool Ready(object waitFor)
        {
            switch (waitFor)
            {
                case null: return true;
                case WaitForSeconds w: return Time.time >= w.m_until;
                case CustomYieldInstruction c: return !c.keepWaiting;
                case Coroutine co: return co.m_done;
                default: return true;
            }
        }

        internal static void StepCoroutine(MonoBehaviour owner, Coroutine co)
        {
            while (co.m_stack.Count > 0 && !co.m_done)
            {
                IEnumerator top = co.m_stack.Peek();
                bool more;
                // As in Unity, a coroutine that throws is logged and ends; the frame goes on.
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); break; }
                if (!more) { co.m_stack.Pop(); continue; }
                object value = top.Current;
                if (value is IEnumerator nested) { co.m_stack.Push(nested); continue; }
                if (value is WaitForSeconds w) w.m_until = Time.time + w.m_seconds;
                co.m_waitFor = value;
                return;
            }
            co.m_done = true;
        }

        /// <summary>Sends OnApplicationPause or OnApplicationQuit (or any message) to every active component.</summary>
        public static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour mb in ActiveBehaviours()) SendMessage(mb, message, args);
        }

        /// <summary>Calls the method of that name on the most-derived type that declares it, at any access level.</summary>
        internal static object SendMessage(Component target, string name, params object[] args)
        {
            Type type = target.GetType();
            if (!s_methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                s_methods[(type, name)] = method;
            }
            if (method == null) return null;
            try { return method.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        // ---------------------------------------------------------------- serialization

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly)
                        yield return f;
        }

        /// <summary>What a scene holds for a field that the scene leaves unset: empty arrays, "",
        /// new [Serializable] objects, and a blank child object for a component field.</summary>
        internal static void FillSerializedFields(object target, int depth)
        {
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                if (f.GetValue(target) != null || f.FieldType.IsValueType) continue;
                Type ft = f.FieldType;
                if (ft == typeof(string)) f.SetValue(target, "");
                else if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(ft));
                else if (target is Component owner && depth < 3 && (typeof(Component).IsAssignableFrom(ft) || ft == typeof(GameObject)) && !ft.IsAbstract)
                {
                    // Unity leaves an unassigned object reference null; here a component,
                    // Transform or GameObject field, down to three component levels, gets a new
                    // child object named after the field.
                    GameObject child = new GameObject(f.Name);
                    child.transform.SetParent(owner.transform);
                    if (ft == typeof(GameObject)) f.SetValue(target, child);
                    else if (ft == typeof(Transform)) f.SetValue(target, child.transform);
                    else
                    {
                        Component c = child.Attach((Component)Activator.CreateInstance(ft));
                        FillSerializedFields(c, depth + 1);
                        f.SetValue(target, c);
                        OnAdded(c);
                    }
                }
                else if (!typeof(Object).IsAssignableFrom(ft) && ft.IsDefined(typeof(SerializableAttribute)) && ft.GetConstructor(Type.EmptyTypes) != null)
                {
                    object value = Activator.CreateInstance(ft);
                    FillSerializedFields(value, depth + 1);
                    f.SetValue(target, value);
                }
            }
        }

        /// <summary>Instantiate: a deep copy of the object tree and its components, with references
        /// inside the tree pointed at the copies, then Awake on the copy.</summary>
        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // Anything that is neither a GameObject nor a Component comes back as the very same
            // object, where Unity's Instantiate makes a copy of a ScriptableObject too.
            if (source == null) return original;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component from && !(from is Transform))
                    foreach (FieldInfo f in CopiedFields(from.GetType()))
                        f.SetValue(pair.Value, Remap(f.GetValue(from), map));
            copy.m_isPrefab = false;
            foreach (GameObject g in AllUnder(copy)) g.m_isPrefab = false;
            s_roots.Add(copy);
            OnActivated(copy);
            return original is Component c ? (Object)map[c] : copy;
        }

        /// <summary>The serialized fields, and the state of the engine's own components (a Text's text).</summary>
        static IEnumerable<FieldInfo> CopiedFields(Type type)
        {
            IEnumerable<FieldInfo> fields = SerializedFields(type);
            for (Type t = type; t != typeof(Component); t = t.BaseType)
                if (t.Assembly == typeof(Engine).Assembly && t != typeof(MonoBehaviour))
                    fields = fields.Concat(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsInitOnly));
            return fields.Distinct();
        }

        static IEnumerable<GameObject> AllUnder(GameObject go)
        {
            List<GameObject> all = new List<GameObject>();
            Walk(go.transform, all);
            return all;
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            s_buildingPrefab++;
            GameObject copy = new GameObject(source.name);
            s_buildingPrefab--;
            copy.m_activeSelf = source.m_activeSelf;
            // The copy becomes a root with the source's local position and scale, so a source that
            // had a parent lands at its local position rather than at its world position, where
            // Unity places the copy.
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.m_components)
                if (!(c is Transform)) map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
            foreach (Transform child in source.transform.m_children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.m_parent = copy.transform;
                copy.transform.m_children.Add(childCopy.transform);
            }
            return copy;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out object mapped)) return mapped;
            if (value is Array array && !(value is string))
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Other values, instances of [Serializable] classes among them, are shared by the
            // original and the copy; Unity's Instantiate gives the copy its own instances.
            return value;
        }
    }
}

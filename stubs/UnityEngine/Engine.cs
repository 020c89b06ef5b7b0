// Stand-in for the Unity engine (UnityEngine): the player loop that Unity runs around the game's scripts: the scene's
// objects, message methods, frames, coroutines, Invoke and Destroy. Not a Unity type; the host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the scene's life cycle for the host. It keeps the registered objects and the added
    /// components in order, and calls their message methods by name through reflection, caching
    /// each lookup. Each RunFrame goes through Start, Update, the coroutines, LateUpdate, and then
    /// the destroys queued during the frame. Activation, enabling, cloning and destroying all pass
    /// through here, so that Awake, OnEnable, OnDisable and OnDestroy follow each change of state.
    /// A coroutine is kept as a stack of nested iterators, and it resumes at most once a frame,
    /// when its yielded wait is over.
    /// </summary>
    public static class Engine
    {
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<Component> s_Components = new List<Component>();
        static readonly List<Object> s_DestroyQueue = new List<Object>();
        static readonly List<Routine> s_Routines = new List<Routine>();
        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

        public static int FrameCount { get; private set; }

        internal static GameObject[] Objects { get { return s_Objects.ToArray(); } }
        internal static Component[] Components { get { return s_Components.ToArray(); } }

        internal static void Register(GameObject go) { s_Objects.Add(go); }

        /// <summary>
        /// A blank placeholder for an object of the Unity scene (or, as a prefab, of its art) that is not written here.
        /// </summary>
        public static GameObject NewPlaceholder(string name, bool prefab)
        {
            return new GameObject(name, true, prefab);
        }

        /// <summary>
        /// The object of that name or "a/b" path as it stands (an active one first), or null: unlike GameObject.Find it
        /// makes no placeholder.
        /// </summary>
        public static GameObject Lookup(string path)
        {
            string[] parts = path.Split('/');
            GameObject inactive = null;
            foreach (GameObject go in Objects)
            {
                if (go.name != parts[parts.Length - 1] || go.m_bDestroyed)
                {
                    continue;
                }
                Transform t = go.transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0 && match; i--)
                {
                    t = t.parent;
                    match = t != null && t.name == parts[i];
                }
                if (!match)
                {
                    continue;
                }
                if (go.activeInHierarchy)
                {
                    return go;
                }
                if (inactive == null)
                {
                    inactive = go;
                }
            }
            return inactive;
        }

        internal static void AddComponent(Component c)
        {
            s_Components.Add(c);
            if (c is MonoBehaviour && c.gameObject.activeInHierarchy)
            {
                Awaken((MonoBehaviour)c);
            }
        }

        static void Awaken(MonoBehaviour mb)
        {
            if (!mb.m_bAwoken)
            {
                mb.m_bAwoken = true;
                Send(mb, "Awake", null);
            }
            if (mb.enabled && !mb.m_bDestroyed && mb.gameObject.activeInHierarchy)
            {
                Send(mb, "OnEnable", null);
            }
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null)
                {
                    continue;
                }
                if (active)
                {
                    Awaken(mb);
                }
                else
                {
                    StopCoroutines(mb, null);
                    if (mb.enabled)
                    {
                        Send(mb, "OnDisable", null);
                    }
                }
            }
            foreach (Transform child in go.transform.Children)
            {
                if (child.gameObject.activeSelf)
                {
                    ActivationChanged(child.gameObject, active);
                }
            }
        }

        internal static void EnabledChanged(Behaviour b, bool enabled)
        {
            if (b is MonoBehaviour)
            {
                if (enabled && !b.m_bAwoken)
                {
                    Awaken((MonoBehaviour)b);
                    return;
                }
                Send(b, enabled ? "OnEnable" : "OnDisable", null);
            }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo m;
            if (s_Methods.TryGetValue(key, out m))
            {
                return m;
            }
            for (Type t = type; t != null && m == null; t = t.BaseType)
            {
                foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (candidate.Name == name && candidate.GetParameters().Length <= 1)
                    {
                        m = candidate;
                        break;
                    }
                }
            }
            s_Methods[key] = m;
            return m;
        }

        /// <summary>
        /// Calls a message method by name, private ones too; an exception is printed and the loop goes on.
        /// </summary>
        internal static bool Send(Component target, string method, object value)
        {
            MethodInfo m = FindMethod(target.GetType(), method);
            if (m == null)
            {
                return false;
            }
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                args = new object[] { value != null ? value : (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            }
            try
            {
                object result = m.Invoke(target, args);
                if (result is IEnumerator && target is MonoBehaviour)
                {
                    StartCoroutine((MonoBehaviour)target, (IEnumerator)result, null);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        /// <summary>
        /// Sends a message to every active component, as Unity does for OnApplicationPause, OnApplicationQuit, ...
        /// </summary>
        public static void SendToAll(string method, object value)
        {
            foreach (Component c in Components)
            {
                if (c is MonoBehaviour && !c.m_bDestroyed && c.gameObject.activeInHierarchy)
                {
                    Send(c, method, value);
                }
            }
        }

        /// <summary>
        /// One frame: new components' Start, every active enabled Update in creation order, coroutines,
        /// LateUpdate, then the destroys.
        /// </summary>
        public static void RunFrame()
        {
            FrameCount++;
            Time.Advance();
            Component[] all = Components;
            foreach (Component c in all)
            {
                if (c is MonoBehaviour && !c.m_bStarted && IsLive((MonoBehaviour)c))
                {
                    c.m_bStarted = true;
                    Send(c, "Start", null);
                }
            }
            foreach (Component c in all)
            {
                if (c is MonoBehaviour && c.m_bStarted && IsLive((MonoBehaviour)c))
                {
                    Send(c, "Update", null);
                }
            }
            RunCoroutines();
            foreach (Component c in all)
            {
                if (c is MonoBehaviour && c.m_bStarted && IsLive((MonoBehaviour)c))
                {
                    Send(c, "LateUpdate", null);
                }
            }
            Object[] queue = s_DestroyQueue.ToArray();
            s_DestroyQueue.Clear();
            foreach (Object o in queue)
            {
                DestroyNow(o);
            }
            Input.EndFrame();
        }

        static bool IsLive(MonoBehaviour mb)
        {
            return !mb.m_bDestroyed && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        internal static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !s_DestroyQueue.Contains(obj))
            {
                s_DestroyQueue.Add(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_bDestroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.Children)
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component c in go.m_Components.ToArray())
                {
                    DestroyComponent(c);
                }
                go.transform.SetParent(null, false);
                go.m_bDestroyed = true;
                s_Objects.Remove(go);
                return;
            }
            Component comp = obj as Component;
            if (comp != null)
            {
                DestroyComponent(comp);
                return;
            }
            obj.m_bDestroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (mb.enabled && mb.gameObject.activeInHierarchy)
                {
                    Send(mb, "OnDisable", null);
                }
                if (mb.m_bAwoken)
                {
                    Send(mb, "OnDestroy", null);
                }
                StopCoroutines(mb, null);
            }
            c.m_bDestroyed = true;
            c.gameObject.m_Components.Remove(c);
            s_Components.Remove(c);
        }

        #region Instantiate
        internal static Object Clone(Object original)
        {
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (go == null && comp == null)
            {
                Object copy = original.ShallowCopy();
                copy.m_bDestroyed = false;
                return copy;
            }
            GameObject source = go != null ? go : comp.gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component> made = new List<Component>();
            GameObject clone = CloneObject(source, map, made);
            // Unlike Unity, which appends "(Clone)" on every Instantiate (cloning "Box(Clone)"
            // gives "Box(Clone)(Clone)"), this stub adds the suffix only when the source name does
            // not already end with it.
            if (source.name.EndsWith("(Clone)") == false)
            {
                clone.name = source.name + "(Clone)";
            }
            foreach (Component c in made)
            {
                RemapFields(c, map);
            }
            foreach (Component c in made)
            {
                AddComponent(c);
            }
            return go != null ? clone : map[comp];
        }

        static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map, List<Component> made)
        {
            GameObject go = new GameObject(source.name, source.m_bPlaceholder, false);
            go.tag = source.tag;
            go.layer = source.layer;
            go.m_bActiveSelf = source.m_bActiveSelf;
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.m_Components)
            {
                if (c is Transform || c.m_bDestroyed)
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = go;
                CopyFields(c, copy);
                if (c is Behaviour)
                {
                    ((Behaviour)copy).m_bEnabledField = ((Behaviour)c).m_bEnabledField;
                }
                go.m_Components.Add(copy);
                map[c] = copy;
                made.Add(copy);
            }
            foreach (Transform child in source.transform.m_Children)
            {
                GameObject childClone = CloneObject(child.gameObject, map, made);
                childClone.transform.SetParent(go.transform, false);
            }
            return go;
        }

        // What Unity serializes: public fields and [SerializeField] ones of the game's scripts; the stand-ins'
        // components keep all their state.
        static IEnumerable<FieldInfo> CopiedFields(Type type)
        {
            for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized)
                    {
                        continue;
                    }
                    if (engine || f.IsPublic || f.IsDefined(typeof(SerializeField), true))
                    {
                        yield return f;
                    }
                }
            }
        }

        static void CopyFields(Component from, Component to)
        {
            foreach (FieldInfo f in CopiedFields(from.GetType()))
            {
                object value = f.GetValue(from);
                if (value is Array)
                {
                    value = ((Array)value).Clone();
                }
                else if (value is IList && value.GetType().IsGenericType)
                {
                    IList list = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in (IList)value)
                    {
                        list.Add(item);
                    }
                    value = list;
                }
                f.SetValue(to, value);
            }
        }

        static void RemapFields(Component c, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in CopiedFields(c.GetType()))
            {
                object value = f.GetValue(c);
                Object o = value as Object;
                if (!ReferenceEquals(o, null) && map.ContainsKey(o))
                {
                    f.SetValue(c, map[o]);
                }
                IList list = value as IList;
                if (list != null && !list.IsReadOnly)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        Object item = list[i] as Object;
                        if (!ReferenceEquals(item, null) && map.ContainsKey(item))
                        {
                            list[i] = map[item];
                        }
                    }
                }
            }
        }
        #endregion

        #region Coroutines
        class Routine
        {
            public MonoBehaviour Owner;
            public string Name;
            public readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
            public object Wait;
            public float WaitUntil;
            public int Frame;
            public Coroutine Handle;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine handle = new Coroutine();
            // A null routine, or an owner whose object is inactive, gets a handle that is already
            // done and starts nothing, with no message. Unity instead logs an error when a
            // coroutine is started on an inactive object.
            if (routine == null || !owner.gameObject.activeInHierarchy)
            {
                handle.m_bDone = true;
                return handle;
            }
            Routine r = new Routine();
            r.Owner = owner;
            r.Name = name;
            r.Stack.Push(routine);
            r.Handle = handle;
            s_Routines.Add(r);
            Step(r);
            return handle;
        }

        static void Step(Routine r)
        {
            while (true)
            {
                if (r.Handle.m_bDone)
                {
                    return;
                }
                IEnumerator top = r.Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(r);
                    return;
                }
                if (!more)
                {
                    r.Stack.Pop();
                    if (r.Stack.Count == 0)
                    {
                        Finish(r);
                        return;
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator)
                {
                    r.Stack.Push((IEnumerator)current);
                    continue;
                }
                r.Wait = current;
                r.Frame = FrameCount;
                if (current is WaitForSeconds)
                {
                    r.WaitUntil = Time.time + ((WaitForSeconds)current).m_fSeconds;
                }
                return;
            }
        }

        static void Finish(Routine r)
        {
            r.Handle.m_bDone = true;
            s_Routines.Remove(r);
        }

        static bool Ready(Routine r)
        {
            if (r.Frame >= FrameCount)
            {
                return false;
            }
            if (r.Wait is WaitForSeconds)
            {
                return Time.time >= r.WaitUntil;
            }
            if (r.Wait is WWW)
            {
                return ((WWW)r.Wait).isDone;
            }
            if (r.Wait is Coroutine)
            {
                return ((Coroutine)r.Wait).m_bDone;
            }
            return true;
        }

        static void RunCoroutines()
        {
            foreach (Routine r in s_Routines.ToArray())
            {
                if (!r.Handle.m_bDone && Ready(r))
                {
                    Step(r);
                }
            }
        }

        // A name stops only coroutines started by that name; no name stops them all.
        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Routine r in s_Routines.ToArray())
            {
                if (r.Owner != owner && !ReferenceEquals(r.Owner, owner))
                {
                    continue;
                }
                if (name != null && r.Name != name)
                {
                    continue;
                }
                Finish(r);
            }
        }
        #endregion

        /// <summary>
        /// Application.Quit: every OnApplicationQuit, then the run ends.
        /// </summary>
        internal static void Quit()
        {
            SendToAll("OnApplicationQuit", null);
            PlayerPrefs.Save();
            Console.Out.Flush();
            // The process ends here, so no code after the Application.Quit call runs, and neither
            // does the rest of the frame. In Unity, Application.Quit returns and the current frame
            // carries on.
            Environment.Exit(0);
        }
    }
}

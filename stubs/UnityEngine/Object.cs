// Stand-in for the Unity engine (UnityEngine): objects, game objects, components and the transform hierarchy, with the
// placeholders that stand for the Unity scene and the art that are not written here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_Name = string.Empty;
        internal bool m_bDestroyed;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.m_bDestroyed;
            bool bNull = ReferenceEquals(b, null) || b.m_bDestroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return other is Object ? this == (Object)other : (other == null && this == null); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }
        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

        public static void Destroy(Object obj) { Engine.Destroy(obj); }
        /// <summary>
        /// This does nothing in this stub. Unity keeps the target object alive when a new scene
        /// loads, instead of destroying it with the old scene.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static Object Instantiate(Object original) { return Engine.Clone(original); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Engine.Clone(original);
            GameObject go = copy as GameObject;
            if (go != null)
            {
                go.transform.position = position;
                go.transform.rotation = rotation;
            }
            return copy;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Component c in Engine.Components)
            {
                if (type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy)
                {
                    return c;
                }
            }
            return null;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_bActiveSelf = true;
        // A blank stand-in for an object of the Unity scene or of an art prefab that is not written here.
        internal bool m_bPlaceholder;
        // A loaded prefab: not part of the scene until it is instantiated.
        internal bool m_bAsset;
        Transform m_Transform;

        public string tag = "Untagged";
        public int layer;

        public GameObject()
            : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            Engine.Register(this);
            m_Transform = AddComponent<Transform>();
        }

        internal GameObject(string name, bool placeholder, bool asset)
        {
            this.name = name;
            m_bPlaceholder = placeholder;
            m_bAsset = asset;
            if (!asset)
            {
                Engine.Register(this);
            }
            m_Transform = AddComponent<Transform>();
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_bActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (m_bDestroyed || m_bAsset)
                {
                    return false;
                }
                for (Transform t = m_Transform; t != null; t = t.parent)
                {
                    if (!t.gameObject.m_bActiveSelf)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_bActiveSelf == value)
            {
                return;
            }
            bool before = activeInHierarchy;
            m_bActiveSelf = value;
            bool after = activeInHierarchy;
            if (before != after)
            {
                Engine.ActivationChanged(this, after);
            }
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c) && !c.m_bDestroyed)
                {
                    return c;
                }
            }
            // On a placeholder, a missing component of a concrete component type is added and
            // returned, so callers never get null. Unity's GetComponent gives null when the object
            // has no such component.
            if (m_bPlaceholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
            {
                return AddComponent(type);
            }
            return null;
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public T[] GetComponents<T>() where T : Component
        {
            List<T> list = new List<T>();
            foreach (Component c in m_Components)
            {
                if (c is T && !c.m_bDestroyed)
                {
                    list.Add((T)c);
                }
            }
            return list.ToArray();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (!m_bAsset)
            {
                Engine.AddComponent(c);
            }
            return c;
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }

        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (Component c in m_Components.ToArray())
            {
                if (c is MonoBehaviour && Engine.Send(c, methodName, value))
                {
                    received = true;
                }
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
            }
        }

        /// <summary>
        /// An active object of that name, else an inactive one, else a new blank placeholder (the scene is not
        /// written here). A path "a/b" is looked up from a root object.
        /// </summary>
        public static GameObject Find(string name)
        {
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            if (slash > 0)
            {
                GameObject root = Find(path.Substring(0, slash));
                return root.transform.Find(path.Substring(slash + 1)).gameObject;
            }
            GameObject inactive = null;
            foreach (GameObject go in Engine.Objects)
            {
                if (go.name == path && !go.m_bDestroyed)
                {
                    if (go.activeInHierarchy)
                    {
                        return go;
                    }
                    if (inactive == null)
                    {
                        inactive = go;
                    }
                }
            }
            if (inactive != null)
            {
                return inactive;
            }
            // Unity's GameObject.Find returns only active objects and gives null when none
            // matches. This stub falls back to an inactive match and then to a new placeholder, so
            // for a name without a slash callers here always get an object.
            return new GameObject(path, true, false);
        }

        /// <summary>
        /// Any string is taken as a tag here, and an unmatched one gives null. Unity throws when
        /// the tag is not defined in the project's tag list.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in Engine.Objects)
            {
                if (go.tag == tag && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_bAwoken;
        internal bool m_bStarted;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }

        public override string name
        {
            get { return m_GameObject.name; }
            set { m_GameObject.name = value; }
        }

        public string tag
        {
            get { return m_GameObject.tag; }
            set { m_GameObject.tag = value; }
        }

        public Renderer renderer { get { return m_GameObject.renderer; } }
        public Collider collider { get { return m_GameObject.collider; } }
        public Animation animation { get { return m_GameObject.animation; } }
        public AudioSource audio { get { return m_GameObject.audio; } }

        public T GetComponent<T>() where T : Component { return m_GameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() where T : Component { return m_GameObject.GetComponents<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool m_bEnabledField = true;

        public bool enabled
        {
            get { return m_bEnabledField; }
            set
            {
                if (m_bEnabledField == value)
                {
                    return;
                }
                m_bEnabledField = value;
                if (m_GameObject != null && m_GameObject.activeInHierarchy)
                {
                    Engine.EnabledChanged(this, value);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return Engine.StartCoroutine(this, (IEnumerator)Engine.FindMethod(GetType(), methodName).Invoke(this, null), methodName); }

        // Only coroutines started by name stop by name.
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }
    }

    public class Transform : Component, IEnumerable
    {
        Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        public Vector3 localPosition { get; set; } = Vector3.zero;
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        internal List<Transform> Children { get { return new List<Transform>(m_Children); } }

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform value) { SetParent(value, true); }

        public void SetParent(Transform value, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            bool before = gameObject.activeInHierarchy;
            if (m_Parent != null)
            {
                m_Parent.m_Children.Remove(this);
            }
            m_Parent = value;
            if (m_Parent != null)
            {
                m_Parent.m_Children.Add(this);
            }
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = m_Parent != null ? m_Parent.lossyScale : Vector3.one;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            bool after = gameObject.activeInHierarchy;
            if (before != after)
            {
                Engine.ActivationChanged(gameObject, after);
            }
        }

        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.m_Parent != null)
                {
                    t = t.m_Parent;
                }
                return t;
            }
        }

        public Vector3 lossyScale
        {
            get { return m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
            set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 position
        {
            get { return m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition); }
            set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }

        public int childCount { get { return m_Children.Count; } }
        public Transform GetChild(int index) { return m_Children[index]; }
        public IEnumerator GetEnumerator() { return Children.GetEnumerator(); }

        /// <summary>
        /// A child by name or "a/b" path. On a placeholder a missing child is made as a blank child placeholder.
        /// </summary>
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in t.m_Children)
                {
                    if (child.name == part && !child.m_bDestroyed)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    if (!t.gameObject.m_bPlaceholder)
                    {
                        // Unity's Transform.Find gives null for a missing child on any object.
                        // Here only a non-placeholder does so. A placeholder instead grows the
                        // missing child, which is itself an asset when its parent is one.
                        return null;
                    }
                    GameObject go = new GameObject(part, true, t.gameObject.m_bAsset);
                    go.transform.SetParent(t, false);
                    next = go.transform;
                }
                t = next;
            }
            return t;
        }

        public Transform FindChild(string name) { return Find(name); }
    }
}

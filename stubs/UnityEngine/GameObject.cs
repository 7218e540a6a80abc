// Stand-in for Unity's GameObject: an in-memory object with components, active state, layer, tag; blank placeholders.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_Asset;
        internal bool m_Placeholder;
        internal int m_PlaceholderDepth;
        public int layer;
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { Scene.Register(this); }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, bool unregistered)
        {
            this.name = name;
            m_Asset = Scene.s_AssetBuild > 0;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
        }

        // A blank placeholder: stands for prefab content that is not there (see AddComponent, GetComponent, Transform.Find).
        public static GameObject CreatePlaceholder(string name) { return CreatePlaceholder(name, false); }
        public static GameObject CreatePlaceholder(string name, bool asAsset)
        {
            if (asAsset) Scene.s_AssetBuild++;
            try { GameObject go = new GameObject(name); go.m_Placeholder = true; return go; }
            finally { if (asAsset) Scene.s_AssetBuild--; }
        }
        public bool isPlaceholder { get { return m_Placeholder; } }

        internal GameObject NewPlaceholderChild(string childName)
        {
            if (m_Asset) Scene.s_AssetBuild++;
            try
            {
                GameObject go = new GameObject(childName);
                go.m_Placeholder = true;
                go.m_PlaceholderDepth = m_PlaceholderDepth + 1;
                go.layer = layer;
                go.transform.SetParent(transform, false);
                return go;
            }
            finally { if (m_Asset) Scene.s_AssetBuild--; }
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted here, where Unity throws when the tag is not defined in the Tag
        /// Manager, as it also does in FindGameObjectWithTag, which here just gives null.
        /// </summary>
        public string tag { get { return m_Tag; } set { m_Tag = value; } }
        public bool CompareTag(string t) { return m_Tag == t; }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (m_Asset || m_Destroyed) return false;
                for (Transform t = m_Transform; t != null; t = t.m_Parent) if (!t.m_GameObject.m_ActiveSelf) return false;
                return true;
            }
        }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            if (!value && was) Scene.Deactivate(this);
            m_ActiveSelf = value;
            if (value && activeInHierarchy) Scene.Activate(this);
        }

        // ---- components ----
        public Component AddComponent(Type type) { return Scene.AddComponent(this, type); }
        public T AddComponent<T>() where T : Component { return (T)Scene.AddComponent(this, typeof(T)); }
        public Component AddComponent(string className)
        {
            Type t = Scene.FindType(className);
            if (t == null) { Debug.LogError("AddComponent: script '" + className + "' not found"); return null; }
            return AddComponent(t);
        }

        internal Component FindComponent(Type type)
        {
            foreach (Component c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        /// <summary>
        /// Unlike Unity's GetComponent, which never adds a component, a placeholder gains a new
        /// component of a concrete requested type, so lookups on absent prefab content get an
        /// object instead of null.
        /// </summary>
        internal Component FindOrMakeComponent(Type type)
        {
            Component c = FindComponent(type);
            if (c == null && m_Placeholder && CanAdd(type)) c = AddComponent(type);
            return c;
        }
        internal static bool CanAdd(Type t) { return t != null && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface && !t.ContainsGenericParameters; }

        public Component GetComponent(Type type) { return FindOrMakeComponent(type); }
        public T GetComponent<T>() { return (T)(object)FindOrMakeComponent(typeof(T)); }
        public Component GetComponent(string type) { Type t = Scene.FindType(type); return t == null ? null : FindOrMakeComponent(t); }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in m_Components) if (!c.m_Destroyed && c is T tc) list.Add(tc);
            return list.ToArray();
        }
        public Component[] GetComponents(Type type)
        {
            var list = new List<Component>();
            foreach (Component c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) list.Add(c);
            return list.ToArray();
        }

        internal Component FindInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy && !m_Asset) return null;
            Component c = FindComponent(type);
            if (c != null) return c;
            foreach (Transform t in m_Transform.m_Children.ToArray())
            {
                if (!includeInactive && !t.m_GameObject.m_ActiveSelf) continue;
                c = t.m_GameObject.FindInChildren(type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }
        internal Component GetInChildren(Type type, bool includeInactive)
        {
            // On a placeholder, inactive children are searched too and a missing component is
            // added, where Unity's GetComponentInChildren only finds existing ones.
            Component c = FindInChildren(type, includeInactive || m_Placeholder);
            if (c == null && m_Placeholder && CanAdd(type)) c = AddComponent(type);
            return c;
        }
        internal void CollectInChildren(Type type, bool includeInactive, List<Component> list)
        {
            if (!includeInactive && !m_ActiveSelf) return;
            foreach (Component c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) list.Add(c);
            foreach (Transform t in m_Transform.m_Children.ToArray()) t.m_GameObject.CollectInChildren(type, includeInactive, list);
        }
        public Component GetComponentInChildren(Type type) { return GetInChildren(type, false); }
        public Component GetComponentInChildren(Type type, bool includeInactive) { return GetInChildren(type, includeInactive); }
        public T GetComponentInChildren<T>() { return (T)(object)GetInChildren(typeof(T), false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetInChildren(typeof(T), includeInactive); }
        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var list = new List<Component>();
            if (includeInactive || activeInHierarchy || m_Asset) CollectInChildren(type, includeInactive, list);
            return list.ToArray();
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<Component>();
            if (includeInactive || activeInHierarchy || m_Asset) CollectInChildren(typeof(T), includeInactive, list);
            T[] r = new T[list.Count];
            for (int i = 0; i < r.Length; i++) r[i] = (T)(object)list[i];
            return r;
        }
        /// <summary>
        /// Walks every parent regardless of active state and adds nothing, even on a placeholder,
        /// where Unity's version returns only components on active objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                Component c = t.m_GameObject.FindComponent(typeof(T));
                if (c != null) return (T)(object)c;
            }
            return default(T);
        }

        // Unity 4 component shortcuts.
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

        // ---- messages ----
        public void SendMessage(string methodName) { Messages.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { Messages.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { Messages.Send(this, methodName, null, false, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Messages.Send(this, methodName, value, true, options); }
        public void BroadcastMessage(string methodName) { Messages.Broadcast(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { Messages.Broadcast(this, methodName, parameter, true, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { Messages.Broadcast(this, methodName, null, false, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { Messages.Broadcast(this, methodName, parameter, true, options); }
        public void SendMessageUpwards(string methodName) { Messages.Upwards(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, object value) { Messages.Upwards(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { Messages.Upwards(this, methodName, null, false, options); }
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { Messages.Upwards(this, methodName, value, true, options); }

        // ---- finding ----
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.IndexOf('/') >= 0)
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string rootName = slash < 0 ? path : path.Substring(0, slash);
                foreach (GameObject root in Scene.Objects())
                {
                    if (root.m_Transform.m_Parent != null || root.name != rootName || !root.m_ActiveSelf) continue;
                    if (slash < 0) return root;
                    Transform t = root.m_Transform.FindPath(path.Substring(slash + 1), false);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (GameObject go in Scene.Objects()) if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Scene.Objects()) if (go.m_Tag == tag && go.activeInHierarchy) return go;
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (GameObject go in Scene.Objects()) if (go.m_Tag == tag && go.activeInHierarchy) list.Add(go);
            return list.ToArray();
        }
    }
}

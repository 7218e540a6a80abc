// Stand-in for Unity's scene bookkeeping: the registry of live objects, activation (Awake/OnEnable/OnDisable),
// destruction (OnDisable/OnDestroy), blank placeholders, and messages called by name through reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Scene
    {
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider> s_Colliders = new List<Collider>();
        internal static readonly List<Rigidbody> s_Rigidbodies = new List<Rigidbody>();
        internal static readonly List<Camera> s_Cameras = new List<Camera>();
        internal static int s_AssetBuild;
        const int MaxPlaceholderDepth = 3;

        class PendingDestroy { public Object obj; public double time; }
        static readonly List<PendingDestroy> s_Pending = new List<PendingDestroy>();

        internal static void Register(GameObject go) { if (!go.m_Asset) s_Objects.Add(go); }
        internal static void RegisterComponent(Component c)
        {
            if (c.m_GameObject.m_Asset) return;
            if (c is MonoBehaviour mb) s_Behaviours.Add(mb);
            else if (c is Collider col) s_Colliders.Add(col);
            else if (c is Rigidbody rb) s_Rigidbodies.Add(rb);
            else if (c is Camera cam) s_Cameras.Add(cam);
        }
        internal static void RegisterTree(GameObject go)
        {
            if (go.m_Asset) return;
            s_Objects.Add(go);
            foreach (Component c in go.m_Components) RegisterComponent(c);
            foreach (Transform t in go.m_Transform.m_Children) RegisterTree(t.m_GameObject);
        }

        internal static IEnumerable<GameObject> Objects()
        {
            for (int i = 0; i < s_Objects.Count; i++) if (!s_Objects[i].m_Destroyed) yield return s_Objects[i];
        }
        internal static IEnumerable<Component> ActiveComponents(Type type)
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (go.m_Destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components.ToArray()) if (!c.m_Destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        static readonly Dictionary<string, Type> s_TypeCache = new Dictionary<string, Type>();
        internal static Type FindType(string name)
        {
            if (s_TypeCache.TryGetValue(name, out Type found)) return found;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types)
                    if (t != null && (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t)) { found = t; break; }
                if (found != null) break;
            }
            if (found != null) s_TypeCache[name] = found;
            return found;
        }

        // ---- components ----
        internal static Component AddComponent(GameObject go, Type type)
        {
            if (go.m_Destroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed");
            if (!GameObject.CanAdd(type)) { Debug.LogError("AddComponent: cannot add '" + type + "'"); return null; }
            if (type == typeof(Transform)) return go.m_Transform;
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && go.FindComponent(req) == null && GameObject.CanAdd(req)) AddComponent(go, req);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            go.m_Components.Add(c);
            if (go.m_Placeholder) FillPlaceholder(go, c);
            RegisterComponent(c);
            if (c is MonoBehaviour mb && go.activeInHierarchy) AwakeAndEnable(mb);
            return c;
        }

        // Public and serialized fields of Object types that are null get placeholders; arrays and lists get empty ones.
        static void FillPlaceholder(GameObject go, Component c)
        {
            // Unity leaves a serialized field of an Object type null when nothing assigned it, but
            // this stub fills such a field on a placeholder object. A GameObject or component
            // field gets a child named after the field, a field of type Object gets a blank
            // prefab, and other concrete types get a new instance, stopping at a depth of three.
            foreach (FieldInfo f in Object.SerializedFields(c.GetType()))
            {
                Type ft = f.FieldType;
                object v = f.GetValue(c);
                if (v != null) continue;
                // a field hidden from the Inspector was never set in the prefab: it stays as the code leaves it
                if (f.IsDefined(typeof(HideInInspector), true)) continue;
                if (ft.IsArray) { f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0)); continue; }
                if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) { f.SetValue(c, Activator.CreateInstance(ft)); continue; }
                if (!typeof(Object).IsAssignableFrom(ft) || go.m_PlaceholderDepth >= MaxPlaceholderDepth) continue;
                if (ft == typeof(GameObject)) f.SetValue(c, ChildFor(go, f.Name));
                else if (typeof(Component).IsAssignableFrom(ft))
                {
                    if (!GameObject.CanAdd(ft)) continue;
                    GameObject child = ChildFor(go, f.Name);
                    f.SetValue(c, child.FindOrMakeComponent(ft));
                }
                // a field of type Object holds a prefab to instantiate (a list item): a blank placeholder prefab
                else if (ft == typeof(Object)) f.SetValue(c, GameObject.CreatePlaceholder(f.Name, true));
                else if (!ft.IsAbstract)
                {
                    try { Object asset = (Object)Activator.CreateInstance(ft, true); asset.name = f.Name; f.SetValue(c, asset); }
                    catch (MissingMethodException) { }
                }
            }
        }
        static GameObject ChildFor(GameObject go, string name)
        {
            foreach (Transform t in go.m_Transform.m_Children) if (!t.m_Destroyed && t.m_GameObject.name == name) return t.m_GameObject;
            return go.NewPlaceholderChild(name);
        }

        // ---- activation ----
        static void CollectActiveTree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform t in go.m_Transform.m_Children) if (t.m_GameObject.m_ActiveSelf && !t.m_Destroyed) CollectActiveTree(t.m_GameObject, list);
        }
        static void CollectTree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform t in go.m_Transform.m_Children) CollectTree(t.m_GameObject, list);
        }

        internal static void AwakeAndEnable(MonoBehaviour mb)
        {
            if (mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy) return;
            if (!mb.m_Awoken) { mb.m_Awoken = true; Messages.Call(mb, "Awake"); }
            if (mb.m_Enabled && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy) Messages.Call(mb, "OnEnable");
        }

        // The tree under go has just become active.
        internal static void Activate(GameObject go)
        {
            if (go.m_Asset) return;
            var list = new List<GameObject>();
            CollectActiveTree(go, list);
            foreach (GameObject g in list)
                foreach (Component c in g.m_Components.ToArray())
                    if (c is MonoBehaviour mb) AwakeAndEnable(mb);
        }

        // The tree under go is about to become inactive.
        internal static void Deactivate(GameObject go)
        {
            if (go.m_Asset) return;
            var list = new List<GameObject>();
            CollectActiveTree(go, list);
            foreach (GameObject g in list)
                foreach (Component c in g.m_Components.ToArray())
                    if (c is MonoBehaviour mb && !mb.m_Destroyed)
                    {
                        if (mb.m_Awoken && mb.m_Enabled) Messages.Call(mb, "OnDisable");
                        mb.StopAllCoroutines();
                    }
        }

        // ---- destruction ----
        internal static void QueueDestroy(Object obj, double time) { s_Pending.Add(new PendingDestroy { obj = obj, time = time }); }
        internal static void FlushDestroys()
        {
            foreach (PendingDestroy p in s_Pending.ToArray())
                if (p.time <= Time.s_Time + 1e-6) { s_Pending.Remove(p); DestroyNow(p.obj); }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                var list = new List<GameObject>();
                CollectTree(go, list);
                foreach (GameObject g in list)
                    foreach (Component c in g.m_Components.ToArray())
                        if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed) Messages.Call(mb, "OnDestroy");
                if (go.m_Transform.m_Parent != null) go.m_Transform.m_Parent.m_Children.Remove(go.m_Transform);
                foreach (GameObject g in list)
                {
                    g.m_Destroyed = true;
                    foreach (Component c in g.m_Components) { c.m_Destroyed = true; if (c is MonoBehaviour mb) mb.StopAllCoroutines(); }
                }
            }
            else if (obj is Component c)
            {
                if (c is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
                if (c is MonoBehaviour mb)
                {
                    if (mb.m_Awoken && mb.m_Enabled && mb.m_GameObject.activeInHierarchy) Messages.Call(mb, "OnDisable");
                    if (mb.m_Awoken) Messages.Call(mb, "OnDestroy");
                    mb.StopAllCoroutines();
                }
                c.m_Destroyed = true;
                c.m_GameObject.m_Components.Remove(c);
            }
            else obj.m_Destroyed = true;
        }

        internal static void Compact()
        {
            s_Objects.RemoveAll(o => o.m_Destroyed);
            s_Behaviours.RemoveAll(o => o.m_Destroyed);
            s_Colliders.RemoveAll(o => o.m_Destroyed);
            s_Rigidbodies.RemoveAll(o => o.m_Destroyed);
            s_Cameras.RemoveAll(o => o.m_Destroyed);
        }

        internal static void Clear()
        {
            foreach (GameObject go in s_Objects.ToArray())
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null) DestroyNow(go);
            s_Pending.Clear();
            s_Objects.Clear(); s_Behaviours.Clear(); s_Colliders.Clear(); s_Rigidbodies.Clear(); s_Cameras.Clear();
        }
    }

    internal static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Cache = new Dictionary<(Type, string, int), MethodInfo>();

        static MethodInfo Find(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            if (s_Cache.TryGetValue(key, out MethodInfo m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && !mi.IsGenericMethodDefinition && mi.GetParameters().Length == argc) { m = mi; break; }
            s_Cache[key] = m;
            return m;
        }

        internal static bool Has(MonoBehaviour mb, string name) { return Find(mb.GetType(), name, 0) != null; }

        static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e)
            {
                Exception inner = e.InnerException ?? e;
                if (EngineLoop.ThrowExceptions) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(inner).Throw();
                Debug.LogException(inner);
                return null;
            }
        }

        // Calls a message with no argument; an IEnumerator result runs as a coroutine, as Unity does.
        internal static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Find(mb.GetType(), name, 0);
            if (m == null) return;
            object r = Invoke(mb, m, null);
            if (r is IEnumerator e) Coroutines.Start(mb, e, name);
        }

        // Calls name(arg) or name(); returns what the method returned (and whether a method was found).
        internal static object CallWithArg(MonoBehaviour mb, string name, object arg, bool hasArg) { return CallWithArg(mb, name, arg, hasArg, out _); }
        internal static object CallWithArg(MonoBehaviour mb, string name, object arg, bool hasArg, out bool found)
        {
            Type type = mb.GetType();
            MethodInfo m1 = Find(type, name, 1);
            MethodInfo m0 = Find(type, name, 0);
            found = true;
            if (m1 != null && (hasArg || m0 == null))
            {
                Type pt = m1.GetParameters()[0].ParameterType;
                if (arg == null ? !pt.IsValueType || !hasArg : pt.IsInstanceOfType(arg))
                    return Invoke(mb, m1, new[] { arg ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) });
            }
            if (m0 != null) return Invoke(mb, m0, null);
            found = m1 != null;
            return null;
        }

        static bool Deliver(GameObject go, string name, object arg, bool hasArg)
        {
            bool any = false;
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed)
                {
                    object r = CallWithArg(mb, name, arg, hasArg, out bool found);
                    if (r is IEnumerator e) Coroutines.Start(mb, e, name);
                    any |= found;
                }
            return any;
        }

        internal static void Send(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options)
        {
            bool any = go.activeInHierarchy && Deliver(go, name, arg, hasArg);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
        }
        internal static void Broadcast(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options)
        {
            bool any = false;
            var list = new List<GameObject>();
            if (go.activeInHierarchy) Collect(go, list);
            foreach (GameObject g in list) any |= Deliver(g, name, arg, hasArg);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + name + " has no receiver!");
        }
        static void Collect(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform t in go.m_Transform.m_Children) if (t.m_GameObject.m_ActiveSelf) Collect(t.m_GameObject, list);
        }
        internal static void Upwards(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options)
        {
            bool any = false;
            if (go.activeInHierarchy)
                for (Transform t = go.m_Transform; t != null; t = t.m_Parent) any |= Deliver(t.m_GameObject, name, arg, hasArg);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
        }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }
}

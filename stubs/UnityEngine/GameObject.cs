// The Unity engine's stand-in: GameObject (components, activity, tags, messages by name).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal Transform m_transform;
        internal bool m_activeSelf = true;
        internal bool m_keepOnLoad;
        internal int m_placeholderDepth = -1; // >= 0: a blank placeholder for missing art (see Resources)
        internal bool m_onlyNamedScripts; // a layout's object that holds no game script but those it names (see Resources)
        string m_tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }
        /// <summary>asset: a loaded prefab, outside the scene (not found, not awoken, not updated).</summary>
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            m_isAsset = asset;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            if (!asset) EngineHost.Register(this);
        }
        internal readonly bool m_isAsset;

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return m_transform; } }
        /// <summary>
        /// Any int is stored as the layer, unlike Unity, which accepts only 0 to 31.
        /// </summary>
        public int layer { get; set; }
        public string tag { get { return m_tag; } set { m_tag = value ?? "Untagged"; } }
        public bool activeSelf { get { return m_activeSelf; } }
        public bool activeInHierarchy
        {
            get { return !m_destroyed && !m_isAsset && m_activeSelf && (m_transform.m_parent == null || m_transform.m_parent.gameObject.activeInHierarchy); }
        }
        internal bool IsPlaceholder { get { return m_placeholderDepth >= 0; } }

        public void SetActive(bool value)
        {
            if (m_destroyed || m_activeSelf == value) return;
            m_activeSelf = value;
            EngineHost.RefreshActivity(this);
        }
        public void SetActiveRecursively(bool state)
        {
            foreach (Transform t in m_transform.SelfAndDescendants(true)) t.gameObject.m_activeSelf = state;
            EngineHost.RefreshActivity(this);
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType) { return AddComponentInternal(componentType, null); }

        internal Component AddComponentInternal(Type type, Action<Component> wire)
        {
            if (type == typeof(Transform)) return m_transform;
            // Only m_Type0 of each RequireComponent is added here, whereas Unity adds every type
            // the attribute names.
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (rc.m_Type0 != null && rc.m_Type0 != type && FindComponent(rc.m_Type0) == null && !rc.m_Type0.IsAbstract) AddComponent(rc.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            m_components.Add(c);
            if (c is MonoBehaviour mb && !m_isAsset) EngineHost.Track(mb);
            wire?.Invoke(c);
            if (activeInHierarchy) EngineHost.Wake(c);
            return c;
        }

        internal Component FindComponent(Type type)
        {
            foreach (Component c in m_components) if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public Component GetComponent(Type type)
        {
            Component c = FindComponent(type);
            // On a placeholder object this lookup can create and attach a missing component,
            // unlike Unity, whose GetComponent never adds one and gives null instead.
            if (c == null && IsPlaceholder && typeof(Component).IsAssignableFrom(type) && !(m_onlyNamedScripts && !Cloner.IsEngineSide(type))
                && (type = Placeholders.Concrete(type)) != null)
                c = Placeholders.AddWired(this, type);
            return c;
        }
        public T GetComponent<T>() { Component c = GetComponent(typeof(T)); return c == null ? default(T) : (T)(object)c; }
        public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
        public Component[] GetComponents(Type type) { return m_components.Where(c => !c.m_destroyed && type.IsInstanceOfType(c)).ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            Component c = GetComponentInChildren(typeof(T), includeInactive);
            return c == null ? default(T) : (T)(object)c;
        }
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            foreach (Transform t in m_transform.SelfAndDescendants(includeInactive))
            {
                Component c = t.gameObject.FindComponent(type);
                if (c != null) return c;
            }
            // The placeholder fallback means a child search that finds nothing can still return a
            // component newly added to this object, which Unity never does.
            return IsPlaceholder ? GetComponent(type) : null;
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            return m_transform.SelfAndDescendants(includeInactive).SelectMany(t => t.gameObject.GetComponents(type)).ToArray();
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = m_transform; t != null; t = t.m_parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                Component c = t.gameObject.FindComponent(typeof(T));
                if (c != null) return (T)(object)c;
            }
            return default(T);
        }

        // ---- messages ----
        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Messages.Deliver(this, methodName, value) && options == SendMessageOptions.RequireReceiver && activeInHierarchy)
                Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
        }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool any = false;
            foreach (Transform t in m_transform.SelfAndDescendants(false).ToList()) any |= Messages.Deliver(t.gameObject, methodName, parameter);
            if (!any && options == SendMessageOptions.RequireReceiver && activeInHierarchy)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver! (" + name + ")");
        }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool any = false;
            for (Transform t = m_transform; t != null; t = t.m_parent) any |= Messages.Deliver(t.gameObject, methodName, value);
            if (!any && options == SendMessageOptions.RequireReceiver && activeInHierarchy)
                Debug.LogError("SendMessageUpwards " + methodName + " has no receiver! (" + name + ")");
        }

        // ---- finding ----
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            foreach (GameObject go in EngineHost.Live.ToList())
            {
                if (!go.activeInHierarchy) continue;
                if (slash < 0) { if (go.name == first && !(name.StartsWith("/") && go.m_transform.m_parent != null)) return go; continue; }
                if (go.name != first || go.m_transform.m_parent != null) continue;
                Transform t = go.m_transform.Find(path.Substring(slash + 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            if (slash >= 0)
                foreach (GameObject go in EngineHost.Live.ToList())
                {
                    if (!go.activeInHierarchy || go.name != first) continue;
                    Transform t = go.m_transform.Find(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // Tags are compared as plain strings, so a tag that was never defined gives an empty
            // array here and null from FindGameObjectWithTag, unlike Unity, which throws for a tag
            // not defined in the project.
            return EngineHost.Live.Where(g => g.activeInHierarchy && g.m_tag == tag).ToArray();
        }

        // ---- destruction ----
        internal void DestroyTree()
        {
            if (m_destroyed) return;
            List<Transform> all = m_transform.SelfAndDescendants(true).ToList();
            foreach (Transform t in all)
                foreach (Component c in t.gameObject.m_components.ToList()) EngineHost.Sleep(c);
            foreach (Transform t in all)
                foreach (Component c in t.gameObject.m_components.ToList())
                    if (c is MonoBehaviour mb && mb.m_awoken) EngineHost.CallMessage(mb, "OnDestroy");
            if (m_transform.m_parent != null) m_transform.m_parent.m_children.Remove(m_transform);
            foreach (Transform t in all)
            {
                GameObject go = t.gameObject;
                foreach (Component c in go.m_components) c.m_destroyed = true;
                go.m_destroyed = true;
                EngineHost.Unregister(go);
            }
        }

        internal void RemoveComponentNow(Component c)
        {
            if (c is Transform) { DestroyTree(); return; }
            EngineHost.Sleep(c);
            if (c is MonoBehaviour mb && mb.m_awoken) EngineHost.CallMessage(mb, "OnDestroy");
            m_components.Remove(c);
            c.m_destroyed = true;
        }
    }
}

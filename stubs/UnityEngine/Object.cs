// Stand-in for the Unity engine: Object (names, Destroy, Instantiate, DontDestroyOnLoad, the
// "destroyed equals null" rule), Component and ScriptableObject.
// Instantiate copies a GameObject hierarchy with its components; a component's fields are copied as
// Unity serializes them (public or [SerializeField], not [NonSerialized]/readonly, of types Unity keeps:
// values, strings, engine objects, arrays, List<>, [Serializable] classes), and references to objects
// inside the copied hierarchy point at their copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// DontDestroyOnLoad here marks the root of whatever hierarchy the target is in. Unity keeps
    /// only root GameObjects, or components on them, and for any other object it gives a warning
    /// instead. Instantiate follows Unity's serialization rules, with the exceptions noted below.
    /// </summary>
    public class Object
    {
        static int s_nextId = 1;
        internal int m_id = s_nextId++;
        internal bool m_destroyed;
        string m_name = string.Empty;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return m_name; }
        internal virtual void SetName(string value) { m_name = value ?? string.Empty; }


        public override string ToString() { return name + " (" + GetType().Name + ")"; }
        public override bool Equals(object other) { return other is Object o ? this == o : (other == null && m_destroyed); }
        public override int GetHashCode() { return m_id; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn)
                return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        // Destroy takes effect at the end of the frame (or after t seconds), as in Unity.
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj))
                EngineLoop.ScheduleDestroy(obj, t);
        }
        public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
        public static void DestroyImmediate(Object obj)
        {
            if (!IsNull(obj))
                EngineLoop.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (!IsNull(go))
                go.transform.root.gameObject.m_dontDestroyOnLoad = true;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Instantiate(original);
            Transform t = (copy as GameObject)?.transform ?? (copy as Component)?.transform;
            if (t != null)
            {
                t.position = position;
                t.rotation = rotation;
            }
            return copy;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            if (IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject ?? (original as Component)?.gameObject;
            if (go == null)
                return (T)original.CloneAsset();
            GameObject copy = CloneHierarchy(go);
            if (original is GameObject)
                return copy as T;
            // A component: the same component on the copy.
            int index = go.m_components.IndexOf((Component)(object)original);
            return copy.m_components[index] as T;
        }

        // Copies a non-scene asset (Material, Texture, ...): all its fields.
        internal virtual Object CloneAsset()
        {
            Object copy = (Object)MemberwiseClone();
            copy.m_id = s_nextId++;
            copy.name = name + "(Clone)";
            return copy;
        }

        static GameObject CloneHierarchy(GameObject source)
        {
            var map = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = CloneNode(source, null, map, pairs);
            copy.m_placeholder = source.IsPlaceholder;
            copy.name = source.name + "(Clone)";
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            foreach (var pair in pairs)
                CopyFields(pair.Key, pair.Value, map);
            EngineLoop.Register(copy, true);
            return copy;
        }

        static GameObject CloneNode(GameObject source, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(source.name, false);
            map[source] = go;
            map[source.transform] = go.transform;
            go.m_activeSelf = source.m_activeSelf;
            go.m_tag = source.m_tag;
            go.layer = source.layer;
            go.m_placeholder = source.m_placeholder;
            go.m_container = source.m_container;
            Transform st = source.transform, t = go.transform;
            if (parent != null)
                t.SetParent(parent, false);
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            foreach (Component c in source.m_components)
            {
                if (c is Transform)
                    continue;
                Component cc = go.CreateComponent(c.GetType(), false);
                map[c] = cc;
                pairs.Add(new KeyValuePair<Component, Component>(c, cc));
            }
            foreach (Transform child in st.m_children)
                CloneNode(child.gameObject, t, map, pairs);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b)
                ((Behaviour)to).m_enabled = b.m_enabled;
            for (Type type = from.GetType(); type != null && !EngineLoop.IsBaseClass(type); type = type.BaseType)
            {
                bool engine = type.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!engine && !IsSerialized(f))
                        continue;
                    object value = CloneValue(f.GetValue(from), map, 0, out bool keep);
                    if (keep)
                        f.SetValue(to, value);
                }
            }
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0 || typeof(Delegate).IsAssignableFrom(f.FieldType))
                return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        static object CloneValue(object value, Dictionary<Object, Object> map, int depth, out bool keep)
        {
            keep = true;
            // A null field of a [Serializable] class type stays null in the copy here. Unity's
            // serializer does not keep null for such fields and gives the copy a new, default
            // instance.
            if (value == null || value is string || value.GetType().IsValueType)
                return value;
            if (value is Object o)
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type type = value.GetType();
            // Values nested deeper than seven levels below a field are dropped here. Unity's
            // serializer instead stops at its own depth limit of ten.
            if (depth > 6 || value is Delegate)
            {
                keep = false;
                return null;
            }
            // Arrays and lists of arrays or lists are copied element by element here. Unity does
            // not serialize such nested collections, so its copies leave those fields at their
            // defaults.
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CloneValue(array.GetValue(i), map, depth + 1, out _), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                    copy.Add(CloneValue(item, map, depth + 1, out _));
                return copy;
            }
            if ((type.Attributes & TypeAttributes.Serializable) != 0 && !(value is IEnumerable))
            {
                object copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (IsSerialized(f))
                        {
                            object v = CloneValue(f.GetValue(value), map, depth + 1, out bool k);
                            f.SetValue(copy, k ? v : null);
                        }
                return copy;
            }
            keep = false;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject?.transform; } }
        public string tag
        {
            get { return m_gameObject.tag; }
            set { m_gameObject.tag = value; }
        }

        internal override string GetName() { return m_gameObject != null ? m_gameObject.name : base.GetName(); }
        internal override void SetName(string value)
        {
            if (m_gameObject != null)
                m_gameObject.name = value;
            else
                base.SetName(value);
        }

        // The old shortcut properties to sibling components.
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }


        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
        public Component GetComponent(string type) { return m_gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
        public Component[] GetComponents(Type type) { return m_gameObject.GetComponents(type); }
        public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
        public Component GetComponentInChildren(Type type) { return m_gameObject.GetComponentInChildren(type); }
        public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return m_gameObject.GetComponentsInChildren(type, includeInactive); }
        public T GetComponentInParent<T>() { return m_gameObject.GetComponentInParent<T>(); }

        public void SendMessage(string methodName) { m_gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_gameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { m_gameObject.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { m_gameObject.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName) { m_gameObject.BroadcastMessage(methodName); }
        public void BroadcastMessage(string methodName, object parameter) { m_gameObject.BroadcastMessage(methodName, parameter); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { m_gameObject.BroadcastMessage(methodName, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { m_gameObject.BroadcastMessage(methodName, parameter, options); }
    }

    public class ScriptableObject : Object
    {
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1,
    }
}

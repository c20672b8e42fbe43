// Stand-in for the Unity engine: Object (names, fake-null after Destroy), Instantiate as a deep copy, Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        [NonSerialized] internal bool destroyed;
        public string name { get => GetName(); set => SetName(value); }
        internal virtual string GetName() => _name;
        internal virtual void SetName(string v) => _name = v;

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => o is Object u ? ReferenceEquals(this, u) : o == null && !Alive(this);
        public override int GetHashCode() => base.GetHashCode();

        // At the end of the frame.
        public static void Destroy(Object obj) { if (!ReferenceEquals(obj, null)) Engine.doomed.Add(obj); }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
        {
            var r = new List<T>();
            foreach (var go in Engine.Objects())
                if (includeInactive || go.activeInHierarchy)
                {
                    if (go is T g) r.Add(g);
                    foreach (var c in go.components) if (c is T t) r.Add(t);
                }
            return r.ToArray();
        }

        // A GameObject (or a component's) hierarchy is copied at the original's world place, as a root.
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject src = original as GameObject ?? ((Component)(Object)original).gameObject;
            var cp = new Copier();
            bool was = Engine.building;
            Engine.building = true;
            GameObject root;
            try
            {
                root = cp.Structure(src);
                foreach (var kv in cp.map.ToList()) if (kv.Key is Component) cp.Fields(kv.Key, kv.Value);
                root.name = src.name + "(Clone)";
                var st = src.transform;
                (root.transform.localPosition, root.transform.localScale, root.transform.localEulerAngles) = (st.position, st.lossyScale, st.eulerAngles);
            }
            finally { Engine.building = was; }
            Engine.Activate(root);
            return (T)(original is GameObject ? root : cp.map[original]);
        }

        // Copies a hierarchy; references to objects inside it are pointed at their copies.
        class Copier
        {
            internal readonly Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            internal GameObject Structure(GameObject src)
            {
                var go = new GameObject(src.name, src.transform.GetType());
                go.tag = src.tag; go._activeSelf = src.activeSelf;
                map[src] = go; map[src.transform] = go.transform;
                foreach (var c in src.components)
                    if (c is not Transform)
                    {
                        var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                        nc.gameObject = go; go.components.Add(nc); map[c] = nc;
                    }
                foreach (var ch in src.transform.children) Structure(ch.gameObject).transform.SetParent(go.transform, false);
                return go;
            }
            internal void Fields(object from, object to)
            {
                // Private fields are copied too, unlike Unity, which copies only public fields and
                // those marked SerializeField.
                for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType)
                            && Value(f.GetValue(from)) is var v && v != Skip) f.SetValue(to, v);
            }
            static readonly object Skip = new object();
            // Like Unity: a plain object that is not [Serializable] is not copied; the copy keeps its own initial value.
            object Value(object v)
            {
                if (v == null || v is string || v.GetType().IsValueType || v is Type) return v;
                if (map.TryGetValue(v, out var m)) return m;
                if (v is Object) return v;
                if (v is Array a)
                {
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(Value(a.GetValue(i)), i);
                    return na;
                }
                if (v is IList l && v.GetType().IsGenericType)
                {
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in l) nl.Add(Value(e));
                    return nl;
                }
                // Dictionaries are copied here. Unity does not serialize them, so a Unity clone
                // keeps the value its own initialiser gives.
                if (v is IDictionary d)
                {
                    var nd = (IDictionary)Activator.CreateInstance(v.GetType());
                    foreach (DictionaryEntry e in d) nd[e.Key] = Value(e.Value);
                    return nd;
                }
                if (v.GetType().IsDefined(typeof(SerializableAttribute), false) && v is not Delegate)
                {
                    var t = v.GetType();
                    var n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                        ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                    // Recording the copy makes every reference to the same object share one copy,
                    // whereas Unity's plain serialization gives each field a separate copy.
                    map[v] = n;
                    Fields(v, n);
                    return n;
                }
                return Skip;
            }
        }
    }
}

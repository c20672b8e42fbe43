// Stand-in for the Unity engine: GameObject, Component, Behaviour, Transform and RectTransform.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool _activeSelf = true, keep;
        [NonSerialized] internal string scene;
        /// <summary>
        /// Any string can be set as a tag here, while Unity throws when a tag not defined in the
        /// project is set.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            var tt = types.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            components.Add((Component)Activator.CreateInstance(tt, true));
            components[0].gameObject = this;
            Engine.Register(this);
            foreach (var t in types) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => !destroyed && _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (value == _activeSelf) return;
            var before = Engine.ActiveBehaviours(this);
            _activeSelf = value;
            if (value) Engine.Activate(this); else Engine.Deactivate(before);
        }

        public static GameObject Find(string path)
        {
            var parts = path.Trim('/').Split('/');
            foreach (var go in Engine.Objects())
            {
                if (!go.activeInHierarchy || go.name != parts[^1]) continue;
                Transform t = go.transform; int i = parts.Length - 1;
                while (i > 0 && t.parent != null && t.parent.name == parts[i - 1]) { t = t.parent; i--; }
                if (i == 0 && (!path.StartsWith("/") || t.parent == null)) return go;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type.IsInstanceOfType(transform)) return transform;
                var old = transform; var nt = (Transform)Activator.CreateInstance(type, true);
                nt.gameObject = this; components[0] = nt; nt.Adopt(old);
                return nt;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type t) => components.FirstOrDefault(c => !c.destroyed && t.IsInstanceOfType(c));
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var r = new List<T>();
            void Walk(GameObject g) { if (!includeInactive && !g.activeInHierarchy) return; r.AddRange(g.GetComponents<T>()); foreach (var c in g.transform.children) Walk(c.gameObject); }
            Walk(this);
            return r.ToArray();
        }
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent) { var c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
            return default;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject _gameObject;
        public GameObject gameObject { get => _gameObject; internal set => _gameObject = value; }
        internal virtual void OnAdded() { }
        public Transform transform => gameObject?.transform;
        internal override string GetName() => gameObject?.name;
        internal override void SetName(string v) => gameObject.name = v;
        public bool CompareTag(string t) => gameObject.tag == t;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        [NonSerialized] internal bool live;
        internal virtual void Enabled(bool on) { }
        bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set { if (_enabled == value) return; _enabled = value; Engine.EnabledChanged(this); }
        }
        public bool isActiveAndEnabled => _enabled && gameObject != null && gameObject.activeInHierarchy;
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform _parent;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition, localScale = Vector3.one, localEulerAngles;

        internal void Adopt(Transform o)
        {
            localPosition = o.localPosition; localScale = o.localScale; localEulerAngles = o.localEulerAngles;
            children = o.children; foreach (var c in children) c._parent = this;
            _parent = o._parent;
            if (_parent != null) _parent.children[_parent.children.IndexOf(o)] = this;
        }

        public Transform parent { get => _parent; set => SetParent(value, true); }
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == _parent) return;
            Vector3 pos = position, sc = lossyScale, eu = eulerAngles;
            var before = Engine.ActiveBehaviours(gameObject);
            _parent?.children.Remove(this);
            _parent = p;
            p?.children.Add(this);
            if (worldPositionStays) { position = pos; eulerAngles = eu; localScale = Div(sc, p == null ? Vector3.one : p.lossyScale, localScale); }
            Engine.Reparented(gameObject, before);
        }
        static Vector3 Div(Vector3 a, Vector3 b, Vector3 keep) => new Vector3(b.x != 0 ? a.x / b.x : keep.x, b.y != 0 ? a.y / b.y : keep.y, b.z != 0 ? a.z / b.z : keep.z);

        public Vector3 position
        {
            // Positions here ignore rotation, so a parent's angles never turn its children's
            // offsets, while Unity rotates them.
            get => _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition);
            set => localPosition = _parent == null ? value : Div(value - _parent.position, _parent.lossyScale, localPosition);
        }
        public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);
        public Vector3 eulerAngles
        {
            // Angles add component by component here, which matches Unity's composed rotations
            // only for turns about a single axis.
            get => _parent == null ? localEulerAngles : _parent.eulerAngles + localEulerAngles;
            set => localEulerAngles = _parent == null ? value : value - _parent.eulerAngles;
        }
        public void Translate(Vector3 v) => position += v;

        public Transform root => _parent == null ? this : _parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/')) { t = t.children.FirstOrDefault(c => c.name == part); if (t == null) return null; }
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f), sizeDelta = new Vector2(100, 100);
        /// <summary>
        /// anchoredPosition is localPosition here whatever the anchors are, while in Unity the two
        /// agree only when the anchor reference point lies at the parent's pivot.
        /// </summary>
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        Vector2 ParentSize => parent is RectTransform p ? p.rect.size : new Vector2(Screen.width, Screen.height);
        public Rect rect
        {
            get
            {
                var s = parent is not RectTransform && GetComponent<Canvas>() != null ? new Vector2(Screen.width, Screen.height) : sizeDelta + Vector2.Scale(anchorMax - anchorMin, ParentSize);
                return new Rect(-pivot.x * s.x, -pivot.y * s.y, s.x, s.y);
            }
        }
        // World-space rectangle used for UI hit tests.
        internal Rect WorldRect()
        {
            var r = rect; var ls = lossyScale; var p = position;
            return new Rect(p.x + r.x * Math.Abs(ls.x), p.y + r.y * Math.Abs(ls.y), r.width * Math.Abs(ls.x), r.height * Math.Abs(ls.y));
        }
    }
}

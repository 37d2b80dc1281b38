// Part of the plain stand-in for the Unity engine (Unity can't run here): GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal bool isPrefab;
        Transform tr;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool rect)
        {
            _name = name;
            tr = rect ? new RectTransform() : new Transform();
            Attach(tr);
            Host.objects.Add(this);
        }

        internal void Attach(Component c) { c.go = this; components.Add(c); }

        public Transform transform => tr;
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public bool CompareTag(string t) => tag == t;

        public bool activeSelf => activeSelfField;
        public bool activeInHierarchy => !destroyed && activeSelfField && (tr.par == null || tr.par.go.activeInHierarchy);
        public bool active { get => activeInHierarchy; set => SetActive(value); }

        /// <summary>
        /// A change of activity only leads to Awake on objects that become active and to dropped
        /// coroutines on ones that don't. The OnEnable and OnDisable calls Unity sends are not made
        /// here.
        /// </summary>
        public void SetActive(bool value)
        {
            if (destroyed || value == activeSelfField) return;
            activeSelfField = value;
            Host.ActivityChanged(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = tr; t != null; t = t.par)
                if (t.go.activeInHierarchy) { T c = t.go.GetComponent<T>(); if (c != null) return c; }
            return default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(includeInactive, c => { if (c is T t) list.Add(t); });
            return list.ToArray();
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var list = new List<Component>();
            Collect(includeInactive, c => { if (type.IsInstanceOfType(c)) list.Add(c); });
            return list.ToArray();
        }

        void Collect(bool includeInactive, Action<Component> add)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component c in components) add(c);
            foreach (Transform child in tr.children) child.go.Collect(includeInactive, add);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type need in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (need != null && GetComponent(need) == null) AddComponent(need);
            if (typeof(Transform).IsAssignableFrom(type))
            {
                // a RectTransform takes the place of the plain Transform
                if (type == typeof(RectTransform) && !(tr is RectTransform)) tr = tr.BecomeRect();
                return tr;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Host.Awaken(c);
            return c;
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!activeInHierarchy) return;
            if (!Host.Send(this, methodName, value, true) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!", this);
        }

        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Host.objects)
                if (go.tag == tag && Host.InScene(go) && go.activeInHierarchy) return go;
            return null;
        }
    }
}

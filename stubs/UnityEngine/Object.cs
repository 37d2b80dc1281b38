// Part of the plain stand-in for the Unity engine (Unity can't run here): Object, with Unity's null, Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal string _name;
        internal bool destroyed;

        public string name
        {
            get { return this is Component c ? c.go?._name : _name; }
            set { if (this is Component c) c.go._name = value; else _name = value; }
        }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        // Unity's null: a destroyed object equals null and is false
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override string ToString() => IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj)
        {
            if (!IsNull(obj) && !Host.pendingDestroy.Contains(obj)) Host.pendingDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            if (obj is GameObject go) Host.DestroyTree(go, true);
            else if (obj is Transform) Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
            else if (obj is Component c) { c.go.components.Remove(c); c.destroyed = true; Host.coroutines.RemoveAll(co => co.owner == c); }
            else obj.destroyed = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        // active scene objects only (any enabled state)
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in Host.objects.ToArray())
            {
                if (!Host.InScene(go) || !go.activeInHierarchy) continue;
                if (go is T g) found.Add(g);
                foreach (Component c in go.components) if (c is T t) found.Add(t);
            }
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object => Copy(original, false, default, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Copy(original, true, position, rotation);

        static T Copy<T>(T original, bool placed, Vector3 position, Quaternion rotation) where T : Object
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.go;
            // Any other Object, such as a ScriptableObject, throws here, while Unity's Instantiate
            // copies those too.
            if (src == null) throw new NotSupportedException("Instantiate copies GameObjects and Components only");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(src, map);
            copy._name = src._name + "(Clone)";
            copy.transform.position = placed ? position : src.transform.position;
            copy.transform.rotation = placed ? rotation : src.transform.rotation;
            foreach (var pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
            Host.Awaken(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src._name, src.transform is RectTransform);
            go.tag = src.tag;
            go.activeSelfField = src.activeSelfField;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cc = CopyTree(child.go, map);
                cc.transform.par = go.transform;
                go.transform.children.Add(cc.transform);
                cc.transform.lp = child.lp;
                cc.transform.lr = child.lr;
            }
            return go;
        }

        // Fields of the engine's own base classes are bookkeeping; only `enabled` is carried over.
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            // Private fields are copied as well, unless marked [NonSerialized]. Unity's
            // Instantiate carries over only serialized fields, so a private field without
            // [SerializeField] is not copied there.
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(to, CopyValue(f.GetValue(from), map));
            if (from is Behaviour b) ((Behaviour)to)._enabled = b._enabled;
        }

        // Object references inside the copy are re-pointed; arrays, lists, dictionaries and [Serializable] classes are copied.
        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            Type t = v.GetType();
            if (t.IsValueType || v is string || v is Delegate) return v;
            if (map.TryGetValue(v, out object done)) return done;
            if (v is Object) return v;
            if (v is Array a && a.Rank == 1)
            {
                var c = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = c;
                for (int i = 0; i < a.Length; i++) c.SetValue(CopyValue(a.GetValue(i), map), i);
                return c;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                map[v] = l;
                foreach (object item in (IList)v) l.Add(CopyValue(item, map));
                return l;
            }
            // Dictionary contents are copied entry by entry here, though Unity's serializer does
            // not serialize Dictionary fields and so Unity's Instantiate does not carry them over.
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                var d = (IDictionary)Activator.CreateInstance(t);
                map[v] = d;
                foreach (DictionaryEntry e in (IDictionary)v) d[CopyValue(e.Key, map)] = CopyValue(e.Value, map);
                return d;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System"))
            {
                object c = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
                map[v] = c;
                for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
                    foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(c, CopyValue(f.GetValue(v), map));
                return c;
            }
            return v;
        }
    }
}

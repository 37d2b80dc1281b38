// Part of the plain stand-in for the Unity engine (Unity can't run here): Host plays the Unity player (loading, frames, messages, destroys).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool loaded;
        static int frame;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void BeginScene() => UnloadScene();

        public static void LoadScene()
        {
            loaded = true;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.par == null) Awaken(go);
        }

        public static void Frame(float dt = 1f / 30f)
        {
            frame++;
            Time.Advance(dt);
            var comps = new List<Component>();
            foreach (GameObject go in objects.ToArray()) comps.AddRange(go.components);
            foreach (Component c in comps) if (Live(c)) Begin(c);
            if (loaded && Time.deltaTime > 0f)
            {
                // FixedUpdate runs exactly once per frame with that frame's own step, and only
                // after LoadScene while time moves. Unity instead runs it at a fixed timestep,
                // which can mean several calls or none in a frame.
                Each(comps, "FixedUpdate");
                Physics.Step(Time.deltaTime);
            }
            Each(comps, "Update");
            foreach (Coroutine co in coroutines.ToArray())
                if (coroutines.Contains(co) && co.lastFrame != frame && Time.now + 1e-6 >= co.resumeAt) Advance(co);
            Each(comps, "LateUpdate");
            while (pendingDestroy.Count > 0)
            {
                Object o = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                Object.DestroyImmediate(o);
            }
            Input.EndFrame();
        }

        public static void Run(float seconds)
        {
            const float dt = 1f / 30f;
            for (double t = 0; t < seconds - 1e-6; t += dt) Frame(dt);
        }

        public static void UnloadScene()
        {
            foreach (GameObject go in objects.ToArray()) DestroyTree(go, false);
            objects.Clear();
            pendingDestroy.Clear();
            coroutines.Clear();
            loaded = false;
            frame = 0;
            Time.Clear();
            Input.Clear();
            PlayerPrefs.Forget();
            Application.isQuitRequested = false;
            // the other engine parts (physics, audio, social...) each reset through an internal static Reset()
            foreach (Type t in typeof(Host).Assembly.GetTypes())
                t.GetMethod("Reset", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null)?.Invoke(null, null);
        }

        public static void KeyDown(KeyCode key) => Input.Press(key);
        public static void KeyUp(KeyCode key) => Input.Release(key);

        public static GameObject MakePrefab(GameObject root)
        {
            root.isPrefab = true;
            root.transform.SetParent(null, true);
            coroutines.RemoveAll(co => !InScene(co.owner.go));
            return root;
        }

        internal static bool Send(GameObject go, string method, object arg, bool includeDisabled)
        {
            bool any = false;
            foreach (Component c in go.components.ToArray())
                if (!c.destroyed && (includeDisabled || !(c is Behaviour b) || b._enabled))
                    any |= Call(c, method, arg);
            return any;
        }

        internal static bool InScene(GameObject go)
        {
            if (go == null) return false;
            Transform t = go.transform;
            while (t.par != null) t = t.par;
            return !t.go.isPrefab;
        }

        // Awake, once, to the components of active scene objects after loading
        internal static void Awaken(GameObject go)
        {
            if (!loaded || !go.activeInHierarchy || !InScene(go)) return;
            foreach (Component c in go.components.ToArray()) Awaken(c);
            foreach (Transform child in go.transform.children.ToArray()) Awaken(child.go);
        }

        internal static void Awaken(Component c)
        {
            if (c.awoken || c.destroyed || !loaded || !c.go.activeInHierarchy || !InScene(c.go)) return;
            c.awoken = true;
            Call(c, "Awake", null);
        }

        internal static void ActivityChanged(GameObject go)
        {
            if (go.activeInHierarchy) Awaken(go);
            else coroutines.RemoveAll(co => co.owner.destroyed || !co.owner.go.activeInHierarchy);
        }

        internal static void DestroyTree(GameObject go, bool detach)
        {
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.go, false);
            if (detach) go.transform.par?.children.Remove(go.transform);
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
            coroutines.RemoveAll(co => co.owner.go == null || co.owner.destroyed);
        }

        static bool Live(Component c) => !c.destroyed && c.awoken && (!(c is Behaviour b) || b._enabled) && c.go.activeInHierarchy && InScene(c.go);

        static void Begin(Component c)
        {
            if (c.started) return;
            c.started = true;
            Call(c, "Start", null);
        }

        static void Each(List<Component> comps, string method)
        {
            foreach (Component c in comps)
                if (Live(c) && Find(c.GetType(), method) != null) { Begin(c); if (Live(c)) Call(c, method, null); }
        }

        internal static void Advance(Coroutine co)
        {
            co.lastFrame = frame;
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e, co.owner); more = false; }
            if (!more) { coroutines.Remove(co); return; }
            // Any yield other than WaitForSeconds, a yielded Coroutine included, resumes on the
            // next frame. Unity would wait for a yielded coroutine to finish first.
            co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
        }

        // a message is found by name on the class and its bases, private or public, with 0 or 1 parameter
        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null && t != typeof(Object); t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition) { m = mi; break; }
            return methods[(type, name)] = m;
        }

        static bool Call(Component c, string method, object arg)
        {
            MethodInfo m = Find(c.GetType(), method);
            if (m == null) return false;
            try
            {
                object r = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null);
                // Any message returning an IEnumerator starts a coroutine here, Update included.
                // Unity allows this only for some messages, such as Start.
                if (r is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (Exception e) { Debug.LogException(e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e, c); }
            return true;
        }
    }
}

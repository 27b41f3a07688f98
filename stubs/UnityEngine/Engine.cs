// Stand-in for the game engine's player loop (UnityEngine): scenes in build order, the frame step
// that calls Awake, Start and Update, coroutines, animators, end-of-frame destruction and scene
// loading. host/ and the tests step it; the networking and web stand-ins post their results to it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        internal float resumeAt;
        internal bool done;
        internal int frame;
    }

    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Animator> animators = new List<Animator>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<Action> posted = new List<Action>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static bool building;
        internal static string pendingScene;

        public static int Frame { get; private set; }
        public static bool QuitRequested { get; internal set; }
        public static string SceneName { get; private set; }
        /// <summary>The frame at whose end the scene was loaded (0: before the first frame).</summary>
        public static int SceneFrame { get; private set; }

        /// <summary>Registers a scene in build order; build makes its objects in code.</summary>
        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        public static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }
        public static string SceneNameAt(int index) { return scenes[index].Key; }

        /// <summary>Thread-safe: runs the action on the main thread at the start of the next frame.</summary>
        public static void Post(Action action) { lock (posted) posted.Add(action); }

        /// <summary>Loads a scene at once (the host's start); scripts load through Application.LoadLevel.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject root in roots.ToArray())
                if (!root.kept && !root.isAsset) DestroyNow(root);
            int index = SceneIndex(name);
            SceneName = name;
            SceneFrame = Frame;
            Application.loadedLevel = index;
            Application.loadedLevelName = name;
            building = true;
            try { scenes[index].Value(); }
            finally { building = false; }
            foreach (GameObject root in roots.ToArray())
                if (!root.kept && !root.isAsset) Awaken(root);
        }

        public static void Step(float dt)
        {
            Frame++;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Action[] actions;
            lock (posted) { actions = posted.ToArray(); posted.Clear(); }
            foreach (Action a in actions) Guard(a);

            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.awoken && !b.started && Live(b) && b.enabled) { b.started = true; Call(b, "Start", null); }
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && Live(b) && b.enabled) Call(b, "Update", null);
            foreach (Coroutine c in coroutines.ToArray())
                if (coroutines.Contains(c)) Resume(c);
            foreach (Animator a in animators.ToArray()) Guard(a.Tick);

            foreach (Object o in pendingDestroy.ToArray())
            {
                if (o is GameObject g) DestroyNow(g);
                else if (o is Component c) { c.gameObject.components.Remove(c); Forget(c); }
                else o.destroyed = true;
            }
            pendingDestroy.Clear();
            Input.EndFrame();
            PlayerPrefs.Flush();
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadScene(scene);
            }
        }

        static bool Live(MonoBehaviour b) { return !b.destroyed && !b.gameObject.isAsset && b.gameObject.activeInHierarchy; }

        internal static void Register(MonoBehaviour b) { if (!behaviours.Contains(b)) behaviours.Add(b); }

        internal static IEnumerable<GameObject> Walk(GameObject g)
        {
            yield return g;
            foreach (Transform child in g.transform.children.ToArray())
                foreach (GameObject d in Walk(child.gameObject)) yield return d;
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            return roots.ToArray().Where(r => !r.destroyed && !r.isAsset).SelectMany(Walk);
        }

        internal static void Awaken(GameObject g)
        {
            if (g.isAsset) return;
            foreach (GameObject d in Walk(g))
                if (d.activeInHierarchy)
                    foreach (MonoBehaviour b in d.components.OfType<MonoBehaviour>().ToArray())
                        if (!b.awoken) CallAwake(b);
        }

        /// <summary>
        /// OnEnable runs only here, once, right after Awake. A script that is disabled or
        /// deactivated and then made active again gets no further OnEnable, unlike Unity, which
        /// calls OnEnable each time a script becomes enabled and active.
        /// </summary>
        internal static void CallAwake(MonoBehaviour b)
        {
            b.awoken = true;
            Call(b, "Awake", null);
            if (b.enabled) Call(b, "OnEnable", null);
        }

        /// <summary>
        /// Destroyed objects get no OnDisable or OnDestroy call in this stub, unlike Unity, which
        /// calls both on the scripts it destroys. Here the components are only marked destroyed and
        /// dropped from the behaviour, coroutine and animator lists.
        /// </summary>
        static void DestroyNow(GameObject g)
        {
            foreach (GameObject d in Walk(g).ToArray())
            {
                d.destroyed = true;
                foreach (Component c in d.components) Forget(c);
            }
            if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
            roots.Remove(g);
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour b) { behaviours.Remove(b); coroutines.RemoveAll(r => r.owner == b); }
            if (c is Animator a) animators.Remove(a);
        }

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == args) return m;
            return null;
        }

        /// <summary>Calls a script's method by name, as the engine does; false when it has none.
        /// A script's exception is logged and the frame goes on.</summary>
        public static bool Call(object target, string name, object[] args)
        {
            MethodInfo m = FindMethod(target.GetType(), name, args == null ? 0 : args.Length);
            if (m == null) return false;
            object result = null;
            Guard(() => result = m.Invoke(m.IsStatic ? null : target, args));
            if (result is IEnumerator routine && target is MonoBehaviour b) StartCoroutine(b, routine);
            return true;
        }

        public static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Debug.LogException(e);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, frame = -1 };
            c.stack.Push(routine);
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        static void Resume(Coroutine c)
        {
            if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { Finish(c); return; }
            if (c.frame == Frame) return;
            if (c.waitFor is WaitForSeconds && Time.time < c.resumeAt) return;
            if (c.waitFor is WWW www && !www.isDone) return;
            if (c.waitFor is Coroutine inner && !inner.done) return;
            c.waitFor = null;
            c.frame = Frame;
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool more = false;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(c); return; }
                if (!more) { c.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.waitFor = y;
                if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
                return;
            }
            Finish(c);
        }

        static void Finish(Coroutine c) { c.done = true; coroutines.Remove(c); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        /// <summary>
        /// These are writable fields that Step sets, whereas in Unity they are read-only properties
        /// kept by the engine.
        /// </summary>
        public static float deltaTime, time;
        public static float timeScale = 1;
    }
}

// Stand-in for the Unity engine's player loop: the scene's roots, the MonoBehaviour messages in
// Unity's order (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy), coroutines,
// Invoke, delayed Destroy and the work that other threads hand to the main thread. The host (the
// Player, or a test) calls Frame() about thirty times a second.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs only when the host calls Frame, on one thread. There is no FixedUpdate, physics or
    /// rendering step, and Update and LateUpdate follow the order in which behaviours were
    /// awakened; no script execution order is read.
    /// </summary>
    public static class Engine
    {
        private class Timer
        {
            public MonoBehaviour Owner;
            public string Method;
            public Action Action;
            public float Due;
            public float Repeat;
        }

        private static readonly List<GameObject> _roots = new List<GameObject>();
        private static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        private static readonly HashSet<Component> _awake = new HashSet<Component>();
        private static readonly HashSet<Component> _started = new HashSet<Component>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<Timer> _timers = new List<Timer>();
        private static readonly List<Object> _destroyQueue = new List<Object>();
        private static readonly ConcurrentQueue<Action> _posted = new ConcurrentQueue<Action>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> _methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Set by Application.Quit; the host ends its loop.</summary>
        public static bool QuitRequested { get; internal set; }

        public static IReadOnlyList<GameObject> Roots { get { return _roots; } }

        /// <summary>Runs an action on the main thread at the start of the next frame.</summary>
        public static void Post(Action action) { _posted.Enqueue(action); }

        /// <summary>Runs one frame of the player loop; deltaTime is in seconds.</summary>
        public static void Frame(float deltaTime)
        {
            Time.Advance(deltaTime);
            while (_posted.TryDequeue(out var action)) Guard(action);

            foreach (var b in _behaviours.ToArray())
            {
                if (!Runs(b) || _started.Contains(b)) continue;
                _started.Add(b);
                // Start is invoked like any other message, so a Start written as a coroutine,
                // returning IEnumerator, never runs its body here, whereas Unity runs it as a
                // coroutine.
                Call(b, "Start", null);
            }
            foreach (var b in _behaviours.ToArray())
                if (Runs(b) && _started.Contains(b)) Call(b, "Update", null);

            foreach (var t in _timers.ToArray())
            {
                if (!_timers.Contains(t) || t.Due > Time.time) continue;
                if (t.Owner != null && (t.Owner.destroyed || !t.Owner.gameObject.activeInHierarchy)) continue;
                if (t.Repeat > 0f) t.Due += t.Repeat; else _timers.Remove(t);
                if (t.Action != null) Guard(t.Action);
                else Call(t.Owner, t.Method, null);
            }

            ResumeCoroutines();
            foreach (var b in _behaviours.ToArray())
                if (Runs(b) && _started.Contains(b)) Call(b, "LateUpdate", null);

            while (_destroyQueue.Count > 0)
            {
                var batch = _destroyQueue.ToArray();
                _destroyQueue.Clear();
                foreach (var o in batch) DestroyNow(o);
            }
        }

        /// <summary>Destroys every object and forgets all pending work, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (var root in _roots.ToArray()) DestroyNow(root);
            _roots.Clear(); _behaviours.Clear(); _awake.Clear(); _started.Clear();
            _coroutines.Clear(); _timers.Clear(); _destroyQueue.Clear();
            while (_posted.TryDequeue(out _)) { }
            QuitRequested = false;
            Time.Reset();
        }

        private static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        #region scene
        internal static void AddRoot(GameObject go) { if (!_roots.Contains(go)) _roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { _roots.Remove(go); }

        internal static bool IsAwake(Component c) { return _awake.Contains(c); }

        internal static void Awaken(Component c)
        {
            if (!(c is MonoBehaviour b) || _awake.Contains(c)) return;
            _awake.Add(c);
            _behaviours.Add(b);
            Call(b, "Awake", null);
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable", null);
        }

        internal static void Activated(GameObject go)
        {
            foreach (var g in go.SelfAndDescendants().ToArray())
            {
                if (!g.activeInHierarchy) continue;
                foreach (var c in g.components.ToArray())
                {
                    if (!_awake.Contains(c)) Awaken(c);
                    else if (c is MonoBehaviour b && b.enabled) Call(b, "OnEnable", null);
                }
            }
        }

        internal static void Deactivated(IEnumerable<GameObject> wereActive)
        {
            foreach (var g in wereActive)
            {
                if (g.activeInHierarchy) continue;
                foreach (var c in g.components.ToArray())
                {
                    if (!(c is MonoBehaviour b) || !_awake.Contains(b)) continue;
                    StopCoroutines(b);
                    if (b.enabled) Call(b, "OnDisable", null);
                }
            }
        }

        internal static void HierarchyChanged(GameObject go, bool wasActive)
        {
            if (!wasActive && go.activeInHierarchy) Activated(go);
            else if (wasActive && !go.activeInHierarchy) Deactivated(go.SelfAndDescendants().ToArray());
        }

        internal static void QueueDestroy(Object o) { if (!_destroyQueue.Contains(o)) _destroyQueue.Add(o); }

        internal static void After(float seconds, Action action)
        {
            _timers.Add(new Timer { Action = action, Due = Time.time + seconds });
        }

        internal static void DestroyNow(Object o)
        {
            if (o == null) return;
            if (o is GameObject go)
            {
                foreach (var g in go.SelfAndDescendants().Reverse().ToArray())
                {
                    bool active = g.activeInHierarchy;
                    foreach (var c in g.components.ToArray()) DestroyComponent(c, active);
                    g.destroyed = true;
                }
                var t = go.transform;
                if (t.parent != null) t.parent.children.Remove(t);
                _roots.Remove(go);
            }
            else if (o is Transform)
            {
                DestroyNow(((Transform)o).gameObject);
            }
            else if (o is Component c)
            {
                if (c.gameObject != null) c.gameObject.components.Remove(c);
                DestroyComponent(c, c.gameObject != null && c.gameObject.activeInHierarchy);
            }
            else
            {
                o.destroyed = true;
            }
        }

        private static void DestroyComponent(Component c, bool active)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour b && _awake.Contains(b))
            {
                if (active && b.enabled) Call(b, "OnDisable", null);
                Call(b, "OnDestroy", null);
                StopCoroutines(b);
                CancelInvoke(b, null);
                _behaviours.Remove(b);
                _awake.Remove(b);
                _started.Remove(b);
            }
            c.destroyed = true;
        }
        #endregion

        #region messages
        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            var key = (type, name, args);
            if (_methods.TryGetValue(key, out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args && !m.IsGenericMethodDefinition);
            }
            _methods[key] = found;
            return found;
        }

        /// <summary>Calls the named method of a behaviour (with no argument, or with one); true if it has one.</summary>
        internal static bool Call(Component target, string method, object arg)
        {
            var type = target.GetType();
            var m = arg != null ? FindMethod(type, method, 1) ?? FindMethod(type, method, 0) : FindMethod(type, method, 0) ?? FindMethod(type, method, 1);
            if (m == null) return false;
            try
            {
                m.Invoke(target, m.GetParameters().Length == 0 ? new object[0] : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            return true;
        }
        #endregion

        #region coroutines and invoke
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { Owner = owner, Routine = routine };
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                co.Done = true;
                return co;
            }
            _coroutines.Add(co);
            Step(co);
            return co;
        }

        /// <summary>Runs a coroutine to its next yield; it resumes when its WaitForSeconds is over, else at the next frame.</summary>
        private static void Step(Coroutine co)
        {
            bool more;
            try { more = co.Routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { Finish(co); return; }
            // Only WaitForSeconds delays. Any other yielded value, such as a Coroutine or a nested
            // IEnumerator, resumes at the next frame, whereas Unity would wait for that coroutine
            // to finish.
            co.WaitUntil = co.Routine.Current is WaitForSeconds w ? Time.time + w.Seconds : 0f;
            co.LastFrame = Time.frameCount;
        }

        private static void Finish(Coroutine co)
        {
            co.Done = true;
            _coroutines.Remove(co);
        }

        private static void ResumeCoroutines()
        {
            foreach (var co in _coroutines.ToArray())
                if (!co.Done && co.LastFrame != Time.frameCount && Time.time >= co.WaitUntil) Step(co);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var co in _coroutines.Where(c => c.Owner == (object)owner).ToArray()) Finish(co);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            _timers.Add(new Timer { Owner = owner, Method = method, Due = Time.time + time, Repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            _timers.RemoveAll(t => t.Owner == (object)owner && (method == null || t.Method == method));
        }
        #endregion
    }
}

// Stand-in for the Unity player loop (Unity itself is not rebuilt): the scene's roots, Awake/Start/Update, coroutines,
// Invoke, delayed Destroy, messages by name and `await` continuations, all stepped by Frame() at a fixed 1/60 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    // what a stand-in component does each frame (video, animation events, tweens)
    internal interface IFrameTick
    {
        void Tick();
    }

    public static class Engine
    {
        /// <summary>
        /// Every frame advances time by exactly this step, unlike Unity, where deltaTime follows
        /// the real time each frame took.
        /// </summary>
        public const float FrameTime = 1f / 60f;

        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
        static readonly List<Action> frameHooks = new List<Action>();
        static readonly FrameContext context = new FrameContext();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static IReadOnlyList<GameObject> Roots => roots;

        // Clears the scene and every schedule, and sets time back to 0 (a fresh start of the player).
        public static void Reset()
        {
            foreach (var r in roots.ToArray()) MarkDestroyed(r, false);
            roots.Clear();
            routines.Clear();
            invokes.Clear();
            destroys.Clear();
            frameHooks.Clear();
            context.Clear();
            Time.Reset();
            // The random generator gets the same fixed seed on every Reset, unlike Unity, which
            // seeds it differently at each start of the player.
            Random.InitState(12345);
        }

        // Adds a root built by the host to the scene: Awake for every active object first, Start on the first frame.
        public static void Load(GameObject root)
        {
            SynchronizationContext.SetSynchronizationContext(context);
            roots.Add(root);
            JoinScene(root);
        }

        internal static void JoinScene(GameObject go)
        {
            if (go.transform.parent == null && !roots.Contains(go)) roots.Add(go);
            Mark(go);
            Wake(go);
        }

        static void Mark(GameObject go)
        {
            go.inScene = true;
            foreach (var c in go.transform.children) Mark(c.gameObject);
        }

        internal static void AddFrameHook(Action hook) => frameHooks.Add(hook);

        // whether that hook is still registered (Reset clears them), so that a stand-in can add its hook again lazily
        internal static bool HasFrameHook(Action hook) => frameHooks.Contains(hook);

        // Runs one frame of 1/60 s.
        public static void Frame()
        {
            SynchronizationContext.SetSynchronizationContext(context);
            Time.Advance(FrameTime);
            var comps = new List<Component>();
            foreach (var r in roots.ToArray()) Collect(r, comps);

            foreach (var c in comps)
            {
                if (c is MonoBehaviour mb && !mb.started && !mb.destroyed && mb.awoken && mb.enabled && mb.go.activeInHierarchy)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }

            foreach (var inv in invokes.ToArray())
            {
                if (inv.time <= Time.time && invokes.Remove(inv) && !inv.owner.destroyed)
                    Call(inv.owner, inv.method);
            }

            // Only Update is sent in this pass; this stub never calls FixedUpdate or LateUpdate,
            // which Unity also calls on enabled behaviours.
            foreach (var c in comps)
            {
                if (c.destroyed || !c.go.activeInHierarchy) continue;
                if (c is MonoBehaviour mb)
                {
                    if (mb.started && mb.enabled) Call(mb, "Update");
                }
                else if (c is IFrameTick t) Guard(t.Tick);
            }

            foreach (var co in routines.ToArray())
            {
                if (co.done || co.lastFrame == Time.frameCount) continue;
                if (co.waitFor != null && !IsDone(co.waitFor)) continue;
                Step(co);
            }

            foreach (var hook in frameHooks.ToArray()) Guard(hook);
            context.Run();

            foreach (var d in destroys.ToArray())
            {
                if (d.time <= Time.time && destroys.Remove(d)) DestroyNow(d.obj);
            }
        }

        // Runs frames for the given simulated seconds.
        public static void Run(float seconds)
        {
            int n = Mathf.Max(1, Mathf.RoundToInt(seconds / FrameTime));
            for (int i = 0; i < n; i++) Frame();
        }

        static void Collect(GameObject go, List<Component> list)
        {
            if (!go.activeInHierarchy) return;
            list.AddRange(go.components);
            foreach (var c in go.transform.children) Collect(c.gameObject, list);
        }

        // Every component of the active scene, depth first in scene order.
        public static List<Component> ActiveComponents()
        {
            var list = new List<Component>();
            foreach (var r in roots) Collect(r, list);
            return list;
        }

        // Awake (and OnEnable) for the components of an active scene subtree that have not had it.
        internal static void Wake(GameObject go)
        {
            if (!go.inScene || !go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed)
                {
                    mb.awoken = true;
                    Call(mb, "Awake");
                    if (mb.enabled) Call(mb, "OnEnable");
                }
            }
            foreach (var c in go.transform.children.ToArray()) Wake(c.gameObject);
        }

        internal static void ActivityChanged(GameObject go, bool wasActive)
        {
            if (!go.inScene) return;
            if (go.activeInHierarchy && !wasActive)
            {
                WakeOrEnable(go);
            }
            else if (!go.activeInHierarchy && wasActive)
            {
                Disable(go);
            }
        }

        static void WakeOrEnable(GameObject go)
        {
            if (!go.active) return;
            foreach (var c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    if (!mb.awoken)
                    {
                        mb.awoken = true;
                        Call(mb, "Awake");
                    }
                    if (mb.enabled) Call(mb, "OnEnable");
                }
            }
            foreach (var c in go.transform.children.ToArray()) WakeOrEnable(c.gameObject);
        }

        static void Disable(GameObject go)
        {
            if (!go.active) return;
            foreach (var c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    StopAllCoroutines(mb);
                    if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
                }
            }
            foreach (var c in go.transform.children.ToArray()) Disable(c.gameObject);
        }

        // ---- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine, lastFrame = -1 };
            routines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            co.lastFrame = Time.frameCount;
            co.waitFor = null;
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                co.done = true;
                routines.Remove(co);
                return;
            }
            object y = co.routine.Current;
            if (y is IEnumerator nested) y = StartCoroutine(co.owner, nested);
            co.waitFor = y;
        }

        static bool IsDone(object wait)
        {
            switch (wait)
            {
                case Coroutine c: return c.done;
                case AsyncOperation op: return op.isDone;
                // In this stub any other yielded value, such as a WaitForSeconds, resumes the
                // coroutine on the next frame. Unity waits until that instruction is satisfied.
                default: return true;
            }
        }

        internal static void StopCoroutine(Coroutine co)
        {
            if (co == null) return;
            co.done = true;
            routines.Remove(co);
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (var co in routines.ToArray())
            {
                if (co.owner == (object)owner) StopCoroutine(co);
            }
        }

        // ---- Invoke

        internal static void Invoke(MonoBehaviour owner, string method, float delay) => invokes.Add((owner, method, Time.time + delay));

        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));

        // ---- Destroy

        internal static void Destroy(Object obj, float t)
        {
            if ((object)obj == null || obj.destroyed) return;
            destroys.Add((obj, Time.time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                go.transform.parentT?.children.Remove(go.transform);
                go.transform.parentT = null;
                roots.Remove(go);
                MarkDestroyed(go, true);
            }
            else if (obj is Component c)
            {
                c.go.components.Remove(c);
                Finish(c, true);
            }
            else obj.destroyed = true;
        }

        static void MarkDestroyed(GameObject go, bool callbacks)
        {
            foreach (var c in go.components.ToArray()) Finish(c, callbacks);
            foreach (var ch in go.transform.children.ToArray()) MarkDestroyed(ch.gameObject, callbacks);
            go.destroyed = true;
        }

        static void Finish(Component c, bool callbacks)
        {
            if (c is MonoBehaviour mb)
            {
                StopAllCoroutines(mb);
                invokes.RemoveAll(i => i.owner == (object)mb);
                if (callbacks && mb.awoken) Call(mb, "OnDestroy");
            }
            c.destroyed = true;
        }

        // ---- messages by name (reach private methods, as Unity's do)

        static MethodInfo Find(Type type, string name, int argCount)
        {
            if (methods.TryGetValue((type, name + argCount), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
            {
                foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name == name && mi.GetParameters().Length == argCount)
                    {
                        m = mi;
                        break;
                    }
                }
            }
            methods[(type, name + argCount)] = m;
            return m;
        }

        static void Call(Component target, string name)
        {
            var m = Find(target.GetType(), name, 0);
            // The return value is dropped, so a Start that returns IEnumerator only builds its
            // enumerator and never runs it, unlike Unity, which runs such a Start as a coroutine.
            if (m != null) Guard(() => m.Invoke(target, null));
        }

        internal static void SendMessage(GameObject go, string name, object value)
        {
            foreach (var c in go.components.ToArray())
            {
                var m = value == null ? Find(c.GetType(), name, 0) ?? Find(c.GetType(), name, 1) : Find(c.GetType(), name, 1);
                // A message that no component answers is skipped silently, unlike Unity's
                // SendMessage with its default options, which logs an error when there is no
                // receiver.
                if (m == null) continue;
                object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
                Guard(() => m.Invoke(c, args));
            }
        }

        static void Guard(Action a)
        {
            try
            {
                a();
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        // runs the continuations of `await` in the game's async methods on the frame loop, as Unity's context does
        sealed class FrameContext : SynchronizationContext
        {
            readonly List<(SendOrPostCallback cb, object state)> queue = new List<(SendOrPostCallback, object)>();

            public override void Post(SendOrPostCallback d, object state)
            {
                lock (queue) queue.Add((d, state));
            }

            public override void Send(SendOrPostCallback d, object state) => d(state);

            public void Run()
            {
                (SendOrPostCallback cb, object state)[] now;
                lock (queue)
                {
                    now = queue.ToArray();
                    queue.Clear();
                }
                foreach (var (cb, state) in now) Guard(() => cb(state));
            }

            public void Clear()
            {
                lock (queue) queue.Clear();
            }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; protected internal set; }
    }
}

// Stand-in for Unity's player loop (engine not available here): a stand-in-only API that runs frames on a simulated clock.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        public static event Action OnReset;
        public static event Action OnFrame;

        static MainThreadContext context;
        static readonly Dictionary<(Type, string), Object> placeholders = new Dictionary<(Type, string), Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static IEnumerable<GameObject> SceneRoots => GameObject.scene.Where(g => g.transform.parent is null).ToList();

        public static void Reset()
        {
            foreach (var go in GameObject.scene.ToArray()) go.DestroyTree(false);
            GameObject.scene.Clear();
            placeholders.Clear();
            Time.time = 0;
            Time.deltaTime = 0;
            context = new MainThreadContext();
            SynchronizationContext.SetSynchronizationContext(context);
            PlayerPrefs.Drop();
            OnReset?.Invoke();
        }

        public static void Frame(float dt = 1f / 30)
        {
            Time.time += dt;
            Time.deltaTime = dt;
            if (context == null)
            {
                context = new MainThreadContext();
                SynchronizationContext.SetSynchronizationContext(context);
            }
            context.Drain();
            if (OnFrame != null)
                foreach (Action a in OnFrame.GetInvocationList()) Guard(a);
            var behaviours = LiveBehaviours().ToList();
            foreach (var b in behaviours)
            {
                if (b.destroyed || !b.isActiveAndEnabled) continue;
                if (!b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
                if (!b.destroyed && b.isActiveAndEnabled) Call(b, "Update");
            }
            foreach (var b in behaviours)
                if (!b.destroyed && b.isActiveAndEnabled) Call(b, "LateUpdate");
        }

        public static void Run(float seconds, float dt = 1f / 30)
        {
            var end = Time.time + seconds - dt / 2;
            do Frame(dt); while (Time.time < end);
        }

        public static void Quit()
        {
            foreach (var b in LiveBehaviours().ToList()) Call(b, "OnApplicationQuit");
        }

        public static Object LoadPlaceholder(Type type, string name)
        {
            if (placeholders.TryGetValue((type, name), out var found) && !found.destroyed) return found;
            Object o;
            if (type == typeof(GameObject)) o = new GameObject(name, false) { placeholder = true };
            else
            {
                o = (Object)Activator.CreateInstance(type, true);
                o.name = name;
            }
            placeholders[(type, name)] = o;
            return o;
        }

        static IEnumerable<MonoBehaviour> LiveBehaviours()
        {
            foreach (var go in GameObject.scene.ToList())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.components.ToList())
                    if (c is MonoBehaviour mb && mb.enabled) yield return mb;
            }
        }

        internal static void Awake(Component c)
        {
            c.awoken = true;
            if (c is MonoBehaviour mb) Call(mb, "Awake");
        }

        internal static void Destroyed(Component c)
        {
            if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
        }

        // Unity finds its messages by name on the behaviour's own class first, private ones included.
        static void Call(MonoBehaviour b, string message)
        {
            var type = b.GetType();
            if (!methods.TryGetValue((type, message), out var m))
            {
                for (var t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(type, message)] = m;
            }
            if (m == null) return;
            // A Start declared to return IEnumerator is invoked here but its body never runs;
            // Unity starts it as a coroutine.
            try { m.Invoke(b, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
        }

        static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        // The main thread's SynchronizationContext: work posted to it runs in the next Engine.Frame.
        sealed class MainThreadContext : SynchronizationContext
        {
            readonly Queue<(SendOrPostCallback, object)> queue = new Queue<(SendOrPostCallback, object)>();

            public override void Post(SendOrPostCallback d, object state)
            {
                lock (queue) queue.Enqueue((d, state));
            }

            /// <summary>
            /// Runs the callback at once on whatever thread calls it; Unity's context does that
            /// only on the main thread and otherwise queues the work and waits for the main loop.
            /// </summary>
            public override void Send(SendOrPostCallback d, object state) => d(state);

            public override SynchronizationContext CreateCopy() => this;

            public void Drain()
            {
                // Work posted while draining runs in this same pass, whereas Unity's context
                // leaves work posted during its pass for the next frame.
                while (true)
                {
                    (SendOrPostCallback d, object state) item;
                    lock (queue)
                    {
                        if (queue.Count == 0) return;
                        item = queue.Dequeue();
                    }
                    try { item.d(item.state); }
                    catch (Exception e) { Debug.LogException(e); }
                }
            }
        }
    }
}

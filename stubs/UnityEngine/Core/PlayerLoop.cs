// Stand-in for Unity's player loop: the host calls PlayerLoop.RunFrame() once a frame. It runs the
// [RuntimeInitializeOnLoadMethod] statics once, then Start, Update, coroutines, Invoke, LateUpdate, rendering, OnGUI,
// end-of-frame coroutines and the frame's Destroy calls, and advances Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static partial class PlayerLoop
    {
        static readonly HashSet<Assembly> s_initialized = new HashSet<Assembly>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float time)> s_destroy = new List<(Object, float)>();
        static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();

        class InvokeEntry { public MonoBehaviour target; public string method; public float time, repeat; }

        // Simulated seconds per frame; Time.time and WaitForSeconds follow it.
        public static float frameDeltaTime = 1f / 30f;
        public static int frameCount { get; private set; }
        public static bool quitRequested { get; internal set; }

        public static void RunFrames(int count) { for (int i = 0; i < count; i++) RunFrame(); }

        /// <summary>
        /// No FixedUpdate step runs in this frame, unlike Unity's player loop, so fixed-timestep
        /// callbacks never fire.
        /// </summary>
        public static void RunFrame()
        {
            RunInitializeOnLoadMethods();
            frameCount++;
            Time.Advance(frameDeltaTime);

            var behaviours = LiveBehaviours();
            foreach (var mb in behaviours)
                if (!mb.m_started && mb && mb.isActiveAndEnabled) { mb.m_started = true; Lifecycle.Call(mb, "Start"); }
            foreach (var mb in behaviours)
                if (mb.m_started && mb && mb.isActiveAndEnabled) Lifecycle.Call(mb, "Update");
            StepInvokes();
            StepCoroutines(false);
            foreach (var mb in behaviours)
                if (mb.m_started && mb && mb.isActiveAndEnabled) Lifecycle.Call(mb, "LateUpdate");
            RenderFrame();
            foreach (var mb in behaviours)
                if (mb.m_started && mb && mb.isActiveAndEnabled) Lifecycle.Call(mb, "OnGUI");
            StepCoroutines(true);
            ProcessDestroys();
        }

        static partial void RenderFrame();

        public static void RunInitializeOnLoadMethods()
        {
            var methods = new List<(MethodInfo m, RuntimeInitializeLoadType t)>();
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                // Assemblies loaded after the first frame are scanned on a later RunFrame, so
                // their initialize methods run mid-game; Unity runs them once at startup.
                if (!s_initialized.Add(asm) || asm.IsDynamic) continue;
                var name = asm.GetName().Name;
                if (name.StartsWith("System") || name.StartsWith("Microsoft") || name.StartsWith("xunit")) continue;
                Type[] types;
                try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var t in types)
                    foreach (var m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var a = m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>();
                        if (a != null) methods.Add((m, a.loadType));
                    }
            }
            // Every load type other than AfterSceneLoad runs together in one first group, keeping
            // reflection order; Unity runs its earlier load types as separate stages.
            foreach (var (m, _) in methods.OrderBy(x => x.t == RuntimeInitializeLoadType.AfterSceneLoad ? 1 : 0))
            {
                try { m.Invoke(null, null); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            }
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in GameObject.s_all.ToArray())
                if (go && go.activeInHierarchy)
                    foreach (var c in go.m_components)
                        if (c is MonoBehaviour mb && mb.m_awoken) list.Add(mb);
            return list;
        }

        internal static void QueueDestroy(Object obj, float time) => s_destroy.Add((obj, time));

        static void ProcessDestroys()
        {
            var due = s_destroy.Where(d => d.time <= Time.time).ToList();
            s_destroy.RemoveAll(d => d.time <= Time.time);
            foreach (var (o, _) in due) if (o) o.DestroyNow();
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat) =>
            s_invokes.Add(new InvokeEntry { target = target, method = method, time = Time.time + time, repeat = repeat });

        internal static void CancelInvoke(MonoBehaviour target, string method) =>
            s_invokes.RemoveAll(i => i.target == target && i.method == method);

        static void StepInvokes()
        {
            foreach (var i in s_invokes.ToArray())
            {
                if (!i.target) { s_invokes.Remove(i); continue; }
                if (i.time > Time.time || !i.target.isActiveAndEnabled) continue;
                if (i.repeat > 0f) i.time += i.repeat; else s_invokes.Remove(i);
                Lifecycle.Call(i.target, i.method);
            }
        }

        internal static void StartCoroutine(Coroutine c)
        {
            s_coroutines.Add(c);
            c.Step();
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (var c in s_coroutines.ToArray())
            {
                if (c.done || !c.m_owner) { c.done = true; s_coroutines.Remove(c); continue; }
                if (c.Ready(endOfFrame)) c.Step();
                if (c.done) s_coroutines.Remove(c);
            }
        }
    }

    public partial class YieldInstruction { }

    public sealed partial class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_owner;
        internal readonly IEnumerator m_root;
        readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        object m_wait;
        float m_waitUntil;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { m_owner = owner; m_root = routine; m_stack.Push(routine); }

        internal void Stop() { done = true; m_owner?.m_coroutines.Remove(this); }

        internal bool Ready(bool endOfFrame)
        {
            switch (m_wait)
            {
                case WaitForEndOfFrame _: return endOfFrame;
                case WaitForSeconds _: return !endOfFrame && Time.time >= m_waitUntil;
                case WaitForSecondsRealtime _: return !endOfFrame && Time.realtimeSinceStartup >= m_waitUntil;
                case CustomYieldInstruction cy: return !endOfFrame && !cy.keepWaiting;
                case AsyncOperation op: return !endOfFrame && op.isDone;
                case Coroutine co: return !endOfFrame && co.done;
                default: return !endOfFrame;
            }
        }

        internal void Step()
        {
            m_wait = null;
            while (!done && m_stack.Count > 0)
            {
                var e = m_stack.Peek();
                bool moved;
                try { moved = e.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex, m_owner); Stop(); return; }
                if (!moved) { m_stack.Pop(); continue; }
                var y = e.Current;
                if (y is IEnumerator nested) { m_stack.Push(nested); continue; }
                m_wait = y;
                if (y is WaitForSeconds ws) m_waitUntil = Time.time + ws.m_Seconds;
                else if (y is WaitForSecondsRealtime wr) m_waitUntil = Time.realtimeSinceStartup + wr.waitTime;
                else if (y is CustomYieldInstruction cy && !cy.keepWaiting) continue;
                else if (y is AsyncOperation op && op.isDone) continue;
                return;
            }
            if (m_stack.Count == 0) Stop();
        }
    }

    public sealed partial class WaitForEndOfFrame : YieldInstruction { }
    public sealed partial class WaitForSeconds : YieldInstruction { internal float m_Seconds; public WaitForSeconds(float seconds) { m_Seconds = seconds; } }
    public sealed partial class WaitForSecondsRealtime : YieldInstruction { public float waitTime { get; set; } public WaitForSecondsRealtime(float time) { waitTime = time; } }

    public abstract partial class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    // An operation that finishes later (loading, web requests); coroutines wait on isDone.
    public partial class AsyncOperation : YieldInstruction
    {
        bool m_done;
        public virtual bool isDone => m_done;
        protected internal void Complete() => m_done = true;
    }
}

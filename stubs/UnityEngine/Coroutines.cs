// Stands in for Unity's engine: simulated Time, coroutines and their yield instructions, Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// deltaTime and fixedDeltaTime both give the host's single frame time; in Unity deltaTime
        /// varies from frame to frame and fixedDeltaTime is the separate physics step.
        /// </summary>
        public static float deltaTime { get { return Host.FrameTime; } }
        public static float fixedDeltaTime { get { return Host.FrameTime; } }
        public static float timeSinceLevelLoad { get { return time - Host.levelLoadTime; } }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        internal float resumeAt;
        internal int yieldFrame;
        internal bool done;
    }

    internal static class Coroutines
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public float due; }

        internal static readonly List<Coroutine> running = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            c.stack.Push(routine);
            running.Add(c);
            Step(c);
            return c;
        }

        internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in running.Where(c => c.owner == (object)owner && which(c)).ToList())
            {
                c.done = true;
                running.Remove(c);
            }
        }

        // Advances the coroutine to its next yield; a yielded IEnumerator runs nested in place.
        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; c.stack.Clear(); }
                if (!more)
                {
                    if (c.stack.Count > 0) c.stack.Pop();
                    if (c.stack.Count == 0) { c.done = true; running.Remove(c); }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { c.stack.Push(nested); continue; }
                c.waitFor = y;
                c.yieldFrame = Host.frameCount;
                if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
                return;
            }
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            object y = c.waitFor;
            if (y is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || Host.frameCount <= c.yieldFrame) return false;
            if (y is WaitForSeconds) return Time.time >= c.resumeAt;
            if (y is Coroutine other) return other.done;
            if (y is AsyncOperation op) return op.isDone;
            if (y is CustomYieldInstruction custom) return !custom.keepWaiting;
            return true;
        }

        internal static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in running.ToList())
                if (!c.done && Ready(c, endOfFrame)) Step(c);
        }

        internal static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToList())
            {
                if (Time.time < i.due || !invokes.Contains(i)) continue;
                invokes.Remove(i);
                System.Reflection.MethodInfo m = Host.FindMethod(i.owner.GetType(), i.method, null);
                if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                else Host.Call(i.owner, m, null);
            }
        }

        internal static void Forget(MonoBehaviour owner, bool invokesToo)
        {
            Stop(owner, c => true);
            if (invokesToo) invokes.RemoveAll(i => i.owner == (object)owner);
        }
    }
}

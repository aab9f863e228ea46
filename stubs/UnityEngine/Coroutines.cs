// Stand-in for Unity's coroutine and Invoke scheduling: resumed once per frame after Update, on scaled time.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        /// <summary>A pending MonoBehaviour.Invoke.</summary>
        sealed class PendingInvoke
        {
            public MonoBehaviour owner;
            public string method;
            public double at;
        }

        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        /// <summary>Runs the coroutine to its next wait: null waits a frame, WaitForSeconds scaled time;
        /// a yielded IEnumerator runs nested at once.</summary>
        static void Advance(Coroutine co)
        {
            co.steppedFrame = Time.frameCount;
            co.resumeAt = 0;
            while (!co.done)
            {
                if (co.stack.Count == 0) { co.done = true; break; }
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.done = true;
                    break;
                }
                if (co.done) break;
                if (!moved) { co.stack.Pop(); continue; }
                switch (top.Current)
                {
                    case WaitForSeconds w: co.resumeAt = Time.timeD + w.seconds; return;
                    case IEnumerator nested: co.stack.Push(nested); continue;
                    // Any other yielded value waits one frame here; in Unity a yielded Coroutine
                    // waits for that coroutine to finish and WaitForEndOfFrame resumes at the
                    // frame's end.
                    default: return;
                }
            }
            coroutines.Remove(co);
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.steppedFrame == Time.frameCount) continue;
                if (co.resumeAt > Time.timeD + 1e-6) continue;
                Advance(co);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.owner == (object)owner)
                {
                    co.done = true;
                    coroutines.Remove(co);
                }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
            => invokes.Add(new PendingInvoke { owner = owner, method = method, at = Time.timeD + time });

        internal static void CancelInvokes(MonoBehaviour owner) => invokes.RemoveAll(i => i.owner == (object)owner);

        static void RunInvokes()
        {
            foreach (PendingInvoke i in invokes.ToArray())
            {
                if (i.at > Time.timeD + 1e-6 || !invokes.Remove(i)) continue;
                if (!Send(i.owner, i.method, null)) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
            }
        }
    }
}

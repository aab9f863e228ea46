// Stand-in for Unity's UnityEngine.MonoBehaviour with coroutines and Invoke, and the yield instructions.
using System.Collections;

namespace UnityEngine
{
    /// <summary>Base of the game's scripts: messages by name, coroutines, delayed calls.</summary>
    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the coroutine up to its first yield now, then once per frame after Update.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return EngineHost.StartCoroutine(this, routine);
        }

        public void StopAllCoroutines() => EngineHost.StopCoroutines(this);

        /// <summary>Calls the method of that name after <paramref name="time"/> seconds of scaled time.</summary>
        public void Invoke(string methodName, float time) => EngineHost.AddInvoke(this, methodName, time);
    }

    /// <summary>Base of what a coroutine may yield.</summary>
    public class YieldInstruction { }

    /// <summary>A running coroutine.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly System.Collections.Generic.Stack<IEnumerator> stack = new System.Collections.Generic.Stack<IEnumerator>();
        internal double resumeAt;
        internal int steppedFrame;
        internal bool done;
    }

    /// <summary>Waits the given seconds of scaled time (a pause freezes it).</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}

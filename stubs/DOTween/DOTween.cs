// Stand-in for DOTween's DG.Tweening (DOTween, Tweener, DOMove): tweens that move a transform over their duration, stepped each frame on scaled time.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>A running tween. Eased with DOTween's default, OutQuad.</summary>
    public class Tweener
    {
        readonly Transform target;
        readonly Vector3 endValue;
        readonly float duration;
        Vector3 startValue;
        float elapsed;
        bool started;

        internal Tweener(Transform target, Vector3 endValue, float duration)
        {
            this.target = target;
            this.endValue = endValue;
            this.duration = duration;
        }

        /// <summary>Advances by dt; false once finished or once the target is gone.</summary>
        internal bool Step(float dt)
        {
            if (target == null) return false;
            if (!started)
            {
                // The start is taken when the tween first runs, as DOTween does.
                startValue = target.position;
                started = true;
            }
            elapsed += dt;
            float t = duration > 0f ? System.Math.Min(elapsed / duration, 1f) : 1f;
            float eased = t * (2f - t);
            target.position = startValue + (endValue - startValue) * eased;
            return t < 1f;
        }
    }

    /// <summary>The tween runner: steps every running tween after each frame's Update and coroutines.</summary>
    public static class DOTween
    {
        static readonly List<Tweener> running = new List<Tweener>();

        static DOTween()
        {
            EngineHost.AfterUpdate += Step;
        }

        internal static Tweener Add(Tweener tween)
        {
            running.Add(tween);
            return tween;
        }

        static void Step(float dt)
        {
            foreach (Tweener tween in running.ToArray())
                if (!tween.Step(dt)) running.Remove(tween);
        }
    }

    /// <summary>The tween shortcuts on Unity objects.</summary>
    public static class ShortcutExtensions
    {
        /// <summary>Moves the transform's world position to endValue over duration seconds.</summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.Add(new Tweener(target, endValue, duration));
        }
    }
}

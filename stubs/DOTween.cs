// Stand-in for the DOTween library (DG.Tweening): the Transform shortcuts the scripts call start a
// Tweener that moves linearly from the value at its start to the end over the duration, advanced by
// the frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener
    {
        internal static readonly List<Tweener> active = new List<Tweener>();

        readonly Transform target;
        readonly float duration;
        readonly Func<Action<float>> begin;
        Action<float> apply;
        Action onComplete;
        float elapsed;

        internal Tweener(Transform target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            active.Add(this);
        }

        public Tweener OnComplete(Action action)
        {
            onComplete = action;
            return this;
        }

        public Tweener SetDelay(float delay)
        {
            elapsed -= delay;
            return this;
        }

        public Tweener Play() => this;

        /// <summary>Stops where it is.</summary>
        public void Kill() => active.Remove(this);

        internal static void Step(float dt)
        {
            foreach (var tween in active.ToList())
            {
                tween.elapsed += dt;
                if (tween.target == null)
                {
                    tween.Kill();
                }
                else if (tween.elapsed >= 0)
                {
                    tween.apply ??= tween.begin();
                    tween.apply(tween.duration > 0 ? tween.elapsed / tween.duration : 1);
                    if (tween.elapsed >= tween.duration && active.Remove(tween))
                    {
                        tween.onComplete?.Invoke();
                    }
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            new Tweener(target, duration, () =>
            {
                var from = target.position;
                return t => target.position = Vector3.Lerp(from, endValue, t);
            });

        public static Tweener DOMoveX(this Transform target, float endValue, float duration) =>
            new Tweener(target, duration, () =>
            {
                var from = target.position.x;
                return t => target.position = new Vector3(Mathf.Lerp(from, endValue, t), target.position.y, target.position.z);
            });

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration) =>
            new Tweener(target, duration, () =>
            {
                var from = target.rotation.eulerAngles;
                return t => target.rotation = Quaternion.Euler(0, 0, Mathf.Lerp(from.z, endValue.z, t));
            });

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration) =>
            new Tweener(target, duration, () =>
            {
                var from = target.localEulerAngles;
                return t => target.localEulerAngles = Vector3.Lerp(from, endValue, t);
            });
    }
}

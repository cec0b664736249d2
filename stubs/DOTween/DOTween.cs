// Stand-in for the DOTween plugin (DG.Tweening): each tween moves or scales its transform over its
// duration in the engine stand-in's frame loop (scaled time), then calls OnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal TweenCallback onComplete;
    }

    public class Tweener : Tween
    {
        static readonly List<Tweener> running = new List<Tweener>();
        readonly Transform target;
        readonly Action<float> setter;
        readonly float from;
        readonly float to;
        readonly float duration;
        float elapsed;

        static Tweener()
        {
            Engine.AddFrameHook(Step, running.Clear);
        }

        internal Tweener(Transform target, float from, float to, float duration, Action<float> setter)
        {
            this.target = target;
            this.from = from;
            this.to = to;
            this.duration = duration;
            this.setter = setter;
            running.Add(this);
        }

        static void Step()
        {
            foreach (Tweener t in running.ToArray())
            {
                if (!t.target)
                {
                    running.Remove(t);
                    continue;
                }
                t.elapsed += Time.deltaTime;
                float k = t.duration <= 0f ? 1f : Math.Min(1f, t.elapsed / t.duration);
                // Interpolates linearly, unlike DOTween, whose tweens ease with OutQuad unless
                // given another ease.
                t.setter(t.from + (t.to - t.from) * k);
                if (k < 1f) continue;
                running.Remove(t);
                try
                {
                    if (t.onComplete != null) t.onComplete();
                }
                catch (Exception e)
                {
                    Engine.Report(e);
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, target.localScale.y, endValue, duration, v => { Vector3 s = target.localScale; s.y = v; target.localScale = s; });
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, target.position.x, endValue, duration, v => { Vector3 p = target.position; p.x = v; target.position = p; });
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, target.localPosition.x, endValue, duration, v => { Vector3 p = target.localPosition; p.x = v; target.localPosition = p; });
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}

// Stand-in for DOTween: moves one axis of a transform's localPosition evenly over simulated time.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear
    }

    public class Tween
    {
        internal static List<Tween> all = new List<Tween>();
        Transform target;
        bool isY;
        float from;
        float to;
        float duration;
        float startTime;

        internal Tween(Transform target, bool isY, float to, float duration)
        {
            this.target = target;
            this.isY = isY;
            this.to = to;
            this.duration = duration;
            from = isY ? target.localPosition.y : target.localPosition.x;
            startTime = Time.time;
            all.Add(this);
        }

        public Tween SetEase(Ease ease)
        {
            // The ease is ignored, so every tween here moves linearly; DOTween shapes the motion
            // by the chosen ease.
            return this;
        }

        /// <summary>
        /// Moves to this frame's point; false once it has landed on the end or its transform is gone.
        /// </summary>
        internal bool Advance()
        {
            if (target == null)
            {
                return false;
            }
            float t = (Time.time - startTime) / duration;
            bool done = t >= 1f - 0.00001f;
            float value = done ? to : from + (to - from) * t;
            Vector3 p = target.localPosition;
            if (isY)
            {
                p.y = value;
            }
            else
            {
                p.x = value;
            }
            target.localPosition = p;
            return !done;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return new Tween(target, false, endValue, duration);
        }

        public static Tween DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return new Tween(target, true, endValue, duration);
        }
    }
}

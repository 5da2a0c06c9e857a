// Stand-in for DOTween (DG.Tweening): DOMove and DORotate, played by the frame loop over their
// duration with DOTween's default ease (out-quad).
using System;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener
    {
        internal Tweener(float duration, Action<float> apply)
        {
            float elapsed = 0;
            Host.tweens.Add(() =>
            {
                elapsed += Time.deltaTime;
                float t = Math.Min(1, elapsed / duration);
                apply(1 - (1 - t) * (1 - t));
                return t < 1;
            });
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.position;
            return new Tweener(duration, t => target.position = Vector3.Lerp(start, endValue, t));
        }

        /// <summary>
        /// Each angle turns the short way round.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.eulerAngles;
            Func<float, float, float> shortest = (from, to) => ((to - from) % 360 + 540) % 360 - 180;
            Vector3 turn = new Vector3(shortest(start.x, endValue.x), shortest(start.y, endValue.y), shortest(start.z, endValue.z));
            return new Tweener(duration, t => target.eulerAngles = start + turn * t);
        }
    }
}

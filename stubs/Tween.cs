// Stand-in for DOTween: the tweens the game uses, moved linearly over game time by a hidden
// DontDestroyOnLoad object, dropped when their target is destroyed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear }

    public class Tweener
    {
        internal UnityEngine.Object target;
        internal float duration, elapsed;
        internal Action<float> apply;
        internal TweenCallback onComplete;

        /// <summary>
        /// The ease argument is ignored here, so every tween moves linearly, whereas DOTween
        /// applies the chosen ease curve.
        /// </summary>
        public Tweener SetEase(Ease ease) { return this; }
        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }
    }

    internal class TweenRunner : MonoBehaviour
    {
        static TweenRunner runner;
        readonly List<Tweener> tweens = new List<Tweener>();

        internal static Tweener Add(UnityEngine.Object target, float duration, Action<float> apply)
        {
            if (runner == null)
            {
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
            }
            var t = new Tweener { target = target, duration = duration, apply = apply };
            runner.tweens.Add(t);
            return t;
        }

        void Update()
        {
            foreach (Tweener t in tweens.ToList())
            {
                if (t.target == null) { tweens.Remove(t); continue; }
                t.elapsed += Time.deltaTime;
                float k = t.duration <= 0 ? 1 : Math.Min(1, t.elapsed / t.duration);
                t.apply(k);
                if (k < 1) continue;
                tweens.Remove(t);
                if (t.onComplete != null) t.onComplete();
            }
        }
    }

    public static class ShortcutExtensions
    {
        static float Lerp(float a, float b, float k) { return a + (b - a) * k; }

        public static Tweener DOFade(this SpriteRenderer r, float endValue, float duration)
        {
            Color from = r.color;
            return TweenRunner.Add(r, duration, k => r.color = new Color(r.color.r, r.color.g, r.color.b, Lerp(from.a, endValue, k)));
        }

        public static Tweener DOFade(this Image image, float endValue, float duration)
        {
            Color from = image.color;
            return TweenRunner.Add(image, duration, k => image.color = new Color(image.color.r, image.color.g, image.color.b, Lerp(from.a, endValue, k)));
        }

        public static Tweener DOColor(this Image image, Color endValue, float duration)
        {
            Color from = image.color;
            return TweenRunner.Add(image, duration, k => image.color = Color.Lerp(from, endValue, k));
        }

        public static Tweener DOScale(this Transform t, float endValue, float duration)
        {
            Vector3 from = t.localScale;
            return TweenRunner.Add(t, duration, k => t.localScale = new Vector3(Lerp(from.x, endValue, k), Lerp(from.y, endValue, k), Lerp(from.z, endValue, k)));
        }

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration)
        {
            float from = t.localPosition.x;
            return TweenRunner.Add(t, duration, k => t.localPosition = new Vector3(Lerp(from, endValue, k), t.localPosition.y, t.localPosition.z));
        }

        public static Tweener DOMoveY(this Transform t, float endValue, float duration)
        {
            float from = t.position.y;
            return TweenRunner.Add(t, duration, k => t.position = new Vector3(t.position.x, Lerp(from, endValue, k), t.position.z));
        }
    }
}

// Stand-in for DOTween's shortcut extensions (DG.Tweening.ShortcutExtensions): tweens on a
// Transform's localScale, position and eulerAngles, and on SpriteRenderer/Text color.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
            => DOScale(target, new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
            => new Tweener(target, duration, () =>
            {
                Vector3 start = target.localScale;
                return t => target.localScale = Lerp(start, endValue, t);
            });

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
            => new Tweener(target, duration, () =>
            {
                float start = target.localScale.x;
                return t =>
                {
                    Vector3 s = target.localScale;
                    target.localScale = new Vector3(Tween.Lerp(start, endValue, t), s.y, s.z);
                };
            });

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
            => new Tweener(target, duration, () =>
            {
                float start = target.localScale.y;
                return t =>
                {
                    Vector3 s = target.localScale;
                    target.localScale = new Vector3(s.x, Tween.Lerp(start, endValue, t), s.z);
                };
            });

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => new Tweener(target, duration, () =>
            {
                Vector3 start = target.position;
                return t =>
                {
                    Vector3 p = Lerp(start, endValue, t);
                    if (snapping) p = new Vector3((float)Math.Round(p.x), (float)Math.Round(p.y), (float)Math.Round(p.z));
                    target.position = p;
                };
            });

        // Angles go numerically from the start eulerAngles (each in [0,360)) to endValue.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
            => new Tweener(target, duration, () =>
            {
                Vector3 start = target.eulerAngles;
                // The mode argument is never read, unlike DOTween, where RotateMode.Fast takes the
                // shortest way round. Here a start of 350 and an end of 10 sweeps back through 340
                // degrees instead of 20.
                return t => target.eulerAngles = Lerp(start, endValue, t);
            });

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
            => new Tweener(target, duration, () =>
            {
                Color start = target.color;
                return t => target.color = Lerp(start, endValue, t);
            });

        public static Tweener DOColor(this UnityEngine.UI.Text target, Color endValue, float duration)
            => new Tweener(target, duration, () =>
            {
                Color start = target.color;
                return t => target.color = Lerp(start, endValue, t);
            });

        static Vector3 Lerp(Vector3 a, Vector3 b, float t)
            => new Vector3(Tween.Lerp(a.x, b.x, t), Tween.Lerp(a.y, b.y, t), Tween.Lerp(a.z, b.z, t));

        static Color Lerp(Color a, Color b, float t)
            => new Color(Tween.Lerp(a.r, b.r, t), Tween.Lerp(a.g, b.g, t), Tween.Lerp(a.b, b.b, t), Tween.Lerp(a.a, b.a, t));
    }
}

// Stand-in for the DOTween plug-in: a tween sets its end value at once, since nothing reads a value mid-tween.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease
    {
        Unset,
        OutQuad,
        OutCubic,
        OutQuart,
        OutQuint
    }

    public enum RotateMode
    {
        Fast
    }

    public class Tweener
    {
        public Tweener SetEase(Ease ease)
        {
            return this;
        }

        public Tweener SetUpdate(bool isIndependentUpdate)
        {
            return this;
        }

        /// <summary>
        /// The delay is ignored, so the end value is already in place as soon as the tween is made,
        /// unlike DOTween, which waits out the delay before the tween starts.
        /// </summary>
        public Tweener SetDelay(float delay)
        {
            return this;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            target.position = endValue;
            return new Tweener();
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            target.localScale = endValue;
            return new Tweener();
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            target.rotation = Quaternion.Euler(endValue);
            return new Tweener();
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            Color color = target.color;
            color.a = endValue;
            target.color = color;
            return new Tweener();
        }
    }
}

// Stand-in for DOTween's shortcut extensions (ShortcutExtensions and the UI module): the DO methods on Transform and Image.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// This stub has only Fast and FastBeyond360; DOTween's RotateMode also has WorldAxisAdd and
    /// LocalAxisAdd.
    /// </summary>
    public enum RotateMode
    {
        Fast,
        FastBeyond360
    }

    public static class ShortcutExtensions
    {
        static readonly System.Random _shakeRandom = new System.Random();

        /// <summary>
        /// This and every other DO method in this stub move linearly from progress 0 to 1, while
        /// DOTween tweens default to an OutQuad ease.
        /// </summary>
        public static Tweener DOFade(this Image image, float endValue, float duration)
        {
            return Start(image, duration, () =>
            {
                float from = image.color.a;
                return progress =>
                {
                    Color color = image.color;
                    color.a = Mathf.Lerp(from, endValue, progress);
                    image.color = color;
                };
            });
        }

        public static Tweener DOMove(this Transform transform, Vector3 endValue, float duration)
        {
            return Start(transform, duration, () =>
            {
                Vector3 from = transform.position;
                return progress => transform.position = Vector3.Lerp(from, endValue, progress);
            });
        }

        public static Tweener DOMoveX(this Transform transform, float endValue, float duration)
        {
            return Start(transform, duration, () =>
            {
                float from = transform.position.x;
                return progress =>
                {
                    Vector3 position = transform.position;
                    position.x = Mathf.Lerp(from, endValue, progress);
                    transform.position = position;
                };
            });
        }

        public static Tweener DOMoveZ(this Transform transform, float endValue, float duration)
        {
            return Start(transform, duration, () =>
            {
                float from = transform.position.z;
                return progress =>
                {
                    Vector3 position = transform.position;
                    position.z = Mathf.Lerp(from, endValue, progress);
                    transform.position = position;
                };
            });
        }

        public static Tweener DOLocalMoveZ(this Transform transform, float endValue, float duration)
        {
            return Start(transform, duration, () =>
            {
                float from = transform.localPosition.z;
                return progress =>
                {
                    Vector3 position = transform.localPosition;
                    position.z = Mathf.Lerp(from, endValue, progress);
                    transform.localPosition = position;
                };
            });
        }

        // Fast turns each axis the short way; FastBeyond360 turns the full amount to the end angles.
        public static Tweener DORotate(this Transform transform, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Start(transform, duration, () =>
            {
                Vector3 from = transform.eulerAngles;
                Vector3 to = endValue;
                if (mode == RotateMode.Fast)
                {
                    to = from + new Vector3(Mathf.DeltaAngle(from.x, endValue.x), Mathf.DeltaAngle(from.y, endValue.y), Mathf.DeltaAngle(from.z, endValue.z));
                }
                return progress => transform.eulerAngles = progress < 1 ? Vector3.Lerp(from, to, progress) : endValue;
            });
        }

        // Shakes vibrato times a second, by up to strength degrees fading to none, each shake swinging
        // back the other way turned off by up to randomness degrees (of 180); it ends where it began.
        public static Tweener DOShakeRotation(this Transform transform, float duration, float strength, int vibrato, float randomness)
        {
            return Start(transform, duration, () =>
            {
                Vector3 from = transform.eulerAngles;
                int shakes = Mathf.Max(1, (int)(vibrato * duration));
                int shake = 0;
                Vector3 direction = RandomDirection();
                return progress =>
                {
                    int now = Mathf.Min((int)(progress * shakes), shakes - 1);
                    if (now != shake)
                    {
                        shake = now;
                        direction = Vector3.Lerp(-direction, RandomDirection(), randomness / 180f).normalized;
                    }
                    transform.eulerAngles = from + direction * (strength * (1 - progress));
                };
            });
        }

        /// <summary>
        /// DOTween's DOKill takes a complete flag and returns the number of tweens killed; this
        /// stub takes no flag, returns nothing and only stops them.
        /// </summary>
        public static void DOKill(this Transform transform)
        {
            DOTween.Kill(transform);
        }

        static Tweener Start(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            return DOTween.Add(new Tweener(target, duration, begin));
        }

        static Vector3 RandomDirection()
        {
            Vector3 direction = new Vector3((float)_shakeRandom.NextDouble() - 0.5f, (float)_shakeRandom.NextDouble() - 0.5f, (float)_shakeRandom.NextDouble() - 0.5f);
            return direction.normalized;
        }
    }
}

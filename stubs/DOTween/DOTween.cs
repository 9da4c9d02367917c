// Stand-in for the DOTween tween library: its DOTween class, which keeps the playing tweens and kills them.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> _tweens = new List<Tween>();
        static DOTweenUpdater _updater;

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        public static void Kill(object target)
        {
            foreach (Tween tween in _tweens)
            {
                if (ReferenceEquals(tween.target, target))
                {
                    tween.active = false;
                }
            }
        }

        public static void KillAll()
        {
            foreach (Tween tween in _tweens)
            {
                tween.active = false;
            }
        }

        // Starts playing a new tween on the next update, making the updater object on first use. Tweens
        // left from an updater that has been destroyed go with it.
        internal static T Add<T>(T tween) where T : Tween
        {
            if (_updater == null)
            {
                _tweens.Clear();
                GameObject updaterObject = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(updaterObject);
                _updater = updaterObject.AddComponent<DOTweenUpdater>();
            }
            _tweens.Add(tween);
            return tween;
        }

        internal static void Remove(Tween tween)
        {
            _tweens.Remove(tween);
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tween tween in _tweens.ToArray())
            {
                float time = deltaTime;
                if (tween.Step(ref time))
                {
                    tween.active = false;
                }
            }
            _tweens.RemoveAll(tween => !tween.active);
        }
    }
}

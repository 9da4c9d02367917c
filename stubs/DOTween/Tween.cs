// Stand-in for DOTween's Tween and TweenCallback: the base of tweeners and sequences.
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal Object target;
        internal bool active = true;
        TweenCallback _onComplete;

        public Tween OnComplete(TweenCallback action)
        {
            _onComplete = action;
            return this;
        }

        // Plays up to time seconds; true once finished, with time left holding what it did not use.
        // A tween whose target has been destroyed stops quietly.
        internal bool Step(ref float time)
        {
            if (!ReferenceEquals(target, null) && target == null)
            {
                active = false;
            }
            if (!active || !Advance(ref time))
            {
                return false;
            }
            _onComplete?.Invoke();
            return true;
        }

        internal abstract bool Advance(ref float time);

        // Goes back to the beginning, for a sequence's next loop.
        internal abstract void Restart();
    }
}

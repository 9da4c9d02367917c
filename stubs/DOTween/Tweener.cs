// Stand-in for DOTween's Tweener: moves one value linearly from where it is when it starts to its end.
using System;

namespace DG.Tweening
{
    public class Tweener : Tween
    {
        readonly float _duration;
        readonly Func<Action<float>> _begin;
        Action<float> _apply;
        double _elapsed;

        // begin reads the start value and returns what sets the value at a progress from 0 to 1.
        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            _duration = duration;
            _begin = begin;
        }

        internal override bool Advance(ref float time)
        {
            if (_apply == null)
            {
                _apply = _begin();
            }
            bool finished = time >= _duration - _elapsed;
            if (finished)
            {
                time -= (float)(_duration - _elapsed);
                _elapsed = _duration;
            }
            else
            {
                _elapsed += time;
                time = 0;
            }
            _apply(finished ? 1 : (float)(_elapsed / _duration));
            return finished;
        }

        internal override void Restart()
        {
            _elapsed = 0;
        }
    }
}

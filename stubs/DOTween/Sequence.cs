// Stand-in for DOTween's Sequence: plays its tweens, intervals and callbacks one after the other, looping as set.
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        readonly List<Tween> _items = new List<Tween>();
        int _index;
        int _loops = 1;
        int _loopsDone;

        internal Sequence()
        {
        }

        public Sequence Append(Tween tween)
        {
            DOTween.Remove(tween);
            _items.Add(tween);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            _items.Add(new Tweener(null, interval, () => progress => { }));
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            _items.Add(new Tweener(null, 0, () => progress => { }).OnComplete(callback));
            return this;
        }

        // -1 loops forever.
        public Sequence SetLoops(int loops)
        {
            _loops = loops;
            return this;
        }

        // Sequences play on their own; this is here for the callers that ask.
        public Sequence Play()
        {
            return this;
        }

        internal override bool Advance(ref float time)
        {
            float loopStartTime = _index == 0 ? time : -1;
            while (active)
            {
                if (_index == _items.Count)
                {
                    _loopsDone++;
                    if (_loops >= 0 && _loopsDone >= _loops)
                    {
                        return true;
                    }
                    Rewind();
                    // A loop that took no time plays its next round on the next frame.
                    if (time == loopStartTime)
                    {
                        return false;
                    }
                    loopStartTime = time;
                }
                Tween item = _items[_index];
                if (!item.Step(ref time))
                {
                    active = active && item.active;
                    return false;
                }
                _index++;
            }
            return false;
        }

        internal override void Restart()
        {
            _loopsDone = 0;
            Rewind();
        }

        void Rewind()
        {
            _index = 0;
            foreach (Tween item in _items)
            {
                item.Restart();
            }
        }
    }
}

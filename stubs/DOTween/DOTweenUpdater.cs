// Stand-in for DOTween's DOTweenComponent: the object, kept across scenes, that plays the tweens each frame.
using UnityEngine;

namespace DG.Tweening
{
    class DOTweenUpdater : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }
}

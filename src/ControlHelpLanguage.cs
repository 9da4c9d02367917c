/*
 * Shows the Japanese help image when the system language is Japanese and the other help image
 * otherwise. On a retry it hides both help images, makes the black backdrop transparent and pulses
 * the tap-to-play image forever. Any pointer press on this object clears the retry flag and, if a
 * game manager instance exists, asks it to rotate the player for the game start.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class ControlHelpLanguage : MonoBehaviour, IPointerDownHandler
{
    public Image _helpJp;
    public Image _helpUs;
    public Image _tapTopPlay;
    public Image _blackBack;

    // Use this for initialization
    void Start()
    {
        _tapTopPlay.gameObject.SetActive(false);
		if (Application.systemLanguage == SystemLanguage.Japanese)
		{
	        if (_helpJp)
	        {
	            _helpJp.gameObject.SetActive(true);
	        }
	        if (_helpUs)
	        {
                _helpUs.gameObject.SetActive(false);
	        }
	    }
	    else
	    {
	        if (_helpJp)
	        {
	            _helpJp.gameObject.SetActive(false);
	        }
	        if (_helpUs)
	        {
	            _helpUs.gameObject.SetActive(true);
	        }
	        
	    }

	    if (Constant.isRetryTouch())
	    {
	        _helpJp.gameObject.SetActive(false);
            _helpUs.gameObject.SetActive(false);
	        // A duration of zero makes the alpha change at once instead of animating.
	        _blackBack.CrossFadeAlpha(0, 0, true);
	        _tapTopPlay.gameObject.SetActive(true);

	        // One cycle fades out over 0.5 s, fades back in over 0.5 s, then holds visible for 0.5
	        // s; SetLoops(-1) repeats that 1.5 s cycle with no end.
	        var sequence = DOTween.Sequence();
	        float duration = 0.5f;
	        sequence.Append(_tapTopPlay.DOFade(0, duration));
	        sequence.Append(_tapTopPlay.DOFade(1, duration));
	        sequence.AppendInterval(duration);

            sequence.SetLoops(-1);
	    }
	}

    public void OnPointerDown(PointerEventData eventData)
    {
        Constant.setIsRetryTouched(false);

        if (ManagerGame.Instance)
        {
            ManagerGame.Instance.transformPlayerRotationWhenGameStart();
        }
    }

}

/*
 * Title wall-ad button that starts hidden: Awake hides it and moves the house ad button to local x
 * 0, and a click shows a wall ad.
 */
using UnityEngine;

/// <summary>
/// タイトル広告ボタンアシスタント
/// </summary>
public class TitleAdButtonAssistant : ButtonAssistant
{
    [SerializeField]
    GameObject _houseAdButton;

    protected override void Awake()
    {
        base.Awake();
        gameObject.SetActive(false);
        if (_houseAdButton != null)
        {
            _houseAdButton.transform.SetLocalPositionX(0);
        }
    }

    protected override void OnClick()
    {
        base.OnClick();
        SingletonMonoBehaviour<AdManager>.Instance.ShowWallAd();
    }
}

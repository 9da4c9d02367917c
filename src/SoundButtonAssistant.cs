/*
 * One of a mute/unmute button pair: each button shows only when clicking it would change
 * UserData.IsMute, and a click sets the flag, hides this button and shows its partner.
 */
using UnityEngine;

/// <summary>
/// ゲーム音管理クラス
/// </summary>
public class SoundButtonAssistant : ButtonAssistant
{
    [SerializeField]
    GameObject _anotherButton;
    [SerializeField]
    private bool _isMuteButton;

    private void Start()
    {
        this.gameObject.SetActive(UserData.IsMute != _isMuteButton);
    }

    /// <summary>
    /// クリック時に呼ばれるメソッド
    /// </summary>
    protected override void OnClick()
    {
        UserData.IsMute = _isMuteButton;

        this.gameObject.SetActive(false);
        _anotherButton.SetActive(true);

        base.OnClick();
    }
}

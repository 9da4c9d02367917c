using UnityEngine;

/// <summary>
/// タイトル画面のヘルプボタンアシスタント
/// </summary>
public class HelpButtonAssistant : ButtonAssistant
{
    /// <summary>
    /// メインキャンバス
    /// </summary>
    [SerializeField]
    GameObject _mainCanvas;
    /// <summary>
    /// ヘルプキャンバス
    /// </summary>
    [SerializeField]
    GameObject _helpCanvas;

    /// <summary>
    /// クリック時の処理
    /// </summary>
    protected override void OnClick()
    {
        base.OnClick();
        // Ads switch to the help layout first; TitleHelp later restores the main canvas and title
        // ads.
        SingletonMonoBehaviour<AdManager>.Instance.UpdateAdWithTitleHelp();
        _mainCanvas.SetActive(false);
        _helpCanvas.SetActive(true);
    }
}

/*
 * Sends ad requests to the Android plugin: Init hands the base class the name AdPlugin, and each
 * public method then forwards one call by name through _androidPlugin, with its arguments
 * unchanged.
 */
using UnityEngine;

/// <summary>
/// 広告管理クラス
/// </summary>
public class AdManager : NativePlugin
{
    protected override void Init()
    {
        Init(null, "AdPlugin");
    }

    /// <summary>
    /// シーンに合わせて広告を切り替える
    /// </summary>
    public void UpdateAdWithScene(string sceneName, bool showInterstitial)
    {
        _androidPlugin.Call("updateAdWithScene", sceneName, showInterstitial);
    }

    /// <summary>
    /// タイトルのヘルプ用の広告にする
    /// </summary>
    public void UpdateAdWithTitleHelp()
    {
        _androidPlugin.Call("updateAdWithTitleHelp");
    }

    /// <summary>
    /// ウォール広告を表示する
    /// </summary>
    public void ShowWallAd()
    {
        _androidPlugin.Call("showWallAd");
    }
}

using UnityEngine;

/// <summary>
/// リワード動画などの共通ネイティブ管理クラス
/// </summary>
public class CommonNativeManager : NativePlugin
{
    protected override void Init()
    {
        Init(null, "RewardVideoPlugin");
    }

    /// <summary>
    /// The plugin replies stopBGM and rewardCoin to this object.
    /// </summary>
    public void ShowRewardVideo()
    {
        _androidPlugin.Call("showRewardVideo", gameObject.name);
    }
}

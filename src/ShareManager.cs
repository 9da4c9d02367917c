using UnityEngine;

/// <summary>
/// シェア管理クラス
/// </summary>
public class ShareManager : NativePlugin
{
    protected override void Init()
    {
        Init(null, "SharePlugin");
    }

    /// <summary>
    /// ハイスコアをツイートする。The plugin replies rewardTweet to this object once posted.
    /// </summary>
    public void TweetHightScore(ShareLocation location)
    {
        Constant.setShouldEarnCoinByTweet(true);
        var text = string.Format("{0} Best {1}", PlayerSettingsValue.PRODUCT_NAME.Trim(), UserData.HighScore);
        _androidPlugin.Call("tweet", text, gameObject.name);
    }
}

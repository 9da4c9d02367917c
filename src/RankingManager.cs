/*
 * Opens the leaderboard through the plugin named LeaderboardPlugin, set up in Init, with one
 * forwarded call.
 */
using UnityEngine;

/// <summary>
/// ランキング管理クラス
/// </summary>
public class RankingManager : NativePlugin
{
    protected override void Init()
    {
        Init(null, "LeaderboardPlugin");
    }

    /// <summary>
    /// リーダーボードを表示する
    /// </summary>
    public void ShowLeaderBoard()
    {
        _androidPlugin.Call("showLeaderBoard");
    }
}

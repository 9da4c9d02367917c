/*
 * The button runs the base click handling, then asks the RankingManager singleton to show its
 * leaderboard.
 */
using UnityEngine;

/// <summary>
/// ランキング画面のボタンを管理するクラス
/// </summary>
public class RankingButtonAssistant : ButtonAssistant
{
    /// <summary>
    /// クリック時の処理
    /// </summary>
    protected override void OnClick()
    {
        base.OnClick();
        SingletonMonoBehaviour<RankingManager>.Instance.ShowLeaderBoard();
    }
}

/*
 * The retry button runs the base click handling, then fades back into the Game scene to play
 * again.
 */
using UnityEngine;

/// <summary>
/// リトライボタンアシスタント
/// </summary>
public class RetryButtonAssistant : ButtonAssistant
{

    /// <summary>
    /// クリック時に呼ばれるメソッド
    /// </summary>
    protected override void OnClick()
    {
        base.OnClick();
        SingletonMonoBehaviour<SceneNavigator>.Instance.MoveSceneFade(SceneName.GAME);
    }
}

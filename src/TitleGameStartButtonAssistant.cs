/*
 * After the base click handling, picks the next scene from the project's game type: Mini goes
 * straight to Game, ModeSelect goes to mode select, and LevelSelect goes to level select; a
 * combined flag value matches no branch.
 */
using UnityEngine;

/// <summary>
/// ゲームスタートボタンアシスタント
/// </summary>
public class TitleGameStartButtonAssistant : ButtonAssistant
{
    protected override void OnClick()
    {
        base.OnClick();

        // ゲームタイプに応じたシーンへ移動
        if (UnityProjectSetting.Entity.GameType == GameType.Mini)
        {
            SingletonMonoBehaviour<SceneNavigator>.Instance.MoveSceneFade(SceneName.GAME);
        }
        else if (UnityProjectSetting.Entity.GameType == GameType.ModeSelect)
        {
            SingletonMonoBehaviour<SceneNavigator>.Instance.MoveSceneFade(SceneName.MODE_SELECT);
        }
        else if (UnityProjectSetting.Entity.GameType == GameType.LevelSelect)
        {
            SingletonMonoBehaviour<SceneNavigator>.Instance.MoveSceneFade(SceneName.LEVEL_SELECT);
        }
    }
}

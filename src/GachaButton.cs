/*
 * Runs the base button click handling, then fades over to the scene named SceneName.SELECT_SCENE.
 */
using UnityEngine;

/// <summary>
/// ガチャボタンアシスタント
/// </summary>
public class GachaButton : ButtonAssistant
{
    protected override void OnClick()
    {
        base.OnClick();
        SingletonMonoBehaviour<SceneNavigator>.Instance.MoveSceneFade(SceneName.SELECT_SCENE);
    }
}

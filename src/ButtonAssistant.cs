/*
 * Base for button helpers: Awake hooks the sibling Button's click to OnClick, which plays the
 * button sound and then raises onClick; subclasses override OnClick.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ボタンアシスタントの基底クラス
/// </summary>
public class ButtonAssistant : MonoBehaviourWithInit
{
    /// <summary>
    /// クリック時のイベント
    /// </summary>
    public event Action onClick;

    protected override void Awake()
    {
        var button = GetComponent<Button>();
        // Without a Button on the object, no listener is added and clicks never reach OnClick.
        if (button != null)
        {
            button.onClick.AddListener(OnClick);
        }
    }

    /// <summary>
    /// クリック時の処理
    /// </summary>
    protected virtual void OnClick()
    {
        SingletonMonoBehaviour<SEManager>.Instance.PlaySE(AudioName.SE_BUTTON);
        if (onClick != null)
        {
            onClick();
        }
    }
}

/*
 * The button's click does only the base ButtonAssistant click handling.
 */
using UnityEngine;

/// <summary>
/// 会社ボタンアシスタント
/// </summary>
public class NorvetroButtonAssitant : ButtonAssistant
{
    protected override void OnClick()
    {
        base.OnClick();
    }
}

/*
 * Button whose click defers entirely to ButtonAssistant's base handling.
 */
using UnityEngine;

public class NextCharacterButton : ButtonAssistant {
    protected override void OnClick()
    {
        base.OnClick();
    }
}

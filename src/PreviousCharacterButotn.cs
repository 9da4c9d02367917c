/*
 * Button whose click adds nothing to ButtonAssistant's base OnClick.
 */
using UnityEngine;

public class PreviousCharacterButotn : ButtonAssistant {
    protected override void OnClick()
    {
        base.OnClick();
    }
}

/*
 * Button whose click simply runs the ButtonAssistant base behaviour.
 */
using UnityEngine;

public class GachaSelectButton : ButtonAssistant {
    protected override void OnClick()
    {
        base.OnClick();
    }
}

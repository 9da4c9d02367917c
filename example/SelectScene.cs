// The start's scene building (Unity's part): the SelectScene (character carousel).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the character-select scene. It places the camera and the managers with the select BGM,
/// five slot objects under the controller's object, and a canvas of buttons and images. The
/// SelectCharacterController is then given these buttons, the slots and a copy of
/// Prefabs.SelectCharacters.
/// </summary>
public static class SelectScene
{
    public static void Build()
    {
        Make.MainCamera(new Vector3(0f, 1f, -10f), Vector3.zero);
        Make.Managers(AudioName.BGM_SELECT);

        var controllerObject = Make.Obj("SelectCharacterController", null, Vector3.zero);

        // Five slot placeholders two units apart; the controller keeps their positions and puts characters there.
        var slots = new List<GameObject>();
        for (int i = 0; i < 5; i++)
        {
            // Slot x runs from (i - 2) × 2, giving -4, -2, 0, 2 and 4, so the middle slot sits at
            // the controller's origin.
            slots.Add(Make.Obj("Slot" + (i + 1), controllerObject, new Vector3((i - 2) * 2f, 0f, 0f)));
        }

        var canvas = Make.Canvas("SelectCanvas");
        Make.Image("SelectTitle", canvas);
        var start = Make.Button<GachaSelectButton>("StartButton", canvas);
        // The lock button has no assistant component and is handed over as a GameObject.
        var lockButton = Make.PlainButton("LockButton", canvas).gameObject;
        var previous = Make.Button<PreviousCharacterButotn>("PreviousButton", canvas);
        var next = Make.Button<NextCharacterButton>("NextButton", canvas);
        var back = Make.Button<ButtonAssistant>("BackButton", canvas);
        var newImage = Make.Image("NewImage", canvas);

        var controller = controllerObject.AddComponent<SelectCharacterController>();
        controller._start = start;
        controller._previous = previous;
        controller._next = next;
        controller._back = back;
        controller._lockButton = lockButton;
        controller._newImage = newImage;
        controller._characters = slots;
        // A new list is built from the prefab array, so changing the list does not change
        // Prefabs.SelectCharacters.
        controller._prefapsInstance = new List<GameObject>(Prefabs.SelectCharacters);
    }
}

// The start's scene building (Unity's part): the GachaScene.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the gacha scene. It places the camera and the managers with the select BGM, then the
/// kicker as character 1 and characters 2 to Prefabs.CharacterCount as inactive copies. It then
/// adds the ball, the ice block, a shadow that follows the kicker, a main canvas and an inactive
/// result canvas. Last, the GachaPlayerController on the kicker is given every one of these
/// objects, so the controller is added only after all of them exist.
/// </summary>
public static class GachaScene
{
    public static void Build()
    {
        Make.MainCamera(new Vector3(0f, 2f, -6f), new Vector3(10f, 0f, 0f));
        Make.Managers(AudioName.BGM_SELECT);
        Make.Obj("GachaManager").AddComponent<GachaManager>();

        // Character 1 is the kicker itself; characters 2 to 11 wait inactive, each with its white silhouette.
        var kicker = Make.Obj("GachaPlayer", null, Vector3.zero);
        kicker.AddComponent<Animator>();
        kicker.AddComponent<CharacterAnimator>().index = 1;
        Looks(kicker);

        var characters = new List<CharacterAnimator>();
        // With CharacterCount 11 this makes ten characters. List index 0 holds character 2, so
        // list index k holds character k + 2.
        for (int i = 2; i <= Prefabs.CharacterCount; i++)
        {
            var go = Make.Obj("GachaCharacter_" + i, null, Vector3.zero);
            go.AddComponent<Animator>();
            var animator = go.AddComponent<CharacterAnimator>();
            animator.index = i;
            Looks(go);
            go.SetActive(false);
            characters.Add(animator);
        }

        var ball = Make.Obj("Ball", null, new Vector3(0f, 0.2f, 0.6f)).AddComponent<GachaBall>();

        var iceBlock = Make.Obj("IceBlock", null, new Vector3(1.39f, 1.36f, 34.43f));
        iceBlock.AddComponent<Animator>();

        var shadow = Make.Obj("PlayerShadow", null, new Vector3(0f, 0.02f, 0f)).AddComponent<PlayerShadowScript>();
        // The shadow is given its target here instead of a player, because this scene has no
        // player to hand it.
        shadow._ignoreGameManager = true;
        shadow._target = kicker.transform;

        var canvas = Make.Canvas("GachaCanvas");
        var tapToStart = Make.Image("TapToStart", canvas);
        var flash = Make.Image("FlashImage", canvas);
        // The flash and white background images start inactive, while TapToStart stays visible.
        flash.gameObject.SetActive(false);
        var whiteBg = Make.Image("WhiteBg", canvas);
        whiteBg.gameObject.SetActive(false);

        var open = Make.Canvas("OpenCanvas");
        Make.Image("GetImage", open);
        var newText = Make.Image("NewImage", open);
        // The open canvas is deactivated only after its children are made, so the children keep
        // their own active flags.
        open.SetActive(false);

        var controller = kicker.AddComponent<GachaPlayerController>();
        controller._ball = ball;
        controller._openCanvas = open.GetComponent<Canvas>();
        controller._character = characters;
        // Only the flash image is placed in _images.
        controller._images = new List<Image> { flash };
        controller._iceBlock = iceBlock;
        controller._playerShadow = shadow;
        controller._whiteBg = whiteBg;
        controller._tapToStart = tapToStart;
        controller._newText = newText;
    }

    static void Looks(GameObject character)
    {
        var white = Make.Obj("WhiteBody", character, Vector3.zero);
        // Each character gets three children: an inactive silhouette tagged "WhiteEnem", then
        // Body, then Head, which sits 0.4 up.
        white.tag = "WhiteEnem";
        white.SetActive(false);
        Make.Obj("Body", character, Vector3.zero);
        Make.Obj("Head", character, new Vector3(0f, 0.4f, 0f));
    }
}

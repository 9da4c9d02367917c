// The start's scene building (Unity's part): the Title scene.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class TitleScene
{
    /// <summary>
    /// Length along z of each platform's collider, and also the spacing between platform centres in
    /// Build, so the platforms meet end to end.
    /// </summary>
    public const float PlatformLength = 11.33f;
    /// <summary>
    /// Width along x of each platform's collider.
    /// </summary>
    public const float IceWidth = 6.4f;

    public static void Build()
    {
        Make.MainCamera(new Vector3(0f, 3.5f, -6f), new Vector3(25f, 0f, 0f));
        Make.Managers(AudioName.BGM_TITLE);
        Make.Obj("AdManager").AddComponent<AdManager>();
        Make.Obj("RankingManager").AddComponent<RankingManager>();

        var backgrounds = Make.Canvas("BackgroundCanvas");
        // Only Background1 keeps its default last argument, the other two get 0, and the list is
        // handed to TitleManager as _imageBg.
        var images = new List<Image>
        {
            Make.Image("Background1", backgrounds),
            Make.Image("Background2", backgrounds, 0f),
            Make.Image("Background3", backgrounds, 0f),
        };

        // Centres lie at z = (i - 2) * PlatformLength: i from 0 to 6 gives -22.66, -11.33, 0,
        // 11.33 up to 45.32, so two platforms lie behind the origin and four ahead; at y -0.1 with
        // a collider 0.2 high, each top sits at y 0, the player's height.
        for (int i = 0; i < 7; i++)
        {
            Platform("Platform" + (i + 1), new Vector3(0f, -0.1f, (i - 2) * PlatformLength));
        }

        var player = Make.Obj("Player", null, Vector3.zero);
        player.AddComponent<Animator>();
        var model = Make.Obj("Model", player);
        // The model is scaled to a hundredth, and Body and Ball are made under it.
        model.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        Make.Obj("Body", model, new Vector3(0f, 50f, 0f));
        Make.Obj("Ball", model, new Vector3(0f, 20f, 30f)).AddComponent<BallScript>()._ignoreGameManager = true;

        // The shadow is a root object, not a child of the player, and follows it only through
        // _target; it starts 0.02 above the platform tops.
        var shadow = Make.Obj("PlayerShadow", null, new Vector3(0f, 0.02f, 0f)).AddComponent<PlayerShadowScript>();
        shadow._ignoreGameManager = true;
        shadow._target = player.transform;

        var main = Make.Canvas("MainCanvas");
        var titleJp = Make.Image("TitleJP", main);
        var titleEn = Make.Image("TitleEN", main);
        Make.Button<TitleGameStartButtonAssistant>("StartButton", main);
        var help = Make.Button<HelpButtonAssistant>("HelpButton", main);
        var mute = Make.Button<SoundButtonAssistant>("MuteButton", main);
        var soundOn = Make.Button<SoundButtonAssistant>("SoundOnButton", main);
        // The mute and sound-on buttons are linked both ways: each is given the other's object as
        // _anotherButton, and _isMuteButton tells the two apart.
        Engine.Set(mute, "_isMuteButton", true);
        Engine.Set(mute, "_anotherButton", soundOn.gameObject);
        Engine.Set(soundOn, "_isMuteButton", false);
        Engine.Set(soundOn, "_anotherButton", mute.gameObject);
        Make.Button<GachaButton>("GachaButton", main);
        Make.Button<NorvetroButtonAssitant>("NorvetroButton", main);
        var houseAd = Make.Button<TitleAdButtonAssistant>("HouseAdButton", main);
        // The icon is made as a child of the house ad button, and its object is stored in that
        // button's _houseAdButton.
        Engine.Set(houseAd, "_houseAdButton", Make.Image("HouseAdIcon", houseAd.gameObject).gameObject);

        // Both the Android and the iOS button groups are built, and TitleManager receives each of
        // them below.
        var android = Make.Obj("AndroidButtons", main);
        Make.Button<RankingButtonAssistant>("RankingButton", android);
        var ios = Make.Obj("IOSButtons", main);
        Make.PlainButton("GameCenterButton", ios);

        var best = Make.Text("BestLabel", main).gameObject.AddComponent<TitleBestLabel>();
        Engine.Set(best, "_textFormat", "Best {0}");
        var record = Make.Obj("RecordLabel", main);
        record.AddComponent<UILabel>();
        record.AddComponent<TitleRecordLabel>();
        var coin = Make.Text("CoinLabel", main).gameObject.AddComponent<CoinLabel>();
        coin._ignoreGameManager = true;

        // The help canvas is given the main canvas through TitleHelp._main, and the help button is
        // given both canvases. It is deactivated only after its image child is made, so it starts
        // hidden.
        var helpCanvas = Make.Canvas("HelpCanvas");
        helpCanvas.AddComponent<Image>();
        Engine.Set(helpCanvas.AddComponent<TitleHelp>(), "_main", main);
        Make.Image("HelpImage", helpCanvas);
        helpCanvas.SetActive(false);
        Engine.Set(help, "_mainCanvas", main);
        Engine.Set(help, "_helpCanvas", helpCanvas);

        // TitleManager is made last, so every object it is handed below already exists.
        var manager = Make.Obj("TitleManager", null, Vector3.zero).AddComponent<TitleManager>();
        manager._speedMoveVertical = -6f;
        manager._timeCheck = 0.1f;
        manager._currentPlayer = player;
        manager._player = player.transform;
        manager._iceBlockPrefab = Prefabs.TitleIceBlock;
        manager._shadowPrefab = Prefabs.TitleShadow;
        manager._imageBg = images;
        manager._mainShadow = shadow;
        manager._titleJP = titleJp;
        manager._titleEn = titleEn;
        manager._buttonAndroid = android;
        manager._buttonIOS = ios;
    }

    /// <summary>
    /// Makes a root object at position with a BoxCollider of IceWidth by 0.2 by PlatformLength
    /// centred on it, plus the Platform component; Build calls it seven times.
    /// </summary>
    public static GameObject Platform(string name, Vector3 position)
    {
        var platform = Make.Obj(name, null, position);
        platform.AddComponent<BoxCollider>().size = new Vector3(IceWidth, 0.2f, PlatformLength);
        platform.AddComponent<Platform>();
        return platform;
    }
}

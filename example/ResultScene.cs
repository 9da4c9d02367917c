// The start's scene building (Unity's part): the Result scene.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the Result scene. It sets up a camera and the managers with the result BGM, then one
/// canvas holding a game-over group and a clear group, each with its own ResultUISwitcher. The
/// canvas also gets a coin label, the retry, character and gacha buttons, a watch-video group and a
/// tweet popup in two languages. An EndingManager is then given these objects. Switcher sets the
/// switcher's masks through Engine.Set, converting the int mask to the field's own enum type.
/// </summary>
public static class ResultScene
{
    public static void Build()
    {
        Make.MainCamera(new Vector3(0f, 0f, -10f), Vector3.zero);
        Make.Managers(AudioName.BGM_RESULT);

        var canvas = Make.Canvas("ResultCanvas");
        Make.Image("ResultBackground", canvas);

        var gameOver = Make.Obj("GameOverUI", canvas);
        Make.Image("GameOverImage", gameOver);
        var best = Make.Text("BestLabel", gameOver).gameObject.AddComponent<BestLabel>();
        // Engine.Set writes the field by its name, and "{0}" is the slot for the best value.
        Engine.Set(best, "_textFormat", "Best {0}");
        // The game-over group uses result flag 1 and the clear group uses flags 2 | 4, which is 6.
        // Both use the same game-type mask.
        Switcher(gameOver, 1, GameType.Mini | GameType.ModeSelect | GameType.LevelSelect);

        var clear = Make.Obj("ClearUI", canvas);
        Make.Image("ClearImage", clear);
        var clearBest = Make.Text("ClearBestLabel", clear).gameObject.AddComponent<BestLabel>();
        Engine.Set(clearBest, "_textFormat", "Best {0}");
        Switcher(clear, 2 | 4, GameType.Mini | GameType.ModeSelect | GameType.LevelSelect);

        var coinLabel = Make.Text("CoinLabel", canvas).gameObject.AddComponent<CoinLabel>();
        // Unlike the Game scene's label, this one is set to ignore the game manager.
        coinLabel._ignoreGameManager = true;

        var retry = Make.Button<RetryButtonAssistant>("RetryButton", canvas);

        var normal = Make.Obj("NormalPanel", canvas);
        var character = Make.Button<GachaButton>("CharacterButton", normal);

        var openGacha = Make.Obj("GachaPanel", canvas);
        Make.Image("GachaOfferImage", openGacha);
        var gacha = Make.Button<GachaSelectButton>("GachaButton", openGacha);

        var video = Make.Obj("WatchVideoCanvas", canvas);
        Make.Image("WatchVideoImage", video);
        var watch = Make.Button<ButtonAssistant>("WatchVideoButton", video);
        var close = Make.Button<ButtonAssistant>("CloseButton", video);

        var popupObject = Make.Obj("TwitterPopup", canvas);
        popupObject.AddComponent<Image>();
        var popup = popupObject.AddComponent<EndingTwitterPopup>();
        popup._JPImage = Make.Image("PopupJP", popupObject);
        // Both the JP and US popups name their buttons "TweetButton" and "CloseTweetButton", so
        // these names are not unique in the scene.
        popup._tweetJP = Make.Button<ButtonAssistant>("TweetButton", popup._JPImage.gameObject);
        popup._closeJP = Make.Button<ButtonAssistant>("CloseTweetButton", popup._JPImage.gameObject);
        popup._USImage = Make.Image("PopupUS", popupObject);
        popup._tweetUS = Make.Button<ButtonAssistant>("TweetButton", popup._USImage.gameObject);
        popup._closeUS = Make.Button<ButtonAssistant>("CloseTweetButton", popup._USImage.gameObject);

        // The Android replies (stopBGM, rewardCoin, rewardTweet) are sent to this object by name.
        var managerObject = Make.Obj("EndingManager");
        managerObject.AddComponent<CommonNativeManager>();
        managerObject.AddComponent<ShareManager>();
        var manager = managerObject.AddComponent<EndingManager>();
        // Only retry, character and gacha go into this list, while the watch and close buttons are
        // passed separately.
        manager._listAnotherButtons = new List<Button>
        {
            retry.GetComponent<Button>(),
            character.GetComponent<Button>(),
            gacha.GetComponent<Button>(),
        };
        manager._coinLabel = coinLabel;
        manager._normal = normal;
        manager._openGacha = openGacha;
        manager._gachaScene = gacha;
        manager._retryButton = retry;
        manager._watchVideoCanvas = video;
        manager._watchVideo = watch;
        manager._closeWathVideo = close;
    }

    // ResultUISwitcher's masks are private enums: set as the inspector would, by their flag values.
    static void Switcher(GameObject go, int resultTypes, GameType gameTypes)
    {
        var switcher = go.AddComponent<ResultUISwitcher>();
        // The field is fetched only to learn its enum type. If no field with that name exists,
        // GetField returns null and reading FieldType throws.
        var field = typeof(ResultUISwitcher).GetField("_targetResultType", BindingFlags.Instance | BindingFlags.NonPublic);
        Engine.Set(switcher, "_targetResultType", Enum.ToObject(field.FieldType, resultTypes));
        Engine.Set(switcher, "_targetGameType", gameTypes);
    }
}

/*
 * Defines SceneTest, whose helpers find objects by name or type, and the Title-side tests that use
 * it: splash timing, title layout per language and platform, the sliding player and scrolling
 * blocks, the labels, and each title button. The tests drive scenes with Load, Tap, Engine.Frame
 * and Engine.Play. They read side effects from captured Log output and Engine.Sounds, and each
 * ends by asserting that Engine.Exceptions is empty. SelectTests inherits these same helpers.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Helpers for the scene tests: objects found also when inactive.
/// </summary>
public abstract class SceneTest : GameTest
{
    /// <summary>
    /// First throws when no object has the name; when names repeat, the first match in
    /// Engine.Objects is used.
    /// </summary>
    protected static GameObject Any(string name) => Engine.Objects.First(g => g.name == name);

    /// <summary>
    /// Uses activeInHierarchy, so an object whose own flag is on still counts as inactive under an
    /// inactive parent.
    /// </summary>
    protected static bool Active(string name) => Any(name).activeInHierarchy;

    /// <summary>
    /// Unlike Any, this goes through Find and reads a uGUI Text component from the object.
    /// </summary>
    protected static string Label(string name) => Find(name).GetComponent<Text>().text;

    /// <summary>
    /// FindObjectsOfType returns only active objects by default, unlike Any.
    /// </summary>
    protected static T[] All<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>();
}

public class TitleTests : SceneTest
{
    [Fact]
    public void J1_Splash_SetsTitleAdsThenOpensTitleAfter2_9Seconds()
    {
        // Captures the log during the load so the banner request can be checked. The scene is
        // still the splash at 2.8 s and Title by 3.0 s, which brackets a 2.9 s switch.
        var log = Log(() => Load("SplashScene"));
        Assert.Contains("[Ad] banner for Title", log);
        Engine.Play(2.8f);
        Assert.Equal("SplashScene", Scene);
        Engine.Play(0.2f);
        Assert.Equal("Title", Scene);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J2_Title_ShowsLanguageTitleAndroidButtonsAndSavedCharacter()
    {
        // The system language is set before each Load, since the expected title differs per
        // language. With character 3 the shared Player object is hidden, and a Player_3 clone
        // without a Rigidbody or PlayerController is shown instead.
        Application.systemLanguage = SystemLanguage.Japanese;
        Constant.setCurrentCharacter(3);
        Load("Title");
        Assert.True(Active("TitleJP"));
        Assert.False(Active("TitleEN"));
        Assert.True(Active("AndroidButtons"));
        Assert.False(Active("IOSButtons"));
        Assert.False(Active("Player"));
        var player = Find("Player_3(Clone)");
        Assert.Null(player.GetComponent<Rigidbody>());
        Assert.Null(player.GetComponent<PlayerController>());

        Application.systemLanguage = SystemLanguage.English;
        // Character 1 brings the built-in Player object back.
        Constant.setCurrentCharacter(1);
        Engine.Frame();
        Load("Title");
        Assert.True(Active("TitleEN"));
        Assert.False(Active("TitleJP"));
        Assert.True(Active("Player"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J2_Title_SlidesInThenScrollsRecyclesAndCrossFades()
    {
        // A fixed seed makes the random block spacing reproducible.
        UnityEngine.Random.InitState(2);
        Load("Title");
        var player = Find("Player").transform;
        var shadow = Find("PlayerShadow").transform;
        // Records the shadow's z offset from the player, so the slide check below allows at most
        // 0.12 of drift from it.
        float gap = shadow.position.z - player.position.z;
        Assert.InRange(player.position.z, -10f, -9.8f);
        // The player slides from about -10 to about -5 in 0.75 s and reaches 0 by 1.65 s.
        Engine.Play(0.75f);
        Assert.InRange(player.position.z, -5.5f, -4.5f);
        Assert.InRange(shadow.position.z - player.position.z - gap, -0.12f, 0.12f);
        Engine.Play(0.9f);
        Assert.Equal(0f, player.position.z, 2);

        var blocks = All<TitleMoveComponent>().ToList();
        // For 480 frames exactly ten blocks exist. Each block absent the frame before must appear
        // 3 to 8 units beyond the farthest surviving block, and no block may fall behind -9.7.
        for (int frame = 0; frame < 480; frame++)
        {
            Engine.Frame();
            var now = All<TitleMoveComponent>().ToList();
            Assert.Equal(10, now.Count);
            foreach (var block in now.Except(blocks))
            {
                float last = blocks.Where(b => now.Contains(b)).Max(b => b.transform.position.z);
                Assert.InRange(block.transform.position.z - last, 3f, 8f);
            }
            Assert.All(now, b => Assert.True(b.transform.position.z > -9.7f));
            blocks = now;
        }
        // Sorted by z, the rearmost platform lies between -30.7 and -19, and each following
        // platform is exactly PlatformLength further on.
        var platforms = All<Platform>().Select(p => p.transform.position.z).OrderBy(z => z).ToList();
        Assert.InRange(platforms[0], -30.7f, -19f);
        for (int i = 1; i < platforms.Count; i++)
        {
            Assert.Equal(TitleScene.PlatformLength, platforms[i] - platforms[i - 1], 2);
        }

        // Only the first background is opaque at the start; the second is opaque 4.2 s later, the
        // third after 10 s more, and the first again after another 10 s.
        var bg = new[] { "Background1", "Background2", "Background3" }.Select(n => Find(n).GetComponent<Image>()).ToArray();
        Assert.Equal(new[] { 1f, 0f, 0f }, bg.Select(i => i.color.a));
        Engine.Play(4.2f);
        Assert.Equal(new[] { 0f, 1f, 0f }, bg.Select(i => i.color.a));
        Engine.Play(10f);
        Assert.Equal(new[] { 0f, 0f, 1f }, bg.Select(i => i.color.a));
        Engine.Play(10f);
        Assert.Equal(new[] { 1f, 0f, 0f }, bg.Select(i => i.color.a));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J3_TitleLabels_ShowBestScoreAndCoinTotal()
    {
        UserData.HighScore = 42;
        Constant.setTotalCoin(17);
        Load("Title");
        Assert.Equal("Best 42", Label("BestLabel"));
        // The same best score must appear on both the uGUI Text label and the UILabel.
        Assert.Equal("Best 42", Find("RecordLabel").GetComponent<UILabel>().text);
        Assert.Equal("17", Label("CoinLabel"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J4_TitleStart_OpensTheGameScene()
    {
        Load("Title");
        Tap("StartButton");
        Assert.Equal("Game", Scene);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J5_TitleHelp_SwapsCanvasesAndAdsAndTapOnHelpSwapsBack()
    {
        Load("Title");
        // Opening help swaps which canvas is active and requests the help banner; tapping the help
        // canvas restores the title banner.
        var log = Log(() => Tap("HelpButton"));
        Assert.Contains("[Ad] banner for the title help", log);
        Assert.False(Active("MainCanvas"));
        Assert.True(Active("HelpCanvas"));
        log = Log(() => Tap("HelpCanvas"));
        Assert.Contains("[Ad] banner for Title", log);
        Assert.True(Active("MainCanvas"));
        Assert.False(Active("HelpCanvas"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J6_Sound_MuteSwapsButtonsSavesAndSilencesTheGame()
    {
        Load("Title");
        Assert.True(Active("MuteButton"));
        Assert.False(Active("SoundOnButton"));
        Tap("MuteButton");
        Assert.True(UserData.IsMute);
        Assert.False(Active("MuteButton"));
        Assert.True(Active("SoundOnButton"));

        // Sounds are cleared so that, with mute on, starting the game and making two untargeted
        // taps must record no sound.
        Engine.Sounds.Clear();
        Tap("StartButton");
        Tap();
        Tap();
        Assert.Equal("Game", Scene);
        Assert.Empty(Engine.Sounds);

        // Reloading Title shows the saved mute state, and unmuting plays the button sound.
        Load("Title");
        Assert.False(Active("MuteButton"));
        Tap("SoundOnButton");
        Assert.False(UserData.IsMute);
        Assert.True(Active("MuteButton"));
        Assert.Contains(AudioName.SE_BUTTON, Engine.Sounds);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J7_TitleRanking_ShowsTheLeaderboard()
    {
        Load("Title");
        // Ranking only logs a leaderboard request; the scene stays on Title.
        Assert.Contains("[Leaderboard]", Log(() => Tap("RankingButton")));
        Assert.Equal("Title", Scene);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J8_TitleHouseAd_StartsHiddenAndItsClickShowsTheWallAd()
    {
        Load("Title");
        // Any is needed because the button starts inactive; the test activates it by hand so it
        // can be tapped.
        var button = Any("HouseAdButton");
        Assert.False(button.activeSelf);
        button.SetActive(true);
        Assert.Contains("[Ad] wall ad", Log(() => Tap("HouseAdButton")));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J9_TitleButtons_GachaOpensSelectAndNorvetroClicks()
    {
        Load("Title");
        // This button only plays the button sound and leaves the scene unchanged.
        Tap("NorvetroButton");
        Assert.Contains(AudioName.SE_BUTTON, Engine.Sounds);
        Assert.Equal("Title", Scene);
        Tap("GachaButton");
        Assert.Equal("SelectScene", Scene);
        Assert.Empty(Engine.Exceptions);
    }
}

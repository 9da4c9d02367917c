/*
 * Loads the result scene under set coins, unlocks, scores and reward times, and checks which
 * panels and popups open and what the buttons pay. Tests that call setCurrentDateTime first start
 * the reward timer, so the reward video offer stays closed. The video tests leave it unset, so the
 * offer shows and disables the three buttons until it is answered.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ResultTests : SceneTest
{
    /// <summary>
    /// Interactable flags of the Retry, Character and Gacha buttons, in that order.
    /// </summary>
    static bool[] Buttons() => new[] { "RetryButton", "CharacterButton", "GachaButton" }
        .Select(n => Any(n).GetComponent<Button>().interactable).ToArray();

    /// <summary>
    /// Character 1 counts as unlocked regardless, so only 2 to the maximum are set; with no
    /// arguments every character is unlocked.
    /// </summary>
    static void UnlockAllBut(params int[] locked)
    {
        for (int i = 2; i <= Constant.MAX_NUMBER_CHARACTER; i++)
        {
            Constant.setUnLockCharacter(i, !locked.Contains(i));
        }
    }

    [Fact]
    public void J16_GachaOffer_With20CoinsAndALockedCharacterTakes20AndOpensGacha()
    {
        // 25 coins and locked characters bring the gacha offer; tapping it takes 20, leaving 5,
        // and loads GachaScene.
        Constant.setCurrentDateTime();
        Constant.setTotalCoin(25);
        Load("Result");
        Assert.True(Active("GachaPanel"));
        Assert.False(Active("NormalPanel"));
        Tap("GachaButton");
        Assert.Equal(5, Constant.getTotalCoin());
        Assert.Equal("GachaScene", Scene);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J17_RewardVideo_WatchingPausesBgmPays10CountedUpAndResumes()
    {
        // The offer disables the buttons; watching pauses the result music and enables them again,
        // but the 10 coins arrive only after 3 s, with the music resumed. The label then counts up
        // from 5 to 15: between 6 and 14 half a second later, and 15 two seconds after the
        // payment.
        Constant.setTotalCoin(5);
        Load("Result");
        Assert.True(Active("WatchVideoCanvas"));
        Assert.Equal(new[] { false, false, false }, Buttons());
        Tap("WatchVideoButton");
        Assert.Contains(AudioName.BGM_RESULT + " paused", Engine.Sounds);
        Assert.False(Active("WatchVideoCanvas"));
        Assert.Equal(new[] { true, true, true }, Buttons());
        Assert.Equal(5, Constant.getTotalCoin());
        Engine.Play(3f);
        Assert.Contains(AudioName.BGM_RESULT + " resumed", Engine.Sounds);
        Assert.Equal(15, Constant.getTotalCoin());
        Engine.Play(0.5f);
        Assert.InRange(int.Parse(Label("CoinLabel")), 6, 14);
        Engine.Play(1.5f);
        Assert.Equal("15", Label("CoinLabel"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J17_RewardVideo_OfferedOncePerWindowAndCloseEnablesButtons()
    {
        Load("Result");
        // Closing pays nothing and enables the buttons; the reload right after finds the timer
        // running, so there is no offer.
        Tap("CloseButton");
        Assert.False(Active("WatchVideoCanvas"));
        Assert.Equal(new[] { true, true, true }, Buttons());
        Assert.Equal(0, Constant.getTotalCoin());
        Load("Result");
        Assert.False(Active("WatchVideoCanvas"));
        Assert.Equal(new[] { true, true, true }, Buttons());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J18_TweetPopup_TweetSharesHighScoreAndPays3Once()
    {
        // With the count already at 2 and a score equal to the high score, this result is the
        // third, so the tweet popup opens in English. Tweeting logs the share text with the best
        // score and pays 3; a second rewardTweet message from the Android side pays nothing more.
        Constant.setCurrentDateTime();
        UserData.HighScore = 12;
        CacheData.Entity.CurrentScore = 12;
        Constant.setNumberHighScore(2);
        Load("Result");
        Assert.True(Active("TwitterPopup"));
        Assert.True(Active("PopupUS"));
        Assert.False(Active("PopupJP"));
        var log = Log(() => Tap("TweetButton"));
        Assert.Contains("[Share] tweet: ", log);
        Assert.Contains("Best 12", log);
        Assert.False(Active("TwitterPopup"));
        Assert.Equal(3, Constant.getTotalCoin());
        UnityEngine.Android.UnityPlayer.UnitySendMessage("EndingManager", "rewardTweet", "");
        Assert.Equal(3, Constant.getTotalCoin());
        Engine.Play(0.6f);
        Assert.Equal("3", Label("CoinLabel"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J19_ResultUISwitcher_EnablesOnlyTheUIForTheResultType()
    {
        // A result that is not a clear fills BestLabel and disables ClearBestLabel, leaving it
        // empty; a clear does the reverse. IsClear is set back to false after the second load and
        // before the checks, which read what that load already set.
        Constant.setCurrentDateTime();
        UserData.HighScore = 7;
        CacheData.Entity.IsClear = false;
        Load("Result");
        Assert.Equal("Best 7", Label("BestLabel"));
        Assert.False(Find("ClearBestLabel").GetComponent<BestLabel>().enabled);
        Assert.Equal("", Label("ClearBestLabel"));

        CacheData.Entity.IsClear = true;
        Load("Result");
        CacheData.Entity.IsClear = false;
        Assert.Equal("Best 7", Label("ClearBestLabel"));
        Assert.False(Find("BestLabel").GetComponent<BestLabel>().enabled);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Rule_EndingManager_GachaOfferedOnlyWith20CoinsAndOneLocked()
    {
        Constant.setCurrentDateTime();
        // The gacha panel needs 20 coins and at least one locked character: 20 coins with only 11
        // locked brings it, 19 coins do not, and 100 coins with all unlocked do not.
        UnlockAllBut(11);
        Constant.setTotalCoin(20);
        Load("Result");
        Assert.True(Active("GachaPanel"));
        Assert.False(Active("NormalPanel"));

        Constant.setTotalCoin(19);
        Load("Result");
        Assert.False(Active("GachaPanel"));
        Assert.True(Active("NormalPanel"));

        UnlockAllBut();
        Constant.setTotalCoin(100);
        Load("Result");
        Assert.False(Active("GachaPanel"));
        Assert.True(Active("NormalPanel"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Rule_TweetPopup_ShownOnTheThirdResultThatEqualsOrBeatsTheHighScore()
    {
        // With a high score of 10, the results 10, 9, 11, 10 and 10 are equal, below, beating,
        // equal and equal. The popup opens only on the fourth load, the third result that equals
        // or beats, and not on the fifth. Setting the count to 2 makes the next load the third
        // again, now in the Japanese version, and closing it pays no coins.
        Constant.setCurrentDateTime();
        Application.systemLanguage = SystemLanguage.Japanese;
        UserData.HighScore = 10;
        foreach (var (score, shown) in new[] { (10, false), (9, false), (11, false), (10, true), (10, false) })
        {
            CacheData.Entity.CurrentScore = score;
            Load("Result");
            Assert.Equal(shown, Active("TwitterPopup"));
        }
        Constant.setNumberHighScore(2);
        Load("Result");
        Assert.True(Active("PopupJP"));
        Assert.False(Active("PopupUS"));
        Tap("CloseTweetButton");
        Assert.False(Active("TwitterPopup"));
        Assert.Equal(0, Constant.getTotalCoin());
        Assert.Empty(Engine.Exceptions);
    }
}

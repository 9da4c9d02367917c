/*
 * Checks the static helpers outside the scenes: Constant's saved settings and their defaults, the
 * reward timer, PlayerPrefsUtility's typed save and load, ProbabilityCalclator's draws,
 * StringUtility and VectorCalculator. Each test inherits GameTest's setup, so it starts with
 * PlayerPrefs in its own fresh temporary folder. Tests that change static state, such as
 * CHEAT_SELECT_GACHA or the current culture, put it back in a finally block. The random tests seed
 * UnityEngine.Random first so their counts repeat, and their ranges allow a few percent around the
 * expected share.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CallTests : GameTest
{
    /// <summary>
    /// Writes a time as day;hour;minute with no padding, so 5 minutes before 14:03 on the 6th gives
    /// "6;13;58"; the reward test uses it to backdate the stored time.
    /// </summary>
    static string Stamp(DateTime t) => t.Day + ";" + t.Hour + ";" + t.Minute;

    /// <summary>
    /// Runs the setter, then Engine.Reset, then the getter, so each assertion passes only if the
    /// value outlives the reset, as a value saved at once does.
    /// </summary>
    static void Kept(Action set, Func<object> get, object expected)
    {
        set();
        Engine.Reset();
        Assert.Equal(expected, get());
    }

    [Fact]
    public void J28_Constant_SavesEachValueAtOnce()
    {
        Kept(() => Constant.setTotalCoin(25), () => Constant.getTotalCoin(), 25);
        Kept(() => Constant.setUnLockCharacter(3, true), () => Constant.isUnlockCharacter(3), true);
        Kept(() => Constant.setCurrentCharacter(4), () => Constant.getCurrentCharacter(), 4);
        Kept(() => Constant.setLastUseCharacter(5), () => Constant.getLastUseCharacter(), 5);
        Kept(() => Constant.setIsRetryTouched(true), () => Constant.isRetryTouch(), true);
        Kept(() => Constant.setGetNewChar(true), () => Constant.isGetNewChar(), true);
        Kept(() => Constant.setPercentAppearNewChar(45), () => Constant.getPercentAppearNewChar(), 45);
        Kept(() => Constant.setShouldEarnCoinByTweet(true), () => Constant.shouldEarnCoinByTweet(), true);
        Kept(() => Constant.setshouldMakePlayerRunOnTitle(true), () => Constant.shouldMakePlayerRunOnTitle(), true);
        // The high-score count is written and Engine.Quit runs before the reset; none of the other
        // nine pairs gets a quit.
        Kept(() => { Constant.setNumberHighScore(2); Engine.Quit(); }, () => Constant.getNumberOfHighScore(), 2);
    }

    [Fact]
    public void J28_Constant_UnlockRulesAndDefaults()
    {
        // Character 1 reads as unlocked with nothing stored, and setting it to false below changes
        // nothing.
        Assert.True(Constant.isUnlockCharacter(1));
        // Reading an unstored unlock flag for character 2 gives false and also writes its key, as
        // HasKey shows before and after the read.
        Assert.False(PlayerPrefs.HasKey("key_character_isunlock_index_2"));
        Assert.False(Constant.isUnlockCharacter(2));
        Assert.True(PlayerPrefs.HasKey("key_character_isunlock_index_2"));
        Constant.setUnLockCharacter(1, false);
        Assert.True(Constant.isUnlockCharacter(1));

        // The cheat flag makes a locked character read as unlocked; the flag is static and tests
        // run one at a time, so the finally resets it for the tests that follow.
        Constant.CHEAT_SELECT_GACHA = true;
        try
        {
            Assert.True(Constant.isUnlockCharacter(2));
        }
        finally
        {
            Constant.CHEAT_SELECT_GACHA = false;
        }

        Assert.Equal(1, Constant.getCurrentCharacter());
        Assert.Equal(1, Constant.getLastUseCharacter());
        // Defaults are 1 for both character indices and 30 for the new-character percentage;
        // setting 12 still reads 30, while 45 in the first test reads back as 45.
        Assert.Equal(30, Constant.getPercentAppearNewChar());
        Constant.setPercentAppearNewChar(12);
        Assert.Equal(30, Constant.getPercentAppearNewChar());
    }

    [Fact]
    public void J28_Constant_RewardTimerOpensAfterFiveMinutesAnHourOrADay()
    {
        // With no stored time the first check opens the reward and a second check made at once is
        // closed, so a check that opens restarts the timer.
        Assert.True(Constant.shouldShowReward());
        Assert.False(Constant.shouldShowReward());

        // Each age reaches one of the thresholds, so a stamp backdated by 5 minutes, 1 hour or 1
        // day opens the reward once and the check after it is closed again.
        foreach (var age in new[] { TimeSpan.FromMinutes(5), TimeSpan.FromHours(1), TimeSpan.FromDays(1) })
        {
            PlayerPrefs.SetString("_current_time", Stamp(DateTime.Now - age));
            Assert.True(Constant.shouldShowReward());
            Assert.False(Constant.shouldShowReward());
        }
    }

    [Fact]
    public void J29_PlayerPrefsUtility_EveryTypeRoundTrips()
    {
        // The time is UTC so the Kind check below shows the kind survives the round trip as well
        // as the ticks.
        var when = new DateTime(2020, 5, 6, 7, 8, 9, DateTimeKind.Utc);
        PlayerPrefsUtility.Save("i", 42);
        PlayerPrefsUtility.Save("f", 1.5f);
        PlayerPrefsUtility.Save("s", "ice");
        PlayerPrefsUtility.Save("m", 12.34m);
        PlayerPrefsUtility.Save("d", when);
        PlayerPrefsUtility.Save("t", true);
        PlayerPrefsUtility.Save("b", false);
        // The list is out of order, so the load must keep insertion order rather than sort.
        PlayerPrefsUtility.SaveList("l", new List<int> { 3, 1, 2 });
        PlayerPrefsUtility.SaveDict("x", new Dictionary<string, int> { { "a", 1 }, { "b", 2 } });

        Assert.Equal(42, PlayerPrefsUtility.Load("i", 0));
        Assert.Equal(1.5f, PlayerPrefsUtility.Load("f", 0f));
        Assert.Equal("ice", PlayerPrefsUtility.Load("s", ""));
        Assert.Equal(12.34m, PlayerPrefsUtility.Load("m", 0m));
        Assert.Equal(when, PlayerPrefsUtility.Load("d", DateTime.MinValue));
        Assert.Equal(DateTimeKind.Utc, PlayerPrefsUtility.Load("d", DateTime.MinValue).Kind);
        Assert.True(PlayerPrefsUtility.Load("t", false));
        Assert.False(PlayerPrefsUtility.Load("b", true));
        Assert.Equal(new List<int> { 3, 1, 2 }, PlayerPrefsUtility.LoadList<int>("l"));
        var dict = PlayerPrefsUtility.LoadDict<string, int>("x");
        Assert.Equal(2, dict.Count);
        Assert.Equal(2, dict["b"]);
    }

    [Fact]
    public void J29_PlayerPrefsUtility_MissingKeysGiveDefaults()
    {
        var when = new DateTime(1999, 1, 2);
        // Each overload returns the default it is given when the key is absent; lists and
        // dictionaries come back empty, not null.
        Assert.Equal(7, PlayerPrefsUtility.Load("none", 7));
        Assert.Equal(2.5f, PlayerPrefsUtility.Load("none", 2.5f));
        Assert.Equal("def", PlayerPrefsUtility.Load("none", "def"));
        Assert.Equal(3.3m, PlayerPrefsUtility.Load("none", 3.3m));
        Assert.Equal(when, PlayerPrefsUtility.Load("none", when));
        Assert.True(PlayerPrefsUtility.Load("none", true));
        Assert.Empty(PlayerPrefsUtility.LoadList<int>("none"));
        Assert.Empty(PlayerPrefsUtility.LoadDict<string, int>("none"));
    }

    [Fact]
    public void J30_ProbabilityCalclator_LotteryAndWeightedDrawFollowTheOdds()
    {
        // Seed 1 fixes the sequence; 30 percent of 10000 tries is 3000 expected hits, accepted
        // within 200 either way.
        UnityEngine.Random.InitState(1);
        int hits = Enumerable.Range(0, 10000).Count(_ => ProbabilityCalclator.DetectFromPercent(30));
        Assert.InRange(hits, 2800, 3200);

        // Weights 1 and 3 give "common" 3 chances in 4, so 7500 of 10000 is expected, accepted
        // from 7300 to 7700.
        var weights = new Dictionary<string, int> { { "rare", 1 }, { "common", 3 } };
        int common = Enumerable.Range(0, 10000).Count(_ => ProbabilityCalclator.DetermineFromDict(weights) == "common");
        Assert.InRange(common, 7300, 7700);
    }

    [Fact]
    public void J30_ProbabilityCalclator_EdgesDecimalsAndZeroWeights()
    {
        UnityEngine.Random.InitState(2);
        // At 100 every draw hits and at 0 none does, over 1000 tries each.
        Assert.All(Enumerable.Range(0, 1000), _ => Assert.True(ProbabilityCalclator.DetectFromPercent(100)));
        Assert.All(Enumerable.Range(0, 1000), _ => Assert.False(ProbabilityCalclator.DetectFromPercent(0)));
        // Half a percent of 20000 is 100 expected hits; the same odds must hold under German
        // culture, which writes decimals with a comma, and the saved culture is restored in
        // finally.
        int hits = Enumerable.Range(0, 20000).Count(_ => ProbabilityCalclator.DetectFromPercent(0.5f));
        Assert.InRange(hits, 70, 130);
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            hits = Enumerable.Range(0, 20000).Count(_ => ProbabilityCalclator.DetectFromPercent(0.5f));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
        Assert.InRange(hits, 70, 130);

        // With every weight zero the draw logs a line containing Error and returns the first key.
        string first = null;
        Assert.Contains("Error", Log(() => first = ProbabilityCalclator.DetermineFromDict(new Dictionary<string, float> { { "first", 0f }, { "second", 0f } })));
        Assert.Equal("first", first);
    }

    [Fact]
    public void J31_StringUtility_GivesLengthOfLowercaseLetters()
    {
        // 200 characters, all from a to z, with more than 10 distinct ones; a length of 0 gives
        // the empty string.
        var s = StringUtility.GenerateRandomString(200);
        Assert.Equal(200, s.Length);
        Assert.All(s, c => Assert.InRange(c, 'a', 'z'));
        Assert.True(s.Distinct().Count() > 10);
        Assert.Equal("", StringUtility.GenerateRandomString(0));
    }

    [Fact]
    public void J31_VectorCalculator_AimInDegreesAndNormalisedDirection()
    {
        // GetAim is the angle of the line from the first point to the second: (1,1) to (1,4) is
        // straight up, 90 degrees, and (0,0) to (-2,-2) gives -135, so angles come out signed
        // rather than as 225.
        Assert.Equal(90f, VectorCalculator.GetAim(new Vector2(1, 1), new Vector2(1, 4)), 3);
        Assert.Equal(-135f, VectorCalculator.GetAim(Vector2.zero, new Vector2(-2, -2)), 3);

        // The difference (3,4,0) has length 5, so the unit direction is (0.6,0.8,0); equal points
        // give the zero vector.
        var dir = VectorCalculator.GetDirection(new Vector3(1, 2, 3), new Vector3(4, 6, 3));
        Assert.Equal(0.6f, dir.x, 4);
        Assert.Equal(0.8f, dir.y, 4);
        Assert.Equal(0f, dir.z, 4);
        Assert.Equal(Vector3.zero, VectorCalculator.GetDirection(new Vector3(1, 2, 3), new Vector3(1, 2, 3)));
    }
}

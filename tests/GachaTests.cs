/*
 * Loads the gacha scene with different sets of owned characters and checks the draw it makes on
 * load. A hit unlocks one locked character and marks it new, a miss leaves the owned set as it
 * was, and owning all sends the player straight to the select scene. Owned and Own read and set
 * the unlock flags for characters 1 to MAX_NUMBER_CHARACTER, and seeded draws give each test the
 * same outcome on every run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GachaTests : SceneTest
{
    static int[] Owned() => Enumerable.Range(1, Constant.MAX_NUMBER_CHARACTER).Where(Constant.isUnlockCharacter).ToArray();

    static void Own(int count)
    {
        // Character 1 counts as unlocked whatever is stored, so only 2 to the maximum are set:
        // Own(3) leaves 1 to 3 owned and locks the rest.
        for (int i = 2; i <= Constant.MAX_NUMBER_CHARACTER; i++)
        {
            Constant.setUnLockCharacter(i, i <= count);
        }
    }

    [Fact]
    public void J21_Gacha_DrawsALockedOneAndTheKickRevealsItAsNewThenSelect()
    {
        UnityEngine.Random.InitState(1);
        Load("GachaScene");
        // Only character 1 is owned at the start, so the draw on load leaves exactly one other
        // owned.
        int drawn = Owned().Single(i => i != 1);
        Assert.True(Constant.isGetNewChar());
        var character = Find("GachaCharacter_" + drawn);
        Assert.True(character.transform.Find("WhiteBody").gameObject.activeSelf);
        Assert.False(character.transform.Find("Body").gameObject.activeSelf);
        Assert.False(Active("OpenCanvas"));

        // The tap starts the kick; 3.8 s later the ice has broken and the character has turned
        // from the white body to the coloured one. It plays jump1 for characters 6 to 8 and Jump
        // for the rest, but the current character stays 1 until the scene moves on 2 s later.
        Tap();
        Engine.Play(3.8f);
        Assert.Contains("SE_Kick", Engine.Sounds);
        Assert.Contains("SE_Crash_Glass", Engine.Sounds);
        Assert.Equal("breakVer2", Any("IceBlock").GetComponent<Animator>().state);
        Assert.False(Active("IceBlock"));
        Assert.False(character.transform.Find("WhiteBody").gameObject.activeSelf);
        Assert.True(character.transform.Find("Body").gameObject.activeSelf);
        Assert.True(Active("OpenCanvas"));
        Assert.True(Active("NewImage"));
        Assert.Equal(drawn >= 6 && drawn <= 8 ? "jump1" : "Jump", character.GetComponent<Animator>().state);
        Assert.Equal(1, Constant.getCurrentCharacter());

        Engine.Play(2f);
        Assert.Equal("SelectScene", Scene);
        Assert.Equal(drawn, Constant.getCurrentCharacter());
        // Only the current character changes; the last used one stays 1.
        Assert.Equal(1, Constant.getLastUseCharacter());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Rule_Gacha_WithOnlyCharacter11LockedAHitGivesIt()
    {
        // With characters 1 to 10 owned and a 99 percent hit chance, the draw gives 11, the only
        // locked one.
        Own(10);
        Constant.setPercentAppearNewChar(99);
        Load("GachaScene");
        Assert.Equal("GachaScene", Scene);
        Assert.True(Constant.isUnlockCharacter(11));
        Assert.True(Constant.isGetNewChar());
        Assert.True(Active("GachaCharacter_11"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Rule_Gacha_WithThreeOwnedAHitGivesALockedOneAsNewAMissAnOwnedOne()
    {
        bool hit = false, miss = false;
        // Twelve seeds at 30 percent must give at least one hit and one miss. A hit unlocks
        // exactly one character above 3 and leaves the percentage at 30; a miss unlocks none and
        // raises it by 3, to 33. Each pass resets the flags and the percentage that the previous
        // load changed.
        for (int seed = 0; seed < 12; seed++)
        {
            Own(3);
            Constant.setGetNewChar(false);
            Constant.setPercentAppearNewChar(30);
            UnityEngine.Random.InitState(seed);
            Load("GachaScene");
            var added = Owned().Where(i => i > 3).ToArray();
            if (Constant.isGetNewChar())
            {
                hit = true;
                Assert.Single(added);
                Assert.Equal(30, Constant.getPercentAppearNewChar());
            }
            else
            {
                miss = true;
                Assert.Empty(added);
                Assert.Equal(33, Constant.getPercentAppearNewChar());
            }
        }
        Assert.True(hit && miss);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Rule_Gacha_WithAllOwnedLeavesForSelect()
    {
        // With all 11 owned, the load leaves for SelectScene and sets no new-character flag.
        Own(11);
        Load("GachaScene");
        Assert.Equal("SelectScene", Scene);
        Assert.False(Constant.isGetNewChar());
        Assert.Empty(Engine.Exceptions);
    }
}

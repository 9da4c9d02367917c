/*
 * Drives the character select scene through the scene-test helpers and checks the five-slot
 * carousel: which characters sit in it, which carry the ice lock, their scales, and how next,
 * previous, swipe, start and back change it. The static helpers rebuild the carousel from every
 * Character in the scene on each call, so each assertion sees positions after the latest frame.
 * Each test sets saved progress through Constant before Load, advances time with Engine.Play, and
 * ends by asserting that no exceptions were recorded.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SelectTests : SceneTest
{
    /// <summary>
    /// Sorting by world x makes list position equal the slot from left to right. The list is
    /// rebuilt on every call, so a list taken earlier goes stale once a slide moves the characters.
    /// </summary>
    static List<Character> Carousel() => All<Character>().OrderBy(c => c.transform.position.x).ToList();

    /// <summary>
    /// Gives slot-ordered indices, for example {1,2,3,4,5} when character 3 is centred.
    /// </summary>
    static int[] Indices() => Carousel().Select(c => c.index).ToArray();

    /// <summary>
    /// The centre is the character with the smallest absolute x, not the middle list item, so it
    /// can change partway through a slide. First throws if the carousel is empty.
    /// </summary>
    static Character Centre() => Carousel().OrderBy(c => Mathf.Abs(c.transform.position.x)).First();

    /// <summary>
    /// Reads the LockIce child's own activeSelf flag, so the result ignores whether a parent object
    /// is active.
    /// </summary>
    static bool Locked(Character c) => c.transform.Find("LockIce").gameObject.activeSelf;

    [Fact]
    public void J20_Select_CarouselCentredOnCurrentLockedInIceNextAndPreviousMoveOneSlot()
    {
        // Unlocks character 3 and makes it current, so the carousel opens centred on 3 with 1 and
        // 2 to its left. The new-character flag is what the NewImage assertion below checks.
        Constant.setUnLockCharacter(3, true);
        Constant.setCurrentCharacter(3);
        Constant.setGetNewChar(true);
        Load("SelectScene");
        Engine.Frame();
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Indices());
        // Lock pattern for slots 1 to 5: only 1 and 3 have no ice here.
        Assert.Equal(new[] { false, true, false, true, true }, Carousel().Select(Locked));
        Assert.Equal(0f, Centre().transform.position.x, 3);
        // The centred character is scaled to 0.034, while slot [3] (character 4) stays at the side
        // scale of 0.015.
        Assert.Equal(0.034f, Centre().transform.localScale.x, 4);
        Assert.Equal(0.015f, Carousel()[3].transform.localScale.x, 4);
        Assert.True(Active("StartButton"));
        Assert.False(Active("LockButton"));
        Assert.True(Active("NewImage"));

        // Next slides one slot, so locked character 4 becomes the centre. Start then hides, Lock
        // shows, and NewImage disappears.
        Tap("NextButton");
        Engine.Play(1f);
        Assert.Equal(4, Centre().index);
        // Only one decimal of precision is required for the position after one second.
        Assert.Equal(0f, Centre().transform.position.x, 1);
        Assert.False(Active("StartButton"));
        Assert.True(Active("LockButton"));
        Assert.False(Active("NewImage"));

        // Two Previous steps from 4 land on 2. A count of five afterwards shows that sliding keeps
        // the same number of characters.
        Tap("PreviousButton");
        Engine.Play(1f);
        Tap("PreviousButton");
        Engine.Play(1f);
        Assert.Equal(2, Centre().index);
        Assert.Equal(5, Carousel().Count);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J20_Select_SwipeDragsFlingsAndSnapsToTheCentre()
    {
        Load("SelectScene");
        Engine.Frame();
        // Performs a 300-unit leftward swipe. Straight afterwards, either character 1 has been
        // dragged past -0.2 or the centre has already changed, which covers both a drag and a
        // quick fling.
        Commands.Swipe(-300f);
        Assert.True(Centre().transform.position.x < -0.2f || Centre().index != 1);
        // After four seconds the motion must have settled on another character at exactly x = 0.
        Engine.Play(4f);
        Assert.NotEqual(1, Centre().index);
        Assert.Equal(0f, Centre().transform.position.x, 3);
        var x = Carousel().Select(c => c.transform.position.x).ToList();
        // Zip pairs each x with the one before it; x = {-4,-2,0,2,4} gives gaps {2,2,2,2}.
        // Snapping must therefore leave a spacing of two units.
        Assert.All(x.Skip(1).Zip(x, (b, a) => b - a), gap => Assert.Equal(2f, gap, 3));
        Assert.Equal(5, Carousel().Count);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J20_Select_StartOnAnUnlockedOneSavesItJumpsAndOpensTitle()
    {
        // Unlocks character 2 so that a single Next from the starting centre (character 1) reaches
        // an unlocked character.
        Constant.setUnLockCharacter(2, true);
        Load("SelectScene");
        Tap("NextButton");
        Engine.Play(1f);
        // The chosen character is held by reference because Centre() changes once the other
        // characters are removed.
        var chosen = Centre();
        Assert.Equal(2, chosen.index);
        // Start saves the choice as both the current and the last-used character before any time
        // passes.
        Tap("StartButton");
        Assert.Equal(2, Constant.getCurrentCharacter());
        Assert.Equal(2, Constant.getLastUseCharacter());
        // After 0.3 s the chosen character plays jump_loop_1 and is the only one left. After
        // another 1.5 s the Title scene opens.
        Engine.Play(0.3f);
        Assert.Equal("jump_loop_1", chosen.GetComponent<Animator>().state);
        Assert.Single(Carousel());
        Engine.Play(1.5f);
        Assert.Equal("Title", Scene);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void J20_Select_BackRestoresLastUsedAndReturnsToTheSceneBeforeOrResultAfterGacha()
    {
        // The last-used character is 4, and the current one is overwritten with 1 inside the
        // select scene. Back must restore 4 and return to Title, the scene it came from.
        Constant.setUnLockCharacter(4, true);
        Constant.setLastUseCharacter(4);
        Load("Title");
        Tap("GachaButton");
        Engine.Play(0.1f);
        Constant.setCurrentCharacter(1);
        Tap("BackButton");
        Assert.Equal("Title", Scene);
        Assert.Equal(4, Constant.getCurrentCharacter());

        // Unlocks every character from 2 to MAX_NUMBER_CHARACTER. Loading GachaScene then lands in
        // SelectScene, and Back from there goes to Result instead of the earlier scene.
        for (int i = 2; i <= Constant.MAX_NUMBER_CHARACTER; i++)
        {
            Constant.setUnLockCharacter(i, true);
        }
        Engine.Frame();
        Load("GachaScene");
        Assert.Equal("SelectScene", Scene);
        Engine.Play(0.1f);
        Tap("BackButton");
        Assert.Equal("Result", Scene);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Rule_Carousel_NextFromCharacter11WrapsTo1()
    {
        // With 11 centred, the window wraps to 9, 10, 11, 1, 2, so 1 follows 11. Next shifts the
        // window one place to 10 through 3.
        Constant.setUnLockCharacter(11, true);
        Constant.setCurrentCharacter(11);
        Load("SelectScene");
        Assert.Equal(new[] { 9, 10, 11, 1, 2 }, Indices());
        Tap("NextButton");
        Engine.Play(1f);
        Assert.Equal(1, Centre().index);
        Assert.Equal(new[] { 10, 11, 1, 2, 3 }, Indices());
        Assert.True(Active("StartButton"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Rule_Carousel_Character1ScalesByItsPartsOthersByTheirRoot()
    {
        Load("SelectScene");
        Engine.Frame();
        // Single throws unless exactly one carousel character has index 1.
        var first = Carousel().Single(c => c.index == 1);
        var body = first.transform.Find("Body");
        // Character 1's root keeps the side scale of 0.015 even while centred; its Body child
        // carries the enlargement (2.26) instead, and the ice child stays at 1.
        Assert.Equal(0.015f, first.transform.localScale.x, 4);
        Assert.Equal(2.26f, body.localScale.x, 3);
        Assert.Equal(1f, first.transform.Find("LockIce").localScale.x, 3);
        Tap("NextButton");
        Engine.Play(1f);
        // After character 1 leaves the centre, its root is unchanged and Body returns to about 1.
        Assert.Equal(0.015f, first.transform.localScale.x, 4);
        Assert.Equal(1f, body.localScale.x, 1);
        Assert.Equal(0.034f, Centre().transform.localScale.x, 3);
        // For the new centre (character 2), the root carries 0.034 and Body is 0.9 × 0.85 = 0.765,
        // so dividing by that product gives 1.
        Assert.Equal(1f, Centre().transform.Find("Body").localScale.x * 1f / (0.9f * 0.85f), 3);
        Assert.Empty(Engine.Exceptions);
    }
}

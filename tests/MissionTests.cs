/*
 * Checks mission select, scene 3: the briefing typed one letter at a time, level buttons unlocked
 * from CurrentLevel, the loading bar into the game, and Back to the store. Timings are driven by
 * Run, at 0.02 seconds a frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Mission select.</summary>
public class MissionTests : GameTest
{
    const string Briefing = "AFTER ROBBING A BANK, LOOTERS DID NOT FIND AS MUCH MONEY AS THEY HAD EXPECTED SO THEY HAVE TAKEN AN EMPLOYEE AS HOSTAGE. FOLLOW THEM AND GET HIM RELEASED.";

    LevelController Levels => Get<LevelController>("LevelController");

    [Fact]
    public void Briefing_TypesALetterAtATimeAndTryOtherStopsIt()
    {
        Open(3);
        // Stores 2 in the static levelSelected and sets Move to 1, but the background appears only
        // later.
        Levels.LoadLevel(2);
        Assert.Equal(1, Get<Animator>("MissionDescription").GetInteger("Move"));
        Assert.Equal(2, LevelController.levelSelected);
        Assert.False(Shown("MissionBG"));
        // Run(1.1) is 55 frames, after which the background is shown.
        Run(1.1);
        Assert.True(Shown("MissionBG"));
        Run(1.1);
        var typed = Get<Text>("Description").text;
        // About 2.2 seconds in, only one to five letters are typed, and they begin the briefing.
        Assert.InRange(typed.Length, 1, 5);
        Assert.StartsWith(typed, Briefing);
        // Another 14 seconds completes the text.
        Run(14);
        Assert.Equal(Briefing, Get<Text>("Description").text);

        Levels.LoadLevel(2);
        Run(2.5);
        // Calling TryOther partway through clears the text, sets Move to -1 and hides the
        // background.
        Levels.TryOther();
        Run(1);
        Assert.Equal("", Get<Text>("Description").text);
        Assert.Equal(-1, Get<Animator>("MissionDescription").GetInteger("Move"));
        Assert.False(Shown("MissionBG"));
    }

    [Fact]
    public void Unlocks_SavedLevelEnablesTheButtonsUpToTheNextAndMarksIt()
    {
        // With CurrentLevel at 3, buttons 2 to 4 are enabled, one past the saved level; 5 stays
        // off, and the flare sits 87 below button 4.
        PlayerPrefs.SetInt("CurrentLevel", 3);
        Open(3);
        for (int level = 2; level <= 5; level++)
            Assert.Equal(level <= 4, Get<Button>(level.ToString()).interactable);
        var next = Get<RectTransform>("4").anchoredPosition;
        Assert.Equal(new Vector2(next.x, next.y - 87), Get<RectTransform>("Flare").anchoredPosition);
        Assert.True(Shown("UnLockLevels"));

        PlayerPrefs.SetInt("unlock_levels", 1);
        Engine.Frame();
        Assert.False(Shown("UnLockLevels"));

        // Unlocks are reapplied each frame: 10 enables 11, and 13 enables 14 but not 15.
        PlayerPrefs.SetInt("CurrentLevel", 10);
        Engine.Frame();
        Assert.True(Get<Button>("11").interactable);
        PlayerPrefs.SetInt("CurrentLevel", 13);
        Engine.Frame();
        Assert.True(Get<Button>("14").interactable);
        Assert.False(Get<Button>("15").interactable);
    }

    [Fact]
    public void LetsPlay_FillsTheBarWithTheLoadThenOpensTheGame()
    {
        Open(3);
        Levels.LetsPlay();
        Assert.True(Shown("Loading"));
        Engine.Frame();
        Engine.Frame();
        // Two frames in, scene 3 is still active with the bar part filled.
        Assert.Equal(3, Scene);
        Assert.InRange(Get<Image>("PlayerHealth").fillAmount, 0.1f, 0.9f);
        // Run(0.1) is five frames, by which time the game scene is active.
        Run(0.1);
        Assert.Equal(4, Scene);
    }

    [Fact]
    public void Back_OpensTheGunStore()
    {
        Open(3);
        Levels.Back();
        Engine.Frame();
        Assert.Equal(2, Scene);
    }
}

/*
 * Drives the menus end to end with scripted clicks, key presses, waits and mouse input. It then
 * checks the active scene objects, the popup stack, the sound state, the saved prefs and the ads
 * and analytics lines written to the console. Each test gets a new Player, so prefs and captured
 * output start empty. One test calls Start twice to check what a second launch keeps from the
 * first.
 */
using System.IO;
using Assets.Main.src.app.model;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Player
{
    [Fact]
    public void OpensOnTheStartScreen()
    {
        Start();

        string output = Output();
        Assert.NotNull(Find("SingleplayerButton"));
        Assert.Null(Find("LevelScreen(Clone)"));
        Assert.Contains("ads: requestInterstital", output);
        Assert.Contains("analytics: screen StartScreen", output);
    }

    [Fact]
    public void SinglePlayLoadsTheLevelWithTheAi()
    {
        Start();
        Run("click SingleplayerButton");

        Assert.True(Level._isAIEnabled);
        Assert.Null(Find("StartScreen(Clone)"));
        // The prefs are read from the temp file as text, so this checks that the played count was
        // written to disk and not only held in memory.
        Assert.Contains("\"GamesPlayedTotal\":1", File.ReadAllText(PrefsFile));
        Assert.Contains("ads: displayInterstital", Output());
    }

    [Fact]
    public void PauseHidesTheFieldAndItsOptionsResumeRestartMuteAndGoHome()
    {
        Start();
        // Escape after the wait opens the in-game options. While they are shown the puck is
        // inactive, so Find returns null for it.
        Run("click MultiplayerButton", "wait 1.1", "key Escape");
        Assert.NotNull(Find("OptionsPopupIngame(Clone)"));
        Assert.Null(Find("_puck"));

        Run("click BackButton");
        Assert.Null(Find("OptionsPopupIngame(Clone)"));
        Assert.NotNull(Find("_puck"));

        // Pressing the mouse at this point in the level is expected to open the in-game options
        // again, as Escape did.
        Run("mouse 680 1040", "press");
        Assert.NotNull(Find("OptionsPopupIngame(Clone)"));
        Run("click SoundButton");
        Assert.True(SoundModel.Instance.AudioSource.mute);
        Assert.Equal("SoundOff", Find("SoundButton").GetComponent<Image>().sprite.name);

        LevelEngineAir before = Level;
        Run("click RestartButton");
        Assert.NotSame(before, Level);
        // Assert.False on the old level relies on Unity's bool conversion, which is false for a
        // destroyed object, so the restart must destroy the old level and build a new one.
        Assert.False(before);
        // The match was started from MultiplayerButton, so the rebuilt level must also have its AI
        // flag off.
        Assert.False(Level._isAIEnabled);
        Assert.NotNull(Find("_puck"));

        Run("key Escape", "click ExitButton");
        Assert.NotNull(Find("SingleplayerButton"));
        // Exit from the in-game options returns to the start screen, and the popup stack must be
        // empty afterwards.
        Assert.Empty(ScreenHolder.Instance._openedPopups);
    }

    [Fact]
    public void StartOptionsToggleAndKeepTheSoundCloseAndQuit()
    {
        Start();
        Run("click OptionsButton");
        Assert.Equal("Quit", Find("ExitButton").GetComponent<Image>().sprite.name);
        Run("click SoundButton");
        Assert.Equal("SoundOff", Find("SoundButton").GetComponent<Image>().sprite.name);
        Run("click BackButton");
        Assert.Null(Find("OptionsPopup(Clone)"));

        // The second Start builds a new Game on the same prefs file, so the mute chosen in the
        // first run must still be in effect.
        Start();
        Run("key Escape");
        Assert.True(SoundModel.Instance.AudioSource.mute);
        Assert.Equal("SoundOff", Find("SoundButton").GetComponent<Image>().sprite.name);
        // The second Escape closes the options and the third opens them again, so ExitButton,
        // which shows the Quit sprite on the start screen, quits the game.
        Run("key Escape");
        Assert.Null(Find("OptionsPopup(Clone)"));
        Run("key Escape", "click ExitButton");
        Assert.True(Game.HasQuit);
    }

    [Fact]
    public void StudioLinkIsWrittenNotOpened()
    {
        Start();
        Run("click TalneNexButton");

        Assert.Contains("url: http://www.gamestudio.example", Output());
    }

    [Fact]
    public void OptionsShowABannerUntilTheyCloseAndEveryScreenAndClickIsLogged()
    {
        Start();
        // Drains the start-up lines so that only lines written by the options click are checked
        // below.
        Output();
        Run("click OptionsButton");
        string output = Output();
        Assert.Contains("ads: createBanner", output);
        Assert.Contains("analytics: screen OptionsPopup", output);
        Assert.Contains("analytics: event Button/Click/Startscreen/OptionsButton", output);

        Run("click BackButton", "click SingleplayerButton");
        output = Output();
        Assert.Contains("ads: destroyBanner", output);
        Assert.Contains("analytics: screen LevelScreen/Levels/LevelDefault", output);

        Run("key Escape");
        Assert.Contains("ads: createBanner", Output());
        Run("click BackButton");
        Assert.Contains("ads: destroyBanner", Output());
    }

    [Fact]
    public void EscapeClosesOnlyTheTopPopupAndAShownPopupIsNotStackedTwice()
    {
        Start();
        // A second click while the options are already shown must not push them onto the stack a
        // second time.
        Run("click OptionsButton", "click OptionsButton");
        Assert.Single(ScreenHolder.Instance._openedPopups);

        ScreenHolder.Instance.ShowTutorialScorePopup();
        // The tutorial score popup sits above the options, so Escape removes only it.
        Run("key Escape");
        Assert.Null(Find("TutorialScorePopup(Clone)"));
        Assert.NotNull(Find("OptionsPopup(Clone)"));
    }
}

/*
 * Drives GameUI through the example host and checks panels, the timer text, the global flags,
 * saved progress and requested scenes. Each test builds a fresh scene with a chosen saved level,
 * then runs frames with Example.Run or sends messages straight to GameUI's object. It then
 * compares the results with what the assertions expect. Ad requests are counted from the captured
 * console output, so every test starts from a new log, cleared preferences and sound turned on.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine's state is static, so all the tests stay in this one class and run one at a time.
public class GameUITests
{
    /// <summary>
    /// Collects everything written to Console, including Debug.Log lines and the ad messages that
    /// Ads searches.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    public GameUITests()
    {
        Console.SetOut(log);
        PlayerPrefs.DeleteAll();
        GlovalScripts.soundBool = true;
    }

    /// <summary>
    /// The level is saved before Build, so the Start sent during the build reads it.
    /// </summary>
    static GameUI Start(int savedLevel)
    {
        PlayerPrefs.SetInt("Level", savedLevel);
        Example.Build();
        return Example.ui;
    }

    /// <summary>
    /// Counts requests for one sequence in the whole log; the trailing space stops sequence 1 from
    /// also matching 10 or 12.
    /// </summary>
    int Ads(int sequence)
    {
        return Regex.Matches(log.ToString(), "ad sequence " + sequence + " ").Count;
    }

    [Fact]
    public void StartReadsTheSavedLevelAndResetsTheFlags()
    {
        // Setting these flags the opposite way first shows that Start resets them rather than
        // merely finding them already reset.
        GlovalScripts.Levelsuccesflag = GlovalScripts.LanddingSuccesFlag = GlovalScripts.timebombflag = true;
        GlovalScripts.autoFalg = false;
        GameUI ui = Start(2);
        Assert.Equal(2, GlovalScripts.Gv_LevelNum);
        Assert.True(ui.timeUILabel.gameObject.activeSelf);
        Assert.False(GlovalScripts.Levelsuccesflag || GlovalScripts.LanddingSuccesFlag || GlovalScripts.timebombflag || AudioListener.pause);
        Assert.True(GlovalScripts.autoFalg);
        // Sending Start again to a paused scene checks that it hides the pause panel and restores
        // timeScale 1.
        ui.Pause_Panel.SetActive(true);
        Time.timeScale = 0;
        ui.gameObject.SendMessage("Start");
        Assert.False(ui.Pause_Panel.activeSelf);
        Assert.Equal(1, Time.timeScale);

        // With saved level 0 the timer label stays hidden, and with soundBool false Start leaves
        // the audio listener paused.
        Assert.False(Start(0).timeUILabel.gameObject.activeSelf);
        GlovalScripts.soundBool = false;
        Start(0);
        Assert.True(AudioListener.pause);
    }

    [Fact]
    public void CountdownWarnsHoldsAtZeroAndStopsWhilePaused()
    {
        GameUI ui = Start(3);
        // Worked through at level 3: 171 seconds leave the label at 00:09:00 with the first
        // warning object shown, 6 more (177) switch to the second, and 5 more (182) pass zero, so
        // the text holds at zero, both warnings go off and timebombflag is set.
        Example.Run("171");
        Assert.Equal("00:09:00", ui.timeUILabel.text);
        Assert.True(ui.SoundGameOJ.activeSelf);
        Example.Run("6");
        Assert.False(ui.SoundGameOJ.activeSelf);
        Assert.True(ui.SoundGameOJ1.activeSelf);
        Example.Run("5");
        Assert.Equal("00:00:00", ui.timeUILabel.text);
        Assert.False(ui.SoundGameOJ.activeSelf || ui.SoundGameOJ1.activeSelf);
        Assert.True(GlovalScripts.timebombflag);

        // After esc, timeScale is 0, so a 10-second frame gives deltaTime 10 × 0 = 0 and the label
        // stays at 03:00:00; at level 0 the label's text is never written.
        ui = Start(2);
        Example.Run("esc");
        Example.Run("10");
        Assert.Equal("03:00:00", ui.timeUILabel.text);
        ui = Start(0);
        Example.Run("10");
        Assert.Null(ui.timeUILabel.text);
    }

    [Fact]
    public void AutoGoesOffWhenTheLevelsPlanesAreDown()
    {
        // Level 4 takes five kills, each followed by a frame: four leave autoFalg on and the fifth
        // turns it off.
        Start(4);
        for (int i = 0; i < 4; i++)
            Example.Run("kill");
        Assert.True(GlovalScripts.autoFalg);
        Example.Run("kill");
        Assert.False(GlovalScripts.autoFalg);
    }

    [Fact]
    public void EscapeAndStopFuncPauseWithOneAd()
    {
        // Both ways of pausing must give the same state, except that only esc leaves Every_Panel
        // shown; the log is cleared on each pass so that Ads counts that pass alone.
        foreach (string pause in new[] { "esc", "StopFunc" })
        {
            log.GetStringBuilder().Clear();
            GameUI ui = Start(2);
            Example.Run(pause);
            // Two extra frames check that the pause ad is requested once per pause, not once per
            // frame.
            Example.Run("1");
            Example.Run("1");
            Assert.Equal(2, ui.Mode);
            Assert.True(ui.Pause_Panel.activeSelf);
            Assert.Equal(pause == "esc", ui.Every_Panel.activeSelf);
            Assert.False(ui.timeUILabel.gameObject.activeSelf || ui.uiLabel.activeSelf);
            Assert.Equal(0, Time.timeScale);
            Assert.True(AudioListener.pause && GlovalScripts.focusShowflag);
            Assert.False(Example.player.Active || Example.crossHair.CrossHairShowFalg || Example.indicator.IndiCatDontShowFlag || GlovalScripts.inShowFlag);
            Assert.Equal(1, Ads(2));
        }
    }

    [Fact]
    public void ResumeButtonBringsTheGameBackAndRearmsThePauseAd()
    {
        GameUI ui = Start(2);
        Example.Run("StopFunc");
        Example.Run("Resume_Button");
        Assert.Equal(0, ui.Mode);
        Assert.False(ui.Pause_Panel.activeSelf);
        Assert.True(ui.Every_Panel.activeSelf && ui.Speed_Panel.activeSelf && ui.uiLabel.activeSelf && ui.timeUILabel.gameObject.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause || GlovalScripts.focusShowflag);
        Assert.True(Example.player.Active && Example.crossHair.CrossHairShowFalg && Example.indicator.IndiCatDontShowFlag && GlovalScripts.inShowFlag);
        // Pausing again after a resume gives a second request for sequence 2, so the one-ad limit
        // applies to each pause.
        Example.Run("esc");
        Assert.Equal(2, Ads(2));
    }

    [Fact]
    public void ShowdeadShowsTheDeadPanelAloneWithOneAd()
    {
        GameUI ui = Start(2);
        Example.Run("Showdead");
        // The extra frame checks that sequence 1 is requested only once for one death.
        Example.Run("1");
        Assert.Equal(1, ui.Mode);
        Assert.True(ui.Dead_Panel.activeSelf && ui.MobileCamera.activeSelf);
        Assert.False(ui.Pause_Panel.activeSelf || ui.Every_Panel.activeSelf || ui.Speed_Panel.activeSelf || ui.Succes_Panel.activeSelf);
        Assert.False(ui.cMainCamera.activeSelf || ui.timeUILabel.gameObject.activeSelf || ui.uiLabel.activeSelf);
        Assert.Equal(1, Ads(1));
    }

    [Fact]
    public void SuccessShowsItsPanelWithOneAdAndFreezesTheGame()
    {
        GameUI ui = Start(2);
        // The win flag is set before the frame, so a single Update shows the success state.
        Example.Run("win");
        Assert.True(ui.Succes_Panel.activeSelf && AudioListener.pause);
        Assert.Equal(0, Time.timeScale);
        Assert.False(Example.player.Active || Example.indicator.IndiCatDontShowFlag || ui.timeUILabel.gameObject.activeSelf || ui.uiLabel.activeSelf);

        // The change path sets FlightSystem.changFlag and runs one more frame; it must also
        // request sequence 1 only once.
        ui = Start(2);
        Example.Run("change");
        Example.Run("1");
        Assert.True(ui.Succes_Panel.activeSelf);
        Assert.False(ui.Every_Panel.activeSelf || Example.crossHair.CrossHairShowFalg || Example.indicator.IndiCatDontShowFlag);
        Assert.Equal(1, Ads(1));
    }

    [Fact]
    public void NextLevelSavesProgressOnlyAfterAWinAndCapsAfterLevelFour()
    {
        // Without a win, Next_Level keeps saved level 1 and asks for scene "1".
        GameUI ui = Start(1);
        ui.gameObject.SendMessage("Next_Level");
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.Equal("1", Application.levelAskedFor);

        // After a win the saved level rises from 1 to 2 and the timeScale of 0 set by the win goes
        // back to 1.
        ui = Start(1);
        Example.Run("win");
        ui.gameObject.SendMessage("Next_Level");
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        Assert.Equal(1, Time.timeScale);

        // At level 4 a win leaves Gv_LevelNum at 4 while the saved value becomes 6.
        ui = Start(4);
        Example.Run("win");
        ui.gameObject.SendMessage("Next_Level");
        Assert.Equal(4, GlovalScripts.Gv_LevelNum);
        Assert.Equal(6, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void SuccesMainButtonSavesProgressAndOpensTheMenuRunning()
    {
        // A level-3 win followed by this button saves 4, restores timeScale 1 and asks for scene
        // "0".
        GameUI ui = Start(3);
        Example.Run("win");
        ui.gameObject.SendMessage("Succes_Main_Button");
        Assert.Equal(4, PlayerPrefs.GetInt("Level"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("0", Application.levelAskedFor);
    }

    [Fact]
    public void MainAndMenuButtonsAskForTheMenu()
    {
        // Both buttons must ask for scene "0".
        foreach (string button in new[] { "Main_Button", "Menu_Button" })
        {
            Start(2).gameObject.SendMessage(button);
            Assert.Equal("0", Application.levelAskedFor);
        }
    }

    [Fact]
    public void ReplayButtonClearsTheWinAndReloadsThisScene()
    {
        // Replay asks for loadedLevelName, which Build sets to "Level".
        GameUI ui = Start(2);
        GlovalScripts.Levelsuccesflag = GlovalScripts.LanddingSuccesFlag = GlovalScripts.landdingfindFlag = true;
        ui.gameObject.SendMessage("Replay_Button");
        Assert.False(GlovalScripts.Levelsuccesflag || GlovalScripts.LanddingSuccesFlag || GlovalScripts.landdingfindFlag);
        Assert.Equal(Application.loadedLevelName, Application.levelAskedFor);
    }

    [Fact]
    public void SoundFuncPlaysTheGunClipAndStopSoundFuncStopsIt()
    {
        // The int argument picks the gun clip; AudioSource.Play marks it playing only because a
        // clip is set.
        GameUI ui = Start(0);
        ui.gameObject.SendMessage("SoundFunc", 1);
        Assert.Same(ui.SoundGun[1], ui.audio.clip);
        Assert.True(ui.audio.isPlaying);
        ui.gameObject.SendMessage("StopSoundFunc", 1);
        Assert.False(ui.audio.isPlaying);
    }
}

// Issue "Menus": each job of the menu scene, run through the example's scene and commands.
using System.Linq;
using UnityEngine;
using UnityEngine.Scripting;
using Xunit;

/// <summary>
/// Drives the menu scene through typed commands and reads what it draws: PlayerLoop's drawn
/// controls in draw order, the focused control's name, and the static Master state. Tests that need
/// saved values pass PlayerPrefs lines to the Game constructor, and Restart shows what survives in
/// those preferences. Most tests wait 3 s first so that the splash has ended and the main menu has
/// focus before any click or key.
/// </summary>
public class MenuTests
{
    [Fact]
    public void LaunchShowsTheSplashThenTheMainMenuOverTheBackdropAndOpensTheCurtain()
    {
        // At 0.1 s the backdrop is the first control drawn, the splash shows, and the curtain is
        // at y 240.
        Game game = new Game().Do("wait 0.1");
        Assert.Equal("Background", game.Controls[0].Text);
        Assert.True(game.Shows("Splash"));
        Assert.Equal(240f, game.Control("Curtain").Position.Value.y);

        // After 3 s the splash is gone, btnLearn has focus, the curtain has moved to y 450 and the
        // game state is MENU.
        game.Do("wait 3");
        Assert.Equal("Background", game.Controls[0].Text);
        Assert.False(game.Shows("Splash"));
        Assert.Equal("btnLearn", game.Focused);
        Assert.Equal(450f, game.Control("Curtain").Position.Value.y);
        Assert.Equal(eGameState.MENU, Master.GameState);
    }

    [Fact]
    public void MainMenuArrowsMoveTheFocusThroughBothColumnsAndReturnDoesTheFocusedAction()
    {
        // The main menu has two columns. Down then Right moves from btnLearn to btnOptions, and
        // further Up presses wrap round within a column to btnQuit and back to btnOptions.
        Game game = new Game().Do("wait 3", "key DownArrow", "key RightArrow");
        Assert.Equal("btnOptions", game.Focused);
        game.Do("key LeftArrow", "key UpArrow", "key UpArrow");
        Assert.Equal("btnQuit", game.Focused);
        game.Do("key RightArrow", "key UpArrow", "key UpArrow", "key UpArrow", "key UpArrow");
        Assert.Equal("btnOptions", game.Focused);

        // Return runs the focused button, so btnOptions opens the options menu and the main menu's
        // Learn button is no longer drawn.
        game.Do("key Return", "wait 0.1");
        Assert.True(game.Shows("CTRL SENSITIVITY"));
        Assert.False(game.Shows("Learn"));
    }

    [Fact]
    public void MainMenuButtonsOpenTheirMenusAndEscapeOpensMenuExit()
    {
        Game game = new Game().Do("wait 3");
        // Each pair is a main menu button and a text that only its menu shows. The loop opens each
        // menu and checks the text, and Escape must bring back the main menu; each assertion names
        // the button being tested.
        string[][] menus =
        {
            new[] { "Learn", "Airbase" }, new[] { "Missions", "RESET" }, new[] { "Free Flight", "Settings" },
            new[] { "Free Landing", "Random" }, new[] { "Options", "CTRL SENSITIVITY" }, new[] { "Credits", "MORE GAMES" },
            new[] { "Stats", "Today" }, new[] { "Quit", "Cancel" }
        };
        foreach (string[] menu in menus)
        {
            game.Do("click " + menu[0], "wait 0.1");
            Assert.True(game.Shows(menu[1]), menu[0]);
            game.Do("key Escape", "wait 0.1");
            Assert.True(game.Shows("Learn"), menu[0]);
        }

        // Escape on the main menu itself opens the exit menu with its Ok button.
        game.Do("key Escape", "wait 0.1");
        Assert.True(game.Shows("Ok"));
    }

    [Fact]
    public void MuteAndSoundOnSwitchTheSound()
    {
        // MUTE sets the listener volume to 0 and replaces itself with SOUND ON, which sets the
        // volume back to 1.
        Game game = new Game().Do("wait 3", "click MUTE", "wait 0.1");
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(game.Shows("SOUND ON"));
        game.Do("click SOUND ON");
        Assert.Equal(1f, AudioListener.volume);
    }

    [Fact]
    public void MainMenuShowsTheBestFreeLandingTimeOnceSaved()
    {
        // With no saved free-landing time the main menu draws no label. A saved 75 s shows as
        // 01:15, in minutes and two-digit seconds.
        Assert.DoesNotContain(new Game().Do("wait 3").Controls, c => c.Kind == "label");
        Assert.True(new Game("TimeFreeLanding\ti:75").Do("wait 3").Shows("01:15"));
    }

    [Fact]
    public void StartLevelClosesTheCurtainShowsLoadingAndLoadsTheLevel()
    {
        // At 0.2 s after choosing a level, the loading text shows and the curtain has left y 450,
        // but no level exists yet. At 0.8 s there is still none. By 1.2 s Learn is active, the
        // state is PLAYING and the level menu is gone.
        Game game = new Game().Do("wait 3", "click Learn", "click Airbase", "wait 0.2");
        Assert.True(game.Shows("LOADING..."));
        Assert.True(game.Control("Curtain").Position.Value.y < 450f);
        Assert.Null(Master.ActiveLevel);
        game.Do("wait 0.6");
        Assert.Null(Master.ActiveLevel);

        game.Do("wait 0.4");
        Assert.Equal("Learn", Master.ActiveLevel.name);
        Assert.Equal(eGameState.PLAYING, Master.GameState);
        Assert.False(game.Shows("Airbase"));
    }

    [Fact]
    public void LearnStartsTheAirbaseAndCarrierLessons()
    {
        // Airbase loads the Learn level, and the entry below it, reached with DownArrow and
        // Return, loads LearnCarrier.
        Game game = new Game().Play("Learn", "Airbase");
        Assert.Equal("Learn", Master.ActiveLevel.name);
        game.Restart().Do("wait 3", "click Learn", "key DownArrow", "key Return", "wait 2");
        Assert.Equal("LearnCarrier", Master.ActiveLevel.name);
    }

    [Fact]
    public void MissionsOpenAsLevelReachedReachesThemAndShowTheirTimes()
    {
        // With empty preferences only Mission 1 is enabled. One DownArrow focuses btnMission1, and
        // clicking the disabled Mission 2 loads nothing.
        Game game = new Game().Do("wait 3", "click Missions", "wait 0.1");
        Assert.False(game.Control("Mission 1").Disabled);
        Assert.All(game.Controls.Where(c => c.Text.StartsWith("Mission ") && c.Text != "Mission 1"), c => Assert.True(c.Disabled));
        game.Do("key DownArrow", "wait 0.1");
        Assert.Equal("btnMission1", game.Focused);
        game.Do("click Mission 2");
        Assert.Null(Master.ActiveLevel);

        // LevelReached 3 enables missions up to Mission 3, and the saved 65 s for Mission 2 shows
        // as 01:05. Three DownArrows focus btnMission3, and RightArrow leaves the focus there.
        game = new Game("LevelReached\ti:3", "TimeMission2\ti:65").Do("wait 3", "click Missions", "wait 0.1");
        Assert.False(game.Control("Mission 3").Disabled);
        Assert.True(game.Control("Mission 4").Disabled);
        Assert.True(game.Shows("01:05"));
        game.Do("key DownArrow", "key DownArrow", "key DownArrow", "wait 0.1");
        Assert.Equal("btnMission3", game.Focused);
        game.Do("key RightArrow", "wait 0.1");
        Assert.Equal("btnMission3", game.Focused);

        // RESET asks for confirmation first.
        game.Do("click RESET", "wait 0.1");
        Assert.True(game.Shows("Are you sure to proceed ?"));
    }

    [Fact]
    public void MenuResetOkResetsTheMissionsAndCancelOrEscapeGoBack()
    {
        // Cancel and Escape both leave the confirmation and return to the missions menu, with
        // LevelReached still 4.
        Game game = new Game("LevelReached\ti:4", "TimeMission1\ti:50", "TimeFreeLanding\ti:40").Do("wait 3", "click Missions", "click RESET");
        game.Do("click Cancel", "wait 0.1");
        Assert.True(game.Shows("RESET"));
        game.Do("click RESET", "key Escape", "wait 0.1");
        Assert.True(game.Shows("RESET"));
        Assert.Equal(4, Master.LevelReached);

        // Ok resets LevelReached to 1, which disables Mission 2 and drops the 00:50 time of
        // Mission 1. The free-landing time of 40 stays in PlayerPrefs.
        game.Do("click RESET", "click Ok", "wait 0.1");
        Assert.Equal(1, Master.LevelReached);
        Assert.True(game.Control("Mission 2").Disabled);
        Assert.False(game.Shows("00:50"));
        Assert.Equal(40, PlayerPrefs.GetInt("TimeFreeLanding", 0));
    }

    [Fact]
    public void FreeFlightStartsItsLevelsAndOpensItsSettings()
    {
        Game game = new Game().Play("Free Flight", "Airbase");
        Assert.Equal("FreeFlight", Master.ActiveLevel.name);
        game.Restart().Play("Free Flight", "Carrier");
        Assert.Equal("FreeFlightCarrier", Master.ActiveLevel.name);
        game.Restart().Do("wait 3", "click Free Flight", "click Settings", "wait 0.1");
        Assert.True(game.Shows("CLOUDS HEIGHT"));
    }

    [Fact]
    public void FreeFlightSettingsCycleTheTimeKeepTheSlidersInRangeAndHoldAfterARestart()
    {
        // Each Return on btnTime advances the time, and the button's text is read after each
        // press: DAWN, CLOUDY, NIGHT, then DAY again.
        Game game = new Game().Do("wait 3", "click Free Flight", "click Settings", "wait 0.1");
        string times = string.Empty;
        for (int i = 0; i < 4; i++)
        {
            game.Do("key Return", "wait 0.1");
            times += game.Control("btnTime").Text + " ";
        }
        Assert.Equal("DAWN CLOUDY NIGHT DAY ", times);
        // A fifth Return sets DAWN. Held right for 1 s, the wind slider saturates at 1; held left,
        // the clouds slider reaches 0.
        game.Do("key Return", "key DownArrow", "hold RightArrow 1", "key DownArrow", "hold LeftArrow 1", "wait 0.1");
        Assert.Equal(1f, game.Control("btnWind").Value);
        Assert.Equal(0f, game.Control("btnClouds").Value);

        // Escape returns to the Free Flight menu. After Restart the same three values come back,
        // so they were saved.
        game.Do("key Escape", "wait 0.1");
        Assert.True(game.Shows("Airbase"));
        game.Restart().Do("wait 3", "click Free Flight", "click Settings", "wait 0.1");
        Assert.Equal("DAWN", game.Control("btnTime").Text);
        Assert.Equal(1f, game.Control("btnWind").Value);
        Assert.Equal(0f, game.Control("btnClouds").Value);
    }

    [Fact]
    public void FreeLandingSettingsStartFreeLandingAndEscapeGoesBack()
    {
        // Clicking DAY moves the time to DAWN. Two UpArrows reach the fog slider, which reaches 1
        // when held right for 2 s.
        Game game = new Game().Do("wait 3", "click Free Landing", "click Settings", "wait 0.1", "click DAY", "key UpArrow", "key UpArrow", "hold RightArrow 2", "wait 0.1");
        Assert.Equal("DAWN", Master.SettingsTime);
        Assert.Equal(1f, game.Control("btnFog").Value);
        game.Do("key Escape", "wait 0.1");
        Assert.True(game.Shows("Random"));
        // In the reopened settings, Up then Return starts the FreeLanding level.
        game.Do("click Settings", "key UpArrow", "key Return", "wait 2");
        Assert.Equal("FreeLanding", Master.ActiveLevel.name);
    }

    [Fact]
    public void FreeLandingStartsItsLevelsAndOpensItsSettings()
    {
        // The Free Landing menu's button of the same name starts FreeLanding, and Random starts
        // RandomLanding. The entry below the first opens settings with START.
        Game game = new Game().Do("wait 3", "click Free Landing", "wait 0.1", "click Free Landing", "wait 2");
        Assert.Equal("FreeLanding", Master.ActiveLevel.name);
        game.Restart().Play("Free Landing", "Random");
        Assert.Equal("RandomLanding", Master.ActiveLevel.name);
        game.Restart().Do("wait 3", "click Free Landing", "key DownArrow", "key Return", "wait 0.1");
        Assert.True(game.Shows("START"));
    }

    [Fact]
    public void OptionsSlidersCalibrateAndVibrationAreSavedOnLeavingAndHoldAfterARestart()
    {
        // Held for 1 s, sensitivity reaches 1. Volume held left for 0.5 s falls to 0.7 and music
        // held left for 0.25 s falls to 0.85, both at 0.6 per second. The volume sets
        // AudioListener, the music sets the Music source, and ON turns into OFF.
        Game game = new Game().Do("wait 3", "click Options", "hold RightArrow 1", "key DownArrow", "key DownArrow", "hold LeftArrow 0.5", "key DownArrow", "hold LeftArrow 0.25", "click ON", "wait 0.1");
        Assert.Equal(1f, game.Control("btnSensitivity").Value);
        Assert.Equal(0.7f, Master.MasterVolume, 2);
        Assert.Equal(0.7f, AudioListener.volume, 2);
        Assert.Equal(0.85f, GameObject.Find("Music").GetComponent<AudioSource>().volume, 2);
        Assert.True(game.Shows("OFF"));

        // After Escape and Restart, the options show the same values and OFF. The entry below
        // opens calibration with its bar box and the Gyro text.
        game.Do("key Escape", "wait 0.1");
        Assert.True(game.Shows("Learn"));
        game.Restart().Do("wait 3", "click Options", "wait 0.1");
        Assert.Equal(1f, game.Control("btnSensitivity").Value);
        Assert.Equal(0.7f, game.Control("btnVolume").Value.Value, 2);
        Assert.Equal(0.85f, game.Control("btnMusicVolume").Value.Value, 2);
        Assert.True(game.Shows("OFF"));
        game.Do("key DownArrow", "key Return", "wait 0.1");
        Assert.Contains(game.Controls, c => c.Kind == "box");
        Assert.True(game.Shows("Gyro"));
    }

    [Fact]
    public void CalibrateGyroBarsFollowTheTiltAndCalibrateMakesItTheZero()
    {
        // The bar height is read level, 0.1 s after a 45 degree tilt, and 2 s later. It must
        // shrink by more than 20 and cover 30 to 50 percent of its travel in the first 0.1 s.
        Game game = new Game().Do("platform Android", "wait 3", "click Options", "click CALIBRATE", "wait 2");
        float level = game.Controls.First(c => c.Kind == "box").Position.Value.height;
        game.Do("tilt 45", "wait 0.1");
        float moving = game.Controls.First(c => c.Kind == "box").Position.Value.height;
        game.Do("wait 2");
        float tilted = game.Controls.First(c => c.Kind == "box").Position.Value.height;
        Assert.True(tilted < level - 20f);
        Assert.InRange(level - moving, (level - tilted) * 0.3f, (level - tilted) * 0.5f);

        // CALIBRATE makes the current tilt the zero pitch and puts the bar back at its level
        // height. After Restart a 45 degree tilt still reads pitch 0, so the calibration was
        // saved.
        game.Do("click CALIBRATE", "wait 2");
        Assert.Equal(0f, InputHelper.GetPitch(), 3);
        Assert.Equal(level, game.Controls.First(c => c.Kind == "box").Position.Value.height, 0);
        game.Restart().Do("tilt 45");
        Assert.Equal(0f, InputHelper.GetPitch(), 3);
    }

    [Fact]
    public void CreditsShowTheTextAndOpenTheAddresses()
    {
        // MORE GAMES, Return and the third button each open a page, and each opening shows on the
        // captured output as an OpenURL line. Carriage returns are removed so that the last check
        // ends at a plain newline.
        Game game = new Game().Do("wait 3", "click Credits", "wait 0.1");
        Assert.True(game.Shows("F18 Carrier Landing 2012.2"));
        game.Do("click MORE GAMES", "key Return", "click Cyvavan");
        Assert.Contains("OpenURL http://www.cyvavan.it/f18_moregames.html", game.Output);
        Assert.Contains("OpenURL http://www.cyvavan.com/f18_moregames.html", game.Output);
        Assert.Contains("OpenURL http://www.cyvavan.com\n", game.Output.Replace("\r", string.Empty));
    }

    [Fact]
    public void StatisticsShowTheGoldAndSilverWingsBestAndToday()
    {
        // With WingsDay set to today, the labels in draw order are the title, Best with gold 7 and
        // silver 5, and Today with gold 3 and silver 2.
        string today = System.DateTime.Today.ToString("yyyy-MM-dd");
        Game game = new Game("WingsGoldBest\ti:7", "WingsSilverBest\ti:5", "WingsGoldToday\ti:3", "WingsSilverToday\ti:2", "WingsDay\ts:" + today).Do("wait 3", "click Stats", "wait 0.1");
        string[] labels = game.Controls.Where(c => c.Kind == "label").Select(c => c.Text).ToArray();
        Assert.Equal(new[] { "F18 Carrier Landing", "Best", "7", "5", "Today", "3", "2" }, labels);
    }

    [Fact]
    public void MenuExitCancelGoesBackAndOkQuitsThroughTheCurtain()
    {
        // Cancel returns to the main menu, and Return on the exit menu's Ok stops the player loop.
        Game game = new Game().Do("wait 3", "click Quit", "click Cancel", "wait 0.1");
        Assert.True(game.Shows("Learn"));
        game.Do("click Quit", "key Return", "wait 0.1");
        Assert.False(PlayerLoop.Running);
    }

    [Fact]
    public void TheLogoGoesToTheMainMenuAndTheLeftStripGoesBack()
    {
        // On the Free Landing settings, a press at (10, 200) on the left strip goes back one menu,
        // and one at (10, 470) on the logo goes to the main menu.
        Game game = new Game().Do("wait 3", "click Free Landing", "click Settings", "mouse down 10 200", "mouse up", "wait 0.1");
        Assert.True(game.Shows("Random"));
        game.Do("click Settings", "mouse down 10 470", "mouse up", "wait 0.1");
        Assert.True(game.Shows("Learn"));
    }

    [Fact]
    public void TheMusicPlaysItsClipsInTurnTheLastLoopingAtMusicVolumeAndSilentWhileMuted()
    {
        // With MusicVolume 0.4, MenuIntro plays first, MenuTheme by 6 s and a looping MenuLoop by
        // 26 s, which is still playing at 86 s. MUTE shows as listener volume 0.00.
        Game game = new Game("MusicVolume\tf:0.4").Do("wait 1");
        Assert.Contains("sound Music: MenuIntro volume 0.40", PlayerLoop.Describe());
        game.Do("wait 5");
        Assert.Contains("sound Music: MenuTheme volume 0.40", PlayerLoop.Describe());
        game.Do("wait 20");
        Assert.Contains("sound Music: MenuLoop loop volume 0.40", PlayerLoop.Describe());
        game.Do("wait 60");
        Assert.Contains("sound Music: MenuLoop loop", PlayerLoop.Describe());
        game.Do("click MUTE");
        Assert.Contains("listener volume 0.00", PlayerLoop.Describe());
    }
}

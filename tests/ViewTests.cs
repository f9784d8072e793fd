// Issue "In-game views and the end of a level": pause, its views, and the won or lost end, run through the example's scene and commands.
using System.Linq;
using UnityEngine;
using UnityEngine.Scripting;
using Xunit;

/// <summary>
/// Checks pause and the level's end views. Each test reads Master's Paused, GameState and
/// ActiveLevel, the drawn controls and the captured console output. Most tests pause with Escape
/// first, so the later key commands follow the focus order of the pause menu.
/// </summary>
public class ViewTests
{
    [Fact]
    public void EscapePausesTheLevelAndEscapeAgainResumesIt()
    {
        // While paused, the level time and the aircraft position, compared as strings, stay fixed,
        // and a throttle drag leaves Potenza at 0. Escape resumes, and 1 s then adds more than 0.9
        // s to the level time.
        Game game = new Game(Game.NoWind).Play("Learn", "Airbase").Do("key Escape", "wait 0.1");
        Assert.True(game.Shows("Restart"));
        float time = Master.ActiveLevel.LevelTime;
        Vector3 position = game.Aereo.transform.position;
        game.Do("mouse down 50 200", "wait 1", "mouse up");
        Assert.Equal(time, Master.ActiveLevel.LevelTime);
        Assert.Equal(position.ToString(), game.Aereo.transform.position.ToString());
        Assert.Equal(0f, game.Hud<GUIThrottle>().Potenza);

        game.Do("key Escape", "wait 1");
        Assert.False(game.Shows("Restart"));
        Assert.True(Master.ActiveLevel.LevelTime > time + 0.9f);
        Assert.NotEqual(position.ToString(), game.Aereo.transform.position.ToString());
    }

    [Fact]
    public void ThePauseMenuGoesHomeRestartsOpensOptionsSwitchesTheSoundAndOpensQuit()
    {
        // In the pause menu, DownArrow then Return restarts LearnCarrier: LevelTime is below 1 s
        // and the game is no longer paused.
        Game game = new Game().Play("Learn", "Carrier").Do("wait 5", "key Escape", "key DownArrow", "key Return", "wait 0.5");
        Assert.Equal("LearnCarrier", Master.ActiveLevel.name);
        Assert.True(Master.ActiveLevel.LevelTime < 1f);
        Assert.False(Master.Paused);

        // Two UpArrows reach btnSound, and Return mutes. SOUND ON unmutes, Options opens with
        // CANCEL, and Quit shows Ok without the pause menu.
        game.Do("key Escape", "key UpArrow", "key UpArrow", "wait 0.1");
        Assert.Equal("btnSound", game.Focused);
        game.Do("key Return", "wait 0.1");
        Assert.False(Master.SoundOn);
        Assert.True(game.Shows("SOUND ON"));
        game.Do("click SOUND ON", "click Options", "wait 0.1");
        Assert.True(Master.SoundOn);
        Assert.True(game.Shows("CANCEL"));
        game.Do("click CANCEL", "click Quit", "wait 0.1");
        Assert.True(game.Shows("Ok") && !game.Shows("Restart"));

        // Cancel returns to the pause menu, whose Home button unloads the level and shows the main
        // menu.
        game.Do("click Cancel", "click Home", "wait 1");
        Assert.Null(Master.ActiveLevel);
        Assert.True(game.Shows("Learn"));
    }

    [Fact]
    public void InGameOptionsOkKeepsAndResumesCancelRestoresAndCalibrateOpensTheGyro()
    {
        // Volume held left for 0.5 s reads 0.7. CANCEL puts back 1 and returns to the pause menu,
        // which is still paused.
        Game game = new Game().Play("Learn", "Carrier").Do("key Escape", "click Options", "key DownArrow", "key DownArrow", "hold LeftArrow 0.5", "wait 0.1");
        Assert.Equal(0.7f, Master.MasterVolume, 2);
        game.Do("click CANCEL", "wait 0.1");
        Assert.Equal(1f, Master.MasterVolume);
        Assert.True(game.Shows("Restart"));
        Assert.True(Master.Paused);

        // Sensitivity held right reads 0.8 and music held left reads 0.7. The last Return leaves
        // options and resumes play, and music 0.7 survives Restart.
        game.Do("click Options", "hold RightArrow 0.5", "key DownArrow", "key DownArrow", "key DownArrow", "hold LeftArrow 0.5", "key DownArrow", "key Return", "wait 0.1");
        Assert.False(Master.Paused);
        Assert.False(game.Shows("CANCEL"));
        Assert.Equal(0.8f, Master.Sensitivity, 2);
        Assert.Equal(0.7f, Master.MusicVolume, 2);
        game.Restart();
        Assert.Equal(0.7f, Master.MusicVolume, 2);

        game.Play("Learn", "Carrier").Do("key Escape", "click Options", "click CALIBRATE", "wait 0.1");
        Assert.True(game.Shows("Gyro") && game.Shows("OK"));
        Assert.True(Master.Paused);
    }

    [Fact]
    public void InGameCalibrationFollowsTheTiltWhilePausedCalibratesResumesOrGoesBack()
    {
        // While paused on Android the bar still follows a 45 degree tilt, and Return calibrates it
        // to pitch 0.
        Game game = new Game().Do("platform Android").Play("Learn", "Carrier").Do("key Escape", "click Options", "click CALIBRATE", "wait 1");
        float level = game.Controls.First(c => c.Kind == "box").Position.Value.height;
        game.Do("tilt 45", "wait 1");
        Assert.True(game.Controls.First(c => c.Kind == "box").Position.Value.height < level - 20f);
        game.Do("key Return");
        Assert.Equal(0f, InputHelper.GetPitch(), 3);

        // Escape goes back to the options view, and OK on a second calibration resumes play.
        game.Do("key Escape", "wait 0.1");
        Assert.True(game.Shows("CANCEL"));
        game.Do("click CALIBRATE", "click OK", "wait 0.1");
        Assert.False(Master.Paused);
        Assert.False(game.Shows("OK"));
    }

    [Fact]
    public void MenuQuitCancelGoesBackToThePauseMenuAndOkQuits()
    {
        // Escape from the quit view returns to the pause menu, and Return on the quit view's Ok
        // stops the loop.
        Game game = new Game().Play("Learn", "Carrier").Do("key Escape", "click Quit", "key Escape", "wait 0.1");
        Assert.True(game.Shows("Restart"));
        game.Do("click Quit", "key Return");
        Assert.False(PlayerLoop.Running);
    }

    [Fact]
    public void ALandingWinsSavesTheTimeOpensTheNextMissionAndCountsTheWings()
    {
        // A Mission 1 landing wins: the second wire, the gold and silver wings text and texture,
        // and a level time that stops counting.
        Game game = new Game(Game.NoWind).Play("Missions", "Mission 1").Do("key joystick button 1", "wait 20");
        Assert.Equal(eAereoState.LANDED, game.Aereo.Stato);
        Assert.Equal(eGameState.WIN, Master.GameState);
        Assert.True(game.Shows(" SECOND WIRE! GOLD SILVER WINGS") && game.Shows("WingsGold"));
        float time = Master.ActiveLevel.LevelTime;
        game.Do("wait 2");
        Assert.Equal(time, Master.ActiveLevel.LevelTime);

        // After Restart the Mission 1 time shows as 00:SS, Mission 2 is enabled, and the
        // one-character stats labels read best gold 1, silver 0, then today gold 1, silver 0.
        game.Restart().Do("wait 3", "click Missions", "wait 0.1");
        Assert.True(game.Shows(string.Format("00:{0:00}", (int)time)));
        Assert.False(game.Control("Mission 2").Disabled);
        game.Do("key Escape", "click Stats", "wait 0.1");
        Assert.Equal(new[] { "1", "0", "1", "0" }, game.Controls.Where(c => c.Kind == "label" && c.Text.Length == 1).Select(c => c.Text));
    }

    [Fact]
    public void ACrashLosesSavesNothingAndVibrates()
    {
        // Holding DownArrow for 3 s crashes: LOSE, Mission Failed, a vibrate line in the output,
        // and nothing saved. With Vibration 0, no vibrate line is printed.
        Game game = new Game(Game.NoWind).Play("Missions", "Mission 1").Do("hold DownArrow 3", "wait 5");
        Assert.Equal(eAereoState.CRASHED, game.Aereo.Stato);
        Assert.Equal(eGameState.LOSE, Master.GameState);
        Assert.True(game.Shows("Mission Failed"));
        Assert.Contains("Handheld.Vibrate", game.Output);
        Assert.Equal(0, PlayerPrefs.GetInt("TimeMission1", 0));
        Assert.Equal(1, Master.LevelReached);
        Assert.Equal(0, Master.WingsGoldToday + Master.WingsSilverToday);

        game = new Game(Game.NoWind, "Vibration\ti:0").Play("Missions", "Mission 1").Do("hold DownArrow 3", "wait 5");
        Assert.True(game.Shows("Mission Failed"));
        Assert.DoesNotContain("Handheld.Vibrate", game.Output);
    }

    [Fact]
    public void TheMessagesShowTheirTextAboveThePauseMenuAndTheViews()
    {
        // The level's messages come after Restart and after the options OK in control order, so
        // they are drawn above them.
        Game game = new Game().Play("Learn", "Carrier");
        Assert.True(game.Shows("LEARNCARRIER") && game.Shows("LAND ON THE CARRIER"));
        game.Do("key Escape", "wait 0.1");
        int pause = game.Controls.FindIndex(c => c.Text == "Restart");
        Assert.True(game.Controls.FindIndex(c => c.Text == "LEARNCARRIER") > pause);
        Assert.True(game.Controls.FindIndex(c => c.Text == "LAND ON THE CARRIER") > pause);
        game.Do("click Options", "wait 0.1");
        Assert.True(game.Controls.FindIndex(c => c.Text == "LAND ON THE CARRIER") > game.Controls.FindIndex(c => c.Text == "OK"));
    }
}

// Issue "Levels": each job of a started level, its aircraft and its HUD, run through the example's scene and commands.
using System.Linq;
using UnityEngine;
using UnityEngine.Scripting;
using Xunit;

/// <summary>
/// Checks a started level through the Game driver. Each test builds a Game with its own preferences
/// and reaches the level with Play. It then steps simulated time with wait, hold, mouse, key, touch
/// and tilt commands. Afterwards it reads the aircraft (Aereo), the HUD components under the
/// level's Gui, and their textures. Assertions read the shared static Master.ActiveLevel, so each
/// check depends on the commands run before it in the same test. A Restart keeps only what
/// PlayerPrefs saved. xUnit's decimal-place precision rounds fractional values before comparing, so
/// the numbers written here are rounded.
/// </summary>
public class LevelTests
{
    [Fact]
    public void EachLevelStartsWithItsHudItsTimeAndTheAircraftOnTheCatapultOrFlying()
    {
        // Free Flight's carrier level starts with the aircraft in LANCIOPRONTO. The described
        // scene must already hold a time text beginning 00:0 and the ThrBack throttle texture, and
        // there must be no Learn object.
        Game game = new Game().Play("Free Flight", "Carrier");
        Assert.Equal(eAereoState.LANCIOPRONTO, game.Aereo.Stato);
        Assert.Contains("text GUITime: 00:0", PlayerLoop.Describe());
        Assert.Contains("texture ThrBack", PlayerLoop.Describe());
        Assert.False(GameObject.Find("Learn") != null);

        // Restart keeps the empty preferences and the airbase lesson starts already RUNNING. After
        // 1.5 s of waiting, the aircraft has moved more than 50 units along z, the level time has
        // passed 2 s, and the main menu's Learn button is no longer drawn.
        game.Restart().Play("Learn", "Airbase");
        float z = game.Aereo.transform.position.z;
        game.Do("wait 1.5");
        Assert.Equal(eAereoState.RUNNING, game.Aereo.Stato);
        Assert.True(game.Aereo.transform.position.z > z + 50f);
        Assert.True(Master.ActiveLevel.LevelTime > 2f);
        Assert.False(game.Shows("Learn"));
    }

    [Fact]
    public void TheLaunchButtonShowsOnTheCatapultUntilPressedThenTheAircraftFlies()
    {
        // On the carrier lesson the Launch button is drawn while the aircraft waits. Clicking it
        // and waiting 1 s removes the button, sets RUNNING and lifts the aircraft above 25 units.
        Game game = new Game().Play("Learn", "Carrier");
        Assert.True(game.Shows("Launch"));
        game.Do("click Launch", "wait 1");
        Assert.False(game.Shows("Launch"));
        Assert.Equal(eAereoState.RUNNING, game.Aereo.Stato);
        Assert.True(game.Aereo.Altitude > 25f);

        // Joystick button 1 does the same as the Launch click: 0.1 s later the button is gone and
        // the aircraft flies.
        game.Restart().Play("Learn", "Carrier").Do("key joystick button 1", "wait 0.1");
        Assert.False(game.Shows("Launch"));
        Assert.Equal(eAereoState.RUNNING, game.Aereo.Stato);
    }

    [Fact]
    public void TheThrottleStripAndJoystickButtonsSetThePowerTheKnobAlphaAndSpeed()
    {
        // Pressing at (50, 100) on the throttle strip sets the HUD throttle's Potenza to about
        // 0.195 after 0.5 s. While the strip is held, the alpha of the back texture is 0.45.
        Game game = new Game().Play("Learn", "Airbase").Do("mouse down 50 100", "wait 0.5");
        Assert.Equal(0.195f, game.Hud<GUIThrottle>().Potenza, 3);
        Assert.Equal(0.45f, game.Texture("ThrBack").color.a, 2);
        // Dragging up to y 260 saturates the HUD throttle at 1. After release and 2 s, the
        // aircraft's own Potenza has followed above 0.95, ThrFront's inset sits at 170, the back
        // alpha is down to 0.1 and the speed is over 100.
        game.Do("mouse move 50 260", "wait 3", "mouse up", "wait 2");
        Assert.Equal(1f, game.Hud<GUIThrottle>().Potenza);
        Assert.True(game.Aereo.Potenza > 0.95f);
        Assert.Equal(170f, game.Texture("ThrFront").pixelInset.y, 0);
        Assert.Equal(0.1f, game.Texture("ThrBack").color.a, 2);
        Assert.True(game.Aereo.Speed > 100f);

        // Holding joystick button 0 for 0.5 s lowers the throttle from 1 to about 0.1. Button 2
        // held for 0.1 s raises it to about 0.28, to two decimal places.
        game.Do("hold joystick button 0 0.5");
        Assert.Equal(0.1f, game.Hud<GUIThrottle>().Potenza, 2);
        game.Do("hold joystick button 2 0.1");
        Assert.Equal(0.28f, game.Hud<GUIThrottle>().Potenza, 2);
    }

    [Fact]
    public void TheAirBrakeOpensWithFire1JoystickOrItsStripAndClosesWhenLetGo()
    {
        // LeftControl held for 1 s opens the brake fully and moves the BrakeFront inset to 0. One
        // second after letting go, the brake is closed again.
        Game game = new Game().Play("Learn", "Airbase").Do("hold LeftControl 1");
        Assert.Equal(1f, game.Aereo.AirBrake);
        Assert.Equal(0f, game.Texture("BrakeFront").pixelInset.y);
        game.Do("wait 1");
        Assert.Equal(0f, game.Aereo.AirBrake);

        // Joystick button 3 opens the brake the same way.
        game.Do("hold joystick button 3 0.5");
        Assert.Equal(1f, game.Aereo.AirBrake);
        // Pressing at (750, 20) on the brake strip holds the brake at 1 - 0.25 * 0.25 = 0.9375, to
        // two places. After mouse up and 0.5 s, the brake is 0 and BrakeFront's inset is back at
        // 80.
        game.Do("wait 0.5", "mouse down 750 20", "wait 0.5");
        Assert.Equal(1f - 0.25f * 0.25f, game.Aereo.AirBrake, 2);
        game.Do("mouse up", "wait 0.5");
        Assert.Equal(0f, game.Aereo.AirBrake);
        Assert.Equal(80f, game.Texture("BrakeFront").pixelInset.y);
    }

    [Fact]
    public void TheGearMovesWhenClickedInFlightAndItsIconsChangeWhenTheTravelEnds()
    {
        // A gear click at (600, 50) while still on the catapult leaves the gear DOWN.
        Game game = new Game().Play("Learn", "Carrier").Do("mouse down 600 50", "mouse up");
        Assert.Equal(eGearState.DOWN, game.Aereo.LandingGearState);

        // Once launched, the same click starts GOINGUP. One second in, Gear1 and GearUp are shown;
        // after 2.5 s more, the state is UP and Gear0 has replaced Gear1.
        game.Do("click Launch", "mouse down 600 50", "mouse up", "wait 1");
        Assert.Equal(eGearState.GOINGUP, game.Aereo.LandingGearState);
        Assert.True(game.Texture("Gear1").enabled && game.Texture("GearUp").enabled);
        game.Do("wait 2.5");
        Assert.Equal(eGearState.UP, game.Aereo.LandingGearState);
        Assert.True(game.Texture("Gear0").enabled && !game.Texture("Gear1").enabled);

        // Joystick button 1 in flight lowers the gear. After 3.5 s it is DOWN, Gear2 and GearDown
        // are shown, and GearUp is hidden.
        game.Do("key joystick button 1", "wait 3.5");
        Assert.Equal(eGearState.DOWN, game.Aereo.LandingGearState);
        Assert.True(game.Texture("Gear2").enabled && game.Texture("GearDown").enabled && !game.Texture("GearUp").enabled);
    }

    [Fact]
    public void TheAltimeterShowsFeetAndTurnsRedAboveTheStepsLimit()
    {
        // LevelReached 2 unlocks Mission 2, and NoWind keeps the climb undrifted. The altimeter
        // text is the altitude divided by 0.3048 with the culture's thousands separator. For
        // example, 100 units reads 328 and 1000 units reads 3,281.
        Game game = new Game("LevelReached\ti:2", Game.NoWind).Play("Missions", "Mission 2");
        GUIText alt = game.Hud<GUIAlt>().guiText;
        Assert.Equal(string.Format("{0:#,##0}", game.Aereo.Altitude / 0.3048f), alt.text);
        Assert.Equal("Green", alt.material.name);
        // Climbing with UpArrow for 2 s, then 3 s more, takes the aircraft above 100 units, where
        // the text uses the Red material.
        game.Do("hold UpArrow 2", "wait 3");
        Assert.True(game.Aereo.Altitude > 100f);
        Assert.Equal(string.Format("{0:#,##0}", game.Aereo.Altitude / 0.3048f), alt.text);
        Assert.Equal("Red", alt.material.name);
    }

    [Fact]
    public void TheDistanceToTheTargetShowsInNauticalMilesEveryHalfSecond()
    {
        // The distance text is the straight-line distance to the radar target divided by 1852,
        // compared to one decimal; 9260 units would show about 5.0. After 5 s of flight, the
        // parsed value must have fallen.
        Game game = new Game(Game.NoWind).Play("Free Landing", "Random");
        GUIText distance = game.Hud<GUIDistance>().guiText;
        string shown = distance.text;
        Assert.Equal(Vector3.Distance(game.Aereo.transform.position, Master.ActiveLevel.RadarCurrentTarget.position) / 1852f, float.Parse(shown), 1);
        game.Do("wait 5");
        Assert.True(float.Parse(distance.text) < float.Parse(shown));
    }

    [Fact]
    public void TheTimeShowsMinutesAndSecondsAndTurnsRedPastTheBestSavedTime()
    {
        // A saved best of 3 s for this lesson. The time starts Green; after 62 s it reads 01:SS,
        // where SS is the whole seconds minus 60, so a LevelTime of 62.4 gives 01:02. It is Red
        // because 3 s has been passed.
        Game game = new Game("TimeLearnCarrier\ti:3").Play("Learn", "Carrier");
        GUIText time = game.Hud<GUITime>().guiText;
        Assert.Equal("Green", time.material.name);
        game.Do("wait 62");
        Assert.Equal(string.Format("01:{0:00}", (int)Master.ActiveLevel.LevelTime - 60), time.text);
        Assert.Equal("Red", time.material.name);
    }

    [Fact]
    public void TheHomeButtonGoesBackToTheMainMenu()
    {
        // A press at (10, 470) hits the home button. One second later the level is gone and the
        // main menu shows without the splash.
        Game game = new Game().Play("Learn", "Airbase").Do("mouse down 10 470", "mouse up", "wait 1");
        Assert.Null(Master.ActiveLevel);
        Assert.True(game.Shows("Learn"));
        Assert.False(game.Shows("Splash"));
    }

    [Fact]
    public void TheHudCameraStaysCentredAndRollsAndPitchesWithTheAircraft()
    {
        // The arrows roll and pitch the aircraft. The HUD camera keeps its 400 by 300 rectangle at
        // (200, 90), and its Euler angles are the aircraft's x and z with y at 0, compared as
        // strings.
        Game game = new Game(Game.NoWind).Play("Learn", "Airbase").Do("hold RightArrow 1", "hold UpArrow 0.5");
        Camera camera = game.Hud<CameraHud>().camera;
        Assert.Equal("(200, 90, 400, 300)", camera.pixelRect.ToString());
        Vector3 aircraft = game.Aereo.transform.eulerAngles;
        Assert.True(aircraft.z < -10f && aircraft.x < -3f);
        Assert.Equal(new Vector3(aircraft.x, 0f, aircraft.z).ToString(), camera.transform.eulerAngles.ToString());
    }

    [Fact]
    public void OnAPhoneTheHudAnswersTouchesAndTheAircraftTheTilt()
    {
        // After platform Android, a touch at (400, 300) leaves the aircraft on the catapult, while
        // a touch at (400, 50) launches it.
        Game game = new Game(Game.NoWind).Do("platform Android").Play("Learn", "Carrier");
        game.Do("touch 0 began 400 300", "touch 0 ended 400 300", "wait 0.5");
        Assert.Equal(eAereoState.LANCIOPRONTO, game.Aereo.Stato);
        game.Do("touch 0 began 400 50", "touch 0 ended 400 50", "wait 0.5");
        Assert.Equal(eAereoState.RUNNING, game.Aereo.Stato);
        // Fingers 1 and 2 drag the throttle and brake strips at once, each by its own touch id.
        // Releasing them closes the brake but leaves the throttle at 1, as with the mouse.
        game.Do("touch 1 began 50 100", "touch 1 moved 50 260", "touch 2 began 750 50", "touch 2 moved 750 0", "wait 0.5");
        Assert.Equal(1f, game.Hud<GUIThrottle>().Potenza);
        Assert.Equal(1f, game.Aereo.AirBrake);
        game.Do("touch 1 ended 50 260", "touch 2 ended 750 0", "wait 0.5");
        Assert.Equal(0f, game.Aereo.AirBrake);
        Assert.Equal(1f, game.Hud<GUIThrottle>().Potenza);

        // Touch 3 on the gear starts it up. A 20 degree tilt for 2 s then climbs more than 20
        // units and brings the x Euler angle below -10.
        game.Do("touch 3 began 600 50", "touch 3 ended 600 50");
        Assert.Equal(eGearState.GOINGUP, game.Aereo.LandingGearState);
        float altitude = game.Aereo.Altitude;
        game.Do("tilt 20", "wait 2");
        Assert.True(game.Aereo.Altitude > altitude + 20f);
        Assert.True(game.Aereo.transform.eulerAngles.x < -10f);

        // Touch 4 on the home button unloads the level.
        game.Do("touch 4 began 10 470", "touch 4 ended 10 470", "wait 1");
        Assert.Null(Master.ActiveLevel);
    }

    [Fact]
    public void TheChosenTimeWindCloudsAndFogShowInTheStartedLevel()
    {
        // From Free Flight settings, three Returns move the time from DAY to NIGHT, and the arrow
        // holds push three sliders. The started Airbase level must show the night skybox, sun and
        // low cloud layer at 1000, fog density 0.01, ambient red 0.1 and a wind vector of length
        // 12.
        Game game = new Game().Do("wait 3", "click Free Flight", "click Settings", "key Return", "key Return", "key Return",
            "key DownArrow", "hold RightArrow 1", "key DownArrow", "key DownArrow", "hold RightArrow 1", "key DownArrow", "hold RightArrow 1", "key Escape", "click Airbase", "wait 2");
        Assert.Contains("skybox SkyboxNight", PlayerLoop.Describe());
        Assert.Equal(0.01f, RenderSettings.fogDensity, 4);
        Assert.Equal(0.1f, RenderSettings.ambientLight.r, 3);
        Assert.NotNull(GameObject.Find("SunNight"));
        Assert.Null(GameObject.Find("SunDay"));
        Assert.Equal(1000f, GameObject.Find("CloudsNightLow").transform.position.y);
        Assert.Null(GameObject.Find("CloudsNightHigh"));
        Vector3 wind = Master.ActiveLevel.Wind;
        Assert.Equal(12f, Vector3.Distance(wind, new Vector3(0f, 0f, 0f)), 3);

        // Over 1 s the aircraft's x drift, rounded to whole units, equals wind.x.
        Vector3 start = game.Aereo.transform.position;
        game.Do("wait 1");
        Vector3 moved = game.Aereo.transform.position - start;
        Assert.Equal(wind.x, moved.x, 0);
    }

    [Fact]
    public void ThrottleBrakeAndGearFlashWhileBlinkIsCalled()
    {
        Game game = new Game().Play("Learn", "Airbase");
        float throttle = 0f, brake = 0f, gear = 0f;
        // Calling Blink before each 16 ms frame for 60 frames must take each of the three back
        // textures to full alpha on some frame, so the highest alpha seen is kept.
        for (int frame = 0; frame < 60; frame++)
        {
            game.Hud<GUIThrottle>().Blink();
            game.Hud<GUIBrake>().Blink();
            game.Hud<GUIGear>().Blink();
            game.Do("wait 0.016");
            throttle = Mathf.Max(throttle, game.Texture("ThrBack").color.a);
            brake = Mathf.Max(brake, game.Texture("BrakeBack").color.a);
            gear = Mathf.Max(gear, game.Texture("GearUp").color.a);
        }
        Assert.Equal(new[] { 1f, 1f, 1f }, new[] { throttle, brake, gear });
        // After 150 more frames (2.4 s) blinking only the throttle, its alpha at the last frame is
        // below 0.5.
        for (int frame = 0; frame < 150; frame++)
        {
            game.Hud<GUIThrottle>().Blink();
            game.Do("wait 0.016");
        }
        Assert.True(game.Texture("ThrBack").color.a < 0.5f);

        // BlinkOff on the gear, and 3 s without Blink on the throttle, bring both back to an alpha
        // of 0.1.
        game.Hud<GUIGear>().BlinkOff();
        game.Do("wait 3");
        Assert.Equal(0.1f, game.Texture("GearUp").color.a);
        Assert.Equal(0.1f, game.Texture("ThrBack").color.a, 1);
    }
}

// The rules the jobs rest on: how a touchdown ends, which time is kept, how the wings are counted.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Flies whole approaches with NoWind and waits of 20 s, then checks how they end: the aircraft
/// state, the messages shown, and what Master and PlayerPrefs keep afterwards.
/// </summary>
public class RuleTests
{
    [Fact]
    public void ARunwayLandingWithTheGearDownShowsTheLevelCompleteTextAndGivesNoWings()
    {
        // With the gear lowered by joystick button 1, the approach lands on the runway: LANDED
        // with WireNumber 0, the lesson's complete text, and no wings counted today.
        Game game = new Game(Game.NoWind).Play("Learn", "Airbase").Do("key joystick button 1", "wait 20");
        Assert.Equal(eAereoState.LANDED, game.Aereo.Stato);
        Assert.Equal(0, game.Aereo.WireNumber);
        Assert.True(game.Shows("LEARN COMPLETE"));
        Assert.Equal(0, Master.WingsGoldToday + Master.WingsSilverToday);
    }

    [Fact]
    public void TouchingTheRunwayWithTheGearUpOrSinkingTooFastIsACrash()
    {
        // Without lowering the gear, the approach ends CRASHED past z -200. With the gear down, a
        // 1 s DownArrow push sinks the aircraft too fast and it also crashes.
        Game game = new Game(Game.NoWind).Play("Learn", "Airbase").Do("wait 20");
        Assert.Equal(eAereoState.CRASHED, game.Aereo.Stato);
        Assert.True(game.Aereo.transform.position.z > -200f);

        game = new Game(Game.NoWind).Play("Learn", "Airbase").Do("key joystick button 1", "wait 3", "hold DownArrow 1", "wait 2");
        Assert.Equal(eGearState.DOWN, game.Aereo.LandingGearState);
        Assert.Equal(eAereoState.CRASHED, game.Aereo.Stato);
        Assert.True(game.Shows("Mission Failed"));
    }

    [Fact]
    public void OnlyABetterTimeReplacesTheSavedOne()
    {
        // A saved 5 s beats the new flight and is kept. A saved 99 s is replaced by the flight's
        // LevelTime in whole seconds.
        new Game(Game.NoWind, "TimeMission1\ti:5").Play("Missions", "Mission 1").Do("key joystick button 1", "wait 20");
        Assert.Equal(5, PlayerPrefs.GetInt("TimeMission1", 0));
        Game game = new Game(Game.NoWind, "TimeMission1\ti:99").Play("Missions", "Mission 1").Do("key joystick button 1", "wait 20");
        Assert.Equal((int)Master.ActiveLevel.LevelTime, PlayerPrefs.GetInt("TimeMission1", 0));
    }

    [Fact]
    public void TodaysWingsStartAgainOnANewDayAndBestKeepsTheHighestDay()
    {
        // WingsDay is yesterday, so today's counts restart at 0. The landing gives silver today 1,
        // best stays 4 and gold today is 0.
        string yesterday = "WingsDay\ts:" + DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
        Game game = new Game(Game.NoWind, yesterday, "WingsSilverToday\ti:4", "WingsSilverBest\ti:4", "WingsGoldToday\ti:3").Play("Free Flight", "Airbase");
        Assert.Equal(0, Master.WingsSilverToday);
        game.Do("key joystick button 1", "wait 20");
        Assert.True(game.Shows(" GOT SILVER WINGS"));
        Assert.Equal(new[] { 1, 4, 0 }, new[] { Master.WingsSilverToday, Master.WingsSilverBest, Master.WingsGoldToday });

        // With WingsDay today, the stored 4 carries on, so the landing makes today 5 and raises
        // best to 5.
        string today = "WingsDay\ts:" + DateTime.Today.ToString("yyyy-MM-dd");
        new Game(Game.NoWind, today, "WingsSilverToday\ti:4", "WingsSilverBest\ti:4").Play("Free Flight", "Airbase").Do("key joystick button 1", "wait 20");
        Assert.Equal(new[] { 5, 5 }, new[] { Master.WingsSilverToday, Master.WingsSilverBest });
    }
}

/*
 * Play-scene tests: level set-up, the countdown and its sounds, checkpoints, stars, unlocking,
 * fails, pool levels, gold pickup, pause, camera and the in-level buttons. Most tests save a Level
 * in PlayerPrefs so the wanted level is unlocked, use PlayLevel to go from the menu into it, then
 * drive it with "enter" trigger commands and "wait" steps of game time. Results are read from
 * panels, texts and the saved Level, LevelNStars and TotalGold keys.
 */
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
    [Fact]
    public void ALevelStartsWithItsObjectsTimeSpawnPointAndFirstCheckpoint()
    {
        // Level 8 is open and level 7 is played, so only Level7's objects should appear.
        PlayerPrefs.SetInt("Level", 8);
        Launch();
        PlayLevel(7);
        Assert.True(Shown("Level7"));
        Assert.False(Shown("Level1"));
        // Level 7 is not the highest unlocked level: no gold to pick up.
        Assert.False(Shown("GoldBricks"));
        Assert.False(Shown("PlayGoldHolder"));
        // Level 7 gets 40 seconds on the clock and a spawn point at x 700, and only its first
        // checkpoint shows.
        Assert.Equal("00:40", Clock());
        Assert.Equal(new Vector3(700, 0, 0), Session.Find("Player").transform.position);
        Assert.True(Shown("MazePoint1"));
        Assert.True(Shown("MiniMapImage"));
        Assert.True(Shown("Point1"));
        Assert.False(Shown("Point2"));
    }

    [Fact]
    public void TheTimerCountsDownTicksAtTenAndFailsAtZero()
    {
        PlayerPrefs.SetInt("Level", 28);
        Launch();
        PlayLevel(28);
        // Level 28 starts with 20 seconds, and one second of waiting leaves 19.
        Assert.Equal("20", Text("SecondsText"));
        Run("wait 1");
        Assert.Equal("19", Text("SecondsText"));
        PlayUIManager ui = Find<PlayUIManager>();
        Assert.False(ui.TicTocSfx.isPlaying);
        // The tick sound starts once 10 seconds are left. At zero it stops, the play panel hides
        // and the game-over sound plays.
        WaitUntilLeft(10);
        Assert.True(ui.TicTocSfx.isPlaying);
        WaitUntilLeft(1);
        Run("wait 1");
        Assert.False(Shown("PlayPanel"));
        Assert.False(ui.TicTocSfx.isPlaying);
        Assert.True(ui.GameOverSfx.isPlaying);
        Run("wait 2");
        Assert.Equal("ChallengeFailPanel", Screen("panels"));
        // A timeout unlocks nothing, so Level stays 28.
        Assert.Equal(28, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void EachCheckpointShowsTheNextAndTheLastCompletes()
    {
        Launch();
        PlayLevel(1);
        Run("enter Player Point1");
        // Each checkpoint hides itself and shows the next one. After Point2 the level is still
        // running, and Point3 ends it.
        Assert.False(Shown("Point1"));
        Assert.True(Shown("Point2"));
        Run("enter Player Point2");
        Assert.Equal("PlayPanel", Screen("panels"));
        Run("enter Player Point3");
        Assert.Equal("LoadingPanel", Screen("panels"));
        // On completion time slows to a tenth while the loading panel is shown.
        Assert.Equal(0.1f, Time.timeScale);
    }

    [Fact]
    public void CompletingSavesStarsAndUnlocksTheNextLevelThenShowsTheStarsOneByOne()
    {
        Launch();
        PlayLevel(1);
        PassCheckpoints();
        // An interstitial shows about a second after completion, and the complete panel a second
        // after that.
        Run("wait 1");
        Assert.Contains("[ad] Chartboost interstitial shown", Output.ToString());
        Run("wait 1");
        Assert.Equal("ChallengeCompletePanel", Screen("panels"));
        // The level played is the highest one open, so the gold stats and the double-gold button
        // are listed.
        Assert.Equal("IAPButton, NextBtn, DoubleGoldAdBtn, GoldBrickStatsHolder", Screen("shown"));
        // Stars appear one at a time, half a second apart.
        foreach (string star in new[] { "star1", "star2", "star3" })
        {
            Assert.False(Shown(star));
            Run("wait 0.5");
            Assert.True(Shown(star));
        }
        // Finishing level 1 saves 3 stars and opens level 2, which the menu lists as "1*** 2".
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        Assert.Equal(3, PlayerPrefs.GetInt("Level1Stars"));
        Run("OnMainAndNext", "wait 1");
        Assert.Equal("1*** 2", Screen("levels open"));
    }

    [Fact]
    public void StarsGoByTheSecondsLeft()
    {
        PlayerPrefs.SetInt("Level", 28);
        Launch();
        PlayLevel(28);
        // Each pair is seconds left and stars expected: 10 gives 3, 9 and 5 give 2, and 4 gives 1.
        // Every round completes the level and then restarts it with a full clock.
        foreach ((int left, int stars) in new[] { (10, 3), (9, 2), (5, 2), (4, 1) })
        {
            WaitUntilLeft(left);
            PassCheckpoints();
            Run("wait 4");
            Assert.Equal(stars, PlayerPrefs.GetInt("Level28Stars"));
            // Only star2 and star3 are checked against the stars earned.
            Assert.Equal(stars == 3, Shown("star3"));
            Assert.Equal(stars >= 2, Shown("star2"));
            Run("OnRestart", "wait 0.5");
        }
    }

    [Fact]
    public void TheLastLevelUnlocksNothingAndHidesNext()
    {
        PlayerPrefs.SetInt("Level", 33);
        Launch();
        PlayLevel(33);
        // Level 33 starts at 16:40, which is 1000 seconds.
        Assert.Equal("16:40", Clock());
        PassCheckpoints();
        Run("wait 3");
        Assert.Equal("ChallengeCompletePanel", Screen("panels"));
        // There is no level after 33, so NextBtn hides and Level stays 33.
        Assert.False(Shown("NextBtn"));
        Assert.Equal(33, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void ReplayingALowerLevelSavesStarsButNoGoldAndUnlocksNothing()
    {
        PlayerPrefs.SetInt("Level", 2);
        PlayerPrefs.SetInt("TotalGold", 5);
        Launch();
        PlayLevel(1);
        PassCheckpoints();
        Run("wait 3");
        // Replaying level 1 while level 2 is open saves its stars, but Level stays 2, gold stays 5
        // and the gold stats are hidden.
        Assert.Equal(3, PlayerPrefs.GetInt("Level1Stars"));
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        Assert.Equal(5, PlayerPrefs.GetInt("TotalGold"));
        Assert.False(Shown("GoldBrickStatsHolder"));
    }

    [Fact]
    public void FailingByTheGameOverZoneOrThePoolPocketUnlocksNothing()
    {
        PlayerPrefs.SetInt("Level", 8);
        Launch();
        PlayLevel(8);
        // Entering the GameOver zone shows the loading panel, and the fail panel follows two
        // seconds later.
        Run("enter Player GameOver");
        Assert.Equal("LoadingPanel", Screen("panels"));
        Run("wait 2");
        Assert.Equal("ChallengeFailPanel", Screen("panels"));
        // On levels 8 and 16 a fail without vehicle 3 shows the hint.
        Assert.True(Shown("ChooseVehicleWiselyHolder"));
        Run("OnMainAndNext", "wait 1");
        PlayLevel(3);
        // On the pool level the player entering a pocket also fails, and Level stays 8 after both
        // fails.
        Run("enter Pocket Player", "wait 2");
        Assert.Equal("ChallengeFailPanel", Screen("panels"));
        Assert.Equal(8, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void NoHintWithVehicleThree()
    {
        PlayerPrefs.SetInt("Level", 16);
        // Vehicle 3 is owned and current, so a fail on level 16 shows no hint.
        PlayerPrefs.SetInt("CurrentV", 3);
        PlayerPrefs.SetString("V3PurchasedOrNot", "Yes");
        Launch();
        PlayLevel(16);
        Run("enter Player GameOver", "wait 2");
        Assert.Equal("ChallengeFailPanel", Screen("panels"));
        Assert.False(Shown("ChooseVehicleWiselyHolder"));
    }

    [Fact]
    public void CompleteAndFailExcludeEachOther()
    {
        Launch();
        PlayLevel(1);
        // After a fail, passing the checkpoints does not complete the level. After a restart and a
        // completion, the GameOver zone does not fail it.
        Run("enter Player GameOver", "wait 3");
        PassCheckpoints();
        Run("wait 3");
        Assert.Equal("ChallengeFailPanel", Screen("panels"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Run("OnRestart", "wait 0.5");
        PassCheckpoints();
        Run("wait 3", "enter Player GameOver", "wait 3");
        Assert.Equal("ChallengeCompletePanel", Screen("panels"));
    }

    [Fact]
    public void APoolLevelCompletesWithAllFifteenBalls()
    {
        PlayerPrefs.SetInt("Level", 3);
        Launch();
        PlayLevel(3);
        Assert.True(Shown("EightPoolHolder"));
        // Balls 1 to 14 each hide the ball and its image when pocketed without ending the level.
        // Ball 15 completes it and opens level 4.
        for (int ball = 1; ball <= 14; ball++)
        {
            Run("enter Pocket " + ball);
            Assert.False(Shown("Ball" + ball + "Image"));
            Assert.False(Shown(ball.ToString()));
        }
        Assert.Equal("PlayPanel", Screen("panels"));
        Run("enter Pocket 15", "wait 2");
        Assert.Equal("ChallengeCompletePanel", Screen("panels"));
        Assert.Equal(4, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void GoldBricksPickedUpAreSavedOnCompletion()
    {
        Launch();
        PlayLevel(1);
        // GoldBrick1 is entered twice but counts once because it hides after the first pickup. The
        // count is 2, saved as TotalGold 2 on completion.
        Run("enter Player GoldBrick1", "enter Player GoldBrick2", "enter Player GoldBrick1");
        Assert.Equal("02", Text("GoldBricksPickedPlayText"));
        Assert.False(Shown("GoldBrick1"));
        PassCheckpoints();
        Run("wait 3");
        Assert.Equal("2", Text("GoldBricksPickedGameCompleteText"));
        Assert.Equal(2, PlayerPrefs.GetInt("TotalGold"));
    }

    [Fact]
    public void PauseStopsTheTimerAndShowsChartboostFirst()
    {
        Launch();
        PlayLevel(1);
        // Pause sets the time scale to 0.0001, not 0, and shows an interstitial and IAPButton.
        // Three seconds of waiting leave the clock at 01:00.
        Run("OnPause");
        Assert.Equal("PausePanel", Screen("panels"));
        Assert.True(Shown("IAPButton"));
        Assert.Contains("[ad] Chartboost interstitial shown", Output.ToString());
        Assert.Equal(0.0001f, Time.timeScale);
        Run("wait 3", "OnResume");
        Assert.Equal("PlayPanel", Screen("panels"));
        Assert.False(Shown("IAPButton"));
        Assert.Equal("01:00", Clock());
        Run("wait 1");
        Assert.Equal("00:59", Clock());
    }

    [Fact]
    public void ARewardedVideoDoublesTheLevelsGold()
    {
        Launch();
        PlayLevel(1);
        Run("enter Player GoldBrick1", "enter Player GoldBrick2");
        PassCheckpoints();
        // Doubling adds the 2 bricks again: the text reads "2 + 2", the total is 4, and TotalGold
        // saves 4.
        Run("wait 3", "DoubleTheGoldBricks");
        Assert.Equal("COLLECTED GOLD BRICKS DOUBLED", Text("RewardedOrNotText"));
        Assert.Equal("2 + 2", Text("GoldBricksPickedGameCompleteText"));
        Assert.Equal("4", Text("GoldBricksTotalText"));
        Assert.Equal(4, PlayerPrefs.GetInt("TotalGold"));
    }

    [Fact]
    public void TheCameraChangesAndResetsOnGameOver()
    {
        Launch();
        PlayLevel(1);
        // One switch makes the count 1. Game over resets it to 0 and disables the camera.
        Run("ChangeCamera");
        RCC_Camera camera = Find<RCC_Camera>();
        Assert.Equal(1, camera.cameraSwitchCount);
        Run("enter Player GameOver");
        Assert.Equal(0, camera.cameraSwitchCount);
        Assert.False(camera.enabled);
    }

    [Fact]
    public void ThePlayButtonsRestartLeaveAndOpenLinks()
    {
        Launch();
        PlayLevel(1);
        // Restart puts the clock back to 01:00 after two seconds of play.
        Run("wait 2", "OnRestart", "wait 0.5");
        Assert.Equal("01:00", Clock());
        // The in-level link buttons print their targets, and ad removal goes to the store, which
        // reports it as not paid here.
        Run("RateUs", "MoreGames", "Triangle", "RemoveAds");
        Assert.Contains("[open] market://details?id=com.example.stunt.car.driving", Output.ToString());
        Assert.Contains("[open] market://search?q=pub:Example+Games", Output.ToString());
        Assert.Contains("[open] market://details?id=com.example.jumping.triangle.pyramid", Output.ToString());
        Assert.Contains("[store] com.example.stunt.removeads: not paid", Output.ToString());
        // OnMainAndNext from inside a level returns to MainPanel.
        Run("OnMainAndNext");
        Assert.Equal("MainPanel", Screen("panels"));
    }
}

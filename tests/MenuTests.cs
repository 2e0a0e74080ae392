/*
 * Menu-scene tests. Each test writes PlayerPrefs before Launch so the app starts with that saved
 * progress, then drives the menu with the same text commands the app's input takes and checks
 * panels, texts and saved keys. Relaunch clears only the host and AdWatched, not PlayerPrefs, so
 * tests that call it check that a value written through the menu survives a restart. Lines such as
 * "levels open", "settings" and "shown" come from the printed screen summary, so these assertions
 * depend on that summary's wording and order.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void OpeningTheMenuRestoresTheSavedState()
    {
        // Every key is saved before Launch so the menu reads it on start. Level 3 opens three
        // levels, and Level2Stars 2 is why the list reads "1 2** 3".
        PlayerPrefs.SetString("DrivingMode", "SemiArcade");
        PlayerPrefs.SetString("DrivingControl", "Steering");
        PlayerPrefs.SetInt("CurrentV", 12);
        PlayerPrefs.SetString("V12PurchasedOrNot", "Yes");
        PlayerPrefs.SetString("Sound", "Off");
        PlayerPrefs.SetInt("Level", 3);
        PlayerPrefs.SetInt("Level2Stars", 2);
        PlayerPrefs.SetInt("TotalGold", 7);
        Launch();
        Assert.Equal("1 2** 3", Screen("levels open"));
        Assert.Equal("SemiArcade, SteeringWheel, sound off", Screen("settings"));
        // TotalGold 7 is padded to two digits, so the text is "07".
        Assert.Equal("07", Text("TotalGoldBricksText"));
        Assert.Equal("IAPButton, ChangeBgBtn, RewardedAdBtn", Screen("shown"));
        Assert.True(Shown("Vehicle12"));
        // Arrow visibility follows the saved current vehicle: from vehicle 12 only LeftBtn shows,
        // while vehicle 1 in the browsing test gets only RightBtn.
        Run("OnPlayPressed", "LoadLevel 1");
        Assert.True(Shown("LeftBtn"));
        Assert.False(Shown("RightBtn"));
    }

    [Fact]
    public void NavigationShowsOnePanelAtATime()
    {
        Launch();
        Run("OnPlayPressed");
        Assert.Equal("ChallengePanel", Screen("panels"));
        Run("BackTo Main", "OnSetting");
        // Opening settings keeps MainPanel under it, so two panels are listed. Play hides
        // MainPanel, so only ChallengePanel was listed before.
        Assert.Equal("MainPanel, SettingPanel", Screen("panels"));
        Run("BackTo Main", "OnPlayPressed", "LoadLevel 1");
        Assert.Equal("VehicleSelectionPanel", Screen("panels"));
        // BackTo CSelection goes from vehicle selection back to the level list, not to the main
        // menu.
        Run("BackTo CSelection");
        Assert.Equal("ChallengePanel", Screen("panels"));
    }

    [Fact]
    public void BrowsingShowsEachVehicleWithItsLockAndPrice()
    {
        Launch();
        // LeftRight 1 steps from vehicle 1 to vehicle 2. A fresh launch saves vehicle 2 as not
        // purchased, so it is locked.
        Run("OnPlayPressed", "LoadLevel 1", "LeftRight 1");
        Assert.True(Shown("Vehicle2"));
        Assert.False(Shown("Vehicle1"));
        // Shown acts as the filter, so the joined string names exactly the visible buttons, in
        // this array's order. A locked vehicle gets the purchase button instead of select.
        Assert.Equal("LeftBtn, RightBtn, PurchaseVehicleBtn", string.Join(", ", new[] { "LeftBtn", "RightBtn", "SelectVehicleBtn", "PurchaseVehicleBtn" }.Where(Shown)));
        Assert.Equal("UNLOCK VEHICLE\n50 GOLD BRICKS", Text("VehiclePurchasedAmountText"));
        // A locked vehicle is shown but does not become the current one.
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentV"));
        Run("LeftRight -1");
        // Back on vehicle 1, LeftBtn hides and select returns because vehicle 1 is owned from the
        // start.
        Assert.True(Shown("Vehicle1"));
        Assert.Equal("RightBtn, SelectVehicleBtn", string.Join(", ", new[] { "LeftBtn", "RightBtn", "SelectVehicleBtn", "PurchaseVehicleBtn" }.Where(Shown)));
    }

    [Fact]
    public void BrowsingOntoAnUnlockedVehicleMakesItTheCurrentOne()
    {
        // With vehicle 3 owned, the second step lands on an unlocked vehicle. It is saved as
        // CurrentV at once, with no select press, and Relaunch then shows it in the menu.
        PlayerPrefs.SetString("V3PurchasedOrNot", "Yes");
        Launch();
        Run("OnPlayPressed", "LoadLevel 1", "LeftRight 1", "LeftRight 1");
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentV"));
        Assert.True(Shown("SelectVehicleBtn"));
        Relaunch();
        Assert.True(Shown("Vehicle3"));
    }

    [Fact]
    public void BuyingAVehicleNeedsItsPriceInGold()
    {
        Launch();
        // A fresh launch has 0 gold, so buying vehicle 2 fails and its key stays "No".
        Run("OnPlayPressed", "LoadLevel 1", "LeftRight 1", "PurchaseVehicle");
        Assert.StartsWith("NOT ENOUGH GOLD BRICKS", Text("VehiclePurchasedOrNotText"));
        Assert.Equal("No", PlayerPrefs.GetString("V2PurchasedOrNot"));
        // The rewarded video gives 50, exactly the price of vehicle 2.
        Run("RewardedAdForFreeCoins", "PurchaseVehicle");
        Assert.Equal("VEHICLE IS UNLOCKED", Text("VehiclePurchasedOrNotText"));
        // 50 gold minus the price of 50 leaves 0, shown as "00". The purchase also makes vehicle 2
        // current.
        Assert.Equal("00", Text("TotalGoldBricksText"));
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentV"));
        Assert.True(Shown("SelectVehicleBtn"));
        // The result panel closes by itself within two seconds of game time.
        Run("wait 2");
        Assert.False(Shown("VehiclePurchasedOrNotPanel"));
    }

    [Fact]
    public void TheVehicleColourIsKeptAcrossVisits()
    {
        Launch();
        Run("OnPlayPressed", "LoadLevel 1");
        // The loop keeps pressing until V1Color holds a non-zero index, so the checks below cannot
        // pass with the starting colour 0. The do-while makes at least one press.
        do
        {
            Run("ChangeVehicleColor");
        }
        while (PlayerPrefs.GetInt("V1Color") == 0);
        // The saved index selects the expected colour from ColorHandler's list. The label and the
        // vehicle's main material are both checked against it.
        Color chosen = Find<ColorHandler>().VehicleColors[PlayerPrefs.GetInt("V1Color")];
        Assert.Equal(chosen, Session.Find("ColorText").GetComponent<Text>().color);
        // Selecting, playing and returning to the menu reloads vehicle selection, so the colour
        // has to be restored from V1Color.
        Run("OnVehicleSelected", "wait 3", "OnMainAndNext", "wait 1", "OnPlayPressed", "LoadLevel 1");
        Assert.Equal(chosen, Session.Find("ColorText").GetComponent<Text>().color);
        Assert.Equal(chosen, Find<ColorHandler>().V1MainColor.color);
    }

    [Fact]
    public void TheDrivingModeIsSavedAndHandedToTheVehicle()
    {
        Launch();
        // DrivingMode 3 saves the name Simulator in PlayerPrefs and also sets
        // RCC_Settings.Instance.behaviorType.
        Run("OnSetting", "DrivingMode 3");
        Assert.Equal("Simulator", PlayerPrefs.GetString("DrivingMode"));
        Assert.Equal(RCC_Settings.BehaviorType.Simulator, RCC_Settings.Instance.behaviorType);
        // The chosen mode's button is made non-interactive and tinted Scenes.ActiveBtn, while the
        // other modes stay pressable.
        Assert.False(Session.Find("SimulationModeBtn").GetComponent<Button>().interactable);
        Assert.True(Session.Find("DefaultModeBtn").GetComponent<Button>().interactable);
        Assert.Equal(Scenes.ActiveBtn, Session.Find("SimulationModeBtn").GetComponent<Image>().color);
    }

    [Fact]
    public void TheDrivingControlIsSavedUnderTheNameTheMenuReadsBack()
    {
        Launch();
        // The command "Acc" saves "Acceleration", and the settings line reads it back as Gyro. The
        // first-launch mode "Default" is shown as Custom.
        Run("OnSetting", "DrivingControl Acc");
        Assert.Equal("Acceleration", PlayerPrefs.GetString("DrivingControl"));
        Assert.Equal("Custom, Gyro, sound on", Screen("settings"));
        Assert.False(Session.Find("AccelerationBtn").GetComponent<Button>().interactable);
        // After Relaunch the line must be rebuilt from PlayerPrefs alone.
        Relaunch();
        Assert.Equal("Custom, Gyro, sound on", Screen("settings"));
    }

    [Fact]
    public void SoundTurnsOffAndOnAgain()
    {
        Launch();
        // The first press saves Off, pauses the AudioListener and tints SoundOffBtn. The second
        // press saves On and unpauses it.
        Run("OnSetting", "SoundOnOff");
        Assert.True(AudioListener.pause);
        Assert.Equal("Off", PlayerPrefs.GetString("Sound"));
        Assert.Equal(Scenes.ActiveBtn, Session.Find("SoundOffBtn").GetComponent<Image>().color);
        Run("SoundOnOff");
        Assert.False(AudioListener.pause);
        Assert.Equal("On", PlayerPrefs.GetString("Sound"));
    }

    [Fact]
    public void RewardedVideosGiveGoldThreeTimesASession()
    {
        Launch();
        // Each view adds 50, so after views one to three the total reads 50, 100 and 150. The
        // button is gone after the third.
        for (int views = 1; views <= 3; views++)
        {
            Assert.True(Shown("RewardedAdBtn"));
            Run("RewardedAdForFreeCoins");
            Assert.Equal("50 GOLD BRICKS REWARDED", Text("RewardedOrNotText"));
            Assert.Equal((50 * views).ToString("D2"), Text("TotalGoldBricksText"));
        }
        Assert.False(Shown("RewardedAdBtn"));
        // The count holds in the Play scene and back in the menu.
        PlayLevel(1);
        PassCheckpoints();
        Run("wait 3");
        Assert.False(Shown("DoubleGoldAdBtn"));
        Run("OnMainAndNext", "wait 1");
        Assert.False(Shown("RewardedAdBtn"));
    }

    [Fact]
    public void ChoosingAVehicleShowsAnInterstitialThenStartsTheLevel()
    {
        // Level 2 is saved as open so LoadLevel 2 is accepted. Choosing a vehicle shows the
        // loading panel, the interstitial comes within half a second, and Level2 is active two
        // seconds later.
        PlayerPrefs.SetInt("Level", 2);
        Launch();
        Run("OnPlayPressed", "LoadLevel 2", "OnVehicleSelected");
        Assert.Equal("LoadingPanel", Screen("panels"));
        Run("wait 0.5");
        Assert.Contains("[ad] AdMob interstitial shown", Output.ToString());
        Run("wait 2");
        // The first line of the printed screen names the active scene.
        Assert.Equal("[Play]", Session.Screen().Split('\n')[0].Trim());
        Assert.True(Shown("Level2"));
    }

    [Fact]
    public void GoldPurchasesFailWithoutPayment()
    {
        Launch();
        // Closing the gold panel leaves MainPanel as the only panel.
        Run("OpenGoldPanel", "CloseGoldPanel");
        Assert.Equal("MainPanel", Screen("panels"));
        // Without approveInTests the store reports the bundle as not paid. The failure text shows,
        // gold stays 0, and the result panel is gone after three seconds.
        Run("OpenGoldPanel", "PurchaseTwo");
        Assert.Contains("[store] com.example.stunt.goldbundle2: not paid", Output.ToString());
        Assert.Equal("PURCHASE FAILED. TRY AGAIN", Text("GoldPurchaseOrNotText"));
        Assert.Equal("00", Text("TotalGoldBricksText"));
        Run("wait 3");
        Assert.Equal("MainPanel", Screen("panels"));
        // An unpaid ad removal leaves IAPButton shown and IsAdRemoved false.
        Run("RemoveAds");
        Assert.True(Shown("IAPButton"));
        Assert.False(GameManager.Instance.IsAdRemoved());
    }

    [Fact]
    public void LinksOpenTheirAddresses()
    {
        Launch();
        Run("RateUs", "MoreGames", "Privacy");
        // The three links are checked in press order. They are read from console lines tagged
        // "[open] " with that seven-character tag cut off.
        Assert.Equal(new[] { "market://details?id=com.example.stunt.car.driving", "market://search?q=pub:Example+Games", "https://privacy-policy.example" },
            Output.ToString().Split('\n').Where(l => l.StartsWith("[open] ")).Select(l => l.Substring(7).Trim()));
    }

    [Fact]
    public void TheTenthUnlockAllTapOpensEveryLevelAndQuittingKeepsIt()
    {
        Launch();
        // Nine taps change nothing, so Level is still 1 afterwards.
        for (int tap = 1; tap <= 9; tap++)
        {
            Run("UnlockAll");
        }
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        // The tenth tap opens every level, and QuitGame sets Host.QuitRequested. PlayerPrefs are
        // not cleared before the second Launch, so the open levels must come from saved data.
        Run("UnlockAll", "QuitGame");
        Assert.True(Host.QuitRequested);
        Host.Reset();
        Launch();
        // Each open level is one space-separated entry, so 33 entries means all levels.
        Assert.Equal(33, Screen("levels open").Split(' ').Length);
    }

    [Fact]
    public void ChangingTheBackgroundShowsOneAtATime()
    {
        Launch();
        HashSet<string> seen = new HashSet<string>();
        for (int tap = 0; tap < 10; tap++)
        {
            // Assert.Single checks that exactly one of the three backgrounds is visible before
            // each of the ten presses, and returns its name.
            seen.Add(Assert.Single(new[] { "Background1", "Background2", "Background3" }, Shown));
            Run("ChangeBgNow");
        }
        // At least two different backgrounds must have appeared over the ten presses.
        Assert.True(seen.Count > 1);
    }

    [Fact]
    public void FirstLaunchValuesAreWrittenOnceAndNotOverSavedOnes()
    {
        // Sound Off and vehicle 5 owned are saved first. The first-launch defaults must fill only
        // the missing keys and keep these two.
        PlayerPrefs.SetString("Sound", "Off");
        PlayerPrefs.SetString("V5PurchasedOrNot", "Yes");
        Launch();
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentV"));
        Assert.Equal("Default", PlayerPrefs.GetString("DrivingMode"));
        Assert.Equal("Arrows", PlayerPrefs.GetString("DrivingControl"));
        Assert.Equal("No", PlayerPrefs.GetString("V2PurchasedOrNot"));
        Assert.Equal("Off", PlayerPrefs.GetString("Sound"));
        Assert.Equal("Yes", PlayerPrefs.GetString("V5PurchasedOrNot"));
        // DrivingMode 2 saves Racing. Racing, Arrows shown as TouchScreen, and sound off must all
        // survive a level round trip and then Relaunch.
        Run("OnSetting", "DrivingMode 2");
        PlayLevel(1);
        Run("OnMainAndNext", "wait 1");
        Assert.Equal("Racing, TouchScreen, sound off", Screen("settings"));
        Relaunch();
        Assert.Equal("Racing, TouchScreen, sound off", Screen("settings"));
    }
}

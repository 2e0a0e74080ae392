/*
 * Runs the main-menu scene of a driving game. It restores saved settings into the UI and into the
 * RCC_Settings singleton, moves the player between menu panels, and starts the "Play" scene.
 * Nearly all state lives in PlayerPrefs under string keys such as "DrivingMode", "DrivingControl",
 * "CurrentV", "Sound", "Level", "TotalGold", "LevelNStars" and "VNPurchasedOrNot", so Awake reads
 * them and the button handlers write them back. The launch path is OnPlayPressed, then LoadLevel
 * with a level number, then OnVehicleSelected, which passes the level to GameManager and loads the
 * scene through the Load coroutine. Gold bricks are spent in PurchaseVehicle and earned through
 * rewarded ads or in-app purchases, whose results are shown by the public coroutines
 * RewardedOrNotCoroutine and GoldPurchaseOrNotCo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;

/// <summary>
/// Panels, buttons and texts are assigned in the Inspector, and every method uses them without null
/// checks, so each reference it touches must be set.
/// </summary>
public class MainUIManager : MonoBehaviour
{

    public GameObject GoldPurchasePanel;
    public GameObject GoldPurchaseOrNotPanel;
    public GameObject IAPButton;
    public GameObject MainPanel;
    public GameObject VehicleSelectionPanel;
    public GameObject ChallengePanel;
    public GameObject Loading;
    public GameObject SettingPanel;
    public GameObject LeftBtn;
    public GameObject RightBtn;
    public GameObject SelectVehicleBtn;
    public GameObject PurchaseVehicleBtn;
    public GameObject VehiclePurchasedOrNotPanel;
    public Text VehiclePurchasedOrNotText;
    public Text VehiclePurchasedAmountText;
    /// <summary>
    /// Unlock prices are indexed by vehicle number minus one, so vehicle 2's price is
    /// VehicleUnlockPrice[1]. The array must hold at least 12 entries for vehicles 1 to 12, and a
    /// length set in the Inspector replaces this initializer.
    /// </summary>
    public int[] VehicleUnlockPrice = new int[12];
    public Text GoldPurchaseOrNotText;
    public Text PurchaseOneInLocalCurrencyText;
    public Text PurchaseTwoInLocalCurrencyText;
    public Text PurchaseThreeInLocalCurrencyText;
    /// <summary>
    /// The 1-based number, 1 to 12, of the vehicle on the selection panel. Awake sets it from
    /// "CurrentV", LeftRight moves it, and PurchaseVehicle and ChangeVehicleColor read it.
    /// </summary>
    private int VehicleShowing = 1;
    /// <summary>
    /// 1 is Default, 2 Racing, 3 Simulator and 4 SemiArcade, matching the branches in Awake and
    /// DrivingMode.
    /// </summary>
    private int CurrentMode = 1;
    public ColorHandler colorhandler;
    public ActiveVehicles activevehicle;
    public GameObject DefaultMode;
    public GameObject RacingMode;
    public GameObject SemiArcadeMode;
    public GameObject SimulationMode;
    public Button AccelerationBtn;
    public Button SteeringBtn;
    public Button ArrowsBtn;
    public GameObject SoundOn;
    public GameObject SoundOff;
    public Button[] LevelsBtns;
    public GameObject RewardedOrNotPanel;
    public GameObject RewardedAdBtn;
    public Text TotalGoldBricksText;
    public Text RewardedOrNotText;
    /// <summary>
    /// Added to "TotalGold" once for each rewarded ad that reports success.
    /// </summary>
    public int GoldBricksToRewardOnRewardedAd;
    /// <summary>
    /// The level number picked in LoadLevel, copied into GameManager.Level when the vehicle is
    /// confirmed; it stays 1 if LoadLevel is never called.
    /// </summary>
    private int lvl = 1;

    /// <summary>
    /// Counts UnlockAll calls; only the tenth call has an effect.
    /// </summary>
    int unlockall = 0;

    /// <summary>
    /// The selected option in each group gets the Active colours and the others get the NotActive
    /// colours.
    /// </summary>
    public Color ActiveBtnColor;
    public Color NotActiveBtnColor;
    public Color ActiveTextColor;
    public Color NotActiveTextColor;

    private void Awake()
    {
        // Resets the time scale to 1 so that scaled time runs normally in the menu, whatever the
        // previous scene left it at.
        Time.timeScale = 1;

        //Current Mode Image Change.
        if (PlayerPrefs.GetString("DrivingMode").Equals("Default"))
        {
            // The saved string "Default" selects RCC's Custom behaviour. A stored value that
            // matches none of the four names changes nothing here: CurrentMode stays 1,
            // behaviorType keeps its value and no mode button is highlighted.
            RCC_Settings.Instance.behaviorType = RCC_Settings.BehaviorType.Custom;
            OnCurrentModeImage(true, false, false, false);
            CurrentMode = 1;
        }
        else if (PlayerPrefs.GetString("DrivingMode").Equals("Racing"))
        {
            RCC_Settings.Instance.behaviorType = RCC_Settings.BehaviorType.Racing;
            OnCurrentModeImage(false, true, false, false);
            CurrentMode = 2;
        }
        else if (PlayerPrefs.GetString("DrivingMode").Equals("Simulator"))
        {
            RCC_Settings.Instance.behaviorType = RCC_Settings.BehaviorType.Simulator;
            OnCurrentModeImage(false, false, true, false);
            CurrentMode = 3;
        }
        else if (PlayerPrefs.GetString("DrivingMode").Equals("SemiArcade"))
        {
            RCC_Settings.Instance.behaviorType = RCC_Settings.BehaviorType.SemiArcade;
            OnCurrentModeImage(false, false, false, true);
            CurrentMode = 4;
        }


        //Driving Control Setting.
        if (PlayerPrefs.GetString("DrivingControl").Equals("Acceleration"))
        {
            // The active control's button is made non-interactable so it cannot be picked again.
            // "Acceleration" maps to the Gyro controller, "Steering" to SteeringWheel and "Arrows"
            // to TouchScreen, the same mapping DrivingControl writes.
            AccelerationBtn.interactable = false;
            SteeringBtn.interactable = true;
            ArrowsBtn.interactable = true;
            AccelerationBtn.GetComponent<Image>().color = ActiveBtnColor;
            SteeringBtn.GetComponent<Image>().color = NotActiveBtnColor;
            ArrowsBtn.GetComponent<Image>().color = NotActiveBtnColor;
            RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.Gyro;
        }
        else if (PlayerPrefs.GetString("DrivingControl").Equals("Steering"))
        {
            AccelerationBtn.interactable = true;
            SteeringBtn.interactable = false;
            ArrowsBtn.interactable = true;
            AccelerationBtn.GetComponent<Image>().color = NotActiveBtnColor;
            SteeringBtn.GetComponent<Image>().color = ActiveBtnColor;
            ArrowsBtn.GetComponent<Image>().color = NotActiveBtnColor;
            RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.SteeringWheel;
        }
        else if (PlayerPrefs.GetString("DrivingControl").Equals("Arrows"))
        {
            AccelerationBtn.interactable = true;
            SteeringBtn.interactable = true;
            ArrowsBtn.interactable = false;
            AccelerationBtn.GetComponent<Image>().color = NotActiveBtnColor;
            SteeringBtn.GetComponent<Image>().color = NotActiveBtnColor;
            ArrowsBtn.GetComponent<Image>().color = ActiveBtnColor;
            RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.TouchScreen;
        }


        //Showing previously selected vehicle on Vehicle selection screen.
        if (PlayerPrefs.GetInt("CurrentV") == 1)
        {
            // Only the arrows and VehicleShowing are set here; the vehicle model and colour text
            // are not refreshed. Vehicle 1 hides only the left arrow and vehicle 12 only the right
            // one. A value outside 1 to 12, such as the 0 GetInt returns for a missing key,
            // matches no branch, so VehicleShowing stays 1 and neither arrow changes.
            LeftBtn.SetActive(false);
            VehicleShowing = 1;
        }
        else if (PlayerPrefs.GetInt("CurrentV") == 2)
        {
            LeftBtn.SetActive(true);
            RightBtn.SetActive(true);
            VehicleShowing = 2;
        }
        else if (PlayerPrefs.GetInt("CurrentV") == 3)
        {
            LeftBtn.SetActive(true);
            RightBtn.SetActive(true);
            VehicleShowing = 3;
        }
        else if (PlayerPrefs.GetInt("CurrentV") == 4)
        {
            LeftBtn.SetActive(true);
            RightBtn.SetActive(true);
            VehicleShowing = 4;
        }
        else if (PlayerPrefs.GetInt("CurrentV") == 5)
        {
            LeftBtn.SetActive(true);
            RightBtn.SetActive(true);
            VehicleShowing = 5;
        }
        else if (PlayerPrefs.GetInt("CurrentV") == 6)
        {
            LeftBtn.SetActive(true);
            RightBtn.SetActive(true);
            VehicleShowing = 6;
        }
        else if (PlayerPrefs.GetInt("CurrentV") == 7)
        {
            LeftBtn.SetActive(true);
            RightBtn.SetActive(true);
            VehicleShowing = 7;
        }
        else if (PlayerPrefs.GetInt("CurrentV") == 8)
        {
            LeftBtn.SetActive(true);
            RightBtn.SetActive(true);
            VehicleShowing = 8;
        }
        else if (PlayerPrefs.GetInt("CurrentV") == 9)
        {
            LeftBtn.SetActive(true);
            RightBtn.SetActive(true);
            VehicleShowing = 9;
        }
        else if (PlayerPrefs.GetInt("CurrentV") == 10)
        {
            LeftBtn.SetActive(true);
            RightBtn.SetActive(true);
            VehicleShowing = 10;
        }
        else if (PlayerPrefs.GetInt("CurrentV") == 11)
        {
            LeftBtn.SetActive(true);
            RightBtn.SetActive(true);
            VehicleShowing = 11;
        }
        else if (PlayerPrefs.GetInt("CurrentV") == 12)
        {
            LeftBtn.SetActive(true);
            RightBtn.SetActive(false);
            VehicleShowing = 12;
        }

        //Sound On/off.
        if (PlayerPrefs.GetString("Sound").Equals("On"))
        {
            // Only an exact "On" or "Off" changes anything. Setting AudioListener.pause pauses or
            // resumes audio across the scene, and the same colour swap is done in SoundOnOff.
            AudioListener.pause = false;
            SoundOn.GetComponent<Image>().color = ActiveBtnColor;
            SoundOn.GetComponentInChildren<Text>().color = ActiveTextColor;
            SoundOff.GetComponent<Image>().color = NotActiveBtnColor;
            SoundOff.GetComponentInChildren<Text>().color = NotActiveTextColor;
        }
        else if (PlayerPrefs.GetString("Sound").Equals("Off"))
        {
            AudioListener.pause = true;
            SoundOff.GetComponent<Image>().color = ActiveBtnColor;
            SoundOff.GetComponentInChildren<Text>().color = ActiveTextColor;
            SoundOn.GetComponent<Image>().color = NotActiveBtnColor;
            SoundOn.GetComponentInChildren<Text>().color = NotActiveTextColor;
        }


        //Level Unlocking System.
        for (int i = 0; i < PlayerPrefs.GetInt("Level"); i++)
        {
            // Buttons 0 to Level−1 are unlocked, and each one's child named "Lock" is hidden. For
            // example, a stored Level of 3 enables LevelsBtns[0], [1] and [2], and 0 unlocks none.
            // The stored Level must not exceed LevelsBtns.Length or the index runs past the array.
            LevelsBtns[i].interactable = true;
            LevelsBtns[i].transform.Find("Lock").gameObject.SetActive(false);
        }
        // GameManager.AdWatched is static, so the count of rewarded ads survives scene reloads
        // within one run. After three ads the button stays hidden each time the menu opens.
        if (GameManager.AdWatched >= 3 )
        {
            RewardedAdBtn.SetActive(false);
        }

        // "D2" pads to at least two digits, so 5 shows as "05" and 120 as "120".
        TotalGoldBricksText.text = PlayerPrefs.GetInt("TotalGold").ToString("D2");

        //Level End Star Showing Systen.
        for (int i = 1; i <= LevelsBtns.Length; i ++)
        {
            // Here i is the 1-based level number, so key "Level4Stars" drives LevelsBtns[3]. A
            // missing key is written as 0 so every level has a stored count. Counts 1 to 3 turn
            // that many child images ("Star1" to "Star3") white, and 0 or any other value leaves
            // them as they are.
            if(!PlayerPrefs.HasKey("Level" + i + "Stars"))
            {
                PlayerPrefs.SetInt("Level" + i + "Stars", 0);
            }
            if (PlayerPrefs.GetInt("Level" + i + "Stars") == 1)
            {
                LevelsBtns[i - 1].transform.Find("Star1").GetComponent<Image>().color = Color.white;
            }
            else if (PlayerPrefs.GetInt("Level" + i + "Stars") == 2)
            {
                LevelsBtns[i - 1].transform.Find("Star1").GetComponent<Image>().color = Color.white;
                LevelsBtns[i - 1].transform.Find("Star2").GetComponent<Image>().color = Color.white;
            }
            else if (PlayerPrefs.GetInt("Level" + i + "Stars") == 3)
            {
                LevelsBtns[i - 1].transform.Find("Star1").GetComponent<Image>().color = Color.white;
                LevelsBtns[i - 1].transform.Find("Star2").GetComponent<Image>().color = Color.white;
                LevelsBtns[i - 1].transform.Find("Star3").GetComponent<Image>().color = Color.white;
                Debug.Log("3");
            }
        }
    }

    void Start()
    {

        // With ads still enabled the purchase button for removing them is shown; otherwise the
        // banner is hidden and the button is removed. This needs the GameManager and AdsManager
        // instances to exist by the time Start runs.
        if(!GameManager.Instance.IsAdRemoved())
        { IAPButton.SetActive(true); }
        else
        {
            AdsManager.Instance.HideBanner();
            IAPButton.SetActive(false);
        }

    }

    public void BackTo(string bto)
    {
        // "Main" returns to the main panel and closes the level list and settings. "CSelection"
        // steps back from vehicle selection to the level list. Any other string only plays the
        // click.
        if (bto.Equals("Main"))
        {
            MainPanel.SetActive(true);
            ChallengePanel.SetActive(false);
            SettingPanel.SetActive(false);
        }
        else if (bto.Equals("CSelection"))
        {
            VehicleSelectionPanel.SetActive(false);
            ChallengePanel.SetActive(true);
        }
        SoundManager.Instance.PlaySfx("Btn");
    }

    public void OnPlayPressed()
    {
        SoundManager.Instance.PlaySfx("Btn");
        // Opens the level list, the first step of the launch path.
        ChallengePanel.SetActive(true);
        MainPanel.SetActive(false);
    }

    public void OnVehicleSelected()
    {
        SoundManager.Instance.PlaySfx("Btn");
        VehicleSelectionPanel.SetActive(false);
        Loading.SetActive(true);
        // This is the last step of the launch path: lvl, chosen earlier in LoadLevel, goes into
        // the static GameManager.Level before the scene changes. Load is started by its name, so
        // the coroutine method must keep that name.
        GameManager.Level = lvl;
        StartCoroutine(nameof(Load));
    }

    public void LoadLevel(int Level)
    {
        SoundManager.Instance.PlaySfx("Btn");
        VehicleSelectionPanel.SetActive(true);
        ChallengePanel.SetActive(false);
        // Only records the chosen level and opens vehicle selection; nothing loads until
        // OnVehicleSelected.
        lvl = Level;
    }

    IEnumerator Load()
    {
        // Realtime waits keep the delay independent of Time.timeScale. With ads on, the
        // interstitial gets 2 more seconds, for 2.5 s in total; with ads removed the delay is 0.5
        // s. The volume is then lowered to 0.1 and "Play" is loaded.
        yield return new WaitForSecondsRealtime(0.5f);
        if (!GameManager.Instance.IsAdRemoved())
        {
            AdsManager.Instance.ShowInterstitial();
            yield return new WaitForSecondsRealtime(2f);
        }
        SoundManager.Instance.Volume(0.1f);
        SceneManager.LoadScene("Play");
    }

    public void OnSetting()
    {
        // Settings open over the current panel and are closed by BackTo("Main").
        SettingPanel.SetActive(true);
        SoundManager.Instance.PlaySfx("Btn");
    }

    public void LeftRight(int step) // When vehicle selection vehicle left right selection button clicked.
    {
        SoundManager.Instance.PlaySfx("Btn");
        // The step is added to the current number, so from vehicle 5 a step of 1 gives 6 and a
        // step of -1 gives 4. Each branch refreshes the colour text and shown vehicle, then shows
        // either the select or the purchase button. Hiding the arrows at 1 and 12 keeps a single
        // step in range; a result outside 1 to 12 matches no branch and changes no UI.
        VehicleShowing = VehicleShowing + step;
        if (VehicleShowing == 1)
        {
            // Vehicle 1 has no ownership check, so it is always selectable and always saved as
            // "CurrentV".
            LeftBtn.SetActive(false);
            colorhandler.SetColorText(VehicleShowing);
            activevehicle.ShowingVehicle(VehicleShowing);
            SelectVehicleBtn.SetActive(true);
            PurchaseVehicleBtn.SetActive(false);
            PlayerPrefs.SetInt("CurrentV", 1);
        }
        else if (VehicleShowing == 2)
        {
            LeftBtn.SetActive(true);
            RightBtn.SetActive(true);
            colorhandler.SetColorText(VehicleShowing);
            activevehicle.ShowingVehicle(VehicleShowing);
            // Only a stored "No" counts as locked; any other value, including a key never written,
            // is treated as owned. "CurrentV" is saved only for an owned vehicle, so browsing a
            // locked one keeps the last owned choice. A price of 750 shows "UNLOCK VEHICLE\n750
            // GOLD BRICKS".
            if (PlayerPrefs.GetString("V2PurchasedOrNot").Equals("No"))
            {
                SelectVehicleBtn.SetActive(false);
                PurchaseVehicleBtn.SetActive(true);
                VehiclePurchasedAmountText.text = "UNLOCK VEHICLE\n" + VehicleUnlockPrice[VehicleShowing - 1].ToString("D2") + " GOLD BRICKS";
            }
            else
            {
                SelectVehicleBtn.SetActive(true);
                PurchaseVehicleBtn.SetActive(false);
                PlayerPrefs.SetInt("CurrentV", 2);
            }
        }
        else if (VehicleShowing == 3)
        {
            LeftBtn.SetActive(true);
            RightBtn.SetActive(true);
            colorhandler.SetColorText(VehicleShowing);
            activevehicle.ShowingVehicle(VehicleShowing);
            if (PlayerPrefs.GetString("V3PurchasedOrNot").Equals("No"))
            {
                SelectVehicleBtn.SetActive(false);
                PurchaseVehicleBtn.SetActive(true);
                VehiclePurchasedAmountText.text = "UNLOCK VEHICLE\n" + VehicleUnlockPrice[VehicleShowing - 1].ToString("D2") + " GOLD BRICKS";
            }
            else
            {
                SelectVehicleBtn.SetActive(true);
                PurchaseVehicleBtn.SetActive(false);
                PlayerPrefs.SetInt("CurrentV", 3);
            }
        }
        else if (VehicleShowing == 4)
        {
            LeftBtn.SetActive(true);
            RightBtn.SetActive(true);
            colorhandler.SetColorText(VehicleShowing);
            activevehicle.ShowingVehicle(VehicleShowing);
            if (PlayerPrefs.GetString("V4PurchasedOrNot").Equals("No"))
            {
                SelectVehicleBtn.SetActive(false);
                PurchaseVehicleBtn.SetActive(true);
                VehiclePurchasedAmountText.text = "UNLOCK VEHICLE\n" + VehicleUnlockPrice[VehicleShowing - 1].ToString("D2") + " GOLD BRICKS";
            }
            else
            {
                SelectVehicleBtn.SetActive(true);
                PurchaseVehicleBtn.SetActive(false);
                PlayerPrefs.SetInt("CurrentV", 4);
            }
        }
        else if (VehicleShowing == 5)
        {
            LeftBtn.SetActive(true);
            RightBtn.SetActive(true);
            colorhandler.SetColorText(VehicleShowing);
            activevehicle.ShowingVehicle(VehicleShowing);
            if (PlayerPrefs.GetString("V5PurchasedOrNot").Equals("No"))
            {
                SelectVehicleBtn.SetActive(false);
                PurchaseVehicleBtn.SetActive(true);
                VehiclePurchasedAmountText.text = "UNLOCK VEHICLE\n" + VehicleUnlockPrice[VehicleShowing - 1].ToString("D2") + " GOLD BRICKS";
            }
            else
            {
                SelectVehicleBtn.SetActive(true);
                PurchaseVehicleBtn.SetActive(false);
                PlayerPrefs.SetInt("CurrentV", 5);
            }
        }
        else if (VehicleShowing == 6)
        {
            LeftBtn.SetActive(true);
            RightBtn.SetActive(true);
            colorhandler.SetColorText(VehicleShowing);
            activevehicle.ShowingVehicle(VehicleShowing);
            if (PlayerPrefs.GetString("V6PurchasedOrNot").Equals("No"))
            {
                SelectVehicleBtn.SetActive(false);
                PurchaseVehicleBtn.SetActive(true);
                VehiclePurchasedAmountText.text = "UNLOCK VEHICLE\n" + VehicleUnlockPrice[VehicleShowing - 1].ToString("D2") + " GOLD BRICKS";
            }
            else
            {
                SelectVehicleBtn.SetActive(true);
                PurchaseVehicleBtn.SetActive(false);
                PlayerPrefs.SetInt("CurrentV", 6);
            }
        }
        else if (VehicleShowing == 7)
        {
            LeftBtn.SetActive(true);
            RightBtn.SetActive(true);
            colorhandler.SetColorText(VehicleShowing);
            activevehicle.ShowingVehicle(VehicleShowing);
            if (PlayerPrefs.GetString("V7PurchasedOrNot").Equals("No"))
            {
                SelectVehicleBtn.SetActive(false);
                PurchaseVehicleBtn.SetActive(true);
                VehiclePurchasedAmountText.text = "UNLOCK VEHICLE\n" + VehicleUnlockPrice[VehicleShowing - 1].ToString("D2") + " GOLD BRICKS";
            }
            else
            {
                SelectVehicleBtn.SetActive(true);
                PurchaseVehicleBtn.SetActive(false);
                PlayerPrefs.SetInt("CurrentV", 7);
            }
        }
        else if (VehicleShowing == 8)
        {
            LeftBtn.SetActive(true);
            RightBtn.SetActive(true);
            colorhandler.SetColorText(VehicleShowing);
            activevehicle.ShowingVehicle(VehicleShowing);
            if (PlayerPrefs.GetString("V8PurchasedOrNot").Equals("No"))
            {
                SelectVehicleBtn.SetActive(false);
                PurchaseVehicleBtn.SetActive(true);
                VehiclePurchasedAmountText.text = "UNLOCK VEHICLE\n" + VehicleUnlockPrice[VehicleShowing - 1].ToString("D2") + " GOLD BRICKS";
            }
            else
            {
                SelectVehicleBtn.SetActive(true);
                PurchaseVehicleBtn.SetActive(false);
                PlayerPrefs.SetInt("CurrentV", 8);
            }
        }
        else if (VehicleShowing == 9)
        {
            LeftBtn.SetActive(true);
            RightBtn.SetActive(true);
            colorhandler.SetColorText(VehicleShowing);
            activevehicle.ShowingVehicle(VehicleShowing);
            if (PlayerPrefs.GetString("V9PurchasedOrNot").Equals("No"))
            {
                SelectVehicleBtn.SetActive(false);
                PurchaseVehicleBtn.SetActive(true);
                VehiclePurchasedAmountText.text = "UNLOCK VEHICLE\n" + VehicleUnlockPrice[VehicleShowing - 1].ToString("D2") + " GOLD BRICKS";
            }
            else
            {
                SelectVehicleBtn.SetActive(true);
                PurchaseVehicleBtn.SetActive(false);
                PlayerPrefs.SetInt("CurrentV", 9);
            }
        }
        else if (VehicleShowing == 10)
        {
            LeftBtn.SetActive(true);
            RightBtn.SetActive(true);
            colorhandler.SetColorText(VehicleShowing);
            activevehicle.ShowingVehicle(VehicleShowing);
            if (PlayerPrefs.GetString("V10PurchasedOrNot").Equals("No"))
            {
                SelectVehicleBtn.SetActive(false);
                PurchaseVehicleBtn.SetActive(true);
                VehiclePurchasedAmountText.text = "UNLOCK VEHICLE\n" + VehicleUnlockPrice[VehicleShowing - 1].ToString("D2") + " GOLD BRICKS";
            }
            else
            {
                SelectVehicleBtn.SetActive(true);
                PurchaseVehicleBtn.SetActive(false);
                PlayerPrefs.SetInt("CurrentV", 10);
            }
        }
        else if (VehicleShowing == 11)
        {
            LeftBtn.SetActive(true);
            RightBtn.SetActive(true);
            colorhandler.SetColorText(VehicleShowing);
            activevehicle.ShowingVehicle(VehicleShowing);
            if (PlayerPrefs.GetString("V11PurchasedOrNot").Equals("No"))
            {
                SelectVehicleBtn.SetActive(false);
                PurchaseVehicleBtn.SetActive(true);
                VehiclePurchasedAmountText.text = "UNLOCK VEHICLE\n" + VehicleUnlockPrice[VehicleShowing - 1].ToString("D2") + " GOLD BRICKS";
            }
            else
            {
                SelectVehicleBtn.SetActive(true);
                PurchaseVehicleBtn.SetActive(false);
                PlayerPrefs.SetInt("CurrentV", 11);
            }
        }
        else if (VehicleShowing == 12)
        {
            // Only the right arrow is hidden; a step of +1 arrives here from 11, where the left
            // arrow is already visible.
            RightBtn.SetActive(false);
            colorhandler.SetColorText(VehicleShowing);
            activevehicle.ShowingVehicle(VehicleShowing);
            if (PlayerPrefs.GetString("V12PurchasedOrNot").Equals("No"))
            {
                SelectVehicleBtn.SetActive(false);
                PurchaseVehicleBtn.SetActive(true);
                VehiclePurchasedAmountText.text = "UNLOCK VEHICLE\n" + VehicleUnlockPrice[VehicleShowing - 1].ToString("D2") + " GOLD BRICKS";
            }
            else
            {
                SelectVehicleBtn.SetActive(true);
                PurchaseVehicleBtn.SetActive(false);
                PlayerPrefs.SetInt("CurrentV", 12);
            }
        }
    }

    public void PurchaseVehicle()
    {
        SoundManager.Instance.PlaySfx("Btn");
        // The price may equal the stored gold. With a price of 500 and 600 gold, the vehicle is
        // marked "Yes", saved as "CurrentV" and 100 gold remains, shown as "100". With 400 gold
        // nothing is saved and only the failure message appears.
        if (VehicleUnlockPrice[VehicleShowing - 1] <= PlayerPrefs.GetInt("TotalGold"))
        {
            PlayerPrefs.SetString("V" + VehicleShowing + "PurchasedOrNot", "Yes");
            PlayerPrefs.SetInt("CurrentV", VehicleShowing);
            PlayerPrefs.SetInt("TotalGold", PlayerPrefs.GetInt("TotalGold") - VehicleUnlockPrice[VehicleShowing - 1]);
            TotalGoldBricksText.text = PlayerPrefs.GetInt("TotalGold").ToString("D2");
            // The string overload of StartCoroutine passes the bool as the coroutine's single
            // argument.
            StartCoroutine(nameof(VehiclePurchasedOrNotResult), true);
        }
        else
        {
            StartCoroutine(nameof(VehiclePurchasedOrNotResult), false);
        }
    }

    IEnumerator VehiclePurchasedOrNotResult(bool unlockedornot)
    {
        // The result panel stays up for 2 realtime seconds. On success the purchase button is
        // swapped for the select button. If another run starts within those 2 seconds, the earlier
        // run still hides the panel on its own schedule.
        if (unlockedornot)
        {
            SoundManager.Instance.PlaySfx("Upgrade");
            VehiclePurchasedOrNotText.text = "VEHICLE IS UNLOCKED";
            SelectVehicleBtn.SetActive(true);
            PurchaseVehicleBtn.SetActive(false);
        }
        else
        {
            VehiclePurchasedOrNotText.text = "NOT ENOUGH GOLD BRICKS\nWATCH REWARDED VIDEOS TO EARN FREE GOLD BRICKS";
        }
        VehiclePurchasedOrNotPanel.SetActive(true);
        yield return new WaitForSecondsRealtime(2);
        VehiclePurchasedOrNotPanel.SetActive(false);

    }

    public void ChangeVehicleColor()
    {
        SoundManager.Instance.PlaySfx("Btn");
        // Passes the shown vehicle's number, 1 to 12, to colorhandler.ChangeColor; any other value
        // only plays the click.
        if (VehicleShowing == 1)
        {
            colorhandler.ChangeColor(1);
        }
        else if (VehicleShowing == 2)
        {
            colorhandler.ChangeColor(2);
        }
        else if (VehicleShowing == 3)
        {
            colorhandler.ChangeColor(3);
        }
        else if (VehicleShowing == 4)
        {
            colorhandler.ChangeColor(4);
        }
        else if (VehicleShowing == 5)
        {
            colorhandler.ChangeColor(5);
        }
        else if (VehicleShowing == 6)
        {
            colorhandler.ChangeColor(6);
        }
        else if (VehicleShowing == 7)
        {
            colorhandler.ChangeColor(7);
        }
        else if (VehicleShowing == 8)
        {
            colorhandler.ChangeColor(8);
        }
        else if (VehicleShowing == 9)
        {
            colorhandler.ChangeColor(9);
        }
        else if (VehicleShowing == 10)
        {
            colorhandler.ChangeColor(10);
        }
        else if (VehicleShowing == 11)
        {
            colorhandler.ChangeColor(11);
        }
        else if (VehicleShowing == 12)
        {
            colorhandler.ChangeColor(12);
        }
    }

    public void DrivingMode(int mode)
    {
        SoundManager.Instance.PlaySfx("Btn");
        // The saved strings are the ones Awake reads back, and mode 1 is saved as "Default" while
        // selecting RCC's Custom behaviour. A mode outside 1 to 4 is stored in CurrentMode but
        // changes nothing else.
        CurrentMode = mode;
        if (CurrentMode == 1)
        {
            RCC_Settings.Instance.behaviorType = RCC_Settings.BehaviorType.Custom;
            PlayerPrefs.SetString("DrivingMode", "Default");
            OnCurrentModeImage(true, false, false, false);
        }
        else if (CurrentMode == 2)
        {
            RCC_Settings.Instance.behaviorType = RCC_Settings.BehaviorType.Racing;
            PlayerPrefs.SetString("DrivingMode", "Racing");
            OnCurrentModeImage(false, true, false, false);
        }
        else if (CurrentMode == 3)
        {
            RCC_Settings.Instance.behaviorType = RCC_Settings.BehaviorType.Simulator;
            PlayerPrefs.SetString("DrivingMode", "Simulator");
            OnCurrentModeImage(false, false, true, false);

        }
        else if (CurrentMode == 4)
        {
            RCC_Settings.Instance.behaviorType = RCC_Settings.BehaviorType.SemiArcade;
            PlayerPrefs.SetString("DrivingMode", "SemiArcade");
            OnCurrentModeImage(false, false, false, true);
        }
    }

    private void OnCurrentModeImage(bool Def, bool racing, bool simu, bool semi) // When driving mode selection selected.
    {
        // Every call here passes exactly one true flag, so one mode button is disabled and
        // coloured active while the other three are re-enabled with inactive colours. Each mode
        // object needs a Button, an Image and a child Text.
        if (Def == true)
        {
            DefaultMode.GetComponent<Button>().interactable = false;
            DefaultMode.GetComponent<Image>().color = ActiveBtnColor;
            DefaultMode.GetComponentInChildren<Text>().color = ActiveTextColor;
        }
        else
        {
            DefaultMode.GetComponent<Button>().interactable = true;
            DefaultMode.GetComponent<Image>().color = NotActiveBtnColor;
            DefaultMode.GetComponentInChildren<Text>().color = NotActiveTextColor;
        }
        if (racing == true)
        {
            RacingMode.GetComponent<Button>().interactable = false;
            RacingMode.GetComponent<Image>().color = ActiveBtnColor;
            RacingMode.GetComponentInChildren<Text>().color = ActiveTextColor;
        }
        else
        {
            RacingMode.GetComponent<Button>().interactable = true;
            RacingMode.GetComponent<Image>().color = NotActiveBtnColor;
            RacingMode.GetComponentInChildren<Text>().color = NotActiveTextColor;
        }
        if (simu == true)
        {
            SimulationMode.GetComponent<Button>().interactable = false;
            SimulationMode.GetComponent<Image>().color = ActiveBtnColor;
            SimulationMode.GetComponentInChildren<Text>().color = ActiveTextColor;
        }
        else
        {
            SimulationMode.GetComponent<Button>().interactable = true;
            SimulationMode.GetComponent<Image>().color = NotActiveBtnColor;
            SimulationMode.GetComponentInChildren<Text>().color = NotActiveTextColor;
        }
        if (semi == true)
        {
            SemiArcadeMode.GetComponent<Button>().interactable = false;
            SemiArcadeMode.GetComponent<Image>().color = ActiveBtnColor;
            SemiArcadeMode.GetComponentInChildren<Text>().color = ActiveTextColor;
        }
        else
        {
            SemiArcadeMode.GetComponent<Button>().interactable = true;
            SemiArcadeMode.GetComponent<Image>().color = NotActiveBtnColor;
            SemiArcadeMode.GetComponentInChildren<Text>().color = NotActiveTextColor;
        }
    }


    public void DrivingControl(string Control) // When Driving control Selection Button Selected.
    {
        SoundManager.Instance.PlaySfx("Btn");
        // The argument "Acc" is saved as "Acceleration", the name Awake reads. "Steering" and
        // "Arrows" are saved as given, and any other argument only plays the click.
        if (Control.Equals("Acc"))
        {
            PlayerPrefs.SetString("DrivingControl", "Acceleration");
            AccelerationBtn.interactable = false;
            SteeringBtn.interactable = true;
            ArrowsBtn.interactable = true;
            RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.Gyro;
            AccelerationBtn.GetComponent<Image>().color = ActiveBtnColor;
            SteeringBtn.GetComponent<Image>().color = NotActiveBtnColor;
            ArrowsBtn.GetComponent<Image>().color = NotActiveBtnColor;

        }
        else if (Control.Equals("Steering"))
        {
            PlayerPrefs.SetString("DrivingControl", "Steering");
            AccelerationBtn.interactable = true;
            SteeringBtn.interactable = false;
            ArrowsBtn.interactable = true;
            RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.SteeringWheel;
            AccelerationBtn.GetComponent<Image>().color = NotActiveBtnColor;
            SteeringBtn.GetComponent<Image>().color = ActiveBtnColor;
            ArrowsBtn.GetComponent<Image>().color = NotActiveBtnColor;
        }
        else if (Control.Equals("Arrows"))
        {
            PlayerPrefs.SetString("DrivingControl", "Arrows");
            AccelerationBtn.interactable = true;
            SteeringBtn.interactable = true;
            ArrowsBtn.interactable = false;
            RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.TouchScreen;
            AccelerationBtn.GetComponent<Image>().color = NotActiveBtnColor;
            SteeringBtn.GetComponent<Image>().color = NotActiveBtnColor;
            ArrowsBtn.GetComponent<Image>().color = ActiveBtnColor;
        }
    }

    public void SoundOnOff()
    {
        SoundManager.Instance.PlaySfx("Btn");
        // The toggle follows the stored preference, not AudioListener.pause itself, and the click
        // plays before the switch. If the stored value is neither "On" nor "Off", nothing toggles.
        if (PlayerPrefs.GetString("Sound").Equals("On"))
        {
            AudioListener.pause = true;
            SoundOff.GetComponent<Image>().color = ActiveBtnColor;
            SoundOff.GetComponentInChildren<Text>().color = ActiveTextColor;
            SoundOn.GetComponent<Image>().color = NotActiveBtnColor;
            SoundOn.GetComponentInChildren<Text>().color = NotActiveTextColor;
            PlayerPrefs.SetString("Sound", "Off");
        }
        else if (PlayerPrefs.GetString("Sound").Equals("Off"))
        {
            AudioListener.pause = false;
            SoundOn.GetComponent<Image>().color = ActiveBtnColor;
            SoundOn.GetComponentInChildren<Text>().color = ActiveTextColor;
            SoundOff.GetComponent<Image>().color = NotActiveBtnColor;
            SoundOff.GetComponentInChildren<Text>().color = NotActiveTextColor;
            PlayerPrefs.SetString("Sound", "On");
        }
    }

    public void RewardedAdForFreeCoins()
    {
        SoundManager.Instance.PlaySfx("Btn");
        // Only requests the ad; the outcome is shown later when RewardedOrNotCoroutine is started
        // with the result.
        AdsManager.Instance.ShowRewardedVideoAd();
    }

    public IEnumerator RewardedOrNotCoroutine(bool IsRewarded)
    {
        // As an iterator, this body runs only when the returned enumerator is passed to
        // StartCoroutine. On success the reward is added to the stored gold, so 50 on top of 20
        // shows "70". AdWatched then goes up, and the button is hidden from the third ad on. The
        // message panel stays for 2 realtime seconds.
        if (IsRewarded)
        {
            SoundManager.Instance.PlaySfx("Upgrade");
            RewardedOrNotText.text = GoldBricksToRewardOnRewardedAd.ToString("D2") + " GOLD BRICKS REWARDED";
            PlayerPrefs.SetInt("TotalGold", PlayerPrefs.GetInt("TotalGold") + GoldBricksToRewardOnRewardedAd);
            TotalGoldBricksText.text = PlayerPrefs.GetInt("TotalGold").ToString("D2");
            GameManager.AdWatched += 1;
            if (GameManager.AdWatched >= 3)
            {
                RewardedAdBtn.SetActive(false);
            }
        }
        else
        {
            RewardedOrNotText.text = "VIDEO IS NOT AVAILABLE. TRY AGAIN";
        }
        RewardedOrNotPanel.SetActive(true);
        yield return new WaitForSecondsRealtime(2);
        RewardedOrNotPanel.SetActive(false);
    }

    public void RateUs()
    {
        SoundManager.Instance.PlaySfx("Btn");
        // Delegates to the shared FeedbackMoreGamesGenericShareManager instance, as MoreGames
        // does.
        FeedbackMoreGamesGenericShareManager.Instance.OpenFeedback();
    }

    public void MoreGames()
    {
        SoundManager.Instance.PlaySfx("Btn");
        FeedbackMoreGamesGenericShareManager.Instance.OpenMoreGames();
    }

    public void Privacy()
    {
        SoundManager.Instance.PlaySfx("Btn");
        // Opens the privacy policy page through Application.OpenURL.
        Application.OpenURL("https://privacy-policy.example");
    }

    public void RemoveAds()
    {
        // Only starts the non-consumable purchase; Start checks IsAdRemoved the next time this
        // scene loads.
        IAPPurchaserManager.Instance.BuyNonConsumable();
    }
    public void UnlockAll()
    {
        // The tenth call sets "Level" to 33, which Awake's unlock loop reads the next time the
        // scene loads; level buttons already on screen are not updated. Because the test is
        // equality, later calls change nothing.
        unlockall += 1;
        if(unlockall == 10)
        {
            PlayerPrefs.SetInt("Level", 33);
        }
    }

    public void OpenGoldPanel()
    {
        GoldPurchasePanel.SetActive(true);
    }

    public void CloseGoldPanel()
    {
        GoldPurchasePanel.SetActive(false);
    }

    public IEnumerator GoldPurchaseOrNotCo(string message)
    {
        // Runs only when started with StartCoroutine. It shows the message and re-reads
        // "TotalGold" so gold stored before the call is displayed. After 3 realtime seconds it
        // hides the message and closes the gold purchase panel.
        GoldPurchaseOrNotText.text = message;
        GoldPurchaseOrNotPanel.SetActive(true);
        TotalGoldBricksText.text = PlayerPrefs.GetInt("TotalGold").ToString("D2");
        yield return new WaitForSecondsRealtime(3f);
        GoldPurchaseOrNotPanel.SetActive(false);
        CloseGoldPanel();
    }

    public void PurchaseOne()
    {
        // Each bundle method only starts its consumable purchase; the on-screen result is shown by
        // GoldPurchaseOrNotCo.
        IAPPurchaserManager.Instance.BuyGoldBundleOneConsumable();
    }

    public void PurchaseTwo()
    {
        IAPPurchaserManager.Instance.BuyGoldBundleSecondConsumable();
    }

    public void PurchaseThird()
    {
        IAPPurchaserManager.Instance.BuyGoldBundleThirdConsumable();
    }

    public void QuitGame()
    {
        // Application.Quit has no effect when running in the Unity editor.
        Application.Quit();
    }

}

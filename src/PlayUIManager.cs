/*
 * Runs the play screen for the level in GameManager.Level: it enables that level's challenge,
 * counts down a per-level time limit, and tallies gold bricks and pool balls reported by other
 * scripts. The level ends through OnChallengeComplete or OnChallengeFailed, which other scripts
 * call, or through Timer at zero. Each shows a loading panel, then an interstitial when ads are
 * not removed, then its result panel. Progress is kept in PlayerPrefs under TotalGold, Level and
 * the per-level Stars keys. Timer is started and stopped by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class PlayUIManager : MonoBehaviour
{
    public GameObject IAPButton;
    public GameObject ChooseVehicleWiselyHolder;
    /// <summary>
    /// Indexed by GameManager.Level minus one, so level 1 uses element 0;
    /// ChallengesGoldBricksContainer is indexed the same way.
    /// </summary>
    public GameObject[] ChallengesLevels;//Set on prefab Canvas
    public GameObject[] ChallengesGoldBricksContainer;//Set on prefab Canvas
    public GameObject PlayPanel, PausePanel, ChallengeCompletePanel, ChallengeFailPanel, NextBtn;
    public GameObject LoadingPanel;
    public GameObject GoldBrickStatsHolder;
    public GameObject PlayGoldHolder;
    public Text SecondsText, MinsText;
    
    /// <summary>
    /// Remaining seconds; Start replaces the default of 50 for levels 1 to 33, and Timer counts it
    /// down.
    /// </summary>
    int LevelTime = 50;
    public Text GoldBricksPickedPlayText;
    public Text GoldBricksPickedGameCompleteText;
    public Text GoldBricksPreviousText, GoldBricksTotalText;
    public AudioSource TicTocSfx, GameOverSfx;

    public GameObject EightPoolHolderImage;
    public GameObject[] EightPoolBallsImages;
    /// <summary>
    /// Balls pocketed this attempt; reaching 15 completes the level.
    /// </summary>
    int BallsPocketed = 0;
    public GameObject RewardedOrNotPanel,DoubleGoldAdBtn;
    public Text RewardedOrNotText;

     int AdNmbr,GoldBricksPicked = 0;

    public GameObject star1, star2, star3;
    /// <summary>
    /// Set to 1, 2 or 3 by OnChallengeComplete and read by Complete to decide how many stars to
    /// reveal; 0 reveals none.
    /// </summary>
    int starsawarded = 0;

    void Awake()
    {
        ChallengesLevels[GameManager.Level - 1].SetActive(true);
        // PlayerPrefs Level holds the highest unlocked level, so gold bricks are only placed and
        // counted when playing that level, not on a replay.
        if (GameManager.Level == PlayerPrefs.GetInt("Level"))
        {
            ChallengesGoldBricksContainer[GameManager.Level - 1].SetActive(true);
            PlayGoldHolder.SetActive(true);
            GoldBricksPickedPlayText.text = GoldBricksPicked.ToString("D2");
        }
        // Time.timeScale carries over scene loads, and pause, complete and fail can leave it
        // slowed, so it is reset here.
        Time.timeScale = 1f;
        SoundManager.Instance.Volume(0.15f);

        if (GameManager.Instance.IsAdRemoved())
        {
            AdsManager.Instance.HideBanner();
            IAPButton.SetActive(false);
        }

    }

    void Start()
    {
        SoundManager.Instance.Volume(0.1f);
        if (GameManager.Level == 1)
        {
            LevelTime = 60;
        }
        else if (GameManager.Level == 2)
        {
            LevelTime = 180;
        }
        else if (GameManager.Level == 3)
        {
            LevelTime = 250;
            // Levels 3, 12 and 19 also show the pool ball images that Handle8PoolBalls hides.
            EightPoolHolderImage.SetActive(true);
        }
        else if (GameManager.Level == 4)
        {
            LevelTime = 100;
        }
        else if (GameManager.Level == 5)
        {
            LevelTime = 110;
        }
        else if (GameManager.Level == 6)
        {
            LevelTime = 200;
        }
        else if (GameManager.Level == 7)
        {
            LevelTime = 40;
        }
        else if (GameManager.Level == 8)
        {
            LevelTime = 90;
        }
        else if (GameManager.Level == 9)
        {
            LevelTime = 150;
        }
        else if (GameManager.Level == 10)
        {
            LevelTime = 200;
        }
        else if (GameManager.Level == 11)
        {
            LevelTime = 180;
        }
        else if (GameManager.Level == 12)
        {
            LevelTime = 170;
            EightPoolHolderImage.SetActive(true);
        }
        else if (GameManager.Level == 13)
        {
            LevelTime = 60;
        }
        else if (GameManager.Level == 14)
        {
            LevelTime = 100;
        }
        else if (GameManager.Level == 15)
        {
            LevelTime = 300;
        }
        else if (GameManager.Level == 16)
        {
            LevelTime = 120;
        }
        else if (GameManager.Level == 17)
        {
            LevelTime = 40;
        }
        else if (GameManager.Level == 18)
        {
            LevelTime = 140;
        }
        else if (GameManager.Level == 19)
        {
            LevelTime = 240;
            EightPoolHolderImage.SetActive(true);
        }
        else if (GameManager.Level == 20)
        {
            LevelTime = 130;
        }
        else if (GameManager.Level == 21)
        {
            LevelTime = 120;
        }
        else if (GameManager.Level == 22)
        {
            LevelTime = 35;
        }
        else if (GameManager.Level == 23)
        {
            LevelTime = 110;
        }
        else if (GameManager.Level == 24)
        {
            LevelTime = 50;
        }
        else if (GameManager.Level == 25)
        {
            LevelTime = 25;
        }
        else if (GameManager.Level == 26)
        {
            LevelTime = 180;
        }
        else if (GameManager.Level == 27)
        {
            LevelTime = 30;
        }
        else if (GameManager.Level == 28)
        {
            LevelTime = 20;
        }
        else if (GameManager.Level == 29)
        {
            LevelTime = 110;
        }
        else if (GameManager.Level == 30)
        {
            LevelTime = 50;
        }
        else if (GameManager.Level == 31)
        {
            LevelTime = 100;
        }
        else if (GameManager.Level == 32)
        {
            LevelTime = 500;
        }
        else if (GameManager.Level == 33)
        {
            LevelTime = 1000;
        }

        // Example: 250 gives minutes 04 and seconds 10. Minutes are taken modulo 60, which only
        // matters for limits of an hour or more.
        SecondsText.text = (LevelTime % 60).ToString("00");
        MinsText.text = ((LevelTime / 60) % 60).ToString("00");
        // Started by name so that StopCoroutine("Timer") in pause, complete and fail can stop it.
        StartCoroutine("Timer");

        // GameManager.AdWatched is static, so the cap of three doubled rewards outlives this
        // scene; RewardedOrNotCoroutine applies the same check.
        if (GameManager.AdWatched >= 3)
        {
            DoubleGoldAdBtn.SetActive(false);
        }
        SoundManager.Instance.Volume(0.1f);
    }

    IEnumerator Timer()
    {
        // Counts in real seconds, so the slowed timeScale during pause would not halt it, and
        // OnPause stops the coroutine instead. A restart by OnResume begins a fresh full second
        // and drops any partial one.
        while (LevelTime > 0)
        {
            yield return new WaitForSecondsRealtime(1f);
            LevelTime--;
            SecondsText.text = (LevelTime % 60).ToString("00");
            MinsText.text = ((LevelTime / 60) % 60).ToString("00");
            // The ticking sound starts once, with ten seconds left, and is stopped when time runs
            // out or the level is completed or failed.
            if (LevelTime == 10)
            {
                TicTocSfx.Play();
            }
        }
        // Running out of time counts as a failure; the guard in OnChallengeFailed ignores it if a
        // result is already on screen.
        TicTocSfx.Stop();
        PlayPanel.SetActive(false);
        OnChallengeFailed();

    }

    public void OnPause()
    {
        SoundManager.Instance.PlaySfx("Btn");
        StopCoroutine("Timer");
        PlayPanel.SetActive(false);
        PausePanel.SetActive(true);
        // Near zero rather than zero; OnResume sets it back to 1.
        Time.timeScale = 0.0001f;

        if (!GameManager.Instance.IsAdRemoved())
        {
            IAPButton.SetActive(true);
            AdsManager.Instance.ShowChartBoostInterstitial();
        }
    }

    public void OnResume()
    {
        IAPButton.SetActive(false);
        SoundManager.Instance.PlaySfx("Btn");
        Time.timeScale = 1;
        StartCoroutine("Timer");
        PlayPanel.SetActive(true);
        PausePanel.SetActive(false);
    }

    public void DoubleTheGoldBricks()
    {
        SoundManager.Instance.PlaySfx("Btn");
        // Only starts the ad; RewardedOrNotCoroutine shows the outcome.
        AdsManager.Instance.ShowRewardedVideoAd();
    }

    public IEnumerator RewardedOrNotCoroutine(bool IsRewarded)
    {
        if (IsRewarded)
        {
            SoundManager.Instance.PlaySfx("Upgrade");
            RewardedOrNotText.text = "COLLECTED GOLD BRICKS DOUBLED";
            // TotalGold already gained this run's bricks in OnChallengeComplete, so this adds a
            // second copy. Example: with 4 bricks and 10 stored before, completion stores 14, the
            // reward stores 18 and the text reads 4 + 4.
            GoldBricksPickedGameCompleteText.text = GoldBricksPicked.ToString() + " + " + GoldBricksPicked.ToString();
            GoldBricksTotalText.text = (GoldBricksPicked + PlayerPrefs.GetInt("TotalGold")).ToString();
            PlayerPrefs.SetInt("TotalGold", GoldBricksPicked + PlayerPrefs.GetInt("TotalGold"));
            GameManager.AdWatched++;
            if (GameManager.AdWatched >= 3)
            {
                DoubleGoldAdBtn.SetActive(false);
            }
        }
        else
        {
            RewardedOrNotText.text = "VIDEO IS NOT AVAILABLE. TRY AGAIN";
        }
        RewardedOrNotPanel.SetActive(true);
        // The message stays up for two real seconds whether or not the reward was given.
        yield return new WaitForSecondsRealtime(2f);
        RewardedOrNotPanel.SetActive(false);
    }

    public void OnChallengeComplete()
    {
        // Whichever of complete or fail comes first wins; the other checks the opposite panel, and
        // the loading panel that both show before theirs, and does nothing.
        if (!ChallengeFailPanel.activeInHierarchy && !LoadingPanel.activeInHierarchy)
        {
            if (TicTocSfx.isPlaying)
            {
                TicTocSfx.Stop();
            }
            StopCoroutine("Timer"); 

            // First completion of the highest unlocked level banks the gold and unlocks the next
            // level; replays only update stars.
            if (GameManager.Level == PlayerPrefs.GetInt("Level"))
            {
                GoldBrickStatsHolder.SetActive(true);
                GoldBricksPickedGameCompleteText.text = GoldBricksPicked.ToString();
                GoldBricksPreviousText.text = PlayerPrefs.GetInt("TotalGold").ToString();
                GoldBricksTotalText.text = (GoldBricksPicked + PlayerPrefs.GetInt("TotalGold")).ToString();
                PlayerPrefs.SetInt("TotalGold", GoldBricksPicked + PlayerPrefs.GetInt("TotalGold"));
                // Stars by seconds left: 10 or more gives 3, 5 to 9 gives 2, under 5 gives 1.
                // Example: finishing with 7 seconds left stores 2.
                if (LevelTime >= 10)
                {
                    PlayerPrefs.SetInt("Level" + GameManager.Level + "Stars", 3);
                    starsawarded = 3;
                }
                else if(LevelTime >= 5)
                {
                    PlayerPrefs.SetInt("Level" + GameManager.Level + "Stars", 2);
                    starsawarded = 2;
                }
                else
                {
                    PlayerPrefs.SetInt("Level" + GameManager.Level + "Stars", 1);
                    starsawarded = 1;
                }
                // Level 33 is the last, so nothing is unlocked and the Next button is hidden.
                if (GameManager.Level != 33)
                {
                    PlayerPrefs.SetInt("Level", GameManager.Level + 1);
                }
                else if(GameManager.Level == 33)
                {
                    NextBtn.SetActive(false);
                }
                
            }
            else
            {


                // On a replay the stored stars are replaced by this run's count, even when it is
                // lower.
                if (LevelTime >= 10)
                {
                    PlayerPrefs.SetInt("Level" + GameManager.Level + "Stars", 3);
                    starsawarded = 3;
                }
                else if (LevelTime >= 5)
                {
                    PlayerPrefs.SetInt("Level" + GameManager.Level + "Stars", 2);
                    starsawarded = 2;
                }
                else
                {
                    PlayerPrefs.SetInt("Level" + GameManager.Level + "Stars", 1);
                    starsawarded = 1;
                }
            }

 
            StartCoroutine("Complete");
        }
    }

    IEnumerator Complete()
    {
        LoadingPanel.SetActive(true);
        // Waits run in real time, so they keep normal pace even when pool or point goals slowed
        // the game to 0.1 before completing.
        yield return new WaitForSecondsRealtime(1f);
        if (!GameManager.Instance.IsAdRemoved())
        {
            AdsManager.Instance.HideBanner();
            AdsManager.Instance.HideBanner();
            AdsManager.Instance.ShowInterstitial();
            yield return new WaitForSecondsRealtime(1f);
        }
        LoadingPanel.SetActive(false);
        ChallengeCompletePanel.SetActive(true);

        if (!GameManager.Instance.IsAdRemoved())
        {
            IAPButton.SetActive(true);
        }
        else
        {
            IAPButton.SetActive(false);
        }

        // Stars appear one at a time, half a real second apart.
        if(starsawarded == 1)
        {
            yield return new WaitForSecondsRealtime(0.5f);
            star1.SetActive(true);
        }else if(starsawarded == 2)
        {
            yield return new WaitForSecondsRealtime(0.5f);
            star1.SetActive(true);
            yield return new WaitForSecondsRealtime(0.5f);
            star2.SetActive(true);
        }else if(starsawarded == 3)
        {
            yield return new WaitForSecondsRealtime(0.5f);
            star1.SetActive(true);
            yield return new WaitForSecondsRealtime(0.5f);
            star2.SetActive(true);
            yield return new WaitForSecondsRealtime(0.5f);
            star3.SetActive(true);
        }
    }

    public void OnChallengeFailed()
    {
        if (!ChallengeCompletePanel.activeInHierarchy && !LoadingPanel.activeInHierarchy){
            StopCoroutine("Timer");
            TicTocSfx.Stop();
            GameOverSfx.Play();
            // On levels 8 and 16, the ChooseVehicleWiselyHolder hint is shown unless PlayerPrefs
            // CurrentV is 3.
            if (GameManager.Level == 8 || GameManager.Level == 16)
            {
                if (PlayerPrefs.GetInt("CurrentV") != 3)
                {
                    ChooseVehicleWiselyHolder.SetActive(true);
                }
            }
            StartCoroutine("Fail");
        }
    }
    /// <summary>
    /// Mirrors Complete: loading panel, an optional interstitial, then ChallengeFailPanel.
    /// </summary>
    IEnumerator Fail()
    {
        LoadingPanel.SetActive(true);
        yield return new WaitForSecondsRealtime(1f);
        if (!GameManager.Instance.IsAdRemoved())
        {
            AdsManager.Instance.HideBanner();
            AdsManager.Instance.HideBanner();
            AdsManager.Instance.ShowInterstitial();
            yield return new WaitForSecondsRealtime(1f);
        }
        LoadingPanel.SetActive(false);
        ChallengeFailPanel.SetActive(true);
        if (!GameManager.Instance.IsAdRemoved())
        {
            IAPButton.SetActive(true);
        }
        else
        {
            IAPButton.SetActive(false);
        }
    }
    //buttons
    public void ChangeCamera()
    {
        SoundManager.Instance.PlaySfx("Btn");
        ((PlayerCameraHandler)FindObjectOfType(typeof(PlayerCameraHandler))).ChangeCamera();
    }
    public void OnRestart()
    {
        SoundManager.Instance.PlaySfx("Btn");
        // Reloading Play runs Awake and Start again, which resets the timer, counters and
        // timeScale for the same GameManager.Level.
        SceneManager.LoadScene("Play");
    }
    public void OnMainAndNext()
    {
        SoundManager.Instance.PlaySfx("Btn");
        // The main-menu and next-level buttons both load the Loading scene.
        SceneManager.LoadScene("Loading");
    }
    public void RateUs()
    {
        SoundManager.Instance.PlaySfx("Btn");
        FeedbackMoreGamesGenericShareManager.Instance.OpenFeedback();
    }
    public void MoreGames()
    {
        SoundManager.Instance.PlaySfx("Btn");
        FeedbackMoreGamesGenericShareManager.Instance.OpenMoreGames();
    }

    public void Handle8PoolBalls(string ballno)
    {
        // Counted on every call, even when ballno matches no branch.
        BallsPocketed++;
        // ballno is the ball object's name; names 1 to 15 hide the element at name minus one, so
        // ball 9 hides element 8.
        if (ballno.Equals("1"))
        {
            EightPoolBallsImages[0].SetActive(false);
        }
        else if (ballno.Equals("2"))
        {
            EightPoolBallsImages[1].SetActive(false);
        }
        else if (ballno.Equals("3"))
        {
            EightPoolBallsImages[2].SetActive(false);
        }
        else if (ballno.Equals("4"))
        {
            EightPoolBallsImages[3].SetActive(false);
        }
        else if (ballno.Equals("5"))
        {
            EightPoolBallsImages[4].SetActive(false);
        }
        else if (ballno.Equals("6"))
        {
            EightPoolBallsImages[5].SetActive(false);
        }
        else if (ballno.Equals("7"))
        {
            EightPoolBallsImages[6].SetActive(false);
        }
        else if (ballno.Equals("8"))
        {
            EightPoolBallsImages[7].SetActive(false);
        }
        else if (ballno.Equals("9"))
        {
            EightPoolBallsImages[8].SetActive(false);
        }
        else if (ballno.Equals("10"))
        {
            EightPoolBallsImages[9].SetActive(false);
        }
        else if (ballno.Equals("11"))
        {
            EightPoolBallsImages[10].SetActive(false);
        }
        else if (ballno.Equals("12"))
        {
            EightPoolBallsImages[11].SetActive(false);
        }
        else if (ballno.Equals("13"))
        {
            EightPoolBallsImages[12].SetActive(false);
        }
        else if (ballno.Equals("14"))
        {
            EightPoolBallsImages[13].SetActive(false);
        }
        else if (ballno.Equals("15"))
        {
            EightPoolBallsImages[14].SetActive(false);
        }

        // Fifteen pocketed balls complete the level, with the game slowed to a tenth before the
        // result sequence.
        if (BallsPocketed == 15)
        {
            PlayPanel.SetActive(false);
            Time.timeScale = 0.1f;
            OnChallengeComplete();
        }

    }

    public void UpdateGoldBrick(int goldpicked)
    {
        // Player calls this with 1 for each brick it touches; the total is banked into TotalGold
        // only on completion of the highest unlocked level.
        GoldBricksPicked = GoldBricksPicked + goldpicked;
        // D2 pads to two digits, so 7 shows as 07.
        GoldBricksPickedPlayText.text = GoldBricksPicked.ToString("D2");
    }

    public void Triangle()
    {
        Application.OpenURL("market://details?id=com.example.jumping.triangle.pyramid");
    }

    public void RemoveAds()
    {
        IAPPurchaserManager.Instance.BuyNonConsumable();
    }
}

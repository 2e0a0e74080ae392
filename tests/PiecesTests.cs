/*
 * Tests of the parts around the game flow: music and button sounds, the sequence of banner and
 * interstitial ads, rewarded video without ad unit ids, approved store purchases, moving obstacles
 * and brake lights. Ad and store results are read from console lines tagged "[ad]" and "[store]".
 * Everything else is component state reached through Session.Find or FindObjectOfType.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class PiecesTests : GameTest
{
    [Fact]
    public void MusicGoesOnToTheNextTrackAndButtonsPlayTheirSounds()
    {
        Launch();
        SoundManager sound = SoundManager.Instance;
        AudioClip first = sound.ASource.clip;
        Assert.Contains(first, sound.BgMusic);
        Assert.True(sound.ASource.isPlaying);
        // Waiting past the first clip's length plus half a second checks that music keeps playing
        // after that clip ends.
        Session.Wait(first.length + 0.5f);
        Assert.True(sound.ASource.isPlaying);
        Run("OnPlayPressed");
        // Each button plays its own effect: Btn for Play and Upgrade for the rewarded gold.
        Assert.Equal("Btn", sound.SfxASource.clip.name);
        Run("RewardedAdForFreeCoins");
        Assert.Equal("Upgrade", sound.SfxASource.clip.name);
        PlayLevel(1);
        // Inside a level the music volume drops to 0.1.
        Assert.Equal(0.1f, sound.ASource.volume);
    }

    [Fact]
    public void TheBannerShowsAndInterstitialsFallBackToChartboost()
    {
        Launch();
        PlayLevel(1);
        PassCheckpoints();
        Run("wait 3", "OnRestart", "wait 0.5", "enter Player GameOver", "wait 3");
        // Every "[ad]" line from launch through a completion, a restart and a game over must match
        // this list in order, repeated banner hides included.
        Assert.Equal(new[]
        {
            "[ad] AdMob smart banner shown at the bottom",
            "[ad] AdMob interstitial shown",
            "[ad] AdMob smart banner hidden",
            "[ad] AdMob smart banner hidden",
            // The first was used up: Chartboost stands in while AdMob loads another.
            "[ad] Chartboost interstitial shown",
            "[ad] AdMob smart banner hidden",
            "[ad] AdMob smart banner hidden",
            "[ad] AdMob interstitial shown",
        }, Output.ToString().Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("[ad]")));
    }

    [Fact]
    public void WithoutAdUnitIdsNoVideoIsAvailableAndOnlyChartboostShows()
    {
        // An AdsManager made before the menu's keeps its empty ad unit ids.
        Assert.NotNull(AdsManager.Instance);
        // With that earlier AdsManager in place, the rewarded video is unavailable, gold stays 0,
        // and starting a level prints exactly one ad line.
        Launch();
        Run("RewardedAdForFreeCoins");
        Assert.Equal("VIDEO IS NOT AVAILABLE. TRY AGAIN", Text("RewardedOrNotText"));
        Assert.Equal("00", Text("TotalGoldBricksText"));
        PlayLevel(1);
        Assert.Equal("[ad] Chartboost interstitial shown", Assert.Single(Output.ToString().Split('\n'), l => l.StartsWith("[ad]")).Trim());
    }

    [Fact]
    public void ApprovedPurchasesAddGoldAndRemoveTheAds()
    {
        // approveInTests makes the store approve purchases, so the third bundle adds 1000 gold to
        // the starting 0.
        UnityPurchasing.approveInTests = true;
        Launch();
        Run("OpenGoldPanel", "PurchaseThird");
        Assert.Equal("1000 GOLD BRICKS PURCHASED", Text("GoldPurchaseOrNotText"));
        Assert.Equal("1000", Text("TotalGoldBricksText"));
        // Removing ads hides IAPButton and the banner. No interstitial is printed afterwards, even
        // when a level is completed.
        Run("RemoveAds");
        Assert.True(GameManager.Instance.IsAdRemoved());
        Assert.False(Shown("IAPButton"));
        Assert.Contains("[ad] AdMob smart banner hidden", Output.ToString());
        PlayLevel(1);
        PassCheckpoints();
        Run("wait 3");
        Assert.Equal("ChallengeCompletePanel", Screen("panels"));
        Assert.False(Shown("IAPButton"));
        Assert.DoesNotContain("interstitial shown", Output.ToString());
    }

    [Fact]
    public void ObstaclesMove()
    {
        PlayerPrefs.SetInt("Level", 2);
        Launch();
        PlayLevel(2);
        // Level 2 holds the moving obstacles, and the container starts at the origin.
        Transform container = Session.Find("Container").transform, rotator = Session.Find("Rotator").transform;
        Assert.Equal(new Vector3(0, 0, 0), container.position);
        // InvokeDestroy 2 removes the falling hurdle, which is gone after two seconds.
        Run("InvokeDestroy 2", "wait 2");
        Assert.False(Shown("FallingHurdle"));
        Run("wait 8");
        // The container waits 3 to 6 s, moves to pointB in 2 s and rests there 5 s.
        Assert.Equal(new Vector3(0, 0, 10), container.position);
        // The rotator circles the pivot at 5 m, 30 degrees a second.
        Assert.Equal(5, new System.Numerics.Vector2(rotator.position.x, rotator.position.z).Length(), 3);
        // Being 5 m from the origin but not at its start point (5, 0, 0) shows the rotator has
        // moved along its circle.
        Assert.NotEqual(new Vector3(5, 0, 0), rotator.position);
        Transform pendulum = Session.Find("Pendulum").transform;
        Assert.NotEqual(Quaternion.identity, pendulum.rotation);
        // Only CannonBallPrefab bodies without a parent count as shots. Five or six are expected
        // so far, each moving at 10 along z.
        Rigidbody[] shots = Object.FindObjectsOfType(typeof(Rigidbody)).Cast<Rigidbody>().Where(r => r.name == "CannonBallPrefab" && r.transform.parent == null).ToArray();
        Assert.InRange(shots.Length, 5, 6);
        Assert.All(shots, shot => Assert.Equal(new Vector3(0, 0, 10), shot.velocity));
        // The pendulum swings from 30 to -160 degrees through 0, not the other way over the top.
        for (int i = 0; i < 60; i++)
        {
            Run("wait 0.05");
            Vector3 arm = pendulum.TransformDirection(new Vector3(0, 0, 1));
            // Atan2(-y, z) gives the arm's angle about the x axis in degrees. Staying within -160
            // to 30 at each 0.05 s step for 3 s shows the swing never passes over the top.
            Assert.InRange(System.Math.Atan2(-arm.y, arm.z) * 180 / System.Math.PI, -160.01, 30.01);
        }
        // A container set neither to move nor to rotate leaves the game running.
        new GameObject("Still").AddComponent<MoveContainer>().IsMove = false;
        // The wait runs on a separate task with a 10 s limit, so a hang caused by this
        // MoveContainer fails the test instead of stalling it.
        Assert.True(System.Threading.Tasks.Task.Run(() => Run("wait 1")).Wait(10000));
    }

    [Fact]
    public void BrakeLightsLightUpWhileBraking()
    {
        Launch();
        PlayLevel(1);
        Material[] lights = Find<BrakeMaterial>().CarBrakeMaterials;
        // Pressing the brake turns every brake material white, and releasing it sets them gray.
        Run("OnBrakePress");
        Assert.All(lights, light => Assert.Equal(Color.white, light.color));
        Run("OnBrakeUp");
        Assert.All(lights, light => Assert.Equal(Color.gray, light.color));
    }
}

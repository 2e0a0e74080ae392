/*
 * Keeps a single ad manager alive across scene loads that shows an AdMob banner, AdMob or
 * Chartboost interstitials and AdMob rewarded videos. Awake keeps the first instance with
 * DontDestroyOnLoad and destroys later copies. The surviving one initializes AdMob, shows a banner
 * chosen by the two inspector enums, loads an interstitial, subscribes to rewarded-video events,
 * requests a video and caches a Chartboost interstitial. Rewarded-video results reach the UI by
 * starting RewardedOrNotCoroutine on PlayUIManager in the "Play" scene or on MainUIManager
 * elsewhere.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;
using ChartboostSDK;

public class AdsManager : MonoBehaviour
{


	#region Ad Unit ID's     

	[SerializeField] private string AdmobAppId;     //add app id from Admob

	[SerializeField] private string BannerAdId;  //banner add id from admob

	[SerializeField] private string InterstitialAdId;   //interstitial add id from admob

	[SerializeField]  private string RewardedVideoId;   //reward based video add id (not mandatory)

	#endregion

	public enum BannerSize      //Enum for banner size
	{
		Smart,              
		Simple              
	}

	public enum BannerAt     //Enum to check  where you want the banner to show
	{
		Top,              
		Bottom             
	}
	public BannerSize Banner_Size;        //use to select banner size

	public BannerAt Banner_Position;    //user to select banner position


	private BannerView AdmobBanner;
	private InterstitialAd AdmobInterstitial;
	private RewardBasedVideoAd rewardBasedVideo;



	private static AdsManager instance;
	public static AdsManager Instance {
		get {
			if (instance == null) {

				// AddComponent runs Awake immediately, which finds instance still null, registers
				// the new component and initializes ads; on this path its serialized ID fields get
				// no inspector values.
				instance = new GameObject ("AdsManager").AddComponent<AdsManager> ();

			}
			return instance;

		}
	}


	void Awake ()
	{
		// A second manager, for example from reloading a scene that contains one, destroys itself
		// before it initializes ads or subscribes to events a second time.
		if (instance) {
			DestroyImmediate (gameObject);
			return;

		} else {

			instance = this;

			DontDestroyOnLoad (gameObject);
		}

		#region  Initialize Admob


		MobileAds.Initialize (AdmobAppId);

		//Banner Ads

		if (Banner_Size == BannerSize.Simple && Banner_Position == BannerAt.Top) {
			// Each of the four size and position combinations maps to one Show method, so whatever
			// the enum values are, exactly one banner is created and shown here.
			Debug.Log ("Simple top");
			ShowBannerAtTop ();
		} else if (Banner_Size == BannerSize.Simple && Banner_Position == BannerAt.Bottom) {
			Debug.Log ("Simple Bottom");
			ShowBannerAtBottom ();
		} else if (Banner_Size == BannerSize.Smart && Banner_Position == BannerAt.Top) {
			Debug.Log ("smart top");
			ShowSmartBannerAtTop ();
		} else if (Banner_Size == BannerSize.Smart && Banner_Position == BannerAt.Bottom) {

			Debug.Log ("smart Bottom");
			ShowSmartBannerAtBottom ();
		}

		//Interstitial Ads

		InitInterstitial (); //first set up


		//reward based video call backs and  loading

		rewardBasedVideo = RewardBasedVideoAd.Instance;


		// Only the closed and failed-to-load handlers act; both request a new video, so another
		// one starts loading after each viewing or failure.
		rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
		rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
		rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
		rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
		rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
		rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
		rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;



		RequestRewardBasedVideo ();
		#endregion

		Chartboost.cacheInterstitial (CBLocation.HomeScreen);
	}

	#region Banner Ads

	/// <summary>
	/// The Init methods only create and load a banner; the Show methods call one of them and then
	/// Show, so each Show call builds a new BannerView.
	/// </summary>
	public void InitSmartBannerAtTop ()
	{
		AdmobBanner = new BannerView (BannerAdId, AdSize.SmartBanner, AdPosition.Top);

		AdRequest request = new AdRequest.Builder ().Build ();

		AdmobBanner.LoadAd (request);
	}

	public void InitSmartBannerAtBottom ()
	{
		AdmobBanner = new BannerView (BannerAdId, AdSize.SmartBanner, AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder ().Build ();
		AdmobBanner.LoadAd (request);
	}

	public void InitBannerAtTop ()
	{
		AdmobBanner = new BannerView (BannerAdId, AdSize.Banner, AdPosition.Top);
		AdRequest request = new AdRequest.Builder ().Build ();
		AdmobBanner.LoadAd (request);
	}

	public void InitBannerAtBottom ()
	{
		AdmobBanner = new BannerView (BannerAdId, AdSize.Banner, AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder ().Build ();
		AdmobBanner.LoadAd (request);
	}





	public void ShowSmartBannerAtTop ()
	{
		InitSmartBannerAtTop ();
		AdmobBanner.Show ();
	}

	public void ShowSmartBannerAtBottom ()
	{
		InitSmartBannerAtBottom ();
		AdmobBanner.Show ();
	}

	public void ShowBannerAtTop ()
	{
		InitBannerAtTop ();
		AdmobBanner.Show ();
	}

	public void ShowBannerAtBottom ()
	{
		InitBannerAtBottom ();
		AdmobBanner.Show ();
	}

	/// <summary>
	/// AdmobBanner is null until a banner method has run; Awake always creates one because its
	/// chain covers every enum combination.
	/// </summary>
	public void HideBanner ()
	{
		AdmobBanner.Hide ();   //use to hide the admob banner
	}


	#endregion

	#region Interstitial Ads

	public void InitInterstitial ()
	{
		// The previous ad object is destroyed before a new one replaces it, so each reload starts
		// from a fresh InterstitialAd and request.
		if (AdmobInterstitial != null) {
			AdmobInterstitial.Destroy ();
		}
		AdmobInterstitial = new InterstitialAd (InterstitialAdId);
		AdRequest request = new AdRequest.Builder ().Build ();
		AdmobInterstitial.LoadAd (request);
	}

	public void ShowInterstitial ()
	{
		// Only the not-loaded path requests a new AdMob ad. It then shows a cached Chartboost
		// interstitial instead, if one is available, and caches the next.
		if (AdmobInterstitial.IsLoaded ()) {
			AdmobInterstitial.Show ();
		} else {
			InitInterstitial ();

			if (Chartboost.hasInterstitial (CBLocation.HomeScreen)) {
				Chartboost.showInterstitial (CBLocation.HomeScreen);

				Chartboost.cacheInterstitial (CBLocation.HomeScreen);
			}
		}
	}

	#endregion

	#region Reward Based Video

	private void RequestRewardBasedVideo ()
	{

		AdRequest request = new AdRequest.Builder ().Build ();

		// Load the rewarded video ad with the request.
		rewardBasedVideo.LoadAd (request, RewardedVideoId);

	}

	public void HandleRewardBasedVideoStarted (object sender, EventArgs args)
	{
	}

	public void HandleRewardBasedVideoLoaded (object sender, EventArgs args)
	{
	}

	public void HandleRewardBasedVideoOpened (object sender, EventArgs args)
	{
	}

	public void HandleRewardBasedVideoClosed (object sender, EventArgs args)
	{

		RequestRewardBasedVideo ();

	}

	public void HandleRewardBasedVideoLeftApplication (object sender, EventArgs args)
	{
	}

	public void HandleRewardBasedVideoFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{

		RequestRewardBasedVideo ();

	}

	/// <summary>
	/// The active scene name decides which UI manager receives the result; true means the reward
	/// was earned, and the coroutine is started by its string name.
	/// </summary>
	public void HandleRewardBasedVideoRewarded (object sender, Reward args)
	{
		if (SceneManager.GetActiveScene().name.Equals("Play")) {
			PlayUIManager pum = (PlayUIManager)FindObjectOfType (typeof(PlayUIManager));
			pum.StartCoroutine ("RewardedOrNotCoroutine", true);
		} else {
			MainUIManager mum = (MainUIManager)FindObjectOfType (typeof(MainUIManager));
			mum.StartCoroutine ("RewardedOrNotCoroutine", true);
		}

	}



	/// <summary>
	/// When no video is ready, the UI is told at once with false, and a new load is requested for
	/// the next attempt.
	/// </summary>
	public void ShowRewardedVideoAd ()
	{


		if (rewardBasedVideo.IsLoaded ()) {
			rewardBasedVideo.Show ();
		} else {


			if (SceneManager.GetActiveScene().name.Equals("Play")) {
				PlayUIManager pum = (PlayUIManager)FindObjectOfType (typeof(PlayUIManager));
				pum.StartCoroutine ("RewardedOrNotCoroutine", false);
			} else {
				MainUIManager mum = (MainUIManager)FindObjectOfType (typeof(MainUIManager));
				mum.StartCoroutine ("RewardedOrNotCoroutine", false);
			}



			RequestRewardBasedVideo ();
		}
	}

	#endregion
	public event EventHandler<EventArgs> OnAdLoaded;

	public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

	public event EventHandler<EventArgs> OnAdOpening;

	public event EventHandler<EventArgs> OnAdStarted;

	public event EventHandler<EventArgs> OnAdClosed;

	public event EventHandler<Reward> OnAdRewarded;

	public event EventHandler<EventArgs> OnAdLeavingApplication;


	/// <summary>
	/// Reverses the priority of ShowInterstitial: Chartboost comes first, and AdMob is used only if
	/// Chartboost has nothing cached. Chartboost is re-cached on both paths, while AdMob is not
	/// reloaded here.
	/// </summary>
	public void ShowChartBoostInterstitial()
	{
		if (Chartboost.hasInterstitial (CBLocation.HomeScreen)) {
			Chartboost.showInterstitial (CBLocation.HomeScreen);

			Chartboost.cacheInterstitial (CBLocation.HomeScreen);
		} else {

			Chartboost.cacheInterstitial (CBLocation.HomeScreen);

			if(AdmobInterstitial.IsLoaded())
			{
				AdmobInterstitial.Show ();
			}

		}
	}
}

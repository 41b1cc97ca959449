/*
 * Shows AdMob rewarded, interstitial and banner ads from one persistent object. Start picks ad
 * unit ids by build type, initializes the SDK, wires the event handlers and then calls LoadAll.
 * LoadAll builds the requests from the stored euAgree choice and loads all three ads. Later
 * reloads reuse those requests: the interstitial is rebuilt and reloaded after each failure or
 * close, and the rewarded video is retried after failures and reloaded after closing. rewardButton
 * must be assigned; it is shown when a video finishes loading and hidden when a reload starts or a
 * reward is granted.
 */
using System.Collections;
using UnityEngine;

using GoogleMobileAds.Api;

public class AdmobManager : SingletonMonoBehaviour<AdmobManager> {

    /// <summary>
    /// request, request2 and request3 serve the rewarded, interstitial and banner ads. Each LoadAll
    /// replaces them, and every later reload reuses them.
    /// </summary>
    AdRequest request;
    AdRequest request2;
    AdRequest request3;
    BannerView bannerView;
    RewardBasedVideoAd rewardBasedVideo;
    System.Action rewardedHandler;
	public GameObject rewardButton;
	/// <summary>
	/// Ad unit ids for the rewarded, interstitial and banner ads. They stay empty until Start sets
	/// them.
	/// </summary>
	private string adUnitId = string.Empty;
	private string adUnitId2 = string.Empty;
	private string adUnitId3 = string.Empty;
	InterstitialAd interstitial;

    void Awake()
    {
        // Keeps the first object named MyAdmob across scenes and destroys any later copy.
        if (GameObject.Find("MyAdmob") == null)
        {
            gameObject.name = "MyAdmob";
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void ClickAggrement()
    {
        GameObject obj = Instantiate(Resources.Load("Prefabs/EuAggrementCanvas")) as GameObject;
        obj.name = "EuAgrementCanvas";
    }

	// Use this for initialization
	void Start () {

        DontDestroyOnLoad(gameObject);

        // Aggrement defaults to 0, so the agreement canvas opens only on the first launch. The
        // flag is stored before the canvas is made.
        if(PlayerPrefs.GetInt("Aggrement", 0) == 0)
        {
            PlayerPrefs.SetInt("Aggrement", 1);
            ClickAggrement();
        }

        // Release builds get one set of ids and an app id, and development builds get the fixed
        // ids below.
        if(!Debug.isDebugBuild)
        {
            adUnitId = "YOUR_ADMOB_REWARDED_AD_UNIT_ID";
            adUnitId2 = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
            adUnitId3 = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
            MobileAds.Initialize("YOUR_ADMOB_APP_ID");
        }else{
            adUnitId = "ca-app-pub-3940256099942544/5224354917";
            adUnitId2 = "ca-app-pub-3940256099942544/1033173712";
            adUnitId3 = "ca-app-pub-3940256099942544/6300978111";
            MobileAds.Initialize("YOUR_ADMOB_DEBUG_APP_ID");
        }

        rewardBasedVideo = RewardBasedVideoAd.Instance;
        interstitial = new InterstitialAd(adUnitId2);

        interstitial.OnAdFailedToLoad   += InterstitialFiled;
        interstitial.OnAdClosed         += HandleOnAdClosed;

        // Handlers are wired before LoadAll so the events from the first load reach them.
        SetReward();
        rewardBasedEventHandlersSet = true;
        LoadAll();
    }

    public void LoadAll()
    {
        // A stored euAgree of 1 (agreed) sends npa=0; any other value, including the default 0 when
        // no choice was stored, sends npa=1 for non-personalised ads.
        if(PlayerPrefs.GetInt("euAgree", 0) != 1)
        {
            request = new AdRequest.Builder().AddExtra("npa", "1").Build();
            request2 = new AdRequest.Builder().AddExtra("npa", "1").Build();
            request3 = new AdRequest.Builder().AddExtra("npa", "1").Build();
        }
        else
        {
            request = new AdRequest.Builder().AddExtra("npa", "0").Build();
            request2 = new AdRequest.Builder().AddExtra("npa", "0").Build();
            request3 = new AdRequest.Builder().AddExtra("npa", "0").Build();
        }
		// Stays hidden until HandleRewardBasedVideoLoaded reports the new video.
		rewardButton.SetActive(false);
        rewardBasedVideo.LoadAd(request, adUnitId);
		interstitial.LoadAd(request2);

        // Each call destroys the banner of an earlier call and makes a new bottom banner.
        if (bannerView != null) bannerView.Destroy();
        bannerView = new BannerView(adUnitId3, AdSize.Banner, AdPosition.Bottom);
		bannerView.LoadAd(request3);
		bannerView.Show();
    }

    /// <summary>
    /// After a failed load, the interstitial is replaced by a fresh instance with the same two
    /// handlers and reloaded with request2. A repeated failure starts another round at once, with
    /// no delay.
    /// </summary>
    private void InterstitialFiled(object sender, System.EventArgs args)
    {
        interstitial.Destroy();
        interstitial = new InterstitialAd(adUnitId2);

        interstitial.OnAdFailedToLoad   += InterstitialFiled;
        interstitial.OnAdClosed         += HandleOnAdClosed;
        interstitial.LoadAd(request2);
    }

    /// <summary>
    /// A closed interstitial has been used, so a fresh one is built and loaded for the next
    /// PushInterstitial.
    /// </summary>
    private void HandleOnAdClosed(object sender, System.EventArgs args)
    {
        interstitial.Destroy();
        interstitial = new InterstitialAd(adUnitId2);

        interstitial.OnAdFailedToLoad += InterstitialFiled;
        interstitial.OnAdClosed += HandleOnAdClosed;
        interstitial.LoadAd(request2);
    }

    private void SetReward()
    {
        rewardBasedVideo.OnAdLoaded                 += HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad           += HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening                += HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted                += HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdClosed                 += HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication     += HandleRewardBasedVideoLeftApplication;
        rewardBasedVideo.OnAdRewarded               += HandleRewardBasedVideoRewarded;
    }


    /// <summary>
    /// Handlers are added only in Start, so this returns early if Start never set rewardBasedVideo.
    /// </summary>
    void OnDisable()
    {
        if (rewardBasedVideo == null)
        {
            return;
        }

        // Remove event handlers
        rewardBasedVideo.OnAdLoaded                 -= HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad           -= HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening                -= HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted                -= HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdClosed                 -= HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication     -= HandleRewardBasedVideoLeftApplication;
        rewardBasedVideo.OnAdRewarded               -= HandleRewardBasedVideoRewarded;
    }

    //報酬動画読み込み完了
    public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {
		rewardButton.SetActive (true);
    }

    //報酬動画読み込み失敗
    public void HandleRewardBasedVideoFailedToLoad(object sender, System.EventArgs args)
    {
        // Retries after one second, and only if the network is reachable. Otherwise no retry
        // follows until another load starts.
        StartCoroutine(_waitConnectReward());
    }

    // 報酬動画表示成功・表示した瞬間処理
    public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
    {
    }

    //報酬動画再生開始時
    public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
    {
    }

    //報酬動画からアプリ離脱
    public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
    {
    }

	
    //報酬動画閲覧完了コールバック
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        RewardGet();
    }
		
    /// <summary>
    /// Grants the reward through MainGame and hides the button. The next video is requested in
    /// HandleRewardBasedVideoClosed.
    /// </summary>
    public void RewardGet()
    {
		MainGame.Instance.GetAdsReward ();
		rewardButton.SetActive (false);
    }

    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        // Reloads only when no video is loaded, as after the shown one was watched.
        if (!rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.LoadAd(request, adUnitId);
            rewardButton.SetActive(false);
        }
    }

    public void pushAds()
    {
        // With euAgree 0, whether unset or declined, the agreement canvas opens instead of the ad.
        if(PlayerPrefs.GetInt("euAgree", 0) == 0)
        {
            ClickAggrement();
            return;
        }

        if(rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
        else
        {
        }
    }

	public void PushInterstitial(){

		// Does nothing when the interstitial has not finished loading.
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
		} else {
		}
	}

    private static bool rewardBasedEventHandlersSet = false;

    IEnumerator _waitConnectReward()
    {
        yield return new WaitForSeconds(1f);
        if(Application.internetReachability != NetworkReachability.NotReachable)
        {
            rewardBasedVideo.LoadAd(request, adUnitId);
        }
    }
}

/*
 * Keeps one ad component alive across scene loads and loads a top banner and an interstitial on
 * startup. Static fields hold the current ads. When the interstitial closes, it is destroyed and
 * replaced, and stageController is asked to show its heart dialog.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class admobManager : MonoBehaviour
{
	public static InterstitialAd interstitial;
	public static BannerView bannerView;

	private AdRequest request;
	private bool interstitialIsClosed;

	public 	string admobAndroidBanner = "YOUR_ADMOB_ANDROID_BANNER_UNIT_ID"; 
	public  string admobAndroidInterstitial = "YOUR_ADMOB_ANDROID_INTERSTITIAL_UNIT_ID";
	public  string admobIosBanner = "YOUR_ADMOB_IOS_BANNER_UNIT_ID";
	public  string admobIosInterstitial = "YOUR_ADMOB_IOS_INTERSTITIAL_UNIT_ID";

	private static admobManager instance = null;
	public static admobManager Instance
	{
		get { return instance; }
	}
	
	void Awake()
	{
		// The first instance becomes the singleton, and any later copy destroys itself before
		// requesting ads.
		if (instance == null)
		{
			instance = this;
		}
		else
		{
			Destroy(gameObject);
			return;
		}
		
		DontDestroyOnLoad(gameObject);

		RequestInterstitial();
		RequestBanner();
	}

	public void RequestBanner()
	{
		string bannerUnitId = admobAndroidBanner;
		bannerView = new BannerView(bannerUnitId, AdSize.Banner, AdPosition.Top);
		bannerView.LoadAd(createAdRequest());
	}

	public void RequestInterstitial()
	{
		string interstitialUnitId = admobAndroidInterstitial;
		if (interstitialIsClosed == true) {
			interstitial.Destroy();
		}


		interstitial = new InterstitialAd(interstitialUnitId);

		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder()
			.Build();

		// Load the interstitial with the request.
		interstitial.LoadAd(request);

		// Each new interstitial gets the close handler, so every closed ad triggers a reload.
		interstitial.OnAdClosed += HandleAdClosed;

	}

	private AdRequest createAdRequest()
	{
		return new AdRequest.Builder()
			.Build();
	}


	void HandleAdClosed (object sender, EventArgs e)
	{
		interstitial.Destroy();
		RequestInterstitial();

		// Find looks up the object by name, so this line throws if no object with that name and
		// component exists.
		stageController uiController = GameObject.Find ("stageController").GetComponent<stageController>();
		uiController.showHeartDialog();
	}

}

/*
 * Keeps one persistent ad controller that shows a bottom banner and interstitial ads, each built
 * from the same child-directed request tagged with the keyword "game". Start loads the banner and
 * an interstitial. Callers then use ShowInterstitial, ShowBanner or HideBanner. Each shown
 * interstitial, and each load of the scene named "GameScene", starts a fresh interstitial load
 * through RequestInterstitial.
 */
using UnityEngine;
using System.Collections;
using System;
using GoogleMobileAds.Api;
using UnityEngine.UI;

public class GoogleAdsController : MonoBehaviour {

	private BannerView bannerView;
	private InterstitialAd interstitial;

	static GoogleAdsController instance;
	static string outputMessage = string.Empty;

	public static GoogleAdsController GetInstance {
		get {
			return instance;
		}
	}

	public static string OutputMessage {
		set { outputMessage = value; }
	}

	/// <summary>
	/// The first instance becomes the shared one and survives scene loads, and any later copy
	/// destroys its own GameObject.
	/// </summary>
	void Awake ()
	{
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (gameObject);
		} else {
			Destroy(gameObject);
		}
	}

	// Use this for initialization
	void Start () {
		interstitial = new InterstitialAd ("ca-app-pub-0000000000000000/0000000000");
		StartCoroutine (RequestInterstitial ());
		bannerView = new BannerView ("ca-app-pub-0000000000000000/0000000002", AdSize.Banner, AdPosition.Bottom);
		bannerView.LoadAd (createAdRequest ());

	}

	void OnLevelWasLoaded(int level){

		if (Application.loadedLevelName == "GameScene") {
			StartCoroutine(RequestInterstitial());
		}
	}

	void OnDisable()
	{
	}

	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Waits one frame before replacing the interstitial field with a new object and starting its
	/// load.
	/// </summary>
	IEnumerator RequestInterstitial ()
	{
		yield return null;

        string adUnitId = "ca-app-pub-0000000000000000/0000000001";

		interstitial = new InterstitialAd(adUnitId);
        interstitial.LoadAd (createAdRequest ());
	}

	/// <summary>
	/// Builds a fresh request on each call and marks it for child-directed treatment.
	/// </summary>
	private AdRequest createAdRequest(){
		return new AdRequest.Builder()
			.AddKeyword("game")
			.TagForChildDirectedTreatment(true)
			.Build();
	}

	public void ShowInterstitial(){
		StartCoroutine (ShowInterstitialWithDelay ());
	}

	/// <summary>
	/// If the interstitial has not finished loading, this shows nothing and queues no new load.
	/// Otherwise it waits one more frame, shows the ad and starts loading the next one.
	/// </summary>
	IEnumerator ShowInterstitialWithDelay(){
		yield return null;

		if (interstitial.IsLoaded ()) {
			yield return null;
			interstitial.Show ();
			StartCoroutine (RequestInterstitial ());
		}

	}



	/// <summary>
	/// Banner calls depend on Start having already created bannerView.
	/// </summary>
	public void ShowBanner (){
		bannerView.Show ();
	}

	public void HideBanner(){
		bannerView.Hide ();
	}





    // Callback functions for banner views

    public void HandleAdLoaded(object sender, EventArgs args) {
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
    }

    public void HandleAdOpened(object sender, EventArgs args) {
    }

    void HandleAdClosing(object sender, EventArgs args) {
    }

    public void HandleAdClosed(object sender, EventArgs args) {
    }

    public void HandleAdLeftApplication(object sender, EventArgs args) {
    }

    // Callback functions for interstitials
    public void HandleInterstitialLoaded(object sender, EventArgs args) {
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleInterstitialFailedToLoad event received with message: " + args.Message);

    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
    }
}

using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public static class RendererExtensions
{
	/// <summary>
	/// Returns true when the renderer's bounds intersect the camera frustum; this ignores occlusion
	/// by other objects.
	/// </summary>
	public static bool IsVisibleFrom( this Renderer renderer, Camera camera)
	{
		Plane[] planes = GeometryUtility.CalculateFrustumPlanes(camera);
		return GeometryUtility.TestPlanesAABB(planes, renderer.bounds);
	}
}

public class GoogleMobileAdsDemoHandler : IInAppPurchaseHandler
{
	/// <summary>
	/// Only this test SKU is accepted as a valid purchase.
	/// </summary>
	private readonly string[] validSkus = { "android.test.purchased" };
	public GoogleMobileAdsDemoHandler()
	{
	}

	public void OnInAppPurchaseFinished(IInAppPurchaseResult result)
	{
		result.FinishPurchase();
	}

	public bool IsValidPurchase(string sku)
	{
		foreach (string validSku in validSkus)
		{
			if (sku == validSku)
			{
				return true;
			}
		}
		return false;
	}

	public string AndroidPublicKey
	{
		get
		{
			return null;
		}
	}
}

public class StartScript : MonoBehaviour {

	// 廣告相關url
	private static string APP_ID      = "YOUR_BANNER_AD_UNIT_ID"; // Banner ID for game
	private static string APP_INTER_ID      = "YOUR_INTERSTITIAL_AD_UNIT_ID"; // Interstitial ID for game
	private static string TEST_ID     = ""; // for Test

	static string outputMessage = "";
	// Properties
	public static string OutputMessage{
		set{outputMessage = value;}
	}

	BannerView bannerView;
	InterstitialAd interstitial;
	public static bool BannerViewReloadFlag;
	public static bool InterstitialShowFlag;
	public static bool InterstitialReloadFlag;

	public static string Langauge;

	public static int AdsWorkFlag;
	float StepTime;
	int StepCount=0;

	float StartTime=0.3f;

	void Awake(){
		// The object survives scene loads, so the ad objects and the static request flags keep
		// working after the menu opens.
		DontDestroyOnLoad(this);
		Langauge = Application.systemLanguage.ToString ();
		// Both Chinese variants are merged into a single "Chinese" value.
		if (Langauge == "ChineseTraditional" || Langauge == "ChineseSimplified") {
			Langauge = "Chinese";
		}
	}

	void Start () {
		outputMessage = "Start";
		ReadRecord ();
		RequestBanner();
	}

	void Start1(){

		Debug.Log("Start1  ");
		Application.LoadLevel("Menu");
	}

	void Update(){
		// The menu scene loads 0.3 s after start, once the banner request has already been issued.
		if (StartTime > 0) {
			StartTime -= Time.deltaTime;
			if (StartTime <= 0) {
				Start1 ();
			}
		}
		// Ads 庸告相關部分 start
		if (InterstitialShowFlag) {
			StepCount = 2000;
			InterstitialShowFlag = false;
		} else if (InterstitialReloadFlag) {
			StepCount = 2100;
			InterstitialReloadFlag = false;
		} else if (BannerViewReloadFlag) {
			StepCount = 3100;
			BannerViewReloadFlag = false;
		}
		if (StepTime >= 0) {
			StepTime -= Time.deltaTime;
		}
		switch (StepCount) {
		case 1000:
			StepTime = 0.1f;
			StepCount+=1;
			break;
		case 1001:
			if (StepTime > 0) break;
			StepCount+=1;
			break;
		case 2000:
			StepCount+=1;
			ShowInterstitial1 ();
			break;
		// The old interstitial is destroyed first and a new one is requested 0.1 s later, in step
		// 2101.
		case 2100:
			StepTime = 0.1f;
			StepCount+=1;
			if (interstitial != null) {
				outputMessage = "interstitial.Destroy";
				interstitial.Destroy();

			}
			break;
		case 2101:
			if (StepTime > 0) break;
			StepCount+=1;
			RequestInterstitial ();
			break;
		case 3100:
			StepTime = 0.1f;
			StepCount+=1;
			if (bannerView != null) {
				bannerView.Destroy();
			}
			break;
		case 3101:
			if (StepTime > 0) break;
			StepCount+=1;
			RequestBanner ();
			break;
		default:
			break;
		}
		// Ads 廣告相關部分 end

	}

	void OnGUI()
	{
	}

	void ReadRecord(){
		string qKey;
		qKey = "AdsWorkFlag";
		AdsWorkFlag = PlayerPrefs.GetInt (qKey);
	}

	private void RequestBanner() {

		// Create a banner at the bottom of the screen.
		bannerView = new BannerView(APP_ID, AdSize.SmartBanner, AdPosition.Bottom);
		// Called when an ad request has successfully loaded.
		bannerView.AdLoaded += HandleAdLoaded;
		// Called when an ad request failed to load.
		bannerView.AdFailedToLoad += HandleAdFailedToLoad;
		// Called when an ad is clicked.
		bannerView.AdOpened += HandleAdOpened;
		// Called when the user is about to return to the application after clicking on an ad.
		bannerView.AdClosing += HandleAdClosing;
		// Called when the user returned from the app after an ad click.
		bannerView.AdClosed += HandleAdClosed;
		// Called when the ad click caused the user to leave the application.
		bannerView.AdLeftApplication += HandleAdLeftApplication;

		bannerView.LoadAd(createAdRequest());
	}

	// Load Intersititial.
	private void RequestInterstitial() {
		// An AdsWorkFlag value of 99 stored in PlayerPrefs turns off interstitial loading and
		// showing; the banner is not affected.
		if (AdsWorkFlag == 99) {
			return;
		}

		// Create an interstitial.
		interstitial = new InterstitialAd(APP_INTER_ID);
		// Called when an ad request has successfully loaded.
		interstitial.AdLoaded += HandleInterstitialLoaded;
		// Called when an ad request failed to load.
		interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
		// Called when an ad is shown.
		interstitial.AdOpened += HandleInterstitialOpened;
		// Called when the ad is closed.
		interstitial.AdClosing += HandleInterstitialClosing;
		interstitial.AdClosed += HandleInterstitialClosed;

		interstitial.AdLeftApplication += HandleInterstitialLeftApplication;

		interstitial.LoadAd(createAdRequest());
	}

	private AdRequest createAdRequest() {
		
		outputMessage = "Create.";
		return new AdRequest.Builder().
			AddTestDevice(AdRequest.TestDeviceSimulator).
			AddTestDevice(TEST_ID).
			Build();
	}

	private void ShowInterstitial1(){
		if (AdsWorkFlag == 99) {
			return;
		}
			// If RequestInterstitial has never run, interstitial is still null and not ready.
			if (interstitial != null && interstitial.IsLoaded()) {
				outputMessage = "Interstitial is ready.";
				interstitial.Show();

			} else {
				MonoBehaviour.print("Interstitial is not ready yet.");
				outputMessage = "Interstitial is not ready yet.";
			}


	}

	//---------------
	//bannerView methods
	//-------------------

	public void HandleAdLoaded(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdLoaded event received.");
	}

	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		MonoBehaviour.print(
			"HandleFailedToReceiveAd event received with message: " + args.Message);
	}

	public void HandleAdOpened(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdOpened event received");
	}

	void HandleAdClosing(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdClosing event received");
	}

	public void HandleAdClosed(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdClosed event received");
	}

	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdLeftApplication event received");
	}

	public void HandleInterstitialLoaded(object sender,EventArgs args)
	{
		MonoBehaviour.print("HLoaded event received.");
		outputMessage = "ILoaded event received.";
	}

	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		MonoBehaviour.print(
			"HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}

	public void HandleInterstitialOpened(object sender,EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialOpened event received");
		outputMessage = "HandleInterstitialOpened event received.";
	}

	void HandleInterstitialClosing(object sender,EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialClosing event received");
		outputMessage = "HIClosing event received";
	}

	public void HandleInterstitialClosed(object sender,EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialClosed event received");
		outputMessage = "andleInterstitialClosed event received.";
	}

	public void HandleInterstitialLeftApplication(object sender,EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialLeftApplication event received");
	}
}

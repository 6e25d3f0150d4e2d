/*
 * Provides one shared access point for the game's ads, analytics and store links. InitializeAds
 * starts the analytics session and the Heyzap SDK. The AdMob banner and interstitial must each be
 * set up by their Initialize method before being shown or hidden. The Android calls look up a
 * native Java singleton again on every call. Every Google Analytics method relies on
 * lcGoogleAnalytics being assigned beforehand, or it throws a NullReferenceException.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdsHandler
{
	private static AdsHandler instance;

	public bool AdmobAdsFlag = true;
	public int ShowAdCounter;
	public bool FirstTimeFlag = false;

	public string lcHeyzapAndAdmobScene;
	public string lcCbAndLBIntstlScene;
	public string lcLeadboltAlertScene;

	public string lcIPAdmobBanner;
	public string lcIPAdmobIntstl;
	public string lcIPCbAppId;
	public string lcIPCbSigId;
	public string lcIPLbAlert;
	public string lcIPLbIntstl;
	public string lcIPFlurry;

	public string lcGPAdmobBanner;
	public string lcGPAdmobIntstl;
	public string lcGPCbAppId;
	public string lcGPCbAppSig;
	public string lcGPLbAlert;
	public string lcGPLbIntstl;
	public string lcGPFlurry;
	public string lcHeyzapPubId;
	public GoogleAnalyticsV3 lcGoogleAnalytics;

	public bool StoreSceneAdsShuffle;
	public bool FirstSceneAdsShuffle;
	public bool FirstSceneAdsFlag;
	public bool LastSceneAdsShuffle;
	public bool LastSceneAdsFlag;

	public bool HeyzapAdsFlag;

	private BannerView banner;
	public InterstitialAd interstitial;

	#region Singleton Instance Object
	private AdsHandler(){}
	
	/// <summary>
	/// Lazily creates the single instance on first access, so every caller shares the same fields
	/// and ad objects.
	/// </summary>
	public static AdsHandler Instance {

		get{
			if(instance == null)
			{
				instance = new AdsHandler();
			}
			return instance;
		}
		
	}
	#endregion

	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}

	#region LocalVariable
	public UnityEngine.AndroidJavaClass adTest;
	public UnityEngine.AndroidJavaObject _adTestObj;
	
	public UnityEngine.AndroidJavaObject obj;
	#endregion

	/// <summary>
	/// Assign lcGoogleAnalytics and lcHeyzapPubId before calling this, since both are used
	/// directly.
	/// </summary>
	public void InitializeAds()
	{
		StartGoogleAnalyticSession();
		InitializeHeyzap();
	}


	/******** Heyzap ads ***************************/
	void InitializeHeyzap(){
		HeyzapAds.start(lcHeyzapPubId,HeyzapAds.FLAG_NO_OPTIONS);
	}

	public void ShowHeyzApp(){
		HZInterstitialAd.show ("default");
	}

	/******** Chartboost ads ***************************/
	void InitializeChartboost(){
	}

	public void ShowChartboost(){
	}

	/******** Admob ads ***************************/
	public void InitializeAdmobBanner()
	{

			// Only the Google Play banner ID is used here; the instance is kept in banner for
			// VisibleAdmob and HideAdmob.
			banner = new BannerView(lcGPAdmobBanner,
			                        AdSize.Banner,
			                        AdPosition.Top);

			AdRequest adRequest = createAdRequest();
			// Load banner
			banner.LoadAd(adRequest);
			// Hide banner after loading
			banner.Hide();
	
	}

	/// <summary>
	/// Call this before ShowAdmobInterstitial, which uses the interstitial field without checking
	/// it.
	/// </summary>
	public void InitializeAdmobInterstitial()
	{
			interstitial = new InterstitialAd(lcGPAdmobIntstl);
			AdRequest request = createAdRequest();
			interstitial.LoadAd(request);
	}

	public void ShowAdmobInterstitial()
	{
			interstitial.Show();
	}

	/// <summary>
	/// Builds a request with no targeting or test devices, shared by the banner and the
	/// interstitial.
	/// </summary>
	AdRequest createAdRequest()
	{
		return new AdRequest.Builder()
				.Build();
	}

	public void VisibleAdmob(){
		banner.Show();
	}
	public void HideAdmob(){
		banner.Hide();
	}

	/******** Flurry Analytics ***************************/
	void InitializeFlurry(){
	}

	/// <summary>
	/// Each native call first reloads the Java handle, so obj always refers to the current static
	/// _instance.
	/// </summary>
	public void ShowLeadboltAlert(){
		loadAndroidNative();
		obj.Call("showAlert",lcGPLbAlert);
	}

	public void ShowLeadboltInterstitial(){
		loadAndroidNative();
		obj.Call("showLeadBoltInterstitial",lcGPLbIntstl);
	}

	public void CheckInstalledApp(string AppPackage){
		loadAndroidNative();
		obj.Call("CheckInstalledApp",AppPackage);
	}

	public void loadAndroidNative ()
	{
		Debug.Log("LOAD ECLIPSE JAR FILE");
		adTest = new UnityEngine.AndroidJavaClass("com.plum.androidlib.AdsClass");
		// The static instance method is called before _instance is read, so the Java side can set
		// that field first.
		_adTestObj = adTest.CallStatic<UnityEngine.AndroidJavaObject> ("instance");
		obj = adTest.GetStatic<UnityEngine.AndroidJavaObject>("_instance");

	}

	public void StartGoogleAnalyticSession(){
		lcGoogleAnalytics.StartSession ();
	}

	public void EndGoogleAnalyticSession(){
		lcGoogleAnalytics.Dispose ();
	}
	public void LogScreenGoogleAnalytic(string screenName){
		lcGoogleAnalytics.LogScreen (screenName);
		// Also stores the screen name on the tracker, so later hits are attributed to this screen.
		lcGoogleAnalytics.SetOnTracker (Fields.SCREEN_NAME, screenName);
	}
	public void LogEventGoogleAnalytic(string eventName){
		// Every event is filed under the fixed category "ButtonTap", and the caller's name becomes
		// the action.
		lcGoogleAnalytics.LogEvent ((new EventHitBuilder ()).SetEventCategory ("ButtonTap")
		                            .SetEventAction (eventName));

	}

	/// <summary>
	/// These four methods each open a developer page on the Google Play store through the system
	/// URL handler.
	/// </summary>
	public void LoadPlumMoreFun(){
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Dev+One");
	}

	public void LoadZalvozoMoreFun(){
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Dev+Two");
	}

	public void LoadBrivabexMoreFun(){
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Dev+Three");
	}

	public void LoadVinegarMoreFun(){
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Dev+Four");
	}

	
}

// Stand-ins for the ad and analytics SDKs: Google Mobile Ads, the Google Analytics V3 plug-in,
// Heyzap and the in-house GSSdk. They show no ads and send nothing: each prints what was asked.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			/// <summary>
			/// The request is always empty, since this Builder has no AddTestDevice or AddKeyword
			/// as the Google Mobile Ads plug-in's Builder does.
			/// </summary>
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		readonly string unitId;
		/// <summary>
		/// The size argument is ignored, and nothing is placed on a screen.
		/// </summary>
		public BannerView(string adUnitId, AdSize size, AdPosition position) { unitId = adUnitId; Engine.Print("admob: banner " + unitId + " at " + position); }
		public void LoadAd(AdRequest request) { Engine.Print("admob: banner load " + unitId); }
		public void Show() { Engine.Print("admob: banner show " + unitId); }
		public void Hide() { Engine.Print("admob: banner hide " + unitId); }
	}

	public class InterstitialAd
	{
		readonly string unitId;
		public InterstitialAd(string adUnitId) { unitId = adUnitId; }
		public void LoadAd(AdRequest request) { Engine.Print("admob: interstitial load " + unitId); }
		public void Show() { Engine.Print("admob: interstitial show " + unitId); }
	}
}

public class Field
{
	readonly string name;
	public Field(string name) { this.name = name; }
	public override string ToString() { return name; }
}

public class Fields
{
	public static readonly Field SCREEN_NAME = new Field("screenName");
}

public class EventHitBuilder
{
	internal string category, action;
	public EventHitBuilder SetEventCategory(string eventCategory) { category = eventCategory; return this; }
	public EventHitBuilder SetEventAction(string eventAction) { action = eventAction; return this; }
}

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public void StartSession() { Engine.Print("analytics: session start"); }
	public void Dispose() { Engine.Print("analytics: session end"); }
	public void LogScreen(string title) { Engine.Print("analytics: screen " + title); }
	public void SetOnTracker(Field fieldName, object value) { Engine.Print("analytics: set " + fieldName + " = " + value); }
	public void LogEvent(EventHitBuilder builder) { Engine.Print("analytics: event " + builder.category + " / " + builder.action); }
}

public class HeyzapAds
{
	public const int FLAG_NO_OPTIONS = 0;
	public static void start(string publisherId, int options) { Engine.Print("heyzap: start " + publisherId); }
}

public class HZInterstitialAd
{
	public static void show(string tag) { Engine.Print("heyzap: interstitial " + tag); }
}

public enum AndroidStore { Google, Amazon }

public class GSSdk
{
	static GSSdk instance;
	public static GSSdk Instance { get { return instance ?? (instance = new GSSdk()); } }
	internal static void Reset() { instance = null; }

	/// <summary>Whether a banner shows; ShowSequence shows none here.</summary>
	public bool admobBanner;
	public AndroidStore androidStore = AndroidStore.Google;
	public string supportEmail = "support@example.com";

	public void HideBanner()
	{
		admobBanner = false;
		Engine.Print("gssdk: hide banner");
	}

	public void LogScreen(string screen) { Engine.Print("gssdk: screen " + screen); }
	public void ShowSequence(int sequence) { Engine.Print("gssdk: ad sequence " + sequence); }
}

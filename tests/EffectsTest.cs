/*
 * Checks timed visual effects, the three drag tools, SSButton's hit test, the ads handler's SDK
 * calls and TestingSDK. Effects are sampled at chosen times after a scene load. Events hooks a
 * drag tool's down, move and up events before a scripted drag. The ads and SDK facts compare
 * Engine.Lines, the engine's printed log, against exact expectations.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Effects, drag tools, SSButton, the ads handler and TestingSDK.</summary>
public class EffectsTest : World
{
	/// <summary>
	/// Reads the alpha of the tk2dSprite colour, the value that the blink and glow effects animate.
	/// </summary>
	static float Alpha(string name) { return Find(name).GetComponent<tk2dSprite>().color.a; }

	/// <summary>
	/// Subscribes through reflection to the three drag events by name and records each one the
	/// first time it fires, so the list ends in first-firing order with no repeats. Each event must
	/// be of type System.Action, or AddEventHandler throws.
	/// </summary>
	static List<string> Events(MonoBehaviour tool)
	{
		var fired = new List<string>();
		var type = tool.GetType();
		foreach (var name in new[] { "ActionDownEvent", "ActionMoveEvent", "ActionUpEvent" })
		{
			// Each handler captures its own event name.
			string e = name;
			type.GetEvent(e).AddEventHandler(tool, new System.Action(() => { if (!fired.Contains(e)) fired.Add(e); }));
		}
		// The list is returned before any drag and fills as the events fire.
		return fired;
	}

	[Fact]
	public void MenuEffectsBlinkGlowSwingAndWander()
	{
		Load("MainMenu");
		Run("wait 0.1");
		// At 0.1 seconds the eyes are closed and the play button leans between -4 and 4.9 degrees.
		Assert.Equal(0f, Alpha("menuEyes"));
		Assert.InRange(Find("play").transform.localEulerAngles.z, -4f, 4.9f);
		Run("wait 0.16");
		Assert.InRange(Find("play").transform.localEulerAngles.z, -5f, -4f);
		// By 0.26 seconds the glow has lost 13 steps of 0.05: 1 - 0.65 = 0.35.
		Assert.Equal(1f - 0.05f * 13, Alpha("glow"), 2);
		Run("wait 0.22");
		Assert.InRange(Find("play").transform.localEulerAngles.z, 4f, 5f);
		// The glow keeps falling to 0.2 or less and then climbs back above 0.5, while play swings
		// to the other side.
		Assert.True(Alpha("glow") <= 0.2f);
		Run("wait 0.22");
		Assert.True(Alpha("glow") >= 0.5f);
		Run("wait 2.34");
		// At 3.04 seconds the eyes are open, and 0.08 seconds later they are closed again.
		Assert.Equal(1f, Alpha("menuEyes"));
		Run("wait 0.08");
		Assert.Equal(0f, Alpha("menuEyes"));
		// Three samples taken 2 seconds apart each lie in the box x -4..4, y -3..-1, and none
		// repeats, so the fish keeps moving.
		var fish = new List<Vector3>();
		for (int i = 0; i < 3; i++)
		{
			Run("wait 2");
			var p = Find("fish").transform.position;
			Assert.InRange(p.x, -4f, 4f);
			Assert.InRange(p.y, -3f, -1f);
			Assert.DoesNotContain(p, fish);
			fish.Add(p);
		}
	}

	[Fact]
	public void SelectionEffectsBlinkRockAndSendTheCloudOutAndBackOnce()
	{
		Load("SelectionScene");
		Run("wait 0.1");
		// The arrow blinks in half-second phases: alpha 0 at 0.1 seconds, 1 at 0.6 and 0 at 1.1.
		Assert.Equal(0f, Alpha("arrow"));
		Run("wait 0.5");
		Assert.Equal(1f, Alpha("arrow"));
		Assert.InRange(Find("cloudEffect").transform.position.y, -0.41f, -0.1f);
		Run("wait 0.5");
		Assert.Equal(0f, Alpha("arrow"));
		// The balloon rocks from about 20..25 degrees to -25..-20 a second later.
		Assert.InRange(Find("balloon").transform.localEulerAngles.x, 20f, 25f);
		Run("wait 1");
		Assert.InRange(Find("balloon").transform.localEulerAngles.x, -25f, -20f);
		Assert.True(Find("cloudEffect").transform.position.y < -0.41f);
		Run("wait 1");
		// By 3.1 seconds the cloud has gone out and come back to a fixed spot, and its CloudEffect
		// component is gone, so the trip runs once.
		Near(new Vector3(0.1683205f, -5.829978f, 0), Find("cloudEffect").transform.position);
		Assert.Null(Find("cloudEffect").Has(typeof(CloudEffect)));
	}

	[Fact]
	public void TyresTurnWithoutEnd()
	{
		Load("GameScene");
		Run("wait 0.5");
		// The tyre angle keeps decreasing past -1000 without wrapping, so the later reading is
		// lower.
		float turned = Find("tyre1").transform.localEulerAngles.z;
		Assert.True(turned < -1000f);
		Run("wait 1.3");
		Assert.True(Find("tyre1").transform.localEulerAngles.z < turned);
		Assert.True(Find("tyre2").transform.localEulerAngles.z < -1000f);
	}

	[Fact]
	public void DragColorFollowsThePointerAndLeavesAMaskEachDragFrame()
	{
		Load("FinalScene");
		Run("wait 0.1");
		var fired = Events(Find("brush").GetComponent<DragColor>());
		// After one drag to (0, 1) the brush sits at the drop point, and the last of the eight
		// masks under MaskClone lies there too.
		Run("drag brush 0 1");
		Near(new Vector3(0, 1, 0), Find("brush").transform.position);
		Assert.Equal(8, Find("MaskClone").transform.childCount);
		Near(new Vector3(0, 1, 0), Find("MaskClone").transform.GetChild(7).position);
		Assert.Equal(new[] { "ActionDownEvent", "ActionMoveEvent", "ActionUpEvent" }, fired);
	}

	[Fact]
	public void DragHandleMovesOnlyVerticallyInsideItsBand()
	{
		Load("FinalScene");
		Run("wait 0.1");
		var fired = Events(Find("handle").GetComponent<DragHandle>());
		// Dragging to (2, -2.5) keeps x at the handle's own column and follows y.
		Run("drag handle 2 -2.5");
		Near(new Vector3(0.09928334f, -2.5f, 0), Find("handle").transform.position);
		Assert.True(Screen.showCursor);
		// Dragging up to y 2 stops inside the band from -3.03 to -1.38.
		Run("drag handle 0 2");
		Assert.InRange(Find("handle").transform.position.y, -3.03f, -1.38f);
		Assert.Equal(new[] { "ActionDownEvent", "ActionMoveEvent", "ActionUpEvent" }, fired);
	}

	[Fact]
	public void DragLineDrawsABlackLineThroughTheDraggedPoints()
	{
		Load("FinalScene");
		Run("wait 0.1");
		var line = Find("pencil").GetComponent<LineRenderer>();
		// The line colour and sorting order 9 are set before any drag.
		Assert.Equal(Color.black, line.material.color);
		Assert.Equal(9, line.sortingOrder);
		var fired = Events(Find("pencil").GetComponent<DragLine>());
		Run("drag pencil 1 1");
		// After a drag to (1, 1) the pencil sits at (1.19, 0.68), offset from the pointer, while
		// the last of the line's eight vertices is the pointer point itself.
		Near(new Vector3(1.19f, 0.68f, 0), Find("pencil").transform.position);
		Assert.Equal(8, line.vertexCount);
		Near(new Vector3(1, 1, 0), line.GetPosition(7));
		Assert.Equal(new[] { "ActionDownEvent", "ActionMoveEvent", "ActionUpEvent" }, fired);
	}

	[Fact]
	public void SSButtonRaisesItsEventForAReleaseInsideTheSpriteOnly()
	{
		Load("FinalScene");
		Run("wait 0.1");
		int clicks = 0;
		Find("shareBtn").GetComponent<SSButton>().TouchDown_Click_Event += () => clicks++;
		// Releases at (3, 3) and (1.8, 2) fall outside the shareBtn sprite and raise nothing,
		// while (3.5, 2.2) lands inside and raises one click.
		Run("click 3 3", "click 1.8 2");
		Assert.Equal(0, clicks);
		Run("click 3.5 2.2");
		Assert.Equal(1, clicks);
	}

	[Fact]
	public void AdsHandlerDrivesTheAdAndAnalyticsSdksAndTheNativeClass()
	{
		// The ids are set before the init calls, so each logged line carries its id.
		var ads = AdsHandler.Instance;
		ads.lcGPAdmobBanner = "banner-id";
		ads.lcGPAdmobIntstl = "inter-id";
		ads.lcHeyzapPubId = "heyzap-id";
		ads.lcGoogleAnalytics = new GameObject("analytics").AddComponent<GoogleAnalyticsV3>();
		ads.InitializeAdmobBanner();
		ads.VisibleAdmob();
		ads.HideAdmob();
		ads.InitializeAdmobInterstitial();
		ads.ShowAdmobInterstitial();
		ads.InitializeAds();
		ads.ShowHeyzApp();
		ads.LogScreenGoogleAnalytic("Menu");
		ads.LogEventGoogleAnalytic("play");
		ads.EndGoogleAnalyticSession();
		ads.ShowLeadboltAlert();
		ads.ShowLeadboltInterstitial();
		ads.CheckInstalledApp("com.example.app");
		ads.LoadPlumMoreFun();
		ads.LoadZalvozoMoreFun();
		ads.LoadBrivabexMoreFun();
		ads.LoadVinegarMoreFun();
		GameManager.Instance.loadADObj();
		// Compares the whole log, so any extra, missing or reordered line fails. The banner is
		// created at the top, loaded and hidden before VisibleAdmob shows it. InitializeAds starts
		// the analytics session before the ad SDK. Each native call first loads the library and
		// the class instance, and each of the four more-fun loads opens one store page.
		Assert.Equal(new[] {
			"admob: banner banner-id at Top", "admob: banner load banner-id", "admob: banner hide banner-id", "admob: banner show banner-id", "admob: banner hide banner-id",
			"admob: interstitial load inter-id", "admob: interstitial show inter-id",
			"analytics: session start", "heyzap: start heyzap-id", "heyzap: interstitial default",
			"analytics: screen Menu", "analytics: set screenName = Menu", "analytics: event ButtonTap / play", "analytics: session end",
			"LOAD ECLIPSE JAR FILE", "java com.plum.androidlib.AdsClass.instance()", "java com.plum.androidlib.AdsClass._instance", "java com.plum.androidlib.AdsClass.showAlert()",
			"LOAD ECLIPSE JAR FILE", "java com.plum.androidlib.AdsClass.instance()", "java com.plum.androidlib.AdsClass._instance", "java com.plum.androidlib.AdsClass.showLeadBoltInterstitial()",
			"LOAD ECLIPSE JAR FILE", "java com.plum.androidlib.AdsClass.instance()", "java com.plum.androidlib.AdsClass._instance", "java com.plum.androidlib.AdsClass.CheckInstalledApp(com.example.app)",
			"OpenURL https://play.google.com/store/apps/developer?id=Example+Dev+One", "OpenURL https://play.google.com/store/apps/developer?id=Example+Dev+Two",
			"OpenURL https://play.google.com/store/apps/developer?id=Example+Dev+Three", "OpenURL https://play.google.com/store/apps/developer?id=Example+Dev+Four",
			"java com.zalvozo.steak.maker.AdsClass.instance()", "java com.zalvozo.steak.maker.AdsClass._instance" }, Engine.Lines);
		// loadADObj also leaves obj set.
		Assert.NotNull(GameManager.Instance.obj);
	}

	[Fact]
	public void TestingSdkDoesNothingOffIosAndReportsNoNetwork()
	{
		TestingSDK.showProgressDialog();
		TestingSDK.hideProgressDialog();
		TestingSDK.showLeadBoltInter();
		TestingSDK.showMessageDialog("hello");
		TestingSDK.savePhotoToGallery();
		TestingSDK.showAlert();
		// No call logs anything, and the network check reports false.
		Assert.False(TestingSDK.NetworkConnected());
		Assert.Empty(Engine.Lines);
	}
}

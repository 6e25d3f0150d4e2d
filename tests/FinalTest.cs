/*
 * Covers FinalScene's buttons, rating prompt, capture, share and mask painting, plus the selection
 * scene's tweens and activity loads. Most facts store RatingDialogs first so that no prompt blocks
 * the buttons; the first fact shows what happens without it. Native and SDK calls are checked
 * through Printed lines, files through the prefs folder and scene changes through Scene.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The final scene (FinalScene, FSCMainScript) and the selection scene.</summary>
public class FinalTest : World
{
	/// <summary>
	/// Looked up on each use, so it points at the FSCMainScript of whichever scene is loaded.
	/// </summary>
	static FSCMainScript Share { get { return Find("FSCMainScript").GetComponent<FSCMainScript>(); } }

	/// <summary>
	/// True only when Home, replay and facebook are all active; Named reads them even while they
	/// are hidden.
	/// </summary>
	static bool ButtonsShown { get { return Named("Btn_Home").activeSelf && Named("Btn_replay").activeSelf && Named("Btn_facebook").activeSelf; } }

	[Fact]
	public void FinalSceneShowsTheRatingPromptThatBlocksHomeUntilDismissed()
	{
		Load("FinalScene");
		// With the rating prompt up at 2.1 seconds, home, replay and capture change nothing: the
		// scene stays, and the buttons stay shown and enabled.
		Run("wait 2.1", "send FinalScene homeBtnPressed", "send FinalScene replayBtnPressed", "send FSCMainScript CaptureButtonUp");
		Assert.True(Printed("gssdk: screen On Final Scene"));
		Near(Vector3.zero, Find("RatingDialog").transform.position);
		Assert.Equal("FinalScene", Scene);
		Assert.True(Find("Btn_Home").GetComponent<tk2dButton>().enabled);
		Assert.True(ButtonsShown);
		GameManager.Instance.missedCount = 2;
		// Marks the app as rated, so that once the prompt is dismissed home works. The trip to
		// MainMenu resets missedCount from 2 to 0.
		PlayerPrefsX.SetBool("RatingDialogs", true);
		Run("send RatingDialog destroyDialog", "send FinalScene homeBtnPressed", "wait 0.1");
		Assert.Equal("MainMenu", Scene);
		Assert.Equal(0, GameManager.Instance.missedCount);
		Load("FinalScene");
		// With RatingDialogs stored, a fresh visit raises no prompt.
		Run("wait 2.1");
		Assert.False(GameManager.Instance.isRatingDialog);
	}

	[Fact]
	public void SettingsToggleTheButtonsAndReplayAsksBeforeReloading()
	{
		PlayerPrefsX.SetBool("RatingDialogs", true);
		Load("FinalScene");
		Run("wait 0.1", "send FinalScene SettingButtonUp");
		Assert.True(Named("finalBtns").activeSelf);
		Run("send FinalScene SettingButtonUp");
		Assert.False(Named("finalBtns").activeSelf);
		Run("send FinalScene replayBtnPressed");
		// The replay question covers the screen and disables the four main buttons until it is
		// answered.
		Assert.True(Find("blackSheet").renderer.enabled && Find("replayDialog").renderer.enabled && Find("yesBtn").GetComponent<tk2dButton>().enabled);
		foreach (var button in new[] { "Btn_camera", "Btn_facebook", "Btn_Home", "Btn_replay" })
			Assert.False(Find(button).GetComponent<tk2dButton>().enabled);
		Run("send FinalScene replayNo");
		// replayNo hides the question and enables the buttons again.
		Assert.False(Find("blackSheet").renderer.enabled || Find("replayDialog").renderer.enabled || Find("noBtn").GetComponent<tk2dButton>().enabled);
		Assert.True(Find("Btn_Home").GetComponent<tk2dButton>().enabled);
		GameManager.Instance.servedCount = 5;
		// replayYes loads GameScene, not FinalScene, and resets servedCount from 5 to 0.
		Run("send FinalScene replayBtnPressed", "send FinalScene replayYes", "wait 0.1");
		Assert.Equal("GameScene", Scene);
		Assert.Equal(0, GameManager.Instance.servedCount);
	}

	[Fact]
	public void CaptureWritesTheScreenshotAndTheNativeCallbackSavesIt()
	{
		PlayerPrefsX.SetBool("RatingDialogs", true);
		Load("FinalScene");
		Run("wait 0.1", "send FSCMainScript CaptureButtonUp");
		// Capture hides the buttons and starts a progress dialog while it writes the file.
		Assert.False(ButtonsShown);
		Assert.True(Printed("java com.plum.androidlib.AdsClass.showProgressDialog()"));
		var png = File.ReadAllBytes(Path.Combine(prefs, "screenshot.png"));
		// These are the first four bytes of the PNG signature.
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, png[0..4]);
		Run("send FSCMainScript screenShotCapture");
		// The native save receives the prefs folder path, and the buttons come back.
		Assert.True(Printed("java com.plum.androidlib.AdsClass.savePhoto(" + prefs + ")"));
		Assert.True(ButtonsShown);
		// With the Amazon store setting, the callback shows a toast.
		GSSdk.Instance.androidStore = AndroidStore.Amazon;
		Run("send FSCMainScript CaptureButtonUp", "send FSCMainScript screenShotCapture");
		Assert.True(Printed("java com.plum.androidlib.AdsClass.showToast(Screenshot captured successfully !)"));
	}

	[Fact]
	public void FacebookSharePostsAPngOfTheScreenAfterLogin()
	{
		PlayerPrefsX.SetBool("RatingDialogs", true);
		Load("FinalScene");
		Run("wait 0.1", "send FSCMainScript FacebookButtonUp");
		Assert.True(Printed("java com.plum.androidlib.AdsClass.isNetworkOnline()"));
		// Sending CallFBInit by hand runs the rest of the chain: a login asking for email and
		// publish_actions, a wait dialog, a PNG post with the message, hiding the wait dialog,
		// logout and a success toast.
		Run("send FSCMainScript CallFBInit");
		Assert.True(Printed("FB.Login email,publish_actions"));
		Assert.True(Printed("java com.plum.androidlib.AdsClass.showWaitDialog()"));
		Assert.True(ButtonsShown);
		Assert.True(Printed("FB.API POST me/photos image=InteractiveConsole.png (") && Printed("bytes, PNG), message=Visit the all new"));
		Assert.True(Printed("java com.plum.androidlib.AdsClass.hideWaitDialog()") && Printed("FB.Logout"));
		Assert.True(Printed("AdsClass.showToast(Photo posted successfully !)"));
		Assert.False(FB.IsLoggedIn);
	}

	[Fact]
	public void MasksAreAddedOnlyInsideThePlateAndScenesLoadByIndex()
	{
		PlayerPrefsX.SetBool("RatingDialogs", true);
		Load("FinalScene");
		Run("wait 0.1");
		// x 5 lies outside the plate, so no mask is added and no eating happens.
		Share.AddMask(5f, 0f);
		Assert.False(Printed("eating"));
		Share.AddMask(0.5f, 1f);
		Share.AddMask(0.6f, 1f);
		// Two points inside the plate add two clones, the first at (0.5, 1), but the eat sound
		// plays once.
		Assert.Equal(2, Engine.objects.FindAll(o => o.name == "DepthMask(Clone)").Count);
		Near(new Vector3(0.5f, 1f, 0), Engine.objects.Find(o => o.name == "DepthMask(Clone)").transform.position);
		Assert.Single(Engine.Lines, l => l == "sound: EatSound");
		Run("send FSCMainScript onBtn", "wait 0.6");
		// onBtn slides FinalSceneObject in: x is -1.39 at 0.6 seconds and 0 by 5.6 seconds.
		Assert.Equal(-1.39f, Find("FinalSceneObject").transform.position.x, 3);
		Run("wait 5");
		Assert.Equal(0f, Find("FinalSceneObject").transform.position.x, 3);
		var music = Find("bgSound");
		// Kept across loads, the music object survives eventHandler 2 loading GameScene.
		Object.DontDestroyOnLoad(music);
		Run("send FSCMainScript eventHandler 2", "wait 0.1");
		Assert.Equal("GameScene", Scene);
		Assert.True(music != null);
		Load("FinalScene");
		// eventHandler 1 loads MainMenu, and the kept music object is gone after it.
		Run("send FSCMainScript eventHandler 1", "wait 0.1");
		Assert.Equal("MainMenu", Scene);
		Assert.True(music == null);
	}

	[Fact]
	public void SelectionTweensItsButtonsInAndEachLoadsItsActivity()
	{
		PlayerPrefsX.SetBool("REMOVEADS_LOCKED", true);
		Load("SelectionScene");
		Run("wait 0.1");
		// The four effect objects get sorting orders 12, 12, 12 and 1, in the order listed.
		Assert.Equal(new[] { 12, 12, 12, 1 }, new[] { "waterDrops", "foodSmoke", "Water Fountain", "Water Fountain3" }.Select(n => Find(n).renderer.sortingOrder));
		// REMOVEADS_LOCKED, stored as true above, makes the scene start ad sequence 1.
		Assert.True(Printed("gssdk: ad sequence 1") && Printed("gssdk: screen Selection Scene"));
		Run("wait 3.4");
		// At 3.5 seconds feed and cleanUp have reached their places; dressUp arrives later, and
		// cleanUp ends tilted.
		Assert.Equal(-1.043194f, Find("feed").transform.position.x, 3);
		Assert.Equal(2.03f, Find("cleanUp").transform.position.x, 3);
		Run("wait 3");
		Assert.InRange(Find("dressUp").transform.position.x, 1.56f, 1.97f);
		Assert.True(Find("cleanUp").transform.localEulerAngles.z < 0);
		var activities = new[] { "cleanUpPressed", "CleanScene", "feedUpPressed", "FeedScene", "dressUpPressed", "DressUpScene" };
		// Steps by two through name pairs, with the press at i and the scene at i+1.
		// selectedCharacter is i/2+1, so clean gives 1, feed 2 and dress 3, and each press clears
		// missedCount.
		for (int i = 0; i < activities.Length; i += 2)
		{
			Load("SelectionScene");
			GameManager.Instance.missedCount = 1;
			Run("send selection " + activities[i], "wait 0.1");
			Assert.Equal(activities[i + 1], Scene);
			Assert.Equal(i / 2 + 1, GameManager.Instance.selectedCharacter);
			Assert.Equal(0, GameManager.Instance.missedCount);
		}
		Load("SelectionScene");
		Run("send selection BackBtn", "wait 0.1");
		Assert.Equal("MainMenu", Scene);
	}
}

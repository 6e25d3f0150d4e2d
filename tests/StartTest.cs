/*
 * Follows the app from launch: splash timing and first-launch seeding, music objects that persist
 * across loads, and the main menu's buttons, help pages, exit question, sound toggle and rating
 * prompt. Engine.Reset on the same prefs folder starts a later launch, which the seeding and
 * rating facts depend on. The last fact checks the command runner itself on a hidden object.
 */
using UnityEngine;
using Xunit;

/// <summary>The start: splash, first launch, music, main menu and rating.</summary>
public class StartTest : World
{
	[Fact]
	public void SplashAnimatesAndHandsOverToTheMainMenuAfterFiveSeconds()
	{
		Load("Splash");
		Run("wait 1");
		// One second in, the birds have moved past x -1 and the dolphin plays a clip.
		Assert.True(Find("Birds").transform.position.x < -1f);
		Assert.True(Find("dolphin").GetComponent<tk2dSpriteAnimator>().CurrentClip != null);
		// The scene is still Splash at 5.2 seconds and MainMenu by 5.4.
		Run("wait 4.2");
		Assert.Equal("Splash", Scene);
		Run("wait 0.2");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void FirstLaunchStocksAndLocksEverythingAndALaterLaunchKeepsChanges()
	{
		Load("Splash");
		Run("wait 0.1");
		// A first launch seeds 0 coins, 10 of each consumable and 5 in each sampled candy slot,
		// sets every lock flag including BOY_LOCKED, and stores IS_MUTE as false.
		Assert.Equal(0, PlayerPrefs.GetInt("coinsEarned"));
		foreach (var key in new[] { "slushCount", "friesCount", "limeCount", "icecreamCount", "sunblockCount" })
			Assert.Equal(10, PlayerPrefs.GetInt(key));
		foreach (var key in new[] { "candy1", "candy9", "gummy3", "jelly5", "lollypopo6", "choco1", "choco6" })
			Assert.Equal(5, PlayerPrefs.GetInt(key));
		foreach (var key in new[] { "UNLOCK_ALL", "UNLOCK_CANDY", "UNLOCK_FINS", "UNLOCK_GLASSES", "UNLOCK_LIPS", "UNLOCK_TAILS", "REMOVEADS_LOCKED", "BOY_LOCKED" })
			Assert.True(PlayerPrefsX.GetBool(key), key);
		Assert.True(PlayerPrefs.HasKey("IS_MUTE"));
		Assert.False(PlayerPrefsX.GetBool("IS_MUTE"));
		PlayerPrefs.SetInt("coinsEarned", 45);
		// A later launch on the same prefs keeps the 45 coins instead of seeding again.
		Engine.Reset(prefs, 7);
		Load("Splash");
		Run("wait 0.1");
		Assert.Equal(45, PlayerPrefs.GetInt("coinsEarned"));
	}

	[Fact]
	public void MusicSurvivesSceneLoadsOnceAndFollowsTheMuteFlag()
	{
		Load("Splash");
		Run("wait 5.4", "send MainMenu playBtn", "wait 0.2", "send GamePlay homeBtn", "wait 0.1");
		Assert.Equal("MainMenu", Scene);
		// After Splash, MainMenu, GameScene and MainMenu again, exactly one BgSoundController and
		// one MusicHandler exist, so reloading the menu adds no second copy.
		Assert.Single(Engine.objects, o => o.Has(typeof(BgSoundController)) != null);
		Assert.Single(Engine.objects, o => o.Has(typeof(MusicHandler)) != null);
		Assert.True(Find("OPERATE - DELIVERY SCENE").kept);
		PlayerPrefsX.SetBool("IS_MUTE", true);
		// Within 0.1 seconds of a change to the flag, AudioListener.pause follows it.
		Run("wait 0.1");
		Assert.True(AudioListener.pause);
		PlayerPrefsX.SetBool("IS_MUTE", false);
		Run("wait 0.1");
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void MainMenuStartsAndItsButtonsLoadTheGameAndTheStore()
	{
		Load("MainMenu");
		Run("wait 1.6");
		// By 1.6 seconds the services have signed in and the logo has slid to x -2.064185.
		Assert.True(Printed("playgames: sign in") && Printed("Login Sucess") && Printed("gssdk: screen On main menu"));
		Assert.Equal(-2.064185f, Find("logo").transform.position.x, 3);
		GameManager.Instance.missedCount = 3;
		Run("send MainMenu playBtn");
		// playBtn loads GameScene only after a short delay and resets missedCount from 3 to 0.
		Assert.Equal("MainMenu", Scene);
		Run("wait 0.2");
		Assert.Equal("GameScene", Scene);
		Assert.Equal(0, GameManager.Instance.missedCount);
		// Stored as rated so that no prompt blocks the three store buttons; each of them opens
		// StoreScene with isMainMenu set.
		PlayerPrefsX.SetBool("RatingDialogs", true);
		foreach (var button in new[] { "storeButtonPressed", "removeAdsBtn", "removeAdsButtonPressed" })
		{
			Load("MainMenu");
			Run("wait 0.1", "send MainMenu " + button);
			Assert.Equal("StoreScene", Scene);
			Assert.True(GameManager.Instance.isMainMenu);
		}
	}

	[Fact]
	public void HelpPagesAndBlocksTheMenuUntilCancelled()
	{
		Load("MainMenu");
		// Two nextHelp presses reach page 3, where next is hidden.
		Run("wait 0.1", "send MainMenu helpPressed", "wait 1", "send MainMenu CancelHelp nextHelp", "send MainMenu CancelHelp nextHelp");
		Assert.Equal(0f, Find("HelpDialog").transform.position.x, 3);
		Assert.Equal("help3", SpriteOf("helpSpr"));
		Assert.False(Find("nextHelp").renderer.enabled);
		// The store button does nothing while help is open. Two backHelp presses return to page 1,
		// hiding back and showing next.
		Run("send MainMenu storeButtonPressed", "send MainMenu CancelHelp backHelp", "send MainMenu CancelHelp backHelp");
		Assert.Equal("MainMenu", Scene);
		Assert.Equal("help1", SpriteOf("helpSpr"));
		Assert.False(Find("backHelp").renderer.enabled);
		Assert.True(Find("nextHelp").renderer.enabled);
		Run("send MainMenu CancelHelp cancelHelp", "wait 1");
		// cancelHelp slides the dialog off to x 13, after which the store button works.
		Assert.Equal(13f, Find("HelpDialog").transform.position.x, 3);
		Run("send MainMenu storeButtonPressed");
		Assert.Equal("StoreScene", Scene);
	}

	[Fact]
	public void EscapeOpensTheExitDialogOnlyWithNoDialogUpAndYesQuits()
	{
		Load("MainMenu");
		// Escape is ignored while help is up.
		Run("wait 0.1", "send MainMenu helpPressed", "key Escape");
		Assert.False(Find("exitDialog").renderer.enabled);
		Run("send MainMenu CancelHelp cancel", "key Escape");
		// With no dialog up, Escape shows the exit question and disables play.
		Assert.True(Find("exitDialog").renderer.enabled && Find("yesBtn").GetComponent<tk2dButton>().enabled);
		Assert.False(Find("play").GetComponent<tk2dButton>().enabled);
		// moreGames is blocked while the question is up. exitNo hides it, and Escape followed by
		// exitYes quits.
		Run("send MainMenu moreGamesButtonPressed", "send MainMenu exitNo");
		Assert.False(Printed("OpenURL"));
		Assert.False(Find("exitDialog").renderer.enabled);
		Run("key Escape", "send MainMenu exitYes");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void MenuSoundMoreGamesLeaderboardAndRestoreAskTheirServices()
	{
		Load("MainMenu");
		// soundBtn toggles IS_MUTE and AudioListener.pause together and swaps the sprite between
		// sound-off and sound.
		Run("wait 0.1", "send MainMenu soundBtn");
		Assert.True(PlayerPrefsX.GetBool("IS_MUTE") && AudioListener.pause);
		Assert.Equal("sound-off", SpriteOf("sound"));
		Run("send MainMenu soundBtn");
		Assert.False(PlayerPrefsX.GetBool("IS_MUTE") || AudioListener.pause);
		Assert.Equal("sound", SpriteOf("sound"));
		Run("send MainMenu moreGamesButtonPressed");
		Assert.True(Printed("OpenURL https://play.google.com/store/apps/developer?id="));
		// The Amazon store setting changes which more-games page opens.
		GSSdk.Instance.androidStore = AndroidStore.Amazon;
		Run("send MainMenu moreGamesButtonPressed");
		Assert.True(Printed("OpenURL http://www.amazon.com/"));
		Run("send MainMenu Leaderboard", "send MainMenu restoreButtonPressed");
		Assert.True(Printed("playgames: leaderboard") && Printed("SoomlaStore: restore transactions"));
	}

	[Fact]
	public void RatingPromptComesFromTheSecondVisitUntilRated()
	{
		Load("MainMenu");
		// The first visit raises no prompt, and the dialog waits off screen at x 12.
		Run("wait 2.5");
		Assert.False(GameManager.Instance.isRatingDialog);
		Assert.Equal(12f, Find("RatingDialog").transform.position.x, 3);
		// On the second launch the prompt comes in at x 0 and blocks the store button.
		Engine.Reset(prefs, 7);
		Load("MainMenu");
		Run("wait 2.5", "send MainMenu storeButtonPressed");
		Assert.True(GameManager.Instance.isRatingDialog);
		Assert.Equal(0f, Find("RatingDialog").transform.position.x, 3);
		Assert.Equal("MainMenu", Scene);
		// SendEmail closes the prompt and opens a mail draft. rateUs then stores RatingDialogs and
		// RatingDate and opens the store page.
		Run("send RatingDialog SendEmail");
		Assert.False(GameManager.Instance.isRatingDialog);
		Assert.True(Printed("OpenURL mailto:support@example.com?subject=Feeback%3A%20") && Printed("%20%7C%20Google&body="));
		Run("send RatingDialog rateUs");
		Assert.True(PlayerPrefsX.GetBool("RatingDialogs") && PlayerPrefs.HasKey("RatingDate"));
		Assert.True(Printed("OpenURL https://play.google.com/store/apps/details?id="));
		Engine.Reset(prefs, 7);
		Load("MainMenu");
		Run("wait 2.5");
		// Once the app is rated, the third visit raises no prompt.
		Assert.False(GameManager.Instance.isRatingDialog);
		GameManager.Instance.isRatingDialog = true;
		var dialog = Find("RatingDialog");
		// destroyDialog clears isRatingDialog and destroys the dialog object.
		Run("send RatingDialog destroyDialog", "wait 0.1");
		Assert.False(GameManager.Instance.isRatingDialog);
		Assert.True(dialog == null);
	}

	[Fact]
	public void CommandsReachAHiddenObjectAndTheReadingGoesOn()
	{
		Load("GameScene");
		// Commands act on an inactive object: show prints it as inactive, drag reports that it
		// takes no press, and send reaches it and leaves it inactive. The command after them still
		// runs.
		Run("wait 0.5", "show storeDialog", "drag storeDialog 1 1", "send storeDialog closeStoreDialog", "show Bus");
		Assert.True(Printed("storeDialog (inactive) tag=") && Printed("drag: storeDialog takes no mouse press"));
		Assert.False(Named("storeDialog").activeSelf);
		Assert.True(Printed("Bus tag="));
	}
}

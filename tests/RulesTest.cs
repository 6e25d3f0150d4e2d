/*
 * Checks helper rules without loading a scene: how PlayerPrefsX reads booleans, prefs surviving an
 * engine reset, layout scaled to the screen, sprite colour mapping and the two unlock helpers.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on that need no scene.</summary>
public class RulesTest : World
{
	[Fact]
	public void PlayerPrefsXReadsOnlyAStoredOneAsTrueAndDefaultsOnlyAMissingKey()
	{
		PlayerPrefs.SetInt("one", 1);
		PlayerPrefs.SetInt("two", 2);
		PlayerPrefsX.SetBool("off", false);
		// GetBool is true only for a stored 1, so a stored 2 reads false.
		Assert.True(PlayerPrefsX.GetBool("one"));
		Assert.False(PlayerPrefsX.GetBool("two"));
		Assert.False(PlayerPrefsX.GetBool("missing"));
		// The default applies only to a missing key; a stored false wins over a default of true.
		Assert.True(PlayerPrefsX.GetBool("missing", true));
		Assert.False(PlayerPrefsX.GetBool("off", true));
	}

	[Fact]
	public void PrefsSurviveIntoASecondLoadFromTheSameFolder()
	{
		PlayerPrefsX.SetBool("IS_MUTE", true);
		PlayerPrefs.SetInt("coinsEarned", 45);
		// Resets the engine onto the same prefs folder, so values written before the reset must
		// read back.
		Engine.Reset(prefs, 7);
		Assert.True(PlayerPrefsX.GetBool("IS_MUTE"));
		Assert.Equal(45, PlayerPrefs.GetInt("coinsEarned"));
	}

	[Fact]
	public void LayoutCoordinatesScaleToTheScreen()
	{
		// The layout is 480 by 800: 240 and 400 map to half the screen, 480 to its full width and
		// 200 to a quarter of its height.
		Assert.Equal(Screen.width / 2f, Utils.getX(240), 3);
		Assert.Equal(Screen.height / 2f, Utils.getY(400), 3);
		Assert.Equal(Screen.width, Utils.percX(480), 3);
		Assert.Equal(Screen.height / 4f, Utils.percY(200), 3);
	}

	[Fact]
	public void SpriteColourIsSetForAMappedNumberOnly()
	{
		var sprite = new GameObject("sprite").AddComponent<tk2dSprite>();
		// 15 has no mapping and leaves the sprite white, while 0 maps to (238, 150, 37).
		Utils.setSpriteColor(sprite, 15);
		Assert.Equal(Color.white, sprite.color);
		Utils.setSpriteColor(sprite, 0);
		Assert.Equal(new Color(238 / 255f, 150 / 255f, 37 / 255f, 1f), sprite.color);
	}

	[Fact]
	public void UnlockAllClearsEveryPackButNotRemoveAds()
	{
		foreach (var key in new[] { "UNLOCK_ALL", "UNLOCK_CANDY", "UNLOCK_FINS", "UNLOCK_GLASSES", "UNLOCK_LIPS", "UNLOCK_TAILS", "REMOVEADS_LOCKED" })
			PlayerPrefsX.SetBool(key, true);
		// Clears the six content packs, while REMOVEADS_LOCKED stays set.
		Utils.unlockAll();
		foreach (var key in new[] { "UNLOCK_ALL", "UNLOCK_CANDY", "UNLOCK_FINS", "UNLOCK_GLASSES", "UNLOCK_LIPS", "UNLOCK_TAILS" })
			Assert.False(PlayerPrefsX.GetBool(key), key);
		Assert.True(PlayerPrefsX.GetBool("REMOVEADS_LOCKED"));
	}

	[Fact]
	public void UnlockRemoveAdsHidesTheBannerOnlyWhenOneShows()
	{
		PlayerPrefsX.SetBool("REMOVEADS_LOCKED", true);
		Utils.unlockRemoveAds();
		Assert.False(PlayerPrefsX.GetBool("REMOVEADS_LOCKED"));
		// With no banner showing, only the flag changes; once admobBanner is true, the same call
		// also hides the banner.
		Assert.False(Printed("hide banner"));
		GSSdk.Instance.admobBanner = true;
		Utils.unlockRemoveAds();
		Assert.True(Printed("hide banner"));
	}
}

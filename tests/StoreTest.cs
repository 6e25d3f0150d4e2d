/*
 * Tests the pack store reached from the main menu. Lock sets every pack flag, the buttons are sent
 * as messages, and Unlocked reads back which flags cleared. Market.MarkPaidByTest decides which
 * purchase ids pay, so unpaid buttons only start a purchase while paid ones and restore clear
 * flags.
 */
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;

/// <summary>The pack store: StoreScene's buttons, SoomlaFoo's unlocks and restore.</summary>
public class StoreTest : World
{
	/// <summary>
	/// The order matters: the first six are content packs and the last is ad removal, which Take(6)
	/// relies on.
	/// </summary>
	static readonly string[] packs = { "UNLOCK_ALL", "UNLOCK_CANDY", "UNLOCK_FINS", "UNLOCK_GLASSES", "UNLOCK_LIPS", "UNLOCK_TAILS", "REMOVEADS_LOCKED" };

	static void Lock()
	{
		foreach (var key in packs)
			PlayerPrefsX.SetBool(key, true);
	}

	/// <summary>
	/// Returns the keys whose flag reads false, in packs order.
	/// </summary>
	static string[] Unlocked() { return packs.Where(k => !PlayerPrefsX.GetBool(k)).ToArray(); }

	void OpenStore()
	{
		Load("MainMenu");
		Run("wait 0.1", "send MainMenu storeButtonPressed", "wait 0.1");
		Assert.Equal("StoreScene", Scene);
	}

	[Fact]
	public void StoreOpensWithAdsOnlyWhileLockedAndBackReturnsToTheMenu()
	{
		Lock();
		OpenStore();
		Run("wait 2.5");
		Assert.True(Printed("gssdk: screen On Store Scene") && Printed("gssdk: ad sequence 1"));
		// The scroll area starts at (-0.9, -0.11, 0).
		Assert.Equal(new Vector3(-0.9f, -0.11f, 0), Find("~1 - Manual Scrollable Area").transform.position);
		Run("send StoreScene backButton", "wait 0.1");
		Assert.Equal("MainMenu", Scene);
		// With ads removed, opening the store again starts no ad sequence.
		PlayerPrefsX.SetBool("REMOVEADS_LOCKED", false);
		Engine.Lines.Clear();
		Run("send MainMenu storeButtonPressed", "wait 0.1");
		Assert.False(Printed("gssdk: ad sequence 1"));
	}

	[Fact]
	public void UnpaidPurchasesStartAndUnlockNothing()
	{
		Lock();
		OpenStore();
		foreach (var button in new[] { "BuyAll", "BuyGlasses", "BuyCandy", "BuyFins", "BuyLips", "BuyTails", "Buy_RemoveAds_ButtonClick" })
			Run("send StoreScene " + button);
		// Each purchase id logs a started purchase, but without payment no flag clears.
		foreach (var id in Scenes.PurchaseIds)
			Assert.True(Printed("OnMarketPurchaseStarted: " + id), id);
		Assert.Empty(Unlocked());
	}

	[Fact]
	public void EachPaidButtonUnlocksThePackItNames()
	{
		foreach (var id in Scenes.PurchaseIds)
			Market.MarkPaidByTest(id);
		OpenStore();
		var single = new[] { "BuyCandy", "UNLOCK_CANDY", "BuyFins", "UNLOCK_FINS", "BuyGlasses", "UNLOCK_GLASSES", "BuyLips", "UNLOCK_LIPS", "BuyTails", "UNLOCK_TAILS", "Buy_RemoveAds_ButtonClick", "REMOVEADS_LOCKED" };
		for (int i = 0; i < single.Length; i += 2)
		{
			// Relocks before each button, so the named pack must be the only one unlocked.
			Lock();
			Run("send StoreScene " + single[i]);
			Assert.Equal(new[] { single[i + 1] }, Unlocked());
		}
		Lock();
		GSSdk.Instance.admobBanner = true;
		Run("send StoreScene BuyAll");
		// BuyAll unlocks the six content packs but not ad removal, so the banner stays; only the
		// remove-ads purchase hides it.
		Assert.Equal(packs.Take(6), Unlocked());
		Assert.False(Printed("gssdk: hide banner"));
		Run("send StoreScene Buy_RemoveAds_ButtonClick");
		Assert.True(Printed("gssdk: hide banner"));
	}

	[Fact]
	public void RestoreGivesBackOnlyPaidProductsThenReportsFinished()
	{
		Lock();
		// Only fins is paid, so restore unlocks UNLOCK_FINS alone and then reports that it
		// finished.
		Market.MarkPaidByTest("unlock_fins");
		Load("MainMenu");
		Run("wait 0.1", "send MainMenu restoreButtonPressed");
		Assert.Equal(new[] { "UNLOCK_FINS" }, Unlocked());
		Assert.True(Printed("OnRestoreTransactionsFinishedTrue"));
	}
}

/*
 * Exercises the candy shop scene through the World helpers. Open seeds stock and coins in
 * PlayerPrefs and loads CandyScene. Run advances game time and sends button messages, and the
 * assertions read scene objects, PlayerPrefs and GameManager.Instance. Served and missed counts,
 * the pause flag and the item lists live on that singleton, so a fact sets its fields before a
 * step and reads them after. Each wait is timed against the scene's own schedule of customer
 * arrival, serving, expiry, pause, closing and the store ride.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The candy shop scene: Gameplay, Drag, Character and CandyStore.</summary>
public class CandyTest : World
{

	/// <summary>
	/// Seeds every consumable at 10 and each of the 45 candy slots (five kinds, numbered 1 to 9) at
	/// 5, so the scene starts fully stocked and a store fact can lower single slots afterwards;
	/// coins sets the wallet that currencyCounter shows.
	/// </summary>
	static void Open(int coins)
	{
		foreach (var item in new[] { "slush", "fries", "lime", "icecream", "sunblock" })
			PlayerPrefs.SetInt(item + "Count", 10);
		foreach (var key in new[] { "candy", "choco", "lollypopo", "jelly", "gummy" })
			for (int i = 1; i <= 9; i++)
				PlayerPrefs.SetInt(key + i, 5);
		PlayerPrefs.SetInt("coinsEarned", coins);
		Load("CandyScene");
	}

	[Fact]
	public void StartFillsTheItemListsRunsTheStreetAndBringsCustomers()
	{
		// Set to 4 before loading, so the assert below proves that starting the scene resets
		// servedCount to 0.
		GameManager.Instance.servedCount = 4;
		Open(40);
		Run("wait 0.1");
		Assert.Equal(0, GameManager.Instance.servedCount);
		Assert.Equal("40", TextOf("currencyCounter"));
		// Counts only the non-null entries of each list, in the order candy 9, choco 6, lollypop
		// 6, jelly 5, gummy 3.
		Assert.Equal(new[] { 9, 6, 6, 5, 3 }, new[] { GameManager.Instance.candyItemList, GameManager.Instance.chocoItemList, GameManager.Instance.lollyPopItemList, GameManager.Instance.jellyItemList, GameManager.Instance.gummyItemList }.Select(l => l.Count(o => o != null)));
		// Index 2 holds Gummy3, so list indices start at 0 while object names count from 1.
		Assert.Equal("Gummy3", GameManager.Instance.gummyItemList[2].name);
		Run("wait 5.3");
		Assert.True(Find("RoadGirl1").transform.localPosition.x < 0.111f);
		Run("wait 10");
		Assert.True(Find("RoadGirl2").transform.localPosition.x > -0.2f);
		Assert.True(Find("Cars").Has(typeof(iTween)) != null && Find("Birds").Has(typeof(iTween)) != null && Find("cloud").Has(typeof(iTween)) != null);
		// After 15.4 seconds three customers stand in slots 1, 2 and 3, and each body lines up
		// with its posN marker to three decimals.
		Assert.Equal(new[] { 1, 2, 3 }, Customers.Select(c => c.xPos).OrderBy(x => x));
		foreach (var c in Customers)
			Assert.Equal(Find("pos" + c.xPos).transform.position.x, c.newCharacter.transform.position.x, 3);
	}

	[Fact]
	public void ServingWithDragCompletesTheOrderFreesTheSlotAndCallsTheNext()
	{
		Open(40);
		Run("wait 9.5");
		// A customer who orders one item twice: each delivery of it counts.
		var c = Customers.First(n => n.orderList.Distinct().Count() < n.orderList.Count);
		// The order is copied because serving removes entries from orderList, which ends empty.
		var items = c.orderList.ToList();
		// Stock of the first ordered item before serving. Each delivery of that item lowers it by
		// one, so an order holding it twice takes 10 down to 8.
		int count = PlayerPrefs.GetInt(items[0] + "Count");
		foreach (var item in items)
		{
			var start = Find(item).transform.position;
			Serve(c, item);
			// Each dragged item snaps back to its start, so the next drag begins from the same
			// spot.
			Assert.Equal(start, Find(item).transform.position);
		}
		Assert.Equal(count - items.Count(i => i == items[0]), PlayerPrefs.GetInt(items[0] + "Count"));
		// Each delivered item earns at least 5 coins on top of the 40 seeded.
		Assert.True(PlayerPrefs.GetInt("coinsEarned") >= 40 + 5 * items.Count);
		Assert.Empty(c.orderList);
		Assert.Equal(1, GameManager.Instance.servedCount);
		// Ids 1, 5, 7 and 10 play the female thanks, and any other id plays the male one.
		Assert.True(Printed(new[] { 1, 5, 7, 10 }.Contains(c.idNo) ? "sound: female THANK YOU" : "sound: male THANK - U"));
		Assert.True(Printed("particles: coinParticle" + c.xPos));
		Assert.Equal("ch" + c.idNo + "happy", c.newCharacter.transform.GetChild(1).GetComponent<tk2dSprite>().spriteName);
		Run("wait 2.5");
		// 2.5 seconds after the last delivery the customer has walked to x 13 and left the list,
		// and a new customer holds the freed slot.
		Assert.Equal(13f, c.newCharacter.transform.position.x, 3);
		Assert.DoesNotContain(c, Customers);
		Assert.Contains(Customers, n => n.xPos == c.xPos);
	}

	[Fact]
	public void AnExpiredLifeBarFreesTheSlotCountsOneMissAndCallsTheNext()
	{
		Open(40);
		Run("wait 1.1");
		var c = Customers[0];
		// The body is kept apart because the customer record outlives it.
		var body = c.newCharacter;
		// Nothing is served, so the life bar runs out. One miss is counted and isCheckMiss is back
		// to false, and a replacement already holds the slot while the old customer is still
		// listed.
		Run("wait 16.6");
		Assert.False(c.isCheckMiss);
		Assert.Equal(1, GameManager.Instance.missedCount);
		Assert.True(Printed("sound: failed"));
		Assert.Contains(Customers, n => n.xPos == c.xPos && n != c);
		Run("wait 2.1");
		// Compares with == so that a destroyed Unity object reads as null.
		Assert.True(body == null);
		Assert.DoesNotContain(c, Customers);
	}

	[Fact]
	public void SettingsSoundPauseAndCloseWorkAndLeadBackToTheMenu()
	{
		Open(40);
		// Mute is stored after loading, and the settings panel opened 3 seconds later shows
		// sound-off.
		PlayerPrefsX.SetBool("IS_MUTE", true);
		Run("wait 3", "send GamePlay SettingBtn");
		Assert.True(Find("settingGroup").activeSelf);
		Assert.Equal("sound-off", SpriteOf("soundBtn"));
		Run("send GamePlay soundPressed");
		Assert.False(PlayerPrefsX.GetBool("IS_MUTE") || AudioListener.pause);
		// Pausing closes the panel, mutes audio, raises isPauseGame and retags every customer body
		// pause; resume reverses all three.
		Run("send GamePlay SettingBtn", "send GamePlay pausePressed");
		// Named reads settingGroup here because the panel is hidden once pause closes it.
		Assert.False(Named("settingGroup").activeSelf);
		Assert.True(AudioListener.pause && GameManager.Instance.isPauseGame);
		Assert.All(Customers, c => Assert.Equal("pause", c.newCharacter.tag));
		// homePressed followed by resume stays in CandyScene and unpauses.
		Run("send GamePlay homePressed", "send GamePlay resume");
		Assert.Equal("CandyScene", Scene);
		Assert.False(AudioListener.pause || GameManager.Instance.isPauseGame);
		Assert.All(Customers, c => Assert.Equal("play", c.newCharacter.tag));
		// Set by hand so the closing tally shows a known miss count of 2.
		GameManager.Instance.missedCount = 2;
		Run("send GamePlay ClosePressed", "wait 2.1");
		Assert.Equal(0f, Find("Shutter").transform.position.y, 3);
		// The tally reads served 0, missed 2 and TotalCount 40, the same value as the seeded
		// coins.
		Assert.Equal(new[] { "0", "2", "40" }, new[] { TextOf("servedCount"), TextOf("missedCount"), TextOf("TotalCount") });
		Run("wait 2");
		Assert.Equal(0f, Find("closeDialog").transform.position.x, 3);
		Run("send GamePlay mainMenuPressed", "wait 0.1");
		Assert.Equal("MainMenu", Scene);
		// Reopened because mainMenuPressed left the scene. Replay reloads CandyScene, and home
		// from there goes straight to MainMenu.
		Open(40);
		Run("wait 0.1", "send GamePlay replayPressed", "wait 0.1");
		Assert.Equal("CandyScene", Scene);
		Run("send GamePlay homePressed", "wait 0.1");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void TheStoreRidesInAlsoBeforeTheFirstCustomerComes()
	{
		// At 0.5 seconds no customer has arrived yet, and the store still swaps the game camera
		// for the store camera.
		Open(21);
		Run("wait 0.5", "send GamePlay storePressed", "wait 0.1");
		Assert.Empty(Customers);
		Assert.True(Named("storeCamera").activeSelf);
		Assert.False(Named("gameCamera").activeSelf);
	}

	[Fact]
	public void TheCandyStoreRidesInListsMissingItemsAndRefillsWithEnoughCoins()
	{
		Open(21);
		// Lowers two slots below the seeded 5: candy1 lacks 2 and lollypopo2 lacks 1.
		PlayerPrefs.SetInt("candy1", 3);
		PlayerPrefs.SetInt("lollypopo2", 4);
		Run("wait 3", "send GamePlay storePressed", "wait 0.1");
		Assert.True(Find("storeCamera").activeSelf);
		// gameCamera is not found while the store shows, and insideView appears only after the
		// 6-second ride in.
		Assert.False(Find("gameCamera") != null);
		Assert.False(Find("insideView") != null);
		Run("wait 6");
		Assert.True(Find("insideView") != null);
		Assert.Equal("21", TextOf("currencyCounter2"));
		Run("wait 1.1");
		Assert.True(Find("candyStoreDialog") != null);
		Near(new Vector3(-0.5797701f, 0.1418371f, 1f), Find("saleMan").transform.localPosition);
		// Costs traced: candy 2 missing × 10 coins = 20, lollypop 1 missing × 15 = 15, and the
		// untouched kinds 0.
		Assert.Equal("2 X 10", TextOf("Candy1Info"));
		Assert.Equal(new[] { "20", "0", "15", "0", "0" }, new[] { TextOf("TotalCandy"), TextOf("TotalChoco"), TextOf("TotalLollypop"), TextOf("TotalJelly"), TextOf("TotalGummy") });
		Run("send CandyStore candyRefill");
		// 21 - 20 leaves 1 coin, candy1 is back at 5 and Candy1 is tagged full.
		Assert.Equal(1, PlayerPrefs.GetInt("coinsEarned"));
		Assert.Equal(5, PlayerPrefs.GetInt("candy1"));
		Assert.Equal("full", Find("Candy1").tag);
		Assert.Equal("success-1", SpriteOf("purchaseDialog"));
		Assert.Equal("0", TextOf("TotalCandy"));
		// Sent while the success dialog is still up, this leaves lollypopo2 at 4. After the dialog
		// closes, the retry with 1 coin against 15 shows Failed-1 and buys nothing.
		Run("send CandyStore lollypopRefill");
		Assert.Equal(4, PlayerPrefs.GetInt("lollypopo2"));
		Run("send CandyStore ClosePurchaseDialog", "send CandyStore lollypopRefill");
		Assert.True(Find("purchaseDialog") != null);
		Assert.Equal("Failed-1", SpriteOf("purchaseDialog"));
		Assert.Equal(4, PlayerPrefs.GetInt("lollypopo2"));
		// Leaving the store restores the game camera, unpauses, retags the customers play and
		// shows the 1 coin left.
		Run("send CandyStore moveToGamePlay", "wait 0.2");
		Assert.False(Find("insideView") != null);
		Assert.True(Find("gameCamera") != null);
		Assert.False(Find("storeCamera") != null);
		Assert.False(GameManager.Instance.isPauseGame);
		Assert.All(Customers, c => Assert.Equal("play", c.newCharacter.tag));
		Assert.Equal("1", TextOf("currencyCounter"));
	}
}

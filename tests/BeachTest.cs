/*
 * Drives the beach scene with scripted waits, messages and drags, then checks the counters, the
 * customer slots, payment for served orders, missed orders, the store dialog and bus, the help,
 * pause, sound and close dialogs, and the idle animals. Each test first writes stock counts and
 * coins to PlayerPrefs and then loads GameScene, so the scene starts from those values. Run
 * applies its steps in the order given, and the asserts read objects, tags, sprite names and
 * prefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The beach stand: GameScene with BeachGame, DragBeach, Character and GameManager.</summary>
public class BeachTest : World
{
	/// <summary>
	/// The order matters: the serving test places each item at x = -3.5 + 1.5 × index, so lime
	/// (index 2) rests at -0.5 and sunblock at 2.5.
	/// </summary>
	static readonly string[] stock = { "slush", "fries", "lime", "icecream", "sunblock" };

	/// <summary>
	/// Prefs are written before Load so that the scene reads them when it starts; every item gets
	/// the same count.
	/// </summary>
	static void Open(int count, int coins)
	{
		foreach (var item in stock)
			PlayerPrefs.SetInt(item + "Count", count);
		PlayerPrefs.SetInt("coinsEarned", coins);
		Load("GameScene");
	}

	/// <summary>
	/// Visibility and the tag move together: hidden means tagged "pause", shown means tagged
	/// "play".
	/// </summary>
	static void HiddenAndPaused(bool hidden)
	{
		foreach (var c in Customers)
		{
			Assert.Equal(!hidden, c.newCharacter.renderer.enabled);
			Assert.Equal(hidden ? "pause" : "play", c.newCharacter.tag);
		}
	}

	[Fact]
	public void StartDrawsCountersAndBringsThreeCustomersIntoTheSlots()
	{
		// Set before loading, so the assert below shows that the scene's start resets the miss
		// count.
		GameManager.Instance.missedCount = 3;
		Open(10, 40);
		Run("wait 0.1");
		Assert.Equal(0, GameManager.Instance.missedCount);
		Assert.Equal("40", TextOf("currencyCounter"));
		Assert.Equal("10", TextOf("slushInfo"));
		Assert.False(Find("storeDialog") != null || Find("supplier") != null);
		// Ten seconds is enough for all three customers to reach their slots.
		Run("wait 10");
		Assert.Equal(4.05f, Find("Bar").transform.position.x, 3);
		Assert.NotNull(Find("dolphin").GetComponent<tk2dSpriteAnimator>().CurrentClip);
		Assert.Equal(3, Customers.Count);
		Assert.Equal(new[] { 1, 2, 3 }, Customers.Select(c => c.xPos).OrderBy(x => x));
		foreach (var c in Customers)
		{
			Assert.Equal("filled", Find("pos" + c.xPos).tag);
			Assert.Equal(Find("pos" + c.xPos).transform.position.x, c.newCharacter.transform.position.x, 3);
			Assert.Equal(19, c.newCharacter.renderer.sortingOrder);
			// The order's first child is the life bar and the rest are the ordered items, so one
			// to three items remain after it is excluded.
			Assert.InRange(Order(c).childCount - 1, 1, 3);
			Assert.StartsWith("lifebar", Order(c).GetChild(0).GetComponent<tk2dSprite>().spriteName);
			if (c.idNo <= 4)
			{
				Assert.False(Find("idleCharacter" + c.idNo) != null);
				Assert.Equal(c.idNo == 4 ? 1.14f : 1f, c.newCharacter.transform.localScale.x, 3);
			}
		}
	}

	[Fact]
	public void ServingEveryItemPaysCompletesTheOrderAndCallsTheNextCustomer()
	{
		Open(10, 40);
		Run("wait 10");
		var c = Customers[0];
		// The order is copied because serving removes items from orderList, which must end up
		// empty.
		var items = c.orderList.ToList();
		int coins = 40;
		foreach (var item in items)
		{
			int count = PlayerPrefs.GetInt(item + "Count");
			Serve(c, item);
			// Worked example: from 40 coins, serving fries and then lime gives 50 and then 55.
			int paid = item == "lime" || item == "icecream" ? 5 : 10;
			coins += paid;
			Assert.Equal(coins, PlayerPrefs.GetInt("coinsEarned"));
			Assert.Equal(count - 1, PlayerPrefs.GetInt(item + "Count"));
			Assert.Equal("" + paid, TextOf("machineText"));
			Assert.True(Find("machineText").renderer.enabled);
			Assert.Equal(new Vector3(-3.5f + 1.5f * System.Array.IndexOf(stock, item), -2.6f, 0), Find(item).transform.position);
		}
		Assert.Empty(c.orderList);
		Assert.Equal(1, GameManager.Instance.servedCount);
		Assert.Equal("1", TextOf("servedCount"));
		Assert.Equal("ch" + c.idNo + "happy", c.newCharacter.transform.GetChild(1).GetComponent<tk2dSprite>().spriteName);
		Assert.True(Printed("particles: coinParticle" + c.xPos));
		Run("wait 1");
		Assert.False(Find("machineText").renderer.enabled);
		Assert.Equal(coins, PlayerPrefs.GetInt("coinsEarned"));
		var gone = c.newCharacter;
		// The comparison uses the engine's equality, which treats a destroyed object as null.
		Run("wait 2");
		Assert.True(gone == null);
		Assert.DoesNotContain(c, Customers);
		if (c.idNo <= 4)
			Assert.True(Find("idleCharacter" + c.idNo).activeSelf);
		// Within a further second, a new customer takes the freed slot.
		Run("wait 1");
		Assert.Equal(3, Customers.Count);
		Assert.Contains(Customers, n => n.xPos == c.xPos);
	}

	[Fact]
	public void AnExpiredLifeBarCountsOneMissAndCallsTheNextCustomer()
	{
		Open(10, 40);
		Run("wait 3");
		var c = Customers[0];
		// Eighteen seconds in total runs the life bar down to its last frame without a serve.
		Run("wait 15");
		Assert.False(c.isCheckMiss);
		Assert.Equal("lifebar11", Order(c).GetChild(0).GetComponent<tk2dSprite>().spriteName);
		Assert.True(Printed("sound: gameplay_order_decline"));
		int missed = GameManager.Instance.missedCount;
		// Up to three customers can time out by then, so any count from one to three passes.
		Assert.InRange(missed, 1, 3);
		Assert.Equal("" + missed, TextOf("missedCount"));
		Run("wait 2.3");
		Assert.DoesNotContain(c, Customers);
		Assert.Contains(Customers, n => n.xPos == c.xPos);
	}

	[Fact]
	public void TheLastUnitOfAStockMarksItForRefillAndPulsesTheStoreButton()
	{
		// A count of 1 means the first serve uses up the item.
		Open(1, 40);
		Run("wait 10");
		var c = Customers[0];
		string item = c.orderList[0];
		Serve(c, item);
		var used = Find("Objects").transform.FindChild(item).gameObject;
		Assert.Equal("refill", used.tag);
		Assert.EndsWith("B", used.GetComponent<tk2dSprite>().spriteName);
		Assert.False(used.collider.enabled);
		// Has is used instead of GetComponent because GetComponent on a scene object would add a
		// missing component.
		Assert.True(Find("storeBtn").Has(typeof(iTween)) != null);
		// With its collider off, the used-up item must refuse the drag.
		Run("drag " + item + " 0 0");
		Assert.True(Printed("drag: " + item + " takes no mouse press"));
	}

	[Fact]
	public void TheStoreRideOpensTheDialogThatRefillsWithEnoughCoinsAndTheBusLeavesOnClose()
	{
		// Worked numbers: 31 coins minus the fries refill of 30 leaves 1, which is too few for the
		// lime refill on store page 3. Lime therefore stays at 3.
		Open(10, 31);
		PlayerPrefs.SetInt("friesCount", 4);
		PlayerPrefs.SetInt("limeCount", 3);
		Run("wait 8", "send GamePlay storePressed");
		HiddenAndPaused(true);
		// The dialog appears only after the bus ride, about four seconds.
		Run("wait 4.1");
		Assert.True(Find("storeDialog") != null);
		Assert.Equal(new Vector3(4.46f, -2.41f, 0), Find("supplier").transform.localPosition);
		Assert.Equal("30", TextOf("friesAmount"));
		Assert.Equal("REFILL 1", SpriteOf("refillFries"));
		Assert.Equal("buy2", SpriteOf("refillSlush"));
		Run("send GamePlay closeStoreDialog refillBtn");
		Assert.Equal(1, PlayerPrefs.GetInt("coinsEarned"));
		Assert.Equal(10, PlayerPrefs.GetInt("friesCount"));
		Assert.Equal("full", Find("fries").tag);
		Assert.Equal("purchased", SpriteOf("rzltStore"));
		Run("wait 2.1");
		Assert.False(Find("rzltStore").renderer.enabled);
		// Four presses go from page 1 to page 5, the last page, where the next button is hidden.
		for (int i = 0; i < 4; i++)
			Run("send GamePlay closeStoreDialog nextStore");
		Assert.Equal("store5", SpriteOf("storeSpr"));
		Assert.False(Find("nextStore").renderer.enabled);
		Run("send GamePlay closeStoreDialog backStore", "send GamePlay closeStoreDialog backStore");
		Assert.Equal("store3", SpriteOf("storeSpr"));
		Run("send GamePlay closeStoreDialog refillBtn");
		Assert.Equal("not-enough", SpriteOf("rzltStore"));
		Assert.Equal(3, PlayerPrefs.GetInt("limeCount"));
		Run("send GamePlay closeStoreDialog backStore", "send GamePlay closeStoreDialog backStore");
		Assert.False(Find("backStore").renderer.enabled);
		Run("send GamePlay closeStoreDialog closeStore");
		Assert.False(Find("storeDialog") != null);
		Assert.Equal("1", TextOf("currencyCounter"));
		Assert.True(GameManager.Instance.isPauseGame == false && Customers.All(c => c.newCharacter.renderer.enabled));
		// The bus drives off after the dialog closes: past x 0.5 at 0.5 seconds and at rest at
		// -5.82 by 1.1 seconds.
		Run("wait 0.5");
		Assert.True(Find("Bus").transform.position.x > 0.5f);
		Assert.False(Find("supplier") != null);
		Run("wait 0.6");
		Assert.Equal(-5.82f, Find("Bus").transform.position.x, 3);
		HiddenAndPaused(false);
	}

	[Fact]
	public void HelpPauseSoundAndCloseStopTheCustomersUntilResumed()
	{
		Open(10, 40);
		Run("wait 8", "send GamePlay helpPressed");
		HiddenAndPaused(true);
		// Two presses reach help3, the last page; two back presses return to the first page, where
		// the back button is hidden.
		Run("send GamePlay CancelHelp nextHelp", "send GamePlay CancelHelp nextHelp");
		Assert.Equal("help3", SpriteOf("helpSpr"));
		Assert.False(Find("nextHelp").renderer.enabled);
		Run("send GamePlay CancelHelp backHelp", "send GamePlay CancelHelp backHelp", "send GamePlay CancelHelp cancelHelp");
		Assert.False(Find("backHelp").renderer.enabled);
		HiddenAndPaused(false);
		// Pressing sound while paused mutes the game and clears the button's sprite. CancelPause
		// then undoes both.
		Run("send GamePlay pausePressed", "send GamePlay soundPressed");
		Assert.True(AudioListener.pause && PlayerPrefsX.GetBool("IS_MUTE"));
		Assert.Null(SpriteOf("soundBtn"));
		HiddenAndPaused(true);
		Run("send GamePlay CancelPause");
		Assert.False(AudioListener.pause || PlayerPrefsX.GetBool("IS_MUTE"));
		HiddenAndPaused(false);
		Run("send GamePlay soundPressed");
		Assert.True(AudioListener.pause);
		Assert.Equal("sound-off", SpriteOf("soundBtn"));
		Run("send GamePlay soundPressed");
		Assert.Equal("Sound", SpriteOf("soundBtn"));
		// Set directly so that the close dialog's final tally can be checked.
		GameManager.Instance.servedCount = 2;
		Run("send GamePlay ClosePressed", "wait 1");
		HiddenAndPaused(true);
		Assert.Equal(0f, Find("closeDialog").transform.position.x, 3);
		Assert.Equal(new[] { "2", "0", "40" }, new[] { TextOf("servedFinal"), TextOf("missedFinal"), TextOf("currencyFinal") });
		// Replay reloads the same scene with fresh counters; home, pressed from pause, leaves for
		// MainMenu and clears the pause.
		Run("send GamePlay replay", "wait 0.1");
		Assert.Equal("GameScene", Scene);
		Assert.Equal(0, GameManager.Instance.servedCount);
		Run("send GamePlay pausePressed", "send GamePlay homeBtn", "wait 0.1");
		Assert.Equal("MainMenu", Scene);
		Assert.False(AudioListener.pause || GameManager.Instance.isPauseGame);
	}

	[Fact]
	public void DogCatAndBallAnimateAndComeBackToRest()
	{
		Open(10, 40);
		// All three animations start together; after 0.5 seconds each is mid-motion.
		Run("wait 0.1", "send GamePlay dog", "send GamePlay cat", "send GamePlay BallPressed", "wait 0.5");
		Assert.NotEqual(-35.2f, Find("dogTail").transform.localEulerAngles.z);
		Assert.NotEqual(0f, Find("catTail").transform.localEulerAngles.z);
		Assert.True(Find("ball").transform.position.y > 0.3f);
		// The ball is back at rest after 1.7 seconds in total and the tails and head after 3.2
		// seconds.
		Run("wait 1.2");
		Assert.Equal(new Vector3(-0.8f, -0.19f, 0), Find("ball").transform.position);
		Run("wait 1.5");
		Assert.Equal(-35.2f, Find("dogTail").transform.localEulerAngles.z, 3);
		Assert.Equal(Vector3.zero, Find("catHead").transform.localEulerAngles);
		Assert.Equal(Vector3.zero, Find("catTail").transform.localEulerAngles);
	}
}

/*
 * Fills the engine's scene table in build order, one builder per scene. Each builder makes named
 * scene objects at given local positions and tags, adds the game's scripts to them, and sets their
 * inspector fields and references before it returns. Program calls Register after Engine.Reset and
 * before Engine.Load, which builds index 0, Splash, when no scene name is given.
 */
using System;
using UnityEngine;

/// <summary>
/// The player's stand-in for the unshipped Unity scenes: the build order, and per scene the objects
/// that carry a script, an inspector value, a starting tag or a hierarchy the code walks. Every
/// other name the code looks up comes as a blank placeholder.
/// </summary>
public static class Scenes
{
	public static readonly string[] PurchaseIds = { "unlock_all", "unlock_candy", "unlock_fins", "unlock_glasses", "unlock_lips", "unlock_tails", "remove_ads" };
	static readonly string[] stock = { "slush", "fries", "lime", "icecream", "sunblock" };

	public static void Register()
	{
		// Clearing first makes a repeated call replace the table instead of appending a second
		// copy of every scene after the first.
		Engine.Scenes.Clear();
		Add("Splash", Splash);
		Add("MainMenu", MainMenu);
		Add("GameScene", GameScene);
		Add("StoreScene", () => Put<StoreScene>("StoreScene"));
		Add("FinalScene", FinalScene);
		Add("SelectionScene", SelectionScene);
		Add("CandyScene", CandyScene);
		// These three scenes build no objects, so after such a load only the kept root objects
		// remain from the previous scene.
		Add("CleanScene", () => { });
		Add("FeedScene", () => { });
		Add("DressUpScene", () => { });
	}

	static void Add(string name, Action build)
	{
		Engine.Scenes.Add(new System.Collections.Generic.KeyValuePair<string, Action>(name, build));
	}

	/// <summary>
	/// The position is local, so with a parent it is an offset from that parent; the tag is left as
	/// it is when none is given.
	/// </summary>
	static GameObject O(string name, float x = 0, float y = 0, GameObject parent = null, string tag = null)
	{
		var go = Engine.SceneObject(name, parent);
		go.transform.localPosition = new Vector3(x, y, 0);
		if (tag != null)
			go.tag = tag;
		return go;
	}

	/// <summary>
	/// Returns the added script rather than the object, so callers can set its fields in the same
	/// statement.
	/// </summary>
	static T Put<T>(string name, float x = 0, float y = 0) where T : Component
	{
		return O(name, x, y).AddComponent<T>();
	}

	/// <summary>
	/// The object is made inactive at once. Engine.Find then gives null for this name instead of a
	/// new placeholder, while Commands.Named still finds it in Engine.objects.
	/// </summary>
	static GameObject Hidden(string name)
	{
		var go = O(name);
		go.SetActive(false);
		return go;
	}

	static void Slots(float y)
	{
		// Three slots share one row, and each one starts tagged unfilled.
		O("pos1", -2.07f, y, null, "unfilled");
		O("pos2", -0.07f, y, null, "unfilled");
		O("pos3", 2.42f, y, null, "unfilled");
	}

	static void Stock<T>() where T : Component
	{
		// The parent has no parent of its own and sits at the origin, so the children's local and
		// world positions match. In the loop x runs -3.5, -2, -0.5, 1, 2.5 at y -2.6, and each
		// child is tagged full and carries T.
		var objects = O("Objects");
		for (int i = 0; i < stock.Length; i++)
			O(stock[i], -3.5f + 1.5f * i, -2.6f, objects, "full").AddComponent<T>();
	}

	static void Splash()
	{
		Put<Splash>("Splash");
		Put<LockInApps>("LockInApps");
		Put<AppConstants>("AppConstants");
		Put<MusicHandler>("MusicHandler");
		Put<soundLoop>("soundLoop");
	}

	static void MainMenu()
	{
		Put<MainMenu>("MainMenu");
		Put<Rating>("RatingDialog", 12, 0);
		Put<BgSoundController>("bgSound");
		Put<SoomlaFoo>("SoomlaFoo").purchaseIDs = PurchaseIds;
		Put<ButtonEffect>("play");
		Put<Blinkeye>("menuEyes");
		Put<GlowEffect>("glow").speed = 0.05f;
		var fish = Put<RandomMovement>("fish");
		fish.minWidth = -4f;
		fish.maxWidth = 4f;
		fish.minHeight = -3f;
		fish.maxHeight = -1f;
		fish.moveTime = 2f;
	}

	static void GameScene()
	{
		var game = Put<BeachGame>("GamePlay");
		game.charcaterMoveSpeed = 2f;
		game.lifeBarTime = 1.5f;
		game.animLib = Put<tk2dSpriteAnimation>("customerAnimations");
		game.storeDialog = O("storeDialog");
		game.supplier = O("supplier", 0.845f, -0.53f);
		O("supplierBody", 0, 0, game.supplier);
		var idle = new[] { new Vector2(3.699f, -0.82f), new Vector2(-1.669f, 0.719f), new Vector2(1.869f, 0.786f), new Vector2(-0.218f, 0.695f) };
		var figures = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// Each idlePosN and idleCharacterN pair shares one point from the idle table, so each
			// figure starts on its own position.
			O("idlePos" + (i + 1), idle[i].x, idle[i].y);
			figures[i] = O("idleCharacter" + (i + 1), idle[i].x, idle[i].y);
		}
		game.idleCharcter1 = figures[0];
		game.idleCharcter2 = figures[1];
		game.idleCharcter3 = figures[2];
		game.idleCharcter4 = figures[3];
		Slots(-0.8f);
		O("Characters");
		Stock<DragBeach>();
		Put<RotateTyre>("tyre1", -6.5f, -0.6f);
		Put<RotateTyre>("tyre2", -5.1f, -0.6f);
		O("Bus", -5.82f, -0.12f);
		// dogTail and the cat's parts sit at their parent's origin; only the tail is turned, by
		// -35.2 degrees about z.
		O("dogTail", 0, 0, O("dog", 4.5f, -1.8f)).transform.localEulerAngles = new Vector3(0, 0, -35.2f);
		var cat = O("cat", -4.5f, -1.8f);
		O("catHead", 0, 0, cat);
		O("catTail", 0, 0, cat);
	}

	static void FinalScene()
	{
		// finalBtns starts inactive and reaches FinalScene only through this field.
		Put<FinalScene>("FinalScene").finalBtns = Hidden("finalBtns");
		var share = Put<FSCMainScript>("FSCMainScript");
		share.BtnHome = O("Btn_Home");
		share.BtnReplay = O("Btn_replay");
		share.BtnFacebook = O("Btn_facebook");
		Put<Rating>("RatingDialog", 12, 0);
		Put<DragColor>("brush", -3f, 0);
		Put<DragHandle>("handle", 0.09928334f, -2f);
		Put<DragLine>("pencil", 3f, 0);
		Put<SSButton>("shareBtn", 3f, 2f);
	}

	static void SelectionScene()
	{
		Put<selection>("selection");
		Put<BlinkEffect>("arrow").time = 0.5f;
		Put<rotation>("balloon");
		Put<CloudEffect>("cloudEffect");
	}

	static void CandyScene()
	{
		var play = Put<Gameplay>("GamePlay");
		play.charcaterMoveSpeed = 2f;
		play.lifeBarTime = 1.5f;
		play.settingGroup = Hidden("settingGroup");
		Slots(-0.8f);
		Stock<Drag>();
		var store = Put<CandyStore>("CandyStore");
		// The store camera starts inactive and the game camera active; CandyStore holds a
		// reference to each.
		store.myCam = Hidden("storeCamera");
		store.otherCam = O("gameCamera");
		store.bg = O("storeBg");
		store.shopsBg = O("shopsBg");
		store.sceneObj = O("insideView");
		store.clouds = O("Cloud2");
		store.birds = O("Birds2");
		store.bus = O("candyBus", -7.732271f, -0.9351792f);
		store.saleMan = O("saleMan");
		store.storeDialog = O("candyStoreDialog");
		store.purchaseDialog = O("purchaseDialog");
	}
}

/*
 * Holds shared game state in a lazily created plain C# singleton that is not a component. It also
 * drives the counters for five shop items: slush, fries, lime, icecream and sunblock. Stock counts
 * and coins live in PlayerPrefs. setCounter copies them into scene text and sprites. updateCounter
 * spends one item, refreshes the display and calls updateCoins. updateCoins adds that item's
 * reward, plays the Machine animation and hides the reward text when the animation ends. Every
 * method here looks up scene objects by name, so it only works in a scene that has them.
 */
using UnityEngine;
using System.Collections.Generic; 
 
public class GameManager  {
	private static GameManager instance;
	public List<GameObject> candyItemList ;
	public List<GameObject> chocoItemList ;
	public List<GameObject> gummyItemList ;
	public List<GameObject> jellyItemList ;
	public List<GameObject> lollyPopItemList ;
	public List<Character> characterArr ;
	public List<int> characterNumbers ;
	public GameObject myObjects ;
	/// <summary>
	/// resetValues does not touch this, so the chosen character survives a reset.
	/// </summary>
	public int selectedCharacter = 2 ;
	public float moveSpeed = 0.9f;
	public string objectName ;
	public bool isRatingDialog = false;
	public bool playStoreScene = false;
	public bool pauseStoreScene = false;
	public bool isPauseGame = false;
	public int missedCount;
	public int servedCount;
	public bool storeAnimating = false;

	public GameObject DragableObj;
	public Vector3 DragableObjPos;
	public bool isReturningFromStore = false;
	public bool isMainMenu = true;

	public AndroidJavaClass adTest;
	public AndroidJavaObject _adTestObj ;
	public AndroidJavaObject obj ;
	public AndroidJavaObject admobADObj;

	public int sceneNo =1;
	public List<GameObject> vegetableList;

	public bool b_IsDialogClicked = false;

	/// <summary>
	/// The object is built on first access and reused afterwards; the private constructor makes
	/// this the only way to get one.
	/// </summary>
	public static GameManager Instance{
		get{
			if(instance == null)
				instance = new GameManager();
			
			return instance;
		}
		
	}


	private GameManager() {
	}

	/// <summary>
	/// Clears per-session flags and counters and returns to scene 1. Other fields, such as
	/// selectedCharacter, isMainMenu, isReturningFromStore and the lists, keep their values.
	/// </summary>
	public void resetValues(){
		isRatingDialog = false;
		sceneNo = 1;
		isPauseGame = false;
		pauseStoreScene = false;
		playStoreScene = false;
		missedCount = 0 ;
		servedCount = 0;
		storeAnimating = false;
	}



	/// <summary>
	/// Copies each item's stored count into its Info text. At zero or below, the item's collider is
	/// disabled so it cannot be picked, and its sprite is set to the name ending in B. Otherwise
	/// the collider is enabled and the normal sprite is set. Renderers are shown in both branches.
	/// PlayerPrefs.GetInt returns 0 for a missing key, so an item never stocked shows as empty.
	/// </summary>
	public void setCounter(){
	int currency = PlayerPrefs.GetInt("coinsEarned");
	// updateCoins later parses this text back, so this must run before any coins are awarded.
	GameObject.Find("currencyCounter").GetComponent<tk2dTextMesh>().text = string.Empty + currency;
	
	
	int count = PlayerPrefs.GetInt ("slushCount");	
	GameObject.Find ("slushInfo").GetComponent<tk2dTextMesh> ().text = string.Empty + count; 
	if (count <= 0) {
			GameObject.Find ("slush").renderer.enabled = true;
			GameObject.Find ("slush").GetComponent<BoxCollider> ().enabled = false;
			GameObject.Find ("slushInfo").renderer.enabled = true;
			GameObject.Find ("slushInfobg").renderer.enabled = true;
		 GameObject.Find ("Objects").transform.FindChild ("slush").GetComponent<tk2dSprite> ().SetSprite ("SlushB");
		} else {
			GameObject.Find ("slush").renderer.enabled = true;
			GameObject.Find ("slush").GetComponent<BoxCollider> ().enabled = true;
			GameObject.Find ("slushInfo").renderer.enabled = true;
			GameObject.Find ("slushInfobg").renderer.enabled = true;
			GameObject.Find ("Objects").transform.FindChild ("slush").GetComponent<tk2dSprite> ().SetSprite ("Slush");
		}

		int fries = PlayerPrefs.GetInt ("friesCount");	
		GameObject.Find ("friesInfo").GetComponent<tk2dTextMesh> ().text = string.Empty + fries; 
		if (fries <= 0) {
			GameObject.Find ("fries").renderer.enabled = true;
			GameObject.Find ("fries").GetComponent<BoxCollider> ().enabled = false;
			GameObject.Find ("friesInfo").renderer.enabled = true;
			GameObject.Find ("friesInfobg").renderer.enabled = true;
			GameObject.Find("Objects").transform.FindChild ("fries").GetComponent<tk2dSprite>().SetSprite("friesB");
		} else {
			GameObject.Find ("fries").renderer.enabled = true;
			GameObject.Find ("fries").GetComponent<BoxCollider> ().enabled = true;
			GameObject.Find ("friesInfo").renderer.enabled = true;
			GameObject.Find ("friesInfobg").renderer.enabled = true;
			GameObject.Find ("Objects").transform.FindChild("fries").GetComponent<tk2dSprite>().SetSprite("fries");
		}
		
		// The sprite names differ from the object names here: lime uses lemonade and icecream uses
		// icelolly.
		int lime = PlayerPrefs.GetInt ("limeCount");	
		GameObject.Find ("limeInfo").GetComponent<tk2dTextMesh> ().text = string.Empty + lime; 
		if (lime <= 0) {
			GameObject.Find ("lime").renderer.enabled = true;
			GameObject.Find ("lime").GetComponent<BoxCollider> ().enabled = false;
			GameObject.Find ("limeInfo").renderer.enabled = true;
			GameObject.Find ("limeInfobg").renderer.enabled = true;
			GameObject.Find("Objects").transform.FindChild ("lime").GetComponent<tk2dSprite>().SetSprite("lemonadeB");
		} else {
			GameObject.Find ("lime").renderer.enabled = true;
			GameObject.Find ("lime").GetComponent<BoxCollider> ().enabled = true;
			GameObject.Find ("limeInfo").renderer.enabled = true;
			GameObject.Find ("limeInfobg").renderer.enabled = true;
			GameObject.Find ("Objects").transform.FindChild("lime").GetComponent<tk2dSprite>().SetSprite("lemonade");
		}
		
		int icecream = PlayerPrefs.GetInt ("icecreamCount");	
		GameObject.Find ("icecreamInfo").GetComponent<tk2dTextMesh> ().text = string.Empty + icecream; 
		if (icecream <= 0) {
			GameObject.Find ("icecream").renderer.enabled = true;
			GameObject.Find ("icecream").GetComponent<BoxCollider> ().enabled = false;
			GameObject.Find ("icecreamInfo").renderer.enabled = true;
			GameObject.Find ("icecreamInfobg").renderer.enabled = true;
			GameObject.Find ("Objects").transform.FindChild("icecream").GetComponent<tk2dSprite>().SetSprite("icelollyB");
		} else {
			GameObject.Find ("icecream").renderer.enabled = true;
			GameObject.Find ("icecream").GetComponent<BoxCollider> ().enabled = true;
			GameObject.Find ("icecreamInfo").renderer.enabled = true;
			GameObject.Find ("icecreamInfobg").renderer.enabled = true;
			GameObject.Find ("Objects").transform.FindChild("icecream").GetComponent<tk2dSprite>().SetSprite("icelolly");
		}
		
		int sunblock = PlayerPrefs.GetInt ("sunblockCount");	
		GameObject.Find ("sunblockInfo").GetComponent<tk2dTextMesh> ().text = string.Empty + sunblock; 
		if (sunblock <= 0) {
			GameObject.Find ("sunblock").renderer.enabled = true;
			GameObject.Find ("sunblock").GetComponent<BoxCollider> ().enabled = false;
			GameObject.Find ("sunblockInfo").renderer.enabled = true;
			GameObject.Find ("sunblockInfobg").renderer.enabled = true;
			GameObject.Find ("Objects").transform.FindChild ("sunblock").GetComponent<tk2dSprite> ().SetSprite ("sun-creamB");
		} else {
			GameObject.Find ("sunblock").renderer.enabled = true;
			GameObject.Find ("sunblock").GetComponent<BoxCollider> ().enabled = true;
			GameObject.Find ("sunblockInfo").renderer.enabled = true;
			GameObject.Find ("sunblockInfobg").renderer.enabled = true;
			GameObject.Find ("Objects").transform.FindChild ("sunblock").GetComponent<tk2dSprite> ().SetSprite ("sun-cream");
		}
		
		}

	/// <summary>
	/// Spends one unit of the named item: it reads the stored count, decrements and saves it, shows
	/// it, and tells GamePlay when it reaches 0 or below. For example, a slushCount of 3 becomes 2
	/// and no message is sent. An unknown name leaves count at 0. Then nothing is saved, but that
	/// name's Info text is set to 0, falseCondition is sent and updateCoins adds nothing.
	/// </summary>
	public void updateCounter(string name){
		int count = 0; 
		// This writes through the static field, which is this same object when reached through
		// Instance.
		instance.objectName = name;
		switch(name){
			case "slush":
			count = PlayerPrefs.GetInt ("slushCount");
			// There is no floor: a stored 0 becomes -1 and is saved.
			count--;
			PlayerPrefs.SetInt ("slushCount", count);
			break;
		case "fries":
			count = PlayerPrefs.GetInt ("friesCount");
			count--;
			PlayerPrefs.SetInt ("friesCount", count);
			break;
		case "lime":
			count = PlayerPrefs.GetInt ("limeCount");
			count--;
			PlayerPrefs.SetInt ("limeCount", count);
			break;
		case "icecream":
			count = PlayerPrefs.GetInt ("icecreamCount");
			count--;
			PlayerPrefs.SetInt ("icecreamCount", count);
			break;
		case "sunblock":
			count = PlayerPrefs.GetInt ("sunblockCount");
			count--;
			PlayerPrefs.SetInt ("sunblockCount", count);
			break;
		}
		
		GameObject.Find (name + "Info").GetComponent<tk2dTextMesh> ().text = string.Empty + count; 
		if (count <= 0){
			// SendMessage calls falseCondition on every script attached to GamePlay.
			GameObject.Find ("GamePlay").SendMessage("falseCondition");
		} 
			// setCounter runs afterwards, so an item that just hit zero has its collider and
			// sprite switched to the empty state in the same call.
			setCounter();
			updateCoins(name);
		
	}			
	/// <summary>
	/// Parses the coin total from the on-screen text rather than from PlayerPrefs, adds the reward,
	/// shows it on machineText, saves the total and plays the Machine animation. Slush, fries and
	/// sunblock add 10; lime and icecream add 5. The checks use Contains, so a name holding several
	/// keys gets each reward and one holding none gets 0. For example, 120 coins with "lime" gives
	/// 125.
	/// </summary>
	public void updateCoins(string name){
		string coinsText = GameObject.Find("currencyCounter").GetComponent<tk2dTextMesh>().text;
		// int.Parse throws if the text is not a whole number, for example if it is empty.
		int coins = int.Parse(coinsText);
		GameObject.Find("machineText").renderer.enabled = true;
		if(name.Contains("slush")){
			coins += 10;
			GameObject.Find("machineText").GetComponent<tk2dTextMesh>().text = "10";
		}
		
		
		if(name.Contains("fries")){
			coins += 10;
			GameObject.Find("machineText").GetComponent<tk2dTextMesh>().text = "10";
		}
		
		if(name.Contains("lime")){
			coins += 5;
			GameObject.Find("machineText").GetComponent<tk2dTextMesh>().text = "5";
		}
		if(name.Contains("icecream")){
			coins += 5;
			GameObject.Find("machineText").GetComponent<tk2dTextMesh>().text = "5";
		}
		if(name.Contains("sunblock")){
			coins += 10;
			GameObject.Find("machineText").GetComponent<tk2dTextMesh>().text = "10";
		}
		GameObject.Find("currencyCounter").GetComponent<tk2dTextMesh>().text = string.Empty + coins;
		PlayerPrefs.SetInt("coinsEarned",coins);
		GameObject.Find("Machine").GetComponent<tk2dSpriteAnimator>().Play();

		// Assigning, not adding, replaces any earlier completion handler, so repeated calls leave
		// only this one.
		GameObject.Find("Machine").GetComponent<tk2dSpriteAnimator>().AnimationCompleted = machineCompleted;
	}
	
	/// <summary>
	/// Hides the reward amount once the Machine clip finishes; neither argument is used.
	/// </summary>
	public void machineCompleted(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2) {
		GameObject.Find("machineText").renderer.enabled = false;
	}
	
	public void applyCollider(GameObject obj , Vector3 pos){
	}

	/// <summary>
	/// Uses Unity's Android bridge to load the ads Java class, call its static instance method and
	/// read its static _instance field. It works only on Android, where that class is present.
	/// </summary>
	public void loadADObj(){

		adTest = new AndroidJavaClass("com.zalvozo.steak.maker.AdsClass");
		_adTestObj = adTest.CallStatic<AndroidJavaObject>("instance");
		obj = adTest.GetStatic<AndroidJavaObject>("_instance");
	}
}

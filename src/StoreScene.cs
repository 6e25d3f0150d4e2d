/*
 * Handles the store screen. On start it logs the screen, shows ad sequence 1 when REMOVEADS_LOCKED
 * is set, and tweens the scroll area into view. Each buy button plays the click sound, logs an
 * analytics event and starts a Soomla purchase of one SoomlaTest.goods entry. The back button
 * returns to MainMenu.
 */
using UnityEngine;

/// <summary>
/// Each Buy method purchases one Soomla goods entry by fixed index, in SoomlaFoo's purchaseIDs
/// order: 0 all, 1 candy, 2 fins, 3 glasses, 4 lips, 5 tails, 6 remove ads.
/// </summary>
public class StoreScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GSSdk.Instance.LogScreen ("On Store Scene");
		// GetBool reads an absent key as false, so the ad sequence shows only once the flag has
		// been stored as 1.
		if (PlayerPrefsX.GetBool("REMOVEADS_LOCKED")) {
						GSSdk.Instance.ShowSequence (1);
				}

		// Moves the scroll area to (-0.9, -0.11) over 2.5 seconds with an ease that overshoots and
		// settles back.
		iTween.MoveTo (GameObject.Find ("~1 - Manual Scrollable Area"),iTween.Hash ("x", -0.9,"y", -0.11,"easeType",iTween.EaseType.easeInOutBack,"time", 2.5f,"oncomplete", string.Empty,"oncompletetarget",gameObject));

	}

	public void BuyAll(){
		GameObject.Find("btnSound").GetComponent<AudioSource>().Play(); 
		GSSdk.Instance.LogScreen ("unlock All");
		// The index must match the order of the goods list; an index past its end throws before
		// BuyItem is reached.
		Soomla.Store.StoreInventory.BuyItem (Soomla.SoomlaTest.goods[0].ItemId);
	}
	public void BuyGlasses(){
		GameObject.Find("btnSound").GetComponent<AudioSource>().Play();
		GSSdk.Instance.LogScreen ("unlock All");
		Soomla.Store.StoreInventory.BuyItem (Soomla.SoomlaTest.goods[3].ItemId);
	}
	public void BuyCandy(){
		GameObject.Find("btnSound").GetComponent<AudioSource>().Play(); 
		GSSdk.Instance.LogScreen ("unlock All");
		Soomla.Store.StoreInventory.BuyItem (Soomla.SoomlaTest.goods[1].ItemId);
	} 
	public void BuyFins(){
		GameObject.Find("btnSound").GetComponent<AudioSource>().Play(); 
		GSSdk.Instance.LogScreen ("unlock All");
		Soomla.Store.StoreInventory.BuyItem (Soomla.SoomlaTest.goods[2].ItemId);
	} 
	public void BuyLips(){ 
		GameObject.Find("btnSound").GetComponent<AudioSource>().Play(); 
		GSSdk.Instance.LogScreen ("unlock All");
		Soomla.Store.StoreInventory.BuyItem (Soomla.SoomlaTest.goods[4].ItemId);
	} 
	public void BuyTails(){ 
		GameObject.Find("btnSound").GetComponent<AudioSource>().Play(); 
		GSSdk.Instance.LogScreen ("unlock All");
		Soomla.Store.StoreInventory.BuyItem (Soomla.SoomlaTest.goods[5].ItemId);
	}
	public void Buy_RemoveAds_ButtonClick(){
		Debug.Log ("sdfsdfsdf");
		GameObject.Find("btnSound").GetComponent<AudioSource>().Play();
		GSSdk.Instance.LogScreen ("Buy Remove Ads Button Clicked");
		// Index 6 is the remove-ads entry, the last of the seven.
		Soomla.Store.StoreInventory.BuyItem(Soomla.SoomlaTest.goods[6].ItemId);
	}
	//Back Button Method called when Back Button is Pressed.
	public void backButton(){
		GameObject.Find("btnSound").GetComponent<AudioSource>().Play(); 
		GSSdk.Instance.LogScreen ("Store Scene Back Button Clicked" );
		Debug.Log("Back button called ..! ");
		// LoadLevel loads by scene name, so MainMenu must be included in the build's scene list.
		Application.LoadLevel("MainMenu");	
	}
}

/*
 * Starts the Soomla store from the inspector-set purchaseIDs and subscribes to its purchase, error
 * and restore events. When a market purchase completes, OnMarketPurchase matches the item id
 * against fixed positions in purchaseIDs. It then calls the matching Utils unlock method, which
 * flips the saved lock flags. Every handler logs the event and appends it to eventLog.
 */
using UnityEngine;
using Soomla;
using Soomla.Store;
using System.Collections.Generic;

public class SoomlaFoo : MonoBehaviour 
{

	public string[] purchaseIDs;

	/// <summary>
	/// Entries are appended back to back without separators, so the text only grows over the
	/// session.
	/// </summary>
	private string eventLog = "<nothing>";

	// Use this for initialization
	void Start () 
	{
		
		Debug.Log("Initialize Soomla Foo Purchase Items No-"+purchaseIDs.Length);
		// The catalog is built before any handler is attached.
		SoomlaStore.Initialize(new SoomlaTest(purchaseIDs));


		StoreEvents.OnMarketPurchaseStarted += OnMarketPurchaseStarted;
		StoreEvents.OnMarketPurchase += OnMarketPurchase;
		StoreEvents.OnItemPurchaseStarted += OnItemPurchaseStarted;
		StoreEvents.OnItemPurchased += OnItemPurchased;
		StoreEvents.OnUnexpectedErrorInStore += OnUnexpectedErrorInStore;
		StoreEvents.OnRestoreTransactionsFinished += OnRestoreTransactionsFinished;

		
	}

	//Event Handlers
	public void OnMarketPurchaseStarted(PurchasableVirtualItem pvi) 
	{
		Debug.Log("OnMarketPurchaseStarted: " + pvi.ItemId);
		eventLog += "OnMarketPurchaseStarted: " + pvi.ItemId;
	}

	public void OnItemPurchaseStarted(PurchasableVirtualItem pvi) 
	{
		Debug.Log("OnItemPurchaseStarted: " + pvi.ItemId);
		eventLog += "OnItemPurchaseStarted: " + pvi.ItemId;
	}
	
	/// <summary>
	/// The array order fixes the meaning of each id. Index 0 unlocks all, 1 candy, 2 fins, 3
	/// glasses, 4 lips, 5 tails and 6 removes ads. purchaseIDs therefore needs at least seven
	/// entries, or indexing throws before the log line at the end.
	/// </summary>
	public void OnMarketPurchase(PurchasableVirtualItem pvi, string item, Dictionary<string, string> parameters) 
	{
		Debug.Log("OnMarketPurchase: " + pvi.ItemId);


		// The checks are independent ifs, not else-ifs. If the same id appears at two positions,
		// both unlocks run.
		if (pvi.ItemId == purchaseIDs[0])
			{
				Debug.Log("First Purchase");
				GSSdk.Instance.LogScreen("Unlock All Successful Purchased");
				// Index 0 does not remove ads, because unlockAll leaves the remove-ads flag alone.
				Utils.unlockAll();
			}
		
		if (pvi.ItemId == purchaseIDs[1])
		{
			Debug.Log("2nd Purchase");
			GSSdk.Instance.LogScreen("Unlock candy Successful Purchased");
			Utils.unlockCandy();
		}
		
		if (pvi.ItemId == purchaseIDs[2])
		{
			Debug.Log("2nd Purchase");
			GSSdk.Instance.LogScreen("Unlock fins Successful Purchased");
			Utils.unlockFins();
		}
		
		if (pvi.ItemId == purchaseIDs[3])
		{
			Debug.Log("2nd Purchase");
			GSSdk.Instance.LogScreen("Unlock glasses Successful Purchased");
			Utils.unlockGlasses();
		}
		
		if (pvi.ItemId == purchaseIDs[4])
		{
			Debug.Log("2nd Purchase");
			GSSdk.Instance.LogScreen("Unlock lips Successful Purchased");
			Utils.unlockLips();
		}
		
		if (pvi.ItemId == purchaseIDs[5])
		{
			Debug.Log("2nd Purchase");
			GSSdk.Instance.LogScreen("Unlock tails Successful Purchased");
			Utils.unlockTails();
		}
		
		if (pvi.ItemId == purchaseIDs[6])
		{
			Debug.Log("2nd Purchase");
			GSSdk.Instance.LogScreen("Unlock removeads Successful Purchased");
			Utils.unlockRemoveAds();
		}

		eventLog += "OnMarketPurchase: " + pvi.ItemId;
	}
	
	public void OnItemPurchased(PurchasableVirtualItem pvi, string item) 
	{

		Debug.Log("OnItemPurchased: " + pvi.ItemId);
		eventLog += "OnItemPurchased: " + pvi.ItemId;
	}

	// This event is never called in this scene.
	public void OnStoreControllerInitialized() 
	{
		Debug.Log("OnStoreControllerInitialized");
		eventLog += "OnStoreControllerInitialized";
	}

	public void OnUnexpectedErrorInStore(string err) 
	{
		Debug.Log("OnUnexpectedErrorInStore" + err);
		eventLog += "OnUnexpectedErrorInStore" + err;
	}

	public void OnRestoreTransactionsFinished(bool success) {
		
		Debug.Log("OnRestoreTransactionsFinished" + success);
		
		// A failed restore is only logged, and the player sees no dialog.
		if (success) {
		
			TestingSDK.showMessageDialog("Items Restored successfully.");
		}
	}

}

// Stand-in for the SOOMLA store plug-in and the app store's billing behind it. The market answers
// unpaid: BuyItem raises OnMarketPurchaseStarted and nothing more, unless a test's own call to
// Market.MarkPaidByTest has marked that product paid. RestoreTransactions restores only products
// so marked. Nothing else marks a product paid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}

	public class VirtualCategory { }
	public class VirtualCurrency { }
	public class VirtualCurrencyPack { }

	public class MarketItem
	{
		public enum Consumable { NONCONSUMABLE, CONSUMABLE }
		public string ProductId;
		/// <summary>
		/// consumable and price are dropped and only the product ID is kept, unlike SOOMLA's
		/// MarketItem, which holds all three.
		/// </summary>
		public MarketItem(string productId, Consumable consumable, double price) { ProductId = productId; }
	}

	public class PurchaseType { }

	public class PurchaseWithMarket : PurchaseType
	{
		public MarketItem MarketItem;
		public PurchaseWithMarket(MarketItem marketItem) { MarketItem = marketItem; }
	}

	public class VirtualItem
	{
		public string ItemId { get; private set; }
		protected VirtualItem(string itemId) { ItemId = itemId; }
	}

	public class PurchasableVirtualItem : VirtualItem
	{
		public PurchaseType PurchaseType;
		protected PurchasableVirtualItem(string itemId, PurchaseType purchaseType) : base(itemId) { PurchaseType = purchaseType; }
		internal string ProductId { get { var m = PurchaseType as PurchaseWithMarket; return m == null ? ItemId : m.MarketItem.ProductId; } }
	}

	public class VirtualGood : PurchasableVirtualItem
	{
		protected VirtualGood(string itemId, PurchaseType purchaseType) : base(itemId, purchaseType) { }
	}

	public class LifetimeVG : VirtualGood
	{
		/// <summary>
		/// name and description are dropped; only itemId and purchaseType reach the base class.
		/// </summary>
		public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType) : base(itemId, purchaseType) { }
	}

	public static class StoreEvents
	{
		public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted;
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
		public static Action<PurchasableVirtualItem> OnItemPurchaseStarted;
		public static Action<PurchasableVirtualItem, string> OnItemPurchased;
		public static Action<string> OnUnexpectedErrorInStore;
		public static Action<bool> OnRestoreTransactionsFinished;
	}

	/// <summary>The app store's billing: every product is unpaid unless a test marks it.</summary>
	public static class Market
	{
		internal static readonly HashSet<string> paid = new HashSet<string>();
		/// <summary>For tests only: the player never calls this.</summary>
		public static void MarkPaidByTest(string productId) { paid.Add(productId); }

		internal static void Reset()
		{
			paid.Clear();
			SoomlaStore.assets = null;
			StoreEvents.OnMarketPurchaseStarted = null;
			StoreEvents.OnMarketPurchase = null;
			StoreEvents.OnItemPurchaseStarted = null;
			StoreEvents.OnItemPurchased = null;
			StoreEvents.OnUnexpectedErrorInStore = null;
			StoreEvents.OnRestoreTransactionsFinished = null;
		}

		internal static void Deliver(PurchasableVirtualItem item)
		{
			// Both handlers get an empty payload, and OnMarketPurchase also gets an empty
			// extra-info dictionary, so nothing read from them carries data.
			if (StoreEvents.OnMarketPurchase != null)
				StoreEvents.OnMarketPurchase(item, "", new Dictionary<string, string>());
			if (StoreEvents.OnItemPurchased != null)
				StoreEvents.OnItemPurchased(item, "");
		}
	}

	public static class SoomlaStore
	{
		internal static IStoreAssets assets;

		public static bool Initialize(IStoreAssets storeAssets)
		{
			assets = storeAssets;
			Engine.Print("SoomlaStore: initialized with " + storeAssets.GetGoods().Length + " goods");
			return true;
		}

		public static void RestoreTransactions()
		{
			Engine.Print("SoomlaStore: restore transactions");
			if (assets != null)
				foreach (var good in assets.GetGoods())
					if (Market.paid.Contains(good.ProductId))
						Market.Deliver(good);
			if (StoreEvents.OnRestoreTransactionsFinished != null)
				StoreEvents.OnRestoreTransactionsFinished(assets != null);
		}
	}

	public static class StoreInventory
	{
		public static void BuyItem(string itemId)
		{
			var good = SoomlaStore.assets == null ? null : Array.Find(SoomlaStore.assets.GetGoods(), g => g.ItemId == itemId);
			// An unknown item, or a store that was never initialized, raises
			// OnUnexpectedErrorInStore here, where SOOMLA throws VirtualItemNotFoundException.
			if (good == null)
			{
				if (StoreEvents.OnUnexpectedErrorInStore != null)
					StoreEvents.OnUnexpectedErrorInStore("no item " + itemId);
				return;
			}
			Engine.Print("market: buy " + good.ProductId + (Market.paid.Contains(good.ProductId) ? " (paid)" : " (unpaid)"));
			if (StoreEvents.OnMarketPurchaseStarted != null)
				StoreEvents.OnMarketPurchaseStarted(good);
			if (Market.paid.Contains(good.ProductId))
				Market.Deliver(good);
		}
	}
}

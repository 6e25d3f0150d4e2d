/*
 * Supplies the Soomla store catalog. It builds one lifetime, non-consumable market good per
 * purchase id, each priced at 0.99 and sharing the same name and description. It declares no
 * currencies, packs or categories.
 */
using Soomla.Store;
using System;

namespace Soomla
{
		public class SoomlaTest : IStoreAssets {
		
		/// <summary>
		/// Static, so each new instance replaces the array that GetGoods returns for every
		/// instance.
		/// </summary>
		public static VirtualGood[] goods ; 
		
		
		public SoomlaTest(string[] purchases)
		{

						// An empty id array yields an empty catalog, and a null array throws here.
						goods=new VirtualGood[purchases.Length];
						
						
						for (int i=0;i<purchases.Length;i++)
							{
								
							
								goods [i]= new LifetimeVG("No Ads", 
											 "Test purchase of MANAGED item.", 
											purchases[i] , new PurchaseWithMarket(new Store.MarketItem(purchases [i], Store.MarketItem.Consumable.NONCONSUMABLE, 0.99)));

								UnityEngine.Debug.Log("purchaseID:"+purchases[i]);
							}
		
						UnityEngine.Debug.Log("Constructor Ends ..!");



						UnityEngine.Debug.Log("Soomla Test Num of Purchase items in Goods Array- " + goods.Length);
		}
			

		/** IStoreAssets Implementation **/
		
		public int GetVersion() {
			// Soomla uses this catalog version to tell when stored asset data must be refreshed.
			return 0;
		}
		
		public VirtualCurrency[] GetCurrencies() {
			return new VirtualCurrency[]{};
		}
		
		public VirtualCurrencyPack[] GetCurrencyPacks() {
			return new VirtualCurrencyPack[]{};
		}
		
		public VirtualCategory[] GetCategories() {
			return new VirtualCategory[]{};
		}
		
		public VirtualGood[] GetGoods() {
			UnityEngine.Debug.Log ("Get Goods call !");
			return goods;
		}
	}
}

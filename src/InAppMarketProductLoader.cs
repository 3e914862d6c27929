/*
 * Fills a store tab with pooled purchase buttons for real-money products of the type set in
 * marketItemType. From Awake to OnDestroy it listens for tab openings. When the opened tab matches
 * that type (coin packs for currency packs, scanners for market items), it returns every button it
 * placed before to the pool and starts a coroutine that places one button per frame. Each button's
 * StoreBuyHelper gets the product ID and either the store price and description, or a fixed label,
 * the item name and a true flag when the price string is empty.
 */
using System.Collections;
using System.Collections.Generic;
using Soomla.Store;
using Soomla.Store.norlavia;
using UnityEngine;

public class InAppMarketProductLoader : MonoBehaviour {

	public GameObject ProductItemsParent;
	public StoreAssets.InAppProductType marketItemType;

	/// <summary>
	/// Buttons placed by the current load, kept so that the next tab opening can return each of
	/// them to the pool.
	/// </summary>
	private List<GameObject> storeItemsList = new List<GameObject>();
	private List<string> productIDS;

	void Awake(){
		StoreUITab.tabOpened += HandletabOpened;
	}

	void OnDestroy(){
		StoreUITab.tabOpened -= HandletabOpened;
	}

	void HandletabOpened (StoreUI.StoreTabs tabType)
	{
		if (tabType == StoreUI.StoreTabs.CoinPacks && marketItemType == Soomla.Store.norlavia.StoreAssets.InAppProductType.CurrencyPack) {
			UnLoadProducts ();
			StartCoroutine (LoadProducts ());
		} else if (tabType == StoreUI.StoreTabs.Scanners && marketItemType == StoreAssets.InAppProductType.MarketItem) {
			UnLoadProducts ();
			StartCoroutine (LoadProducts ());		
		}
	}

	IEnumerator LoadProducts(){
		productIDS = LoadProductIDs (marketItemType); 
		
		// yield cannot sit inside a try that has a catch, so the try wraps a single product and
		// the yield follows it. A failing product is logged and skipped, and the loop goes on.
		for(int i = 0;i<productIDS.Count;i++){
			try {
				PurchasableVirtualItem pvi = StoreInfo.GetPurchasableItemWithProductId (productIDS[i]);
				if (pvi != null) {
					// A product whose purchase type is not PurchaseWithMarket throws
					// InvalidCastException here, which is caught below, so no button is placed for
					// it.
					MarketItem mi = ((PurchaseWithMarket)pvi.PurchaseType).MarketItem;
					GameObject storeItem = Singleton<GeneralPool>.Instance.getItemFromPool (Tags.GameTags.UI, "StoreMarketItem");
					storeItem.transform.SetParent (ProductItemsParent.transform);
					storeItem.transform.SetAsLastSibling ();
					storeItem.transform.localScale = Vector3.one;
					StoreBuyHelper sbh = storeItem.GetComponent<StoreBuyHelper> ();
					if (sbh) {
						if (mi.MarketPriceAndCurrency.Equals (string.Empty)) {
							sbh.Initialize (productIDS [i], "Get It", pvi.Name,true);
						} else {
							sbh.Initialize (productIDS [i], mi.MarketPriceAndCurrency, mi.MarketDescription,false);
						}
						storeItemsList.Add (storeItem);
					} else {
						// A pooled object without StoreBuyHelper goes straight back, so it is
						// never left on screen untracked.
						Singleton<GeneralPool>.Instance.returnItemToPool (storeItem);
					}
			
				}
			} catch(System.Exception e) {
				Debug.Log(e.Message);
			}
			yield return null;
		}
	}

	List<string> LoadProductIDs(StoreAssets.InAppProductType type){
		switch(type){
		case StoreAssets.InAppProductType.CurrencyPack:
			return Singleton<StoreInfoLocal>.Instance.GetCurrencyPackIDS ();
		case StoreAssets.InAppProductType.MarketItem:
			return Singleton<StoreInfoLocal>.Instance.GetMarketPurchasableVirtualGoodIDS();
		// Any other type gives an empty list, so LoadProducts places nothing.
		default:
			return new List<string> ();
		}
	}

	void UnLoadProducts(){
		// A load still running for an earlier opening stops, so it adds no second copy.
		StopAllCoroutines ();
		for (int i = 0; i < storeItemsList.Count; i++) {
			Singleton<GeneralPool>.Instance.returnItemToPool (storeItemsList [i]);
		}
		storeItemsList.Clear ();
	}
}

/*
 * Fills the power-ups store tab with pooled buttons for virtual goods that are bought with another
 * virtual item. Each time that tab opens, it returns the buttons placed before to the pool. A
 * coroutine then walks the local goods list one entry per frame, skipping goods with any other
 * purchase type, and gives each button the good's ID, price amount and description.
 */
using System.Collections;
using System.Collections.Generic;
using Soomla.Store;
using Soomla.Store.norlavia;
using UnityEngine;

public class InAppVirtualGoodsLoader : MonoBehaviour {

	public GameObject virtualGoodsParent;

	List<GameObject> virtualGoodsList = new List<GameObject>();

	void Awake(){
		StoreUITab.tabOpened += HandletabOpened;
	}

	void OnDestroy(){
		StoreUITab.tabOpened -= HandletabOpened;
	}

	void HandletabOpened (StoreUI.StoreTabs tabType)
	{
		if (tabType == StoreUI.StoreTabs.PowerUps) {
			UnloadProducts ();

			StartCoroutine (LoadProducts ());
		}
	}

	IEnumerator LoadProducts(){
		List<VirtualGood> vgs = Singleton<StoreInfoLocal>.Instance.virtualGoods;
		for(int i = 0;i<vgs.Count;i++){
			try {
				// "as" yields null for goods priced in any other way, so those are skipped without
				// throwing.
				PurchaseWithVirtualItem pwvi = vgs[i].PurchaseType as PurchaseWithVirtualItem;
				if (pwvi != null) {

					GameObject svi = Singleton<GeneralPool>.Instance.getItemFromPool (Tags.GameTags.UI, "StoreVirtualItem");
					svi.transform.SetParent (virtualGoodsParent.transform);
					svi.transform.localScale = Vector3.one;
					StoreBuyHelper sbh = svi.GetComponent<StoreBuyHelper> ();
					if (sbh) {
						sbh.Initialize (vgs [i].ItemId, pwvi.Amount.ToString (), vgs[i].Description,false);
						virtualGoodsList.Add (svi);
					} else {
						Singleton<GeneralPool>.Instance.returnItemToPool (svi);
					}
				}
			} catch(System.Exception e) {
				Debug.Log(e.Message+e.Source);
			}

			// One good per frame. The yield stays outside the try because C# does not allow yield
			// inside a try that has a catch.
			yield return null;
		}
	}

	void UnloadProducts(){
		// A load still running for an earlier opening stops, so it adds no second copy.
		StopAllCoroutines ();
		for (int i = 0; i < virtualGoodsList.Count; i++) {
			Singleton<GeneralPool>.Instance.returnItemToPool (virtualGoodsList [i]);
		}
		virtualGoodsList.Clear ();
	}
}

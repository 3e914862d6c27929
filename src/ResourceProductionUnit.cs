using System.Collections;
using UnityEngine;

/// <summary>
/// On the PowerModule and CrystalModule buildings. Once placed on a module pod it produces its
/// resource every cycle, up to maxStored; a swipe across the module collects what it holds
/// (ResourceManager passes each swipe on).
/// Sold, it stops, tells the pods (informSellOfModule) and goes back to the pool.
/// </summary>
public class ResourceProductionUnit : MonoBehaviour, IReset
{
	public delegate void InformSellOfModule(GameObject module);
	public static event InformSellOfModule informSellOfModule;

	public ResourceManager.ResourceType resourceType;
	public int amountPerCycle = 10;
	public float cycleTime = 5f;
	public int maxStored = 50;
	// A swipe passing this near the module (world units) collects
	public float collectRadius = 0.5f;

	int stored;

	void OnEnable()
	{
		GUIPodScript.slotItemDropped += HandleslotItemDropped;
	}

	void OnDisable()
	{
		GUIPodScript.slotItemDropped -= HandleslotItemDropped;
	}

	void HandleslotItemDropped(GameObject droppedObj)
	{
		if (droppedObj == gameObject)
		{
			StartCoroutine(Produce());
		}
	}

	IEnumerator Produce()
	{
		while (true)
		{
			yield return new WaitForSeconds(cycleTime);
			stored = Mathf.Min(stored + amountPerCycle, maxStored);
		}
	}

	public void CollectIfSwiped(Vector2 swipeValue)
	{
		Vector2 swipeWorldPos = Camera.main.ScreenToWorldPoint(swipeValue);
		if (stored > 0 && Vector2.Distance(swipeWorldPos, transform.position) <= collectRadius)
		{
			Collect();
		}
	}

	void Collect()
	{
		if (resourceType == ResourceManager.ResourceType.Crystal)
		{
			Singleton<ResourceManager>.Instance.IncreaseCrystals(stored);
		}
		else
		{
			Singleton<ResourceManager>.Instance.IncreasePower(stored);
		}
		stored = 0;
	}

	/// <summary>
	/// For the module's sell button.
	/// </summary>
	public void Sell()
	{
		if (informSellOfModule != null)
		{
			informSellOfModule(gameObject);
		}
		Singleton<GeneralPool>.Instance.returnItemToPool(gameObject);
	}

	public void ResetToDefaults()
	{
		StopAllCoroutines();
		stored = 0;
	}
}

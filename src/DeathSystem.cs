using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ends an object's life: tells its IPreDeath components, shows the explosion, lets its item
/// droppers roll, and hands the object back to the pool.
/// </summary>
public class DeathSystem : MonoBehaviour
{
	/// <summary>
	/// Pooled FX played where the object dies; empty for none.
	/// </summary>
	public string explosionName = "ExplosionEnemy";

	List<ItemDropper> itemDroppers = new List<ItemDropper>();
	bool dead;

	void OnEnable()
	{
		// A pooled object handed out again lives again.
		dead = false;
	}

	/// <summary>
	/// Called from ItemDropper.Awake, which may run before this object's Awake.
	/// </summary>
	public void RegisterItemDropper(ItemDropper dropper)
	{
		itemDroppers.Add(dropper);
	}

	public void Die()
	{
		if (dead)
		{
			return;
		}
		dead = true;
		CallPreDeath();

		if (explosionName != "")
		{
			GameObject explFX = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.FX, explosionName);
			explFX.transform.position = transform.position;
			explFX.GetComponent<Explosion>().Explode();
		}

		for (int i = 0; i < itemDroppers.Count; i++)
		{
			itemDroppers[i].CheckForDropItem();
		}

		Singleton<GeneralPool>.Instance.returnItemToPool(gameObject);
	}

	/// <summary>
	/// No explosion and no drops, but PreDeath still runs so the object's links and counts are
	/// cleared (a swallowed enemy still counts as destroyed).
	/// </summary>
	public void DieSilently()
	{
		if (dead)
		{
			return;
		}
		dead = true;
		CallPreDeath();
		Singleton<GeneralPool>.Instance.returnItemToPool(gameObject);
	}

	/// <summary>
	/// Only this object's components: a shield on a child has its own DeathSystem.
	/// </summary>
	void CallPreDeath()
	{
		IPreDeath[] preDeaths = GetComponents<IPreDeath>();
		for (int i = 0; i < preDeaths.Length; i++)
		{
			preDeaths[i].PreDeath();
		}
	}
}

using UnityEngine;

/// <summary>
/// One meteor of a meteor strike: it falls from above its target onto it, deals the strike's
/// damage (Mega, which no shield stops) and goes back to the pool. A target gone before the hit
/// takes nothing.
/// </summary>
[RequireComponent(typeof(DamageSystem))]
public class Meteor : MonoBehaviour
{
	public float speed = 8f;
	// Where the meteor starts, from the target
	public Vector3 startOffset = new Vector3(1.5f, 6f, 0f);

	DamageSystem damageSystem;
	GameObject target;
	int damage;

	void Awake()
	{
		damageSystem = GetComponent<DamageSystem>();
	}

	public void Strike(GameObject target, int damage)
	{
		this.target = target;
		this.damage = damage;
		transform.position = target.transform.position + startOffset;
	}

	void Update()
	{
		if (!target.activeInHierarchy)
		{
			Finish();
			return;
		}

		transform.position = Vector3.MoveTowards(transform.position, target.transform.position, speed * Time.deltaTime);
		if (transform.position == target.transform.position)
		{
			damageSystem.CauseDamage(damage, target, DamageSystem.DamageType.Mega, 0f);
			Finish();
		}
	}

	void Finish()
	{
		Singleton<GeneralPool>.Instance.returnItemToPool(gameObject);
	}
}

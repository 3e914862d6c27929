using System;
using UnityEngine;

/// <summary>
/// An object's health. At zero the DeathSystem beside it takes over.
/// </summary>
public class DefenseSystem : MonoBehaviour
{
	/// <summary>
	/// Raised once a life, when health first drops to nearDeathPercent of MaxHealth or below.
	/// </summary>
	public static event Action<GameObject> objectNearingDeath;

	public int MaxHealth = 100;
	public int nearDeathPercent = 25;

	int health;
	bool nearDeathRaised;

	public int Health { get { return health; } }

	void Awake()
	{
		ResetHealth();
	}

	public void ResetHealth()
	{
		health = MaxHealth;
		nearDeathRaised = false;
	}

	/// <summary>
	/// A dead object takes no more damage, so a hit arriving while it dies cannot kill it twice.
	/// </summary>
	public void DecreaseDefense(int amount, ObjectData od)
	{
		if (health <= 0)
		{
			return;
		}

		health -= amount;
		if (health <= 0)
		{
			health = 0;
			GetComponent<DeathSystem>().Die();
		}
		else if (!nearDeathRaised && health * 100 <= MaxHealth * nearDeathPercent)
		{
			nearDeathRaised = true;
			if (objectNearingDeath != null)
			{
				objectNearingDeath(gameObject);
			}
		}
	}
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An explosive's blast circle around this object, with the unit's RadiusRange. Once placed it
/// watches for enemies coming into the circle and tells the unit.
/// </summary>
public class RangeForExplosives : MonoBehaviour
{
	public delegate void ObjectEnteredExplosiveRange(GameObject obj, GameObject dunit);
	public static event ObjectEnteredExplosiveRange objectEnteredExplosiveRange;

	UnitParameters unitParams;
	List<GameObject> enemiesInRange = new List<GameObject>();
	float checkInterval = 0.25f;

	#region Initialize
	/// <summary>
	/// Called when the unit is placed; the watch runs until the unit is deactivated.
	/// </summary>
	public void Initialize()
	{
		unitParams = GetComponentInParent<UnitParameters>();
		enemiesInRange.Clear();
		StartCoroutine(WatchRange());
	}
	#endregion

	#region Range
	/// <summary>
	/// Raises the event for each enemy not in the circle at the previous check; dunit is the unit
	/// root that carries UnitParameters.
	/// </summary>
	IEnumerator WatchRange()
	{
		while (true)
		{
			List<GameObject> current = GetAllEnemiesInRange();
			for (int i = 0; i < current.Count; i++)
			{
				if (!enemiesInRange.Contains(current[i]) && objectEnteredExplosiveRange != null)
				{
					objectEnteredExplosiveRange(current[i], unitParams.gameObject);
				}
			}
			enemiesInRange = current;
			yield return new WaitForSeconds(checkInterval);
		}
	}

	/// <summary>
	/// The enemies whose colliders (on the enemy mask) reach into the circle now.
	/// </summary>
	public List<GameObject> GetAllEnemiesInRange()
	{
		List<GameObject> enemies = new List<GameObject>();
		Collider2D[] cols = Physics2D.OverlapCircleAll(transform.position, unitParams.RadiusRange, Singleton<GameManager>.Instance.constants.enemyMask);
		for (int i = 0; i < cols.Length; i++)
		{
			enemies.Add(cols[i].gameObject);
		}
		return enemies;
	}
	#endregion
}

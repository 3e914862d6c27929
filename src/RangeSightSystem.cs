using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A unit's line of sight: from this object along its up to RangeEdgeObject. DefenseUnit (and the
/// beam weapons) linecast along that line for enemies; ShowRange lights the pods the line crosses.
/// </summary>
public class RangeSightSystem : MonoBehaviour
{
	public delegate void ShowRangeForPods(List<GameObject> pods);
	public static event ShowRangeForPods showRangeForPods;

	/// <summary>
	/// A child of the unit, so it turns with the unit once placed.
	/// </summary>
	public GameObject RangeEdgeObject;
	/// <summary>
	/// Sight length, in world units, while a mothership is being followed.
	/// </summary>
	public float maxRange = 20f;

	#region Range
	/// <summary>
	/// range is in world units along the unit's up.
	/// </summary>
	public void Initialize(int range)
	{
		PlaceEdge(range);
	}

	/// <summary>
	/// Called once the unit faces the mothership, so it can reach it.
	/// </summary>
	public void MaximizeRange()
	{
		PlaceEdge(maxRange);
	}

	void PlaceEdge(float range)
	{
		RangeEdgeObject.transform.position = transform.position + transform.up * range;
	}

	/// <summary>
	/// Every pod whose collider (on the UI mask) lies on the sight line, the unit's own pod first.
	/// </summary>
	public void ShowRange()
	{
		List<GameObject> pods = new List<GameObject>();
		RaycastHit2D[] hits = Physics2D.LinecastAll(transform.position, RangeEdgeObject.transform.position, Singleton<GameManager>.Instance.constants.UIMask);
		for (int i = 0; i < hits.Length; i++)
		{
			if (hits[i].collider.GetComponent<GUIPodScript>() != null)
			{
				pods.Add(hits[i].collider.gameObject);
			}
		}
		if (showRangeForPods != null)
		{
			showRangeForPods(pods);
		}
	}
	#endregion
}

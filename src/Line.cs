using UnityEngine;

/// <summary>
/// A drawn beam or bolt between two points, on the LineRenderer beside it. Visual only: the
/// damage of beams and bolts travels with invisible shots.
/// </summary>
[RequireComponent(typeof(LineRenderer))]
public class Line : MonoBehaviour, IReset
{
	LineRenderer lineRenderer;
	GameObject fromObj, toObj;
	Vector3 fromPos;
	/// <summary>
	/// Time.time at which a bolt hides itself; below 0 when the line stays until reset.
	/// </summary>
	float hideAt = -1f;

	void Awake()
	{
		lineRenderer = GetComponent<LineRenderer>();
		lineRenderer.enabled = false;
	}

	#region Drawing
	/// <summary>
	/// Draws between two objects and keeps following them each frame until reset.
	/// </summary>
	public void DrawLine(GameObject from, GameObject to, int width, string sortingLayer, int sortingOrder)
	{
		fromObj = from;
		toObj = to;
		hideAt = -1f;
		Show(from.transform.position, to.transform.position, width, sortingLayer, sortingOrder);
	}

	/// <summary>
	/// Draws between two fixed points (redrawn by the caller as they move).
	/// </summary>
	public void DrawLine(Vector3 from, Vector3 to, int width, string sortingLayer, int sortingOrder)
	{
		fromObj = null;
		toObj = null;
		hideAt = -1f;
		Show(from, to, width, sortingLayer, sortingOrder);
	}

	/// <summary>
	/// A bolt from a point to the target that hides itself after time seconds; with followTarget
	/// its end stays on the moving target.
	/// </summary>
	public void LightningBoltToObject(GameObject target, Vector3 from, float time, string sortingLayer, int sortingOrder, bool followTarget)
	{
		fromObj = null;
		toObj = followTarget ? target : null;
		fromPos = from;
		hideAt = Time.time + time;
		Show(from, target.transform.position, lineRenderer.startWidth, sortingLayer, sortingOrder);
	}

	void Show(Vector3 from, Vector3 to, float width, string sortingLayer, int sortingOrder)
	{
		lineRenderer.SetWidth(width, width);
		lineRenderer.sortingLayerName = sortingLayer;
		lineRenderer.sortingOrder = sortingOrder;
		lineRenderer.SetPosition(0, from);
		lineRenderer.SetPosition(1, to);
		lineRenderer.enabled = true;
	}

	void Update()
	{
		if (!lineRenderer.enabled)
		{
			return;
		}
		if (hideAt >= 0f && Time.time >= hideAt)
		{
			ResetToDefaults();
			return;
		}
		if (toObj != null)
		{
			lineRenderer.SetPosition(0, fromObj != null ? fromObj.transform.position : fromPos);
			lineRenderer.SetPosition(1, toObj.transform.position);
		}
	}
	#endregion

	#region Reset
	/// <summary>
	/// Hides the line; its object stays active so the owner keeps finding it.
	/// </summary>
	public void ResetToDefaults()
	{
		lineRenderer.enabled = false;
		fromObj = null;
		toObj = null;
		hideAt = -1f;
	}
	#endregion
}

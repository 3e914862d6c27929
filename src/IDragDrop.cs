using UnityEngine;

/// <summary>
/// A UI zone that takes a dragged unit.
/// </summary>
public interface IDragDrop
{
	void DragDrop(GameObject draggingObject);
}

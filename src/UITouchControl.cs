using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Passes UI drags on to the static uiSwipe event, with the current position, the press origin and
/// the per-frame delta.
/// </summary>
public class UITouchControl : MonoBehaviour, IBeginDragHandler, IDragHandler
{
    public delegate void UISwipe(Vector2 swipeValue, Vector2 startPos, Vector2 delta);             //Event dragg to track swipeing
    public static event UISwipe uiSwipe;                                                            // Reference to the drag event
    private Vector2 startSwipe;                                                                     // Record the start position
    private Vector2 lastSwipePos;                                                                   //Track the last swipe position

    public void OnBeginDrag(PointerEventData data)
    {
        // pressPosition is where the pointer first went down, not where the drag threshold was
        // passed, so the swipe distance includes the threshold.
        startSwipe = data.pressPosition;
    }
    //Event on drag continously send the swipe values
    public void OnDrag(PointerEventData data)
    {
        // Invoked without a null check, so at least one subscriber must exist while dragging is
        // possible.
        uiSwipe(data.position, startSwipe, data.delta);
    }

}

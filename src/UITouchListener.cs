using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Script helper to respond to touch events within the canvas component
/// </summary>
public class UITouchListener : MonoBehaviour, IPointerClickHandler
{
    private GameManager gameManager;                                        //Reference to game manager

    void Start()
    {
        gameManager = Singleton<GameManager>.Instance;
    }

    /// <summary>
    /// A click on the canvas background drops the held unit unless the point lies over a UIMask
    /// collider. All slot highlights are reset either way.
    /// </summary>
    public void OnPointerClick(PointerEventData data)
    {
        //Check if the click event was on a just ui component
        var uizone = Physics2D.OverlapPoint((Vector2)Camera.main.ScreenToWorldPoint(data.position), gameManager.constants.UIMask);
        // The screen point is converted to world space with Camera.main, so this assumes the main
        // camera renders the UI colliders.
        if(uizone == null)
        {
            //No ui componet, deselect the unit object
            gameManager.constants.ReturnSelectedUnitObject();
        }
        gameManager.ResetUnitSlotEvent();               //Invoke the reset all units event
    }  

}

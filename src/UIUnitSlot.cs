using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;


/// <summary>
/// The class UIUnitSlot handles clicks and drops for its corresponding child slot object.
/// </summary>
public class UIUnitSlot : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler, IReset
{

    /// <summary>
    /// Only WeaponSlot and ModuleSlot have a pod type. ScannerSlot is never checked for pod
    /// availability.
    /// </summary>
    public enum SlotType
    {
        WeaponSlot, ModuleSlot, ScannerSlot
    }

    #region DataVars
    
    public GameObject slot;                                                         // Unit that is attached to this slot. Child of this object. The thing that will be listened to for clicks
    public Button CancelButton;                                                     // Indicator to return the unit. Child of this object.
    public bool assignable;                                                         // Flag to indicate whether the slot is assignable with a unit or not
    public Image slotCover;                                                         // Slowly change the rechargeTime parameter to simulate the recharge of the unit. Child of this object.
    public GameObject slotSelectIndicator;                                          // This is to indicate the slot has been selected.
    public SlotType slotType;                                                       // Type of slot
    public Image icon;                                                              // Reference to the icon image to change color if need be
    public GameObject ResourcesRequiredObj;                                          // GameObject accumulating the required text messages
    public Text crystalsReqText;                                                    // Text Component to change when needed to red when the condition requirement is not met
    public Text powerReqText;                                                       // Text Component to change when needed to red when the condition requirement is not met
    public bool initMode = true;                                                    // Flag to indicate whether the slot is in init mode or not, because some behavious are dififerent for init mode
    public string UnitName;                                                         // The unit that is to be created from the pool
    public int rechargeTime;                                                        // The recharge time
    public Image CurrentUPGLevelIcon;                                               // Reference to teh upg level indicator 
    public int resReq;                                                              // Resource . Crystal requirement
    public int powerReq;                                                            // Resource . Power Requirement
    public string UnitTagName;                                                      // The upg_name information that will be used later to look up the unit type in GameDataManager
    public bool unitAssigned;                                                       // Flag to indicate whether the unit has been slotted.

    // Actions
    public delegate void UnitSlotTouched(GameObject touchedSlot, SlotType slotType);// Action that gets invokeds when a slot is touched
    public static event UnitSlotTouched unitSlotTouched;                            // Reference to the UnitSlotTouched action
    public delegate void UnitSlotReturnUnit(GameObject slot, string unitName);      // Action that gets invoked when the unit needs to be returned
    public static event UnitSlotReturnUnit unitSlotReturnUnit;                      // Reference to the UnitSlotReturnUnit action

    public delegate void UnitSlotSelected(SlotType slotType);                       // Action that gets invoked when a slot is selected
    public static event UnitSlotSelected unitSlotSelected;                          // Reference to the UnitSlotSelected action
    public static event UnitSlotSelected unitSlotDeselected;                          // Reference to the UnitSlotSelected action for deselection
    public static event Action<GameObject> uiSlotTouched;                           // A UI Slot has been touched
    public static event Action<GameObject> uiWeaponSlotSelectable;                  // A weapon slot is selectable
    public static event Action<GameObject> uiModuleSlotSelectable;                  // A modules slot is selectable
    #endregion

    #region Components
    private Image slotBG;                                                           // Reference to the image component of the current slot
    private Button slotButton;                                                      // Reference to the button component of the current slot
    private GameObject draggingObject;
    private GameManager gameManager;
    #endregion

    #region PrivateVars
    private bool clicked;                                                           // Flag to track clicked state
    private bool inside;                                                            // Flag to check if the slot has been touched on
    private bool selected;                                                          // Unit Selected
    private Vector3 outOfScreenPos = new Vector3(200, 200, 0);                      // The place to position the units into after this are picked from the pool and right before the drag starts
    private bool isCoolingDown;                                                     // Flag to determine whether the button is cooling down from the recharge time
    private string originalName;                                                    // Original name of the object. Used to Reset  slots
    private bool isPodAvailable = true;                                             // Flag to determine whether the associated pod is available
    /// <summary>
    /// Slot types that are not in this map keep isPodAvailable true.
    /// </summary>
    private Dictionary<SlotType, GUIPodScript.PodType> podTypeForSlotType = new Dictionary<SlotType, GUIPodScript.PodType>
    {
        { SlotType.ModuleSlot, GUIPodScript.PodType.ModulePod},
        { SlotType.WeaponSlot, GUIPodScript.PodType.WeaponPod}  
    };
    #endregion

    #region Events
    private void Awake()
    {
        slotButton = slot.GetComponent<Button>();
        slotBG = slot.GetComponent<Image>();
        // Pooled instances carry the "(Clone)" suffix. It is stripped so that ResetToDefaults can
        // restore the original name.
        originalName = this.gameObject.name.Replace("(Clone)",string.Empty);
    }

    void OnEnable()
    {
        // Every slot listens to this static event, so touching one slot clears the selection state
        // of all the others.
        UIUnitSlot.unitSlotTouched += HandleunitSlotTouched;
        GameManager.resetUnitSlot += HandleresetUnitSlot;
        GameManager.letTheGameBegin += HandleletTheGameBegin;
        GUIPodScript.slotItemDropped += HandleslotItemDropped;
        ResourceManager.updateResources += HandleupdateResources;
        GUIPodScript.checkPodAvail += HandlecheckPodAvail;
    }

    void OnDisable()
    {
        UIUnitSlot.unitSlotTouched -= HandleunitSlotTouched;
        GameManager.resetUnitSlot -= HandleresetUnitSlot;
        GameManager.letTheGameBegin -= HandleletTheGameBegin;
        GUIPodScript.slotItemDropped -= HandleslotItemDropped;
        ResourceManager.updateResources -= HandleupdateResources;
        GUIPodScript.checkPodAvail -= HandlecheckPodAvail;
    }

    /// <summary>
    /// Pods are counted first so that CheckAvailability uses the current isPodAvailable.
    /// </summary>
    private void HandlecheckPodAvail()
    {
        CheckForEmptyPods();
        CheckAvailability();
    }

    // Handler for ResourceManager.updateResources
    private void HandleupdateResources(ResourceManager.ResourceType resType)
    {
        CheckAvailability();
    }

    // Handler for GUIPodScript.slotItemDropped
    private void HandleslotItemDropped(GameObject droppedObj)
    {
        // Every slot receives every drop. Only slots whose UnitName matches the dropped object's
        // name pay the cost and cool down, so two slots with the same unit would both pay.
        if(droppedObj.name.Equals(UnitName))
        {
            Singleton<ResourceManager>.Instance.DecreaseCrystals(resReq);
            Singleton<ResourceManager>.Instance.DecreasePower(powerReq);
            CooldownSlot();
        }
    }

    // Handler for GameManager.letTheGameBegin. Inform all slots to turn off init mode
    private void HandleletTheGameBegin()
    {
        // Init mode must be off before the check, because input handlers ignore slots that are
        // still in init mode.
        ExitInitMode();
        CheckAvailability();
        this.CancelButton.gameObject.SetActive(false);
        // Writes the cost texts once, from resReq and powerReq as they stand when the game begins.
        AssignAndMoveResourcesRequiredObject();
    }

    // Handler for GameManager.resetUnitSlot
    private void HandleresetUnitSlot()
    {
        ResetSlotParams();
    }
    
    // Handles the event where a unit slot gets touched. This gets fired from a slot that's clicked.
    private void HandleunitSlotTouched(GameObject touchedSlot, SlotType slotType)
    {
        // Only the other slots are reset. The touched slot keeps its indicator.
        if (touchedSlot != this.gameObject)
        {
            
            ResetSlotParams();
        }
    }
    #endregion
    void Start()
    {
        ResetSlotCoverState();
        gameManager = Singleton<GameManager>.Instance;
        // The listener is added in Start, so a slot that is pooled and started again gets another
        // listener each time.
        CancelButton.onClick.AddListener(() => 
            {
                ReturnUnit();
                Singleton<AudioManager>.Instance.PlayAudioClip("ui_close_menu");
            }
        );        
    }

    private void CheckForEmptyPods()
    {
        if(podTypeForSlotType.ContainsKey(slotType))
        {
            var count = Singleton<GameManager>.Instance.GetPodAvailCountForPodType(podTypeForSlotType[slotType]);
            if(count > 0)
            {
                isPodAvailable = true;
            }
            else
            {
                isPodAvailable = false;
            }
        }
    }

    // Return the unit . This means the unit in this slot needs to go away, and the button to return it needs to go away too.
    private void ReturnUnit()
    {
        // Only a slot assigned during init mode hands its unit back to the selection list.
        // unitSlotReturnUnit is invoked without a null check.
        if(this.initMode && this.unitAssigned)
        {
            unitSlotReturnUnit(this.gameObject, UnitName);
        }
        ResetSlot();
        ResetUpgLevelIcon();
    }

    // Slot back to initial state.
    private void ResetSlot()
    {
        CancelButton.gameObject.SetActive(false);
        // Slots that are not assignable keep their fixed unit and costs, and only their visuals
        // are reset.
        if(assignable)
        {
            this.UnitName = null;
            this.UnitTagName = null;
            this.unitAssigned = false;
            icon.sprite = gameManager.GetEmptyIcon();
            this.resReq = 0;
            this.powerReq = 0;
            this.rechargeTime = 0;
            this.initMode = true;
            this.isCoolingDown = false;
        }        
        // Cancels a running cooldown tween so that CooldownFinished does not fire after the reset;
        // the slot is then no longer cooling down, assignable or not.
        LeanTween.cancel(this.gameObject);
        this.isCoolingDown = false;
        this.isPodAvailable = true;
        ResetSlotCoverState();
        ResetSlotParams();
        ResetUpgLevelIcon();
        HideResourceRequiredObject();
        EnableSlot();
    }

    // Reset only some of the required params
    private void ResetSlotParams()
    {
        this.clicked = false;
        this.inside = false;
        this.slotSelectIndicator.SetActive(false);
    }
    
    // Reset the green UPG level icon
    private void  ResetUpgLevelIcon()
    {
        if (this.slotType == SlotType.WeaponSlot && this.CurrentUPGLevelIcon != null)
        {
            this.CurrentUPGLevelIcon.sprite = Singleton<SpritesManager>.Instance.GetEmptySprite();
        }          
    }
    #region HandleMouseEvents
    // Listener to touch down. Indicate that a click has occured.
    public void OnPointerDown(PointerEventData data)
    {
        // The slot is announced as touched before the pool item is taken, so the other slots clear
        // their state first.
        if (initMode == false && slotButton.interactable == true)       // Accept input only when not in init mode and slot is interactable
        {
            this.slotSelectIndicator.SetActive(true);
            unitSlotTouched(this.gameObject, this.slotType);
            // The first press picks the unit. When clicked is already true, the second press
            // leaves the object in place so that OnPointerUp can return it.
            if (!clicked)
            {
                // Only one unit object is held at a time, so any previous one goes back to the
                // pool first.
                if(gameManager.constants.currentSelectedUnitObject != null)
                {
                    gameManager.constants.ReturnSelectedUnitObject();
                }

                inside = true;
                // Pool errors are logged so that a press on a bad slot does not throw out of the
                // event system.
                try
                {
                    gameManager.constants.currentSelectedUnitObject = Singleton<GeneralPool>.Instance.getItemFromPool(this.UnitTagName, this.UnitName);
                    // Parked off screen until it is dropped or returned.
                    gameManager.constants.currentSelectedUnitObject.transform.position = outOfScreenPos;
                    if (unitSlotSelected != null)                                               //Check for unit seelcted event
                    {
                        unitSlotSelected(this.slotType);                                        //Raise the event
                    }                    
                        
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        if(uiSlotTouched != null)                                                               //Check for slot touch event
        {
            uiSlotTouched(this.gameObject);                                                     //Raise the event
        }
    }

    // Listener to touch up. Indicate that a touch up event has occured, which means it is time to drag the unit object from the pool and start to drag it.
    public void OnPointerUp(PointerEventData data)
    {   
        if(initMode == false && slotButton.interactable == true)                // Accept input only when not in init mode and slot is interactable
        {
            unitSlotTouched(this.gameObject, this.slotType);
            // Release outside the slot after a press-drag: over a UI-tagged collider it is dropped
            // there, otherwise the unit is returned.
            if(gameManager.constants.currentSelectedUnitObject != null && clicked == false && inside == false )
            {   // Use click to drag the item outside of the slot. Which means this item is going to be clicked but the finger is going to let go outside of the slot container
                var uizone = Physics2D.OverlapPoint((Vector2)Camera.main.ScreenToWorldPoint(data.position), gameManager.constants.UIMask);
                if(uizone == null)
                {
                    gameManager.constants.ReturnSelectedUnitObject();
                }
                else if(uizone.CompareTag(Tags.GetName(Tags.TagType.UI)))
                {
                    // Assumes every UI-tagged collider under UIMask has an IDragDrop component.
                    // Without one, dd is null here.
                    IDragDrop dd = (IDragDrop)uizone.gameObject.GetComponent(typeof(IDragDrop));   
                    dd.DragDrop(gameManager.constants.currentSelectedUnitObject);
                }
                else
                {
                    gameManager.constants.ReturnSelectedUnitObject();
                }
                slotSelectIndicator.SetActive(false);
            }
            else if(gameManager.constants.currentSelectedUnitObject != null && clicked == true && inside == true)
            {
                gameManager.constants.ReturnSelectedUnitObject();                   // A unit is selected and the item is selected again with a single click. Return the unit
                if (unitSlotDeselected != null)                                               //Check for unit seelcted event
                {
                    unitSlotDeselected(this.slotType);                                        //Raise the event
                }
            }
            // Stops any running StartDrag loop. That loop has no exit of its own.
            StopAllCoroutines();                                                    // Stop the drag loop
        }
        
    }

    // Listener to OnPointerClick. Used to toggle the selected property of the button.
    public void OnPointerClick(PointerEventData data)
    {
        if (initMode == false && slotButton.interactable == true)
        {
            if (!clicked)
            {
                clicked = true;
                slotSelectIndicator.SetActive(true);                                
                Singleton<AudioManager>.Instance.PlayAudioClip("ui_slot_select");
            }
            else
            {
                clicked = false;
                slotSelectIndicator.SetActive(false);
                Singleton<AudioManager>.Instance.PlayAudioClip("ui_slot_deselect");
            }
        }
        else
        {
            Singleton<AudioManager>.Instance.PlayAudioClip("ui_deny");
        }
    }

    // Indicate whether the click/touch has entered or not.
    public void OnPointerEnter(PointerEventData data)
    {
        if(initMode == false)
        {
            this.inside = true;
        }
    }

    // Indicate whether the click/touch has exited or not.
    public void OnPointerExit(PointerEventData data)
    {
        if (initMode == false)
        {
            this.inside = false;
        }
    }

    // A coroutine to handle the drag logic. The item follows the mouse until uuser does a mouseup event.
    IEnumerator StartDrag()
    {
        // Without a selected object the coroutine yields once and ends. With one, it follows the
        // mouse until stopped, with z flattened to 0.
        if(gameManager.constants.currentSelectedUnitObject == null)
        {
            yield return null;
        }else
        {
            while(true)
            {
                Vector3 pos = UnityEngine.Camera.main.ScreenToWorldPoint(Input.mousePosition);
                pos = new Vector3(pos.x, pos.y, 0);
                gameManager.constants.currentSelectedUnitObject.transform.position = pos;
                yield return null;
            }
        }
    }
    #endregion

    //Initialize the slot params.
    public void Initialize(string name)
    {
        // Called during init mode to put a unit in the slot. The costs and recharge come from
        // UnitDetails, and rechargeTime is truncated to whole seconds.
        this.UnitName = name;
        var myUnit = Singleton<UnitDetails>.Instance.GetUnitWeapon(name);
        this.UnitTagName = myUnit.type.ToString();
        icon.sprite = Singleton<SpritesManager>.Instance.GetIconForUnit(this.UnitName);
        this.unitAssigned = true;
        this.resReq = myUnit.ResourceRequired;
        this.powerReq = myUnit.PowerRequired;
        this.rechargeTime = (int)myUnit.RechargeTime;
        this.CurrentUPGLevelIcon.sprite = Singleton<GameManager>.Instance.GetIconForUpgradeLevel(Singleton<GameDataManager>.Instance.GetUnitUpgradeLevel(name));
        this.CancelButton.gameObject.SetActive(true);
    }    

    // Check availability of the unit in the slot
    private void CheckAvailability()
    {
        // Either resource falling short disables the slot and colours only the missing resource
        // red.
        if (Singleton<ResourceManager>.Instance.CP < this.resReq || Singleton<ResourceManager>.Instance.PP < this.powerReq)
        {
            DisableSlot();
            if (Singleton<ResourceManager>.Instance.CP < this.resReq)
            {
                crystalsReqText.color = Color.red;
            }
            else
            {
                crystalsReqText.color = Color.green;
            }

            if (Singleton<ResourceManager>.Instance.PP < this.powerReq)
            {
                powerReqText.color = Color.red;
            }
            else
            {
                powerReqText.color = Color.green;
            }
        }
        else
        {
            crystalsReqText.color = Color.green;
            powerReqText.color = Color.green;
            // While cooling down, enabling is left to CooldownFinished, which calls this again.
            if (!isCoolingDown && isPodAvailable)                           //Check if the unit is not cooling down
            {
                EnableSlot();
            }
            else if (!isCoolingDown && !isPodAvailable)                     // If the slot is empty also disable the slot and make it unintetractable
            {
                DisableSlot();
            }
        }
    }

    //ResourceManager required and power objects
    private void AssignAndMoveResourcesRequiredObject()
    {
       ResourcesRequiredObj.SetActive(true);
       crystalsReqText.text = resReq.ToString();
       powerReqText.text = powerReq.ToString();
    }

    // Hide the key/value pair of resource required
    private void HideResourceRequiredObject()
    {
        if(ResourcesRequiredObj != null)
        {
            ResourcesRequiredObj.SetActive(false);
        }
    }

    // Set the slot to cool down mode. Start the cooldown timer. The slot is in a recharge (fill) period, apply a recharge time and disbale it until recharge time gets done.
    private void CooldownSlot()
    {
        // The cover starts full and drains from 1 to 0 over rechargeTime seconds. For example, at
        // 10 s the fill is 0.5 after 5 s.
        DisableSlot();
        this.slotCover.fillAmount = 1;                                              //Fill the slot with 1
        this.slotCover.enabled = true;
        this.isCoolingDown = true;                                                  
        // Tied to this gameObject so that LeanTween.cancel in ResetSlot can stop it. With
        // rechargeTime 0 it completes at once.
        LeanTween.value(this.gameObject,ChangeFillAmountForSlotCover, 1, 0, this.rechargeTime).setOnComplete(CooldownFinished);
        //Use a tween value. On each loop or interation change the fill amount based on bounds using the timer   
    }

    // Use a recharge timer every 1/rechargeTime seconds to tweak the property fillAmount of the cover image
    private void ChangeFillAmountForSlotCover(float val)
    {
        this.slotCover.fillAmount = val;
    }

    // The unit is done charged. Undo the result of CooldownSlot
    private void CooldownFinished()
    {
        isCoolingDown = false;
        ResetSlotCoverState();
        // Checked again after the cooldown, since resources or pods may have changed meanwhile.
        CheckAvailability();
    }

    // Change the state of the slot so that it appears to be not usable.
    private void DisableSlot()
    {
        icon.color = slotButton.colors.disabledColor;
        slotBG.color = slotButton.colors.disabledColor;
        slotButton.interactable = false;        
    }

    // Bring back the slot to be interactable again.
    private void EnableSlot()
    {
        icon.color = slotButton.colors.normalColor;
        slotBG.color = slotButton.colors.normalColor;
        slotButton.interactable = true;
        
        // Notifies listeners that this slot can now be chosen. Scanner slots raise nothing.
        if(this.slotType == SlotType.WeaponSlot)
        {
            if(uiWeaponSlotSelectable!=null)
            {
                uiWeaponSlotSelectable(this.gameObject);                        // Raise the evnet to set the sweep object to the current object
            }
        }else if(this.slotType == SlotType.ModuleSlot)
        {
             if(uiModuleSlotSelectable!=null)
            {
                uiModuleSlotSelectable(this.gameObject);                        // Raise the evnet to set the sweep object to the current object
            }
        }
    }

    // Reset the slot cover to its default hidden state
    private void ResetSlotCoverState()
    {
        this.slotCover.enabled = false;
        this.slotCover.fillAmount = 1;
    }

    // Exit init mode and aloow user to select and change slot elements.
    public void ExitInitMode()
    {
        this.initMode = false;
    }

    // Enter init mode.
    public void EnterInitMode()
    {
        this.initMode = true;
    }

    // Reset to the default state
    public void ResetToDefaults()
    {
        // Only assignable slots have their name and upgrade icon reset. ResetSlot then clears the
        // rest.
        if(assignable)
        {
            this.gameObject.name = originalName;
            CurrentUPGLevelIcon.sprite = Singleton<SpritesManager>.Instance.GetEmptySprite();
        }
        ResetSlot();
    }
}

/*
 * Runs one placement pod on the game UI that takes either weapons or modules, tracks which unit
 * sits on it and keeps the game manager's count of free pods in step. A unit reaches the pod in
 * one of three ways: drag and drop through DragDrop, clicking the pod while a unit is selected
 * through OnClick, or at game start through DropUnit for pods preset in the inspector. All three
 * end in dropItem, which checks the unit's tag against the pod type, centres the unit and lowers
 * the free count. Static events broadcast drops, clicks, availability and range requests. Each pod
 * in turn listens for unit death, module sale and slot selection so it can free itself, raise the
 * count again or light its indicator.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public class GUIPodScript : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerUpHandler , IDragDrop {

    //Event to let the world know that this slot accepted a dropped object
    public delegate void SlotItemDropped(GameObject droppedObj);
    /// <summary>
    /// Static, so every enabled pod subscribes to it in OnEnable and hides its indicator when any
    /// pod accepts a unit; dropItem raises it with the placed unit.
    /// </summary>
    public static event SlotItemDropped slotItemDropped;

    //Event to let the world know that this slot showed its range
    public delegate void GUIPodEvent(GameObject obj);
    /// <summary>
    /// showRange and hideRange carry the placed unit, the click, dropped and available events carry
    /// the pod itself; the two availability events fire only for pods flagged for the tutorial
    /// hand.
    /// </summary>
    public static event GUIPodEvent showRange;
    public static event GUIPodEvent hideRange;
    public static event GUIPodEvent weaponPodClicked;
    public static event GUIPodEvent modulePodClicked;
    public static event GUIPodEvent modulePODAvailable;
    public static event GUIPodEvent weaponPODAvailable;
    public static event GUIPodEvent weaponDropped;
    public static event GUIPodEvent moduleDropped;

    /// <summary>
    /// Raised after each change in occupancy (placement, death of the unit, sale of a module), so
    /// that listeners can check again which pods are free.
    /// </summary>
    public static event System.Action checkPodAvail;

    /// <summary>
    /// Turned on by HandleunitSlotSelected for a free, unlocked pod of the matching type, and off
    /// again on any drop or on return of the pending unit.
    /// </summary>
    public GameObject PodIndicator;
    public GameObject ModulePodBG;
    /// <summary>
    /// Optional; when it is null, locking and unlocking only affect the free-pod count and no lock
    /// icon is set up.
    /// </summary>
    public GameObject LockObj;
    public PodType podType;
    /// <summary>
    /// A locked pod is left out of the free count in Start, hands any dragged unit back and ignores
    /// clicks, though the click events still fire.
    /// </summary>
    public bool isLocked;
    public GameObject rangeEdgeObject;
    public GameObject RangeEdge { get { return rangeEdgeObject; } }
    public bool showTutorialHandForThisPod;

    /// <summary>
    /// Hidden preset flags read in HandleletTheGameBegin; on a module pod power wins over crystals
    /// when both are set, and DropUnit clears all three once it has run.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    private bool preInitPower;
    [HideInInspector]
    [SerializeField]
    private bool preInitCrystals;

    [HideInInspector]
    [SerializeField]
    private bool preInitWeapon;
    public bool PreInitWeapon { get { return preInitWeapon; } }

    [HideInInspector]
    [SerializeField]
    private string preInitWeaponName;

    [HideInInspector]
    [SerializeField]
    private Tags.GameTags preInitWeaponTag;

    public enum PodType{WeaponPod,ModulePod}
    //this is the object that is docked here if this slot is empty,this variable will be null until this slot has a valid object docked here
    public GameObject placedUnit;
    
    //Is The Unit Slot Occupied
    public bool isOccupied;

    public Vector3 duPosForThisPod;

    GameManager gameManager;
    RectTransform rectTransform;

    [HideInInspector]
    public Vector3 position;

    //is a unit present in this cell
    bool unitDocked;

    Image lockIcon;

    #region OnEnableDisable

    /// <summary>
    /// Every subscription here is undone in OnDisable, so a disabled or pooled pod stops reacting
    /// to units, slots and range requests.
    /// </summary>
    void OnEnable() {

        DefenseUnit.informDeath += HandleinformDeath;
        GameManager.droppableObjectReturned += HandledroppableObjectReturned;
        GameManager.letTheGameBegin+=HandleletTheGameBegin;
        slotItemDropped += HandleslotItemDropped;
        UIUnitSlot.unitSlotSelected += HandleunitSlotSelected;
        ResourceProductionUnit.informSellOfModule+=HandleinformSellOfModule;
        RangeSightSystem.showRangeForPods += HandleshowRangeForPods;
        // Each pod listens to its own static hideRange, so releasing any occupied pod hides the
        // range edges of all enabled pods.
        hideRange += HandlehideRange;
    }

    void OnDisable() {

        DefenseUnit.informDeath -= HandleinformDeath;
        GameManager.droppableObjectReturned -= HandledroppableObjectReturned;
        GameManager.letTheGameBegin -= HandleletTheGameBegin;
        slotItemDropped -= HandleslotItemDropped;
        UIUnitSlot.unitSlotSelected -= HandleunitSlotSelected;
        ResourceProductionUnit.informSellOfModule -= HandleinformSellOfModule;
        RangeSightSystem.showRangeForPods -= HandleshowRangeForPods;
        hideRange -= HandlehideRange;

        // A disabled pod keeps a unit that still sits on it, so that enabled again it still reports
        // it; only one that has already gone back to the pool is forgotten.
        if (placedUnit != null && !placedUnit.activeInHierarchy)
        {
            isOccupied = false;
            placedUnit = null;
        }
    }
    #endregion

    #region EventListeners

    /// <summary>
    /// Drops preset units when the game starts; each goes through a coroutine so it is taken from
    /// the pool after a short random delay instead of at once.
    /// </summary>
    void HandleletTheGameBegin(){

        if (podType == PodType.ModulePod)
        {
            if (preInitPower)
            {
                StartCoroutine(DropUnit("PowerModule", Tags.GameTags.Building));
            }
            else if (preInitCrystals)
            {
                StartCoroutine(DropUnit("CrystalModule", Tags.GameTags.Building));
            }
        }
        else if (podType == PodType.WeaponPod)
        {
            // A weapon pod needs both the flag and a name; the tag passed along comes from the
            // preset tag field.
            if (preInitWeapon && preInitWeaponName != null)
            {
                StartCoroutine(DropUnit(preInitWeaponName, preInitWeaponTag));
            }
        }

    }
    void HandlehideRange(GameObject obj)
    {
        HideRangeIndicator();
    }

    /// <summary>
    /// Only pods whose own GameObject is in the list show their range edge; the rest are left as
    /// they are.
    /// </summary>
    void HandleshowRangeForPods(List<GameObject> objects)
    {
        if (objects.Contains(gameObject))
        {
            ShowRangeIndicator();
        }
    }

    /// <summary>
    /// Only the pod holding that exact module reacts: it frees itself, counts itself free again and
    /// prompts the availability check.
    /// </summary>
    void HandleinformSellOfModule(GameObject module)
    {
        if(module==placedUnit){

            isOccupied=false;
            placedUnit=null;
            Singleton<GameManager>.Instance.IncreasePodCountFor(podType);

            if (checkPodAvail != null)
            {
                checkPodAvail();
            }
        }
    }

    /// <summary>
    /// Every pod hides its range edge on any unit's death, but only the pod that held the dead unit
    /// frees itself and raises the free count.
    /// </summary>
    void HandleinformDeath(GameObject DUnit)
    {
        if (DUnit == placedUnit)
        {
            isOccupied = false;
            placedUnit = null;
            Singleton<GameManager>.Instance.IncreasePodCountFor(podType);

            if (checkPodAvail != null)
            {
                checkPodAvail();
            }
        }
        HideRangeIndicator();
        
    }

    /// <summary>
    /// Lights the indicator only for a free, unlocked pod whose type matches the slot; selecting a
    /// weapon slot, for example, lights free weapon pods while module pods stay dark.
    /// </summary>
    void HandleunitSlotSelected(UIUnitSlot.SlotType slotType)
    {
        if (!isOccupied && !isLocked)
        {
            if (slotType == UIUnitSlot.SlotType.WeaponSlot && podType == PodType.WeaponPod)
            {
                if (!PodIndicator.activeInHierarchy)
                    PodIndicator.SetActive(true);

                if(showTutorialHandForThisPod)
                {
                    if(weaponPODAvailable!=null)
                        weaponPODAvailable(gameObject);
                }   
            }

            else if (slotType == UIUnitSlot.SlotType.ModuleSlot && podType == PodType.ModulePod)
            {
                if (!PodIndicator.activeInHierarchy)
                    PodIndicator.SetActive(true);

                if (showTutorialHandForThisPod)
                {
                    if(modulePODAvailable!=null)
                        modulePODAvailable(gameObject);
                }  
            }
        }
    }

    //inform this slot that a unit bought to this slot has not been accepted by  any slot and has been returned to the bank
    void HandledroppableObjectReturned()
    {
       // Any unit going back unplaced clears the indicator on every pod, whatever its state.
       PodIndicator.SetActive(false);
    }

    void HandleslotItemDropped(GameObject droppedObj){

        PodIndicator.SetActive(false);
    }

    #endregion

    /// <summary>
    /// Caches the rect transform and game manager that dropItem, DragDrop and OnClick depend on, so
    /// those calls need Start to have run.
    /// </summary>
    void Start()
    {

        rectTransform = GetComponent<RectTransform>();
        
        // Pods without a lock object show no lock icon
        if (LockObj != null)
        {
            lockIcon = LockObj.GetComponent<Image>();
            lockIcon.sprite = Singleton<SpritesManager>.Instance.GetUIIconFor("UIXMark");
        }

        gameManager = Singleton<GameManager>.Instance;

        // Two separate checks: a locked pod only shows its lock object, an unlocked one adds
        // itself to the free count.
        if (isLocked)
        {
            LockPOD();
        }
        if (!isLocked)
        {
            Singleton<GameManager>.Instance.IncreasePodCountFor(podType);
        }

    }

    

    void LockPOD()
    {
        if(LockObj!=null)
        LockObj.SetActive(true);
    }

    /// <summary>
    /// Adds the pod to the free count that Start withheld from it while locked.
    /// </summary>
    void UnlockPOD()
    {
        if (LockObj != null)
            LockObj.SetActive(false);

        Singleton<GameManager>.Instance.IncreasePodCountFor(podType);

    }

    void ShowRangeIndicator()
    {
        if (RangeEdge != null)
        {
            RangeEdge.SetActive(true);
        }
    }
	void HideRangeIndicator()
    {
        if(RangeEdge!=null)
        RangeEdge.SetActive(false);
    }

    #region DragDrop
    /// <summary>
    /// unitDocked is set in OnPointerEnter, so it reflects occupancy as of the last time the
    /// pointer entered. Occupied or locked pods hand the unit back, and the slot event is reset in
    /// every case, even for a null object.
    /// </summary>
    public void DragDrop(GameObject draggingObject)
    {
        if (draggingObject != null)
        {
            if (unitDocked || isLocked)
            {
                //if there is a unit docked in this tile or it is locked,return the current unit to the bank
                gameManager.constants.ReturnSelectedUnitObject();
            }

            else
            {

                dropItem(draggingObject);
            }
        }

        gameManager.ResetUnitSlotEvent();
    }
    #endregion


    #region PointerEventListeners
    /// <summary>
    /// Raises the shared hideRange, so all pods hide their edges, not just this one.
    /// </summary>
    public void OnPointerUp(PointerEventData data)
    {
        if (isOccupied && hideRange!=null)
        {
            hideRange(placedUnit);
        }
        
    }

    /// <summary>
    /// Only an occupied pod shows range and plays the select sound; an empty pod ignores the press.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        if (isOccupied)
        {
            if(showRange!=null)
            showRange(placedUnit);
            
            Singleton<AudioManager>.Instance.PlayAudioClip("ui_select");
        }
       
        
    }

    public void OnPointerEnter(PointerEventData data)
    {
        if (isOccupied)
        {
            unitDocked = true;
           
        }
        else
        {
            unitDocked = false;
        }
    }

    /// <summary>
    /// On an unlocked occupied pod, any selected unit is returned and a weapon pod opens its
    /// upgrade menu; on an unlocked empty pod the selected unit is dropped here. A successful drop
    /// clears the selection inside dropItem, so the later return acts mainly when the pod is
    /// locked.
    /// </summary>
    public void OnClick()
    {
        if (!isLocked)
        {
            if (unitDocked)
            {
                if (gameManager.constants.currentSelectedUnitObject != null)
                {
                    gameManager.constants.ReturnSelectedUnitObject();
                }
                if(podType==PodType.WeaponPod)
                OpenUpgradeMenu();
            }
            else
            {
                if (gameManager.constants.currentSelectedUnitObject != null)
                {
                    dropItem(gameManager.constants.currentSelectedUnitObject);
                }
            }

            Singleton<AudioManager>.Instance.PlayAudioClip("ui_tab_select");
        }
        
       
        if (gameManager.constants.currentSelectedUnitObject != null)
        {
            gameManager.constants.ReturnSelectedUnitObject();
        }

        gameManager.ResetUnitSlotEvent();

        // Fired after the lock check, so a locked pod still reports being clicked.
        if (weaponPodClicked != null && podType == PodType.WeaponPod)
            weaponPodClicked(gameObject);

        if (modulePodClicked != null && podType == PodType.ModulePod)
            modulePodClicked(gameObject);
    }


    #endregion

    void OpenUpgradeMenu()
    {
        if (placedUnit != null)
        {
            GameObject newPopUp;

          
            // Screen.height / 2 is integer division: on a 1080-pixel screen a pod at y 700 is
            // above 540 and gets the menu below it, while a pod at y 300 gets it above.
            if(Camera.main.WorldToScreenPoint(gameObject.transform.position).y>=Screen.height/2)
            {
                Singleton<UISystem>.Instance.OpenPopUpAtObject(gameObject, "UpgradeMenuDown", UISystem.PopUpPosition.Below, out newPopUp);
            }
            else
            {
                Singleton<UISystem>.Instance.OpenPopUpAtObject(gameObject, "UpgradeMenuUp", UISystem.PopUpPosition.Above, out newPopUp);
            }

            if (newPopUp != null)
            {
                // The popup is set up only when UISystem handed one back through the out
                // parameter.
                newPopUp.GetComponent<UpgradeMenu>().Initialize(placedUnit);
            }
        }
    }

    #region DropItem
    void dropItem(GameObject droppedObject)
    {
        if (droppedObject != null)
        {


            // && binds tighter than ||, so each line is one tag paired with one pod type: three
            // weapon tags fit weapon pods and only the module tag fits module pods.
            if (droppedObject.CompareTag(Tags.TagValues[(int)Tags.GameTags.Weapon]) && podType == PodType.WeaponPod||
                droppedObject.CompareTag(Tags.TagValues[(int)Tags.GameTags.WeaponModule]) &&podType==PodType.WeaponPod ||
                droppedObject.CompareTag(Tags.TagValues[(int)Tags.GameTags.WeaponObjective]) && podType == PodType.WeaponPod ||
                droppedObject.CompareTag(Tags.TagValues[(int)Tags.GameTags.Module]) && podType == PodType.ModulePod)
            {


                // The pod's state is set before the events below fire, so listeners already see it
                // occupied.
                placedUnit = droppedObject;
                isOccupied = true;
                //apply alignment to the dropped unit to be in the centre of the cell
                if (droppedObject.CompareTag(Tags.TagValues[(int)Tags.GameTags.Module]))
                {
                    // Only modules are moved under the world UI canvas with their scale reset to
                    // one; weapons keep their parent.
                    droppedObject.transform.SetParent(gameManager.worldUICanvas.transform);
                    droppedObject.transform.localScale = Vector3.one;
                }
                
                // Position comes from the rect transform's world position and rotation from the
                // pod, which centres the unit on the pod.
                droppedObject.transform.position = rectTransform.position;
                droppedObject.transform.rotation = transform.rotation;

                droppedObject.GetComponent<Collider2D>().enabled = true;

                droppedObject.GetComponent<ObjectData>().Initialize();

                // Clearing the selection here keeps OnClick's later check from returning a unit
                // that has just been placed.
                gameManager.constants.dunitCounter++;
                gameManager.constants.currentSelectedUnitObject = null;

                // The count is lowered before checkPodAvail runs, so its listeners see the new
                // number.
                Singleton<GameManager>.Instance.DecreasePodCountFor(podType);
                if (checkPodAvail != null)
                {
                    checkPodAvail();
                }
                    
                //relay a message that a slot just accepted a prefab of this type
                slotItemDropped(droppedObject);

                // Units preset on the pod are placed without the placement sound. DropUnit clears
                // these flags once its unit is down, so later drops on this pod play it.
                if (!preInitCrystals && !preInitPower && !preInitWeapon)
                {
                    Singleton<AudioManager>.Instance.PlayAudioClip("ui_pod_place", 0.5f);
                    
                }

                // Each pod type logs its own build statistic and fires its own dropped event with
                // the pod as argument.
                if (podType == PodType.WeaponPod)
                {
                    Singleton<GameStatistics>.Instance.LogIncreasingStat("STAT_WEAPON_BUILD_COUNT", 1);

                    if (weaponDropped != null)
                        weaponDropped(gameObject);
                }
                    

                else if (podType == PodType.ModulePod)
                {
                    Singleton<GameStatistics>.Instance.LogIncreasingStat("STAT_MODULE_BUILD_COUNT", 1);

                    if (moduleDropped != null)
                        moduleDropped(gameObject);
                }
                    
            }
            else
            {
                // A unit whose tag does not match the pod goes back and the slot event is reset,
                // leaving the pod's state as it was.
                gameManager.constants.ReturnSelectedUnitObject();
                gameManager.ResetUnitSlotEvent();
            }

        }
    }

    #endregion


    /// <summary>
    /// The random wait of 0.05 to 0.2 seconds varies from pod to pod, so several preset pods place
    /// their units at slightly different moments.
    /// </summary>
    IEnumerator DropUnit(string name,Tags.GameTags unitTag)
    {
        yield return new WaitForSeconds(Random.Range(0.05f, 0.2f));

        GameObject unit = Singleton<GeneralPool>.Instance.getItemFromPool(unitTag, name);

        dropItem(unit);
        // The flags are cleared even when the pool gave back null and dropItem did nothing, so
        // such a pod stays empty and its preset is not tried again.
        preInitPower = preInitCrystals = preInitWeapon = false;
    }

}

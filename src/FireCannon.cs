/*
 * Fires a pooled projectile from cannonStart each time the unit has an enemy in sight and no
 * cooldown is running. Subscribing to the static DefenseUnit events ties it to its unit: the init
 * event for the matching parent starts the FireWeapon loop, and a DoubleRate upgrade ends a
 * running cooldown so the next shot is not delayed. Initialize has to run before that init event,
 * because the loop reads the DefenseUnit, UnitParameters, Animator and pool it caches.
 */
using System.Collections;
using UnityEngine;

public class FireCannon : MonoBehaviour, IReset, IInitialize, IWeapon
{
    public GameObject parent;
    public GameObject cannonStart;
    public string WeaponAmmoName;

    //components
    private DefenseUnit dunitScript;
    private UnitParameters unitParams;
    private GeneralPool generalPool;
    private GameObject fireAmmo;
    private bool isCoolingDown;

    private Coroutine coolDownCoroutine;
    private Animator WeaponAnimator;
    /// <summary>
    /// Projectile speed handed to SetVelocity along this object's up axis.
    /// </summary>
    float speed = 0.6f;

    private void OnEnable()
    {
        // Handlers compare the sender with parent because every weapon instance hears these static
        // events.
        DefenseUnit.initDUnit += HandleinitDUnit;
        DefenseUnit.upgradeConsumed += HandleupgradeConsumed;
    }
    private void OnDisable()
    {
        DefenseUnit.initDUnit -= HandleinitDUnit;
        DefenseUnit.upgradeConsumed -= HandleupgradeConsumed;
    }
    void HandleupgradeConsumed(GameObject DUnit, DefenseUnit.UpgradeType upgType)
    {
        if (DUnit == parent)
        {
            switch (upgType)
            {
                case DefenseUnit.UpgradeType.DoubleRate:
                    if (isCoolingDown)
                        CancelCoolDown();
                    break;
                default:
                    break;
            }
        }
    }

    void HandleinitDUnit(GameObject DUnit, DefenseUnit DUnitScript)
    {
        if (DUnit == parent)
            StartCoroutine(FireWeapon());
    }

    public void Initialize()
    {
        dunitScript = parent.GetComponent<DefenseUnit>();
        unitParams = parent.GetComponent<UnitParameters>();
        generalPool = GeneralPool.Instance;
        WeaponAnimator = parent.GetComponent<Animator>();
    }

    public IEnumerator FireWeapon()
    {
        while (true)
        {
            if (dunitScript.enemyInSight && !isCoolingDown)
            {
                GameObject ammo = GetAmmo();
                WeaponAnimator.SetTrigger("Fire");
                SingleShootAmmo ssa = ammo.GetComponent<SingleShootAmmo>();
                ssa.Initialize(dunitScript.isDoubleDamage, true, 1);
                ssa.DamagePoints = unitParams.damage.DamagePoints;
                ssa.SetVelocity(speed, transform.up);
                // The loop's only yields are in the else branch; CoolDownWeapon sets isCoolingDown
                // before its first yield, so the next pass lands there instead of firing again in
                // the same frame.
                coolDownCoroutine = StartCoroutine(CoolDownWeapon());
            }
            else
            {
                yield return null;
            }
        }
    }

    void CancelCoolDown()
    {
        if (coolDownCoroutine != null)
        {
            StopCoroutine(coolDownCoroutine);
        }
        isCoolingDown = false;
        coolDownCoroutine = null;
    }

    IEnumerator CoolDownWeapon()
    {
        isCoolingDown = true;
        yield return new WaitForSeconds(unitParams.CoolDownTime);
        isCoolingDown = false;
    }

    GameObject GetAmmo()
    {
        GameObject ammo;
        ammo = generalPool.getItemFromPool(Tags.GameTags.Ammo, WeaponAmmoName);
        ammo.transform.position = cannonStart.transform.position;
        ammo.transform.rotation = cannonStart.transform.rotation;
        return ammo;
    }
    public void ResetToDefaults()
    {
        if (fireAmmo != null)
        {
            generalPool.returnItemToPool(fireAmmo);
        }
        fireAmmo = null;
        isCoolingDown = false;
    }
}

/*
 * Fires pooled projectiles from a defense unit while an enemy is in sight, one shot per cooldown
 * period. The static DefenseUnit events drive it: the init event for the matching parent starts
 * the endless FireWeapon coroutine, and a DoubleRate upgrade clears a running cooldown. Initialize
 * has to run before that init event, since firing reads the components it caches from the parent.
 * Each shot takes an object from GeneralPool, places it at cannonStart, and hands it the unit's
 * damage and double-damage flag.
 */
using System.Collections;
using UnityEngine;

public class EMPCannon : MonoBehaviour, IReset, IInitialize, IWeapon
{
    public GameObject parent;
    public GameObject cannonStart;
    public string WeaponAmmoNormal;

    //components
    private DefenseUnit dunitScript;
    private UnitParameters unitParams;
    private GeneralPool generalPool;
    private GameObject empAmmo;
    private Animator WeaponAnimator;
    /// <summary>
    /// Projectile speed passed to SetVelocity along this object's up axis.
    /// </summary>
    float speed = 0.7f;
    bool isCoolingDown;
    private Coroutine coolDownCoroutine;

    private void OnEnable()
    {
        // The events are static and shared by every unit, so each handler below checks the sender
        // against parent.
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
                    // Dropping the running cooldown lets the next shot go out on the following
                    // frame instead of waiting out CoolDownTime.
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

                GameObject ammo = GetEMPAmmo();
                WeaponAnimator.SetTrigger("Fire");
                SingleShootAmmo ssa = ammo.GetComponent<SingleShootAmmo>();
                ssa.Initialize(dunitScript.isDoubleDamage, true, 1);
                ssa.DamagePoints = unitParams.damage.DamagePoints;
                ssa.SetVelocity(speed, transform.up);
                // CoolDownWeapon sets isCoolingDown before its first yield, so the next pass of
                // the loop takes the else branch and yields; without that the loop would never
                // yield.
                coolDownCoroutine = StartCoroutine(CoolDownWeapon());
            }
            else
            {
                yield return null;
            }
        }
    }

    IEnumerator CoolDownWeapon()
    {
        isCoolingDown = true;
        yield return new WaitForSeconds(unitParams.CoolDownTime);
        isCoolingDown = false;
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

    GameObject GetEMPAmmo()
    {
        GameObject ammo;
        ammo = generalPool.getItemFromPool(Tags.GameTags.Ammo, WeaponAmmoNormal);
        // The projectile takes cannonStart's position and rotation here; its flight direction is
        // set afterwards from this object's up axis.
        ammo.transform.position = cannonStart.transform.position;
        ammo.transform.rotation = cannonStart.transform.rotation;
        return ammo;
    }

    public void ResetToDefaults()
    {
        if (empAmmo != null)
        {
            generalPool.returnItemToPool(empAmmo);
        }
        empAmmo = null;
        isCoolingDown = false;
    }
}

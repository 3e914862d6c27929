/*
 * Fires a pooled projectile for one defense unit whenever an enemy is in sight and no cooldown
 * runs. The init event for the parent unit starts the FireWeapon loop. Each shot triggers the gun
 * animation, places ammo at the cannon start and starts a CoolDownTime cooldown, which a
 * DoubleRate upgrade cuts short.
 */
using UnityEngine;
using System.Collections;

public class Turret : MonoBehaviour, IReset, IInitialize, IWeapon
{
    public GameObject parent;
    public GameObject cannonStart;
    public string WeaponAmmoNormal;
    public Animator GunAnimator;

    DefenseUnit dunitScript;
    UnitParameters unitParams;

    GeneralPool generalPool;
    GameObject fireAmmo;
    bool isCoolingDown = false;
    Coroutine coolDownCoroutine;
    float speed = 1f;

    #region Unity methods
    void OnEnable()
    {
        DefenseUnit.initDUnit += HandleinitDUnit;
        DefenseUnit.upgradeConsumed += HandleupgradeConsumed;
    }

    void OnDisable()
    {
        DefenseUnit.initDUnit -= HandleinitDUnit;
        DefenseUnit.upgradeConsumed -= HandleupgradeConsumed;
    }

    void HandleupgradeConsumed(GameObject DUnit, DefenseUnit.UpgradeType upgType)
    {
        if(DUnit == parent)
        {
            switch(upgType)
            {
                case DefenseUnit.UpgradeType.DoubleRate:
                    if(isCoolingDown)
                    {
                        CancelCoolDown();
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Only the event for this turret's own unit starts the loop. Initialize must have cached
    /// dunitScript and unitParams first.
    /// </summary>
    void HandleinitDUnit(GameObject DUnit, DefenseUnit DUnitScript)
    {
        if (DUnit == parent)
        {
            StartCoroutine(FireWeapon());
        }
    }
    #endregion

    #region Initialization
    public void Initialize()
    {
        dunitScript = parent.GetComponent<DefenseUnit>();
        unitParams = parent.GetComponent<UnitParameters>();
        generalPool = Singleton<GeneralPool>.Instance;
    }
    #endregion

    #region Weapon
    /// <summary>
    /// The firing branch does not yield. It relies on CoolDownWeapon setting isCoolingDown during
    /// StartCoroutine, so the next pass takes the else branch and waits a frame. Example: a
    /// CoolDownTime of 1.5 gives about one shot every 1.5 s while an enemy stays in sight.
    /// </summary>
    public IEnumerator FireWeapon()
    {
        while (true)
        {
            if (dunitScript.enemyInSight && !isCoolingDown)
            {
                GunAnimator.SetTrigger("Fire");
                GameObject ammo = GetAmmo();
                SingleShootAmmo ssa = ammo.GetComponent<SingleShootAmmo>();
                ssa.Initialize(dunitScript.isDoubleDamage, true, 1, ParticleSystemSimulationSpace.Local);
                ssa.DamagePoints = unitParams.damage.DamagePoints;
                ssa.SetVelocity(speed, transform.up);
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

    /// <summary>
    /// Used when DoubleRate is consumed. Stopping the cooldown and clearing the flag lets the loop
    /// fire again on its next pass if an enemy is in sight.
    /// </summary>
    void CancelCoolDown()
    {
        if (coolDownCoroutine != null)
        {
            StopCoroutine(coolDownCoroutine);
        }
        isCoolingDown = false;
        coolDownCoroutine = null;
    }

    /// <summary>
    /// Takes ammo from the pool by the WeaponAmmoNormal name, sets its damage and aligns it with
    /// cannonStart. Velocity and initialisation are left to the caller.
    /// </summary>
    GameObject GetAmmo()
    {
        GameObject ammo = generalPool.getItemFromPool(Tags.GameTags.Ammo, WeaponAmmoNormal);
        ammo.GetComponent<SingleShootAmmo>().SetDamage(unitParams.damage.DamagePoints);
        ammo.transform.position = cannonStart.transform.position;
        ammo.transform.rotation = cannonStart.transform.rotation;
        return ammo;
    }
    #endregion

    #region Reset
    public void ResetToDefaults()
    {
        if (fireAmmo != null)
        {
            generalPool.returnItemToPool(fireAmmo);
        }
        fireAmmo = null;
        isCoolingDown = false;
    }
    #endregion

}

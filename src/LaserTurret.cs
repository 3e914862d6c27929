/*
 * Fires paired projectiles from a left and a right barrel, 0.2 s apart, while an enemy is in
 * sight, then waits out the unit's cooldown. The init event for the matching parent starts the
 * FireWeapon loop, and a DoubleRate upgrade ends a running cooldown early. Initialize records each
 * gun's local position so ResetToDefaults can restore them, along with clearing the cooldown.
 */
using System.Collections;
using UnityEngine;

public class LaserTurret : MonoBehaviour, IReset, IInitialize, IWeapon
{
    public GameObject parent;
    public GameObject LeftCannonStart;
    public GameObject RightCannonStart;
    public string WeaponAmmoNormal;
    public Animator LeftGunAnimator;
    public Animator RightGunAnimator;

    //components
    private DefenseUnit dunitScript;
    private UnitParameters unitParams;
    private Vector3 leftGunPos, rightGunPos;
    bool isCoolingDown;
    private Coroutine coolDownCoroutine;
    /// <summary>
    /// Delay between the left and right shots of one volley; the cooldown starts only after the
    /// right shot.
    /// </summary>
    float waitTimeBetweenLeftAndRightShot = 0.2f;
    float speed = 2.5f;
    private void OnEnable()
    {
        DefenseUnit.initDUnit += HandleinitDUnit;
        // Every turret hears these static events, and the handlers act only when the sender is
        // this turret's parent.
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
        leftGunPos = LeftGunAnimator.transform.localPosition;
        rightGunPos = RightGunAnimator.transform.localPosition;
    }

    public IEnumerator FireWeapon()
    {
        while (true)
        {
            if (dunitScript.enemyInSight && !isCoolingDown)
            {
                LeftGunAnimator.SetTrigger("Fire");
                FireLeftCannon();
                yield return new WaitForSeconds(waitTimeBetweenLeftAndRightShot);
                RightGunAnimator.SetTrigger("Fire");
                FireRightCannon();
                // CoolDownWeapon sets isCoolingDown before it first yields, so the next pass of
                // the loop yields in the else branch instead of firing again.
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

    public void ResetToDefaults()
    {
        CancelCoolDown();
        LeftGunAnimator.transform.localPosition = leftGunPos;
        RightGunAnimator.transform.localPosition = rightGunPos;
    }

    void FireLeftCannon()
    {
        FireAmmoFrom(LeftCannonStart);
    }

    void FireRightCannon()
    {
        FireAmmoFrom(RightCannonStart);
    }

    /// <summary>
    /// Shared by both barrels: takes a pooled projectile, places and rotates it at the barrel, and
    /// gives it the unit's damage, double-damage flag and speed 2.5 along this object's up axis.
    /// </summary>
    void FireAmmoFrom(GameObject fromObj)
    {
        GameObject ammo;
        ammo = GeneralPool.Instance.getItemFromPool(Tags.GameTags.Ammo, WeaponAmmoNormal);
        ammo.transform.position = fromObj.transform.position;
        ammo.transform.rotation = fromObj.transform.rotation;
        SingleShootAmmo ssa = ammo.GetComponent<SingleShootAmmo>();
        ssa.Initialize(dunitScript.isDoubleDamage, true, 1);
        ssa.DamagePoints = unitParams.damage.DamagePoints;
        ssa.SetVelocity(speed, transform.up);
    }
}

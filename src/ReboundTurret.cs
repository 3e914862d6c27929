using System.Collections;
using UnityEngine;

/// <summary>
/// Weapon controller for the Rebound Turret unit.
/// </summary>
public class ReboundTurret : MonoBehaviour, IReset, IInitialize, IWeapon
{
    public GameObject parent;
    public GameObject LeftCannonStart;
    public GameObject RightCannonStart;
    public string WeaponAmmoNormal;

    private DefenseUnit dunitScript;
    private UnitParameters unitParams;
    private bool isCoolingDown = false;
    private Animator weaponAnim;
    /// <summary>
    /// Left and right shots are 0.2 s apart.
    /// </summary>
    private float waitTimeBetweenLeftAndRightShot = .2f;
    private float speed = 2.5f;
    private Coroutine coolDownCoroutine;

    #region Event Handling

    /// <summary>
    /// Raises the enable event.
    /// </summary>
    void OnEnable()
    {
        DefenseUnit.initDUnit += HandleinitDUnit;
        DefenseUnit.upgradeConsumed += HandleupgradeConsumed;
    }

    /// <summary>
    /// Raises the disable event.
    /// </summary>
    void OnDisable()
    {
        DefenseUnit.initDUnit -= HandleinitDUnit;
        DefenseUnit.upgradeConsumed -= HandleupgradeConsumed;
    }

    /// <summary>
    /// Handles the upgrade consumed event.
    /// </summary>
    /// <param name="DUnit">D unit.</param>
    /// <param name="upgType">Upgrade type.</param>
    void HandleupgradeConsumed(GameObject DUnit, DefenseUnit.UpgradeType upgType)
    {
        if (DUnit == parent)
        {
            switch (upgType)
            {
                case DefenseUnit.UpgradeType.DoubleRate:
                    //cancel cool down.
                    if (isCoolingDown)
                    {
                        CancelCoolDown();
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Handles the init D unit event.
    /// </summary>
    /// <param name="DUnit">D unit.</param>
    /// <param name="DUnitScript">D unit script.</param>
    void HandleinitDUnit(GameObject DUnit, DefenseUnit DUnitScript)
    {
        if (DUnit == parent)
        {
            StartCoroutine(FireWeapon());
        }
    }

    #endregion

    /// <summary>
    /// Initializes the references to useful classes and properities used by this class
    /// </summary>
    public void Initialize()
    {
        dunitScript = parent.GetComponent<DefenseUnit>();
        unitParams = parent.GetComponent<UnitParameters>();
        weaponAnim = parent.GetComponent<Animator>();
    }


    /// <summary>
    /// Controls the firing logic of the Rebound Turret.
    /// This method is a coroutine that runs until it is terminated. The loop workflow:
    /// 1. Check unit has a valid target in area of effect.
    /// 2. Check is cool down period complete.
    /// 3. Fire left cannon
    /// 4. Wait between the shots
    /// 5. Fire right cannon
    /// 6. start cool down
    /// 7. yield loop and repeat
    /// </summary>
    public IEnumerator FireWeapon()
    {
        while (true)
        {
            // A burst takes 0.2 s plus CoolDownTime. For example, with CoolDownTime 1 a new burst
            // starts about every 1.2 s.
            if (dunitScript.enemyInSight&&!isCoolingDown)
            {
                weaponAnim.SetTrigger("RecoilSmall");
                FireLeftCannon();

                yield return new WaitForSeconds(waitTimeBetweenLeftAndRightShot);

                weaponAnim.SetTrigger("RecoilSmall");
                FireRightCannon();

                // StartCoroutine runs CoolDownWeapon up to its first yield immediately, so
                // isCoolingDown is true before the loop repeats. This branch has no yield of its
                // own, so the loop would otherwise never hand control back.
                coolDownCoroutine=StartCoroutine(CoolDownWeapon());

            }
            else
            {
                // Only the idle branch yields. The loop checks once per frame while waiting for a
                // target or the end of cool-down.
                yield return null;
            }
        }
    }

    /// <summary>
    /// This method, a coroutine, enforces a cool down wait state on this unit's weapon firing
    /// </summary>
    IEnumerator CoolDownWeapon()
    {

        // This must stay before the yield; the firing loop depends on it being set synchronously.
        isCoolingDown = true;

        yield return new WaitForSeconds(unitParams.CoolDownTime);

        isCoolingDown = false;

    }

    /// <summary>
    /// Cancels the cool down coroutine. This is required since that Upgrades need the weapon to be able to fire as fast as possible 
    /// once the buy. That includes charging as well as cool down times.
    /// </summary>
    void CancelCoolDown()
    {
        if (coolDownCoroutine != null)
        {
            StopCoroutine(coolDownCoroutine);
        }
        // Always cleared, even with no stored coroutine, so an upgrade frees the weapon at once.
        isCoolingDown = false;
        coolDownCoroutine = null;
    }

	/// <summary>
	/// Resets the rebound turret.
	/// </summary>
    public void ResetToDefaults()
    {
        isCoolingDown = false;
    }

    /// <summary>
    /// This method shoots the left cannon
    /// </summary>
    void FireLeftCannon()
    {
        FireAmmoFrom(LeftCannonStart);
    }

    /// <summary>
    /// This method shoots the right cannon
    /// </summary>
    void FireRightCannon()
    {
        FireAmmoFrom(RightCannonStart);
    }

	#region Helper methods

	/// <summary>
	/// Fires the ammo from a defined position.
	/// </summary>
	/// <param name="fromObj">From object.</param>
	void FireAmmoFrom(GameObject fromObj)
	{
        GameObject ammo = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.Ammo, WeaponAmmoNormal);
        ammo.transform.position = fromObj.transform.position;
        ammo.transform.rotation = fromObj.transform.rotation;
        SingleShootAmmo ssa = ammo.GetComponent<SingleShootAmmo>();
        // Particles simulate in world space here, while the other weapons in this set use Local.
        ssa.Initialize(dunitScript.isDoubleDamage, true, 2, ParticleSystemSimulationSpace.World);
        ssa.DamagePoints = unitParams.damage.DamagePoints;
        // Both barrels fire along this turret's up axis at speed 2.5, whatever the rotation of the
        // barrel object.
        ssa.SetVelocity(speed, transform.up);
	}

	#endregion
}

using System.Collections;
using UnityEngine;

/// <summary>
/// Weapon controller for the Rocket Launcher unit.
/// </summary>
public class RocketLauncher : MonoBehaviour,IReset,IInitialize,IWeapon
{
	public GameObject parent;
	public GameObject LeftCannonStart;
	public GameObject RightCannonStart;
	public string WeaponAmmoName;
	
	private DefenseUnit dunitScript;
	private UnitParameters unitParams;
	private Animator WeaponAnimator;
	private bool isCoolingDown=false;
	private float maxRandomWait = .3f;
	private Coroutine coolDownCoroutine;
	
	#region Event Handling
	/// <summary>
	/// Raises the enable event.
	/// </summary>
	void OnEnable ()
	{
		DefenseUnit.initDUnit += HandleinitDUnit;
		DefenseUnit.upgradeConsumed+=HandleupgradeConsumed;
	}

	/// <summary>
	/// Raises the disable event.
	/// </summary>
	void OnDisable ()
	{
		DefenseUnit.initDUnit -= HandleinitDUnit;
		DefenseUnit.upgradeConsumed -= HandleupgradeConsumed;
	}

	/// <summary>
	/// Handles the upgrade consumed event.
	/// </summary>
	/// <param name="DUnit">D unit.</param>
	/// <param name="upgType">Upgrade type.</param>
	void HandleupgradeConsumed (GameObject DUnit, DefenseUnit.UpgradeType upgType)
	{
		if(DUnit==parent)
		{
			switch(upgType)
			{
			case DefenseUnit.UpgradeType.DoubleRate:
				//cancel cool down.
				if(isCoolingDown)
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
	void HandleinitDUnit (GameObject DUnit, DefenseUnit DUnitScript)
	{
		if(DUnit==parent)
		{
			StartCoroutine(FireWeapon());
		}
	}
	#endregion
	
	#region Initialize
	
	/// <summary>
	/// Initializes references to useful classes and properities used by the this class.
	/// </summary>
	public void Initialize()
	{
		dunitScript = parent.GetComponent<DefenseUnit> ();
		unitParams = parent.GetComponent<UnitParameters> ();
		WeaponAnimator = parent.GetComponent<Animator>();
	}
	
	#endregion


	/// <summary>
	/// Controls the firing logic of the Rocket Launcher.
	/// This method is a coroutine that runs until it is terminated. The loop workflow:
	/// 1. Check unit has a valid target in area of effect.
	/// 2. Check is cool down period complete.
	/// 3. Fire left cannon
	/// 4. Fire right cannon
	/// 5. start cool down
	/// 6. yield loop and repeat
	/// </summary>
	public IEnumerator FireWeapon()
	{
		while (true) 
		{
			
			// Both barrels run as separate coroutines, so this loop does not wait for the shots
			// before starting cool-down.
			if(dunitScript.enemyInSight&&!isCoolingDown)
			{
				//fire left cannon, fire right cannon
				StartCoroutine(FireLeftCannon());
				
				// Each barrel waits its own random delay, so either side may fire first. The
				// delays count inside the cool-down: if CoolDownTime is under 0.3 s, a barrel from
				// the next volley can fire before one from the previous volley.
				StartCoroutine(FireRightCannon());
				//wait To reload
				coolDownCoroutine=StartCoroutine(CoolDownWeapon());
				
			}
			else
			{
				yield return null;
			}
		}
	}
	
	/// <summary>
	/// isCoolingDown is set before the first yield, so the loop, which has no yield after firing,
	/// stops firing in the same frame.
	/// </summary>
	IEnumerator CoolDownWeapon()
	{
		
		isCoolingDown = true;

		yield return new WaitForSeconds(unitParams.CoolDownTime);
		
		isCoolingDown = false;
		
	}
	
	/// <summary>
	/// Cancels the cool down coroutine. This is required since that Upgrades need the weapon to be able to fire as fast as possible 
    /// once the buy. That includes charging as well as cool down times.
	/// </summary>
	void CancelCoolDown ()
	{
		if(coolDownCoroutine!=null)
		{
			StopCoroutine(coolDownCoroutine);
		}
		isCoolingDown = false;
		coolDownCoroutine = null;
	}
	
	/// <summary>
	/// Resets to defaults.
	/// </summary>
	public void ResetToDefaults ()
	{
		isCoolingDown = false;
	}
	 
	/// <summary>
	/// Fires the left cannon.
	/// </summary>
	/// <returns>The left cannon.</returns>
	IEnumerator FireLeftCannon()
	{
        // With a float maximum the float overload is used, giving a delay from 0 to 0.3 s
        // inclusive.
        yield return new WaitForSeconds(Random.Range(0, maxRandomWait));

		WeaponAnimator.SetTrigger("RecoilSmall");
		FireAmmoFrom (LeftCannonStart);
	}
	
	/// <summary>
	/// Fires the right cannon.
	/// </summary>
	/// <returns>The right cannon.</returns>
	IEnumerator FireRightCannon()
	{
		yield return new WaitForSeconds(Random.Range(0, maxRandomWait));
		
		WeaponAnimator.SetTrigger("RecoilSmall");
		
		FireAmmoFrom (RightCannonStart);

	}
	#region helper methods

	/// <summary>
	/// Fires the ammo from a defined position.
	/// </summary>
	/// <param name="fromObj">From object.</param>
	void FireAmmoFrom(GameObject fromObj)
	{
		GameObject ammo = Singleton<GeneralPool>.Instance.getItemFromPool (Tags.GameTags.Ammo, WeaponAmmoName);
		ammo.transform.position = fromObj.transform.position;
		ammo.transform.rotation = fromObj.transform.rotation;
		SingleShootAmmo ssa = ammo.GetComponent<SingleShootAmmo> ();
        ssa.Initialize(dunitScript.isDoubleDamage, true, 1, ParticleSystemSimulationSpace.Local);
		ssa.DamagePoints = unitParams.damage.DamagePoints;
		// Rockets get an acceleration instead of the fixed velocity the other weapons set.
		ssa.SetAcceleration ();
	}
	#endregion
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Weapon controller for the plasma cannon unit
/// FireWeapon is started once the defense unit has been initialized.
/// </summary>
public class PlasmaCannon : MonoBehaviour,IReset,IInitialize,IWeapon
{
	/// <summary>
	/// Events are static and raised for every unit, so each handler acts only when the sender is
	/// this weapon's parent.
	/// </summary>
	public GameObject parent;
	public GameObject cannonStart;
	public GameObject chargeFXPrefab;
	public string WeaponAmmoNormal;
	
	private ParticleSystem chargeFX;
	private DefenseUnit dunitScript;
	private UnitParameters unitParams;
	private GeneralPool generalPool;
	private bool firing = false;
	private float speed = 1f;
	private GameObject cannonBallInstance;
	private Color originalParticleFieldColor;
	private Animator WeaponAnimator;
	private bool isCoolingDown = false;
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
			InitCoreParams ();
			// Runs after Initialize has set the references that FireWeapon and InitCoreParams
			// read.
			StartCoroutine(FireWeapon());
		}
	}
	
	#endregion
	
	#region Initialize
	
	/// <summary>
	/// Initializes the core parameters required for this weapon class to function properly
	/// </summary>
	void InitCoreParams()
	{
		// The charge effect comes from the shared pool and is placed at the barrel once. It is
		// stopped right away so it only shows while charging.
		chargeFX = Singleton<GeneralPool>.Instance.getItemFromPool(chargeFXPrefab.tag, chargeFXPrefab.name).GetComponent<ParticleSystem>();
		chargeFX.transform.position = cannonStart.transform.position;
		StopCharge();
	}
	
    /// <summary>
    /// Initializes the references to useful classes and properities used by this class
    /// </summary>
	public void Initialize()
	{
		dunitScript = parent.GetComponent<DefenseUnit> ();
		unitParams = parent.GetComponent<UnitParameters> ();
		generalPool = Singleton<GeneralPool>.Instance;
		WeaponAnimator = parent.GetComponent<Animator>();
	}
	
	#endregion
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
		// The flag is cleared even when no coroutine is stored, so the loop can fire on its next
		// check.
		isCoolingDown = false;
		coolDownCoroutine = null;
	}
	
	/// <summary>
	/// Turns off the charging particle effect.
	/// </summary>
	void StopCharge()
	{
		if (chargeFX!=null&&chargeFX.isPlaying) 
		{
			
			chargeFX.Stop(true);
		}
	}
	
	/// <summary>
	/// Starts the charging particle effect.
	/// </summary>
	void StartCharge()
	{
		if (chargeFX!=null&&!chargeFX.isPlaying) 
		{
			chargeFX.Play(true);
		}
	}
	
	/// <summary>
	/// Controls the firing logic of the Plasma Cannon.
	/// </summary>
	public IEnumerator FireWeapon()
	{
		while (true) 
		{
			// The target is checked before charging and again after the charge wait.
			if(dunitScript.enemyInSight&&!isCoolingDown)
			{
				
				if(!firing)
				{
					
					firing = true;
				}
				
				StartCharge ();
				//charge plasma cannon
				yield return new WaitForSeconds(unitParams.ChargeTime);
				
				//if after charging the weapon, the enemy is out of the tower's range
				//cancel the fire event.
				if(!dunitScript.enemyInSight)
				{
					// The enemy left during ChargeTime, so no shot is fired. Cool-down still
					// starts after this branch.
					StopCharge ();
				}
				else
				{
					
					//get a cannonBall from pool
					cannonBallInstance = GetCannon ();
					
					//fire a cannonBall.
					WeaponAnimator.SetTrigger("Fire");
					// During this 0.1 s wait the pooled ball is held in cannonBallInstance, so a
					// reset in this window returns it to the pool.
					yield return new WaitForSeconds(.1f);
					SingleShootAmmo ssa = cannonBallInstance.GetComponent<SingleShootAmmo> ();
					ssa.Initialize(dunitScript.isDoubleDamage,true,1,ParticleSystemSimulationSpace.Local);
					ssa.DamagePoints = unitParams.damage.DamagePoints;
					ssa.SetVelocity (speed, transform.up);
					// Cleared once launched, so ResetToDefaults never pulls back a ball already in
					// flight.
					cannonBallInstance = null;
					//turn off charging particle effect.
					StopCharge ();
				}

				
				//wait to reload
				coolDownCoroutine = StartCoroutine(CoolDownWeapon());
				
			}
			else
			{
				firing=false;	
				StopCharge();
			}
			yield return null;
		}
	}
	
	private IEnumerator CoolDownWeapon()
	{
		
		// Set before the first yield. StartCoroutine runs this line at once, so the firing loop
		// sees the cool-down on its next pass.
		isCoolingDown = true;

		yield return new WaitForSeconds(unitParams.CoolDownTime);
		
		isCoolingDown = false;
		
	}
	
	#region Helper Methods


	/// <summary>
	/// Gets the cannon object from its respective plasma cannon ammo pool.
	/// </summary>
	/// <returns>The cannon.</returns>
	GameObject GetCannon()
	{
		
		GameObject obj=generalPool.getItemFromPool(Tags.GameTags.Ammo, WeaponAmmoNormal);
		obj.transform.position = cannonStart.transform.position;
		obj.transform.rotation = cannonStart.transform.rotation;
		
		return obj;
		
	}
	
	#endregion
	/// <summary>
	/// Resets the plasma cannon.
	/// </summary>
	public void ResetToDefaults ()
	{
		if(cannonBallInstance!=null)
		{
			generalPool.returnItemToPool(cannonBallInstance);
		}
		cannonBallInstance = null;
		// Clearing the flag does not stop a running cool-down coroutine. That coroutine still sets
		// the flag false when its wait ends.
		isCoolingDown = false;
		StopCharge ();
		// The charge effect goes back to the pool; the next init takes a new one.
		if (chargeFX != null)
		{
			generalPool.returnItemToPool(chargeFX.gameObject);
			chargeFX = null;
		}
	}
}

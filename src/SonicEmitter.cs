using System.Collections;
using UnityEngine;

/// <summary>
/// Weapon controller for the Sonic Emitter unit.
/// </summary>
public class SonicEmitter : MonoBehaviour,IReset,IInitialize,IWeapon
{

	public GameObject parent;
	public GameObject AmmoStart;
	public string WeaponAmmoNormal;
	
	private DefenseUnit dunitScript;
	private UnitParameters unitParams;
	private GeneralPool generalPool;
	private Animator WeaponAnimator;
	private bool isCoolingDown = false;
	private float speed = 1f;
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
	/// Initializes the references to useful classes and properities used by the this class.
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
	/// Controls the firing logic of the Sonic Emitter.
    /// This method is a coroutine that runs until it is terminated. The loop workflow:
    /// 1. Check unit has a valid target in area of effect.
    /// 2. Check is cool down period complete.
    /// 3. Fire the ammo
    /// 4. start cool down
    /// 5. yield loop and repeat
	/// </summary>
	public IEnumerator FireWeapon()
	{
		while (true) 
		{
			
			if(dunitScript.enemyInSight&&!isCoolingDown)
			{
                // The trigger and the shot happen in the same frame, with no delay.
                WeaponAnimator.SetTrigger("Fire");

				GameObject ammo = GetAmmo();
				SingleShootAmmo ssa = ammo.GetComponent<SingleShootAmmo>();

				ssa.Initialize(dunitScript.isDoubleDamage,true,1,ParticleSystemSimulationSpace.Local);

				ssa.DamagePoints = unitParams.damage.DamagePoints;
				// Speed 1 along this emitter's up axis.
				ssa.SetVelocity (speed, transform.up);

				//wait to reload
				coolDownCoroutine=StartCoroutine(CoolDownWeapon());
				
			}
			else
			{
				yield return null;
			}
		}
	}

	/// <summary>
    /// This method, a coroutine, enforces a cool down wait state on this unit's weapon firing
	/// </summary>
	IEnumerator CoolDownWeapon()
	{
		
		// This must be set before the yield so the firing loop sees it in the same frame.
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
		// Cleared unconditionally so an upgrade frees the weapon immediately.
		isCoolingDown = false;
		coolDownCoroutine = null;
	}
	#region Helper methods

	/// <summary>
	/// Gets the ammo from a defined weapon ammo pool.
	/// </summary>
	/// <returns>The ammo.</returns>
	GameObject GetAmmo()
	{
		GameObject obj=generalPool.getItemFromPool(Tags.GameTags.Ammo, WeaponAmmoNormal);
		obj.GetComponent<SingleShootAmmo> ().DamagePoints = unitParams.damage.DamagePoints;
		obj.transform.position = AmmoStart.transform.position;
		obj.transform.rotation = AmmoStart.transform.rotation;
		
		return obj;
		
	}
	#endregion
	/// <summary>
	/// Resets to defaults.
	/// </summary>
	public void ResetToDefaults ()
	{
		// Does not stop a running cool-down coroutine.
		isCoolingDown = false;
	}
}

/*
 * Drives one defensive unit whose gameplay components live on `parent`, which it gathers in Awake
 * and registers with the GameManager. Initialize arms the unit: it enables its colliders, sets up
 * either a sight range or an explosive range, raises initDUnit, and starts a half-second poll that
 * linecasts to the range edge to set enemyInSight. Incoming damage is routed by type, and an
 * active shield absorbs normal and sonic hits and enemy contact. Upgrades consume a store item,
 * run timed coroutines and spawn pooled effects tracked in usedPoolObjectsInLifeTime.
 * ResetToDefaults returns those objects and clears all state so the unit can be reused.
 */
using System.Collections;
using System.Collections.Generic;
using Soomla.Store;
using Soomla.Store.norlavia;
using UnityEngine;

public class DefenseUnit : MonoBehaviour, IReset, IInitialize, IDamageType, IPreDeath
{
	/// <summary>
	/// Holds DefenseSystem, DamageSystem, DeathSystem and ObjectData, and owns the colliders
	/// toggled here; it is also the object that is rotated and the sender passed in every event.
	/// </summary>
	public GameObject parent;

	public LayerMask enemyMask;

	public RangeSightSystem rangeSightScript;
	public RangeForExplosives rangeForExplosives;

	/// <summary>
	/// Set in Awake only from whether rangeForExplosives is assigned. It decides which events
	/// OnEnable subscribes to and turns off the linecast check.
	/// </summary>
	public bool isExplosive;
	/// <summary>
	/// Written by CheckForEnemy and the explosive-range event, and cleared by EMP, level failure
	/// and reset.
	/// </summary>
	public bool enemyInSight;
	public bool enemyInsideDG;

	public bool motherShipInSight;

	public delegate void InformDeath(GameObject DUnit);

	public static event InformDeath informDeath;

	public delegate void InitDUnit(GameObject DUnit, DefenseUnit DUnitScript);
	public static event InitDUnit initDUnit;

	public enum UpgradeType { DoubleDamage, DoubleRate, Shield }
	public delegate void UpgradeConsumed(GameObject DUnit, UpgradeType upgType);
	public static event UpgradeConsumed upgradeConsumed;

	public bool notYetPlaced = true;
	/// <summary>
	/// Gates the CheckForEnemies loop; level failure and reset set it false, which ends the loop at
	/// its next wake-up.
	/// </summary>
	bool canCheck = true;

	private DefenseSystem defense;
	private DeathSystem death;
	private DamageSystem damage;
	private ObjectData objData;
	private UnitParameters unitParams;

	private GameManager gameManager;

	public List<Collider2D> Colliders;
	private Collider2D[] colliderArray;

	private Transform RootTransform;
	private GameObject rangeEdge;

	bool doubleDamage = false;
	bool doubleRate = false;
	bool shield = false;
	Shield shieldScript = null;

	public bool isDoubleDamage { get { return doubleDamage; } }
	public bool isDoubleRate { get { return doubleRate; } }
	public bool isShield { get { return shield; } set { shield = value; } }

	public Shield ShieldScript { get { return shieldScript; } set { shieldScript = value; } }

	/// <summary>
	/// Pooled shield and upgrade-effect objects spawned for this unit, kept so a reset can hand
	/// back any still active.
	/// </summary>
	List<GameObject> usedPoolObjectsInLifeTime = new List<GameObject>();

	/// <summary>
	/// Non-null while an EMP effect runs, so a second EMP hit does not start a second effect.
	/// </summary>
	Coroutine empEffectCoroutine;
	bool _UnderEMP = false;

	public UnitParameters UnitParams
	{
		get
		{
			return unitParams;
		}
	}

	public DamageSystem damageSystem
	{
		get { return damage; }
	}

	public GameObject RangeEdge
	{
		get { return rangeEdge; }
	}

	void Awake()
	{
		Colliders = new List<Collider2D>();
		// Collected once here; enableAllColliders and disableAllColliders act only on this list.
		colliderArray = parent.GetComponentsInChildren<Collider2D>();
		for (int i = 0; i < colliderArray.Length; i++)
		{
			Colliders.Add(colliderArray[i]);
		}
		defense = parent.GetComponent<DefenseSystem>();
		damage = parent.GetComponent<DamageSystem>();
		death = parent.GetComponent<DeathSystem>();
		unitParams = GetComponent<UnitParameters>();
		objData = parent.GetComponent<ObjectData>();

		// Awake runs before OnEnable, so the subscriptions below already see the correct value.
		if (rangeForExplosives != null)
		{
			isExplosive = true;
		}
		else
		{
			isExplosive = false;
		}

		Singleton<GameManager>.Instance.RegisterObjectData(parent, objData);
	}

	void OnEnable()
	{
		// Explosive units learn of enemies through the range trigger event, while the others react
		// to a mothership appearing.
		if (isExplosive)
		{
			RangeForExplosives.objectEnteredExplosiveRange += HandleobjectEnteredExplosiveRange;
		}
		else
		{
			Enemy.motherShipAlive += HandlemotherShipAlive;
		}
		GUIPodScript.showRange += HandleshowRange;
		GameManager.levelFailed += HandleenemyWon;
		Enemy.motherShipDeath += HandlemotherShipDeath;
    }

	void OnDisable()
	{
		if (isExplosive)
		{
			RangeForExplosives.objectEnteredExplosiveRange -= HandleobjectEnteredExplosiveRange;
		}
		else
		{
			Enemy.motherShipAlive -= HandlemotherShipAlive;
		}
		GUIPodScript.showRange -= HandleshowRange;
		GameManager.levelFailed -= HandleenemyWon;
		Enemy.motherShipDeath -= HandlemotherShipDeath;

		// Colliders stay off until Initialize turns them back on.
		disableAllColliders();
	}

	void HandlemotherShipDeath(GameObject obj)
	{
		motherShipInSight = false;
	}

	void HandlemotherShipAlive (GameObject motherShip)
	{
		// Only parents tagged Weapon track the mothership. The motherShipInSight guard ignores
		// repeated alive events while tracking is already running.
		if (parent.CompareTag(Tags.TagValues[(int)Tags.GameTags.Weapon]) && !motherShipInSight)
		{
			motherShipInSight = true;

			// After 1 s the parent rotates back to zero over 0.5 s, then turns to face the
			// mothership over 0.5 s, then maximizes the sight range and starts following it.
			// ResetToDefaults cancels this tween on the parent.
			LeanTween.rotate(parent, Vector3.zero, 0.5f).setDelay(1).setOnComplete(() =>
			{
				VELTEREL_Utilities.LookAt2D(parent, motherShip, 0.5f, () =>
				{
					rangeSightScript.MaximizeRange();
					StartCoroutine(FollowMotherShip(motherShip));
				});
			});
	}
	}

	void HandleenemyWon (string levelEndInfo)
	{
		// Stops the poll loop and clears the sight flag once the level is lost.
		canCheck = false;
		enemyInSight = false;
	}

	void HandleshowRange (GameObject obj)
	{
        // The event is shared by all listeners, so only the object it names responds, and only if
        // it has a sight range.
        if (obj == gameObject && !isExplosive)
        {
            rangeSightScript.ShowRange();
        }
    }

	void HandleobjectEnteredExplosiveRange (GameObject obj, GameObject dunit)
	{
		// The event is static and fires for every unit, so the unit compares the reported owner
		// with its own parent.
		if (dunit == parent)
		{
			enemyInSight = true;
		}
	}

	void Start()
	{
		gameManager = Singleton<GameManager>.Instance;
	}

	IEnumerator CheckForEnemies()
	{
		while (canCheck)
		{
			CheckForEnemy();
			// The 0.5 s wait sets how often enemyInSight refreshes after placement.
			yield return new WaitForSeconds(0.5f);
		}
	}

	public void Initialize ()
	{
		notYetPlaced = false;
		canCheck = true;

		enableAllColliders();
		InitCoreDUnit();

		StartCoroutine(CheckForEnemies());
	}

	public void InitCoreDUnit()
	{
		// Sight units are sized from unitParams.Range, while explosive units initialize without a
		// value.
		if (rangeSightScript != null)
		{
			rangeSightScript.Initialize(unitParams.Range);
		}
		else if (rangeForExplosives != null)
		{
			rangeForExplosives.Initialize();
		}
		// Runs one check at once, so enemyInSight is current before the first poll tick and before
		// initDUnit listeners run.
		CheckForEnemy();
		initDUnit(parent, this);
	}

	void enableAllColliders()
	{
		for (int i = 0; i < Colliders.Count; i++)
		{
			Colliders[i].enabled = true;
		}
	}

	void disableAllColliders()
	{
		for (int i = 0; i < Colliders.Count; i++)
		{
			Colliders[i].enabled = false;
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.CompareTag(Tags.TagValues[(int)Tags.GameTags.Enemy]))
		{
			// Objects tagged WeaponObjective or WeaponModule ignore enemy contact entirely.
			if (gameObject.CompareTag(Tags.TagValues[(int)Tags.GameTags.WeaponObjective]) || gameObject.CompareTag(Tags.TagValues[(int)Tags.GameTags.WeaponModule]))
			{
				return;
			}

			if (!isShield)
			{
				KillIt();
			}
			else
			{
				// With a shield, contact destroys the shield instead of the unit. Colliders stay
				// off for one second, so no further contact triggers in that time.
				disableAllColliders();
				shieldScript.KillShields();

				StartCoroutine(AutoEnableColliders());
			}
		}
	}

	IEnumerator AutoEnableColliders ()
	{
		yield return new WaitForSeconds(1);
		enableAllColliders();
	}

	public void CheckForEnemy()
	{
		// Skipped for explosive units, for units without a sight script and during EMP, so
		// enemyInSight stays as set until the next qualifying poll.
		if (!isExplosive && rangeSightScript != null && !_UnderEMP)
		{
			rangeEdge = rangeSightScript.RangeEdgeObject;
			// Any collider on enemyMask along the segment from the unit to the range edge counts
			// as an enemy in sight. rangeEdge is cached for the RangeEdge property.
			if (Physics2D.Linecast(transform.position, rangeSightScript.RangeEdgeObject.transform.position, enemyMask).collider != null)
				enemyInSight = true;
			else
				enemyInSight = false;
		}
	}

	#region IDamageType implementation
	public void TakeDamage (DamageSystem.DamageType type, float duration, int totalDamage)
	{
		switch (type)
		{
			case DamageSystem.DamageType.Normal:
				TakeNormalDamage(totalDamage);
				break;

			case DamageSystem.DamageType.EMP:
				TakeEMPDamage(duration, totalDamage);
				break;

			case DamageSystem.DamageType.Sonic:
				TakeSonicDamage(totalDamage);
				break;

			// Unlisted damage types bypass the shield check and always reduce defense.
			default:
				defense.DecreaseDefense(totalDamage, objData);
				break;
		}
    }

	void TakeNormalDamage (int dmgPts)
	{
		// A shield blocks normal damage completely; sonic damage follows the same rule, while EMP
		// does not.
		if (!isShield)
		{
			defense.DecreaseDefense(dmgPts, objData);
		}
	}

	void TakeSonicDamage (int totDamage)
	{
		if (!isShield)
		{
			defense.DecreaseDefense(totDamage, objData);
		}
	}

	void TakeEMPDamage (float dur, int totDmg)
	{
		defense.DecreaseDefense(totDmg, objData);
		// Later EMP hits during an active effect still deal damage but do not extend it; the first
		// hit's duration wins.
		if (empEffectCoroutine == null)
		{
			empEffectCoroutine = StartCoroutine(EMPEffect(dur));
		}
	}


	public static event System.Action<GameObject> empDamage;
	Color empColor = new Color(0.4117647f, 0.7254902f, 1f, 1f);
	IEnumerator EMPEffect (float dur)
	{
		// Waits one frame before broadcasting empDamage and tinting the sprites.
		yield return null;
		if (empDamage != null)
		{
			empDamage(parent);
		}
		ColorSprites(empColor);
		// While set, CheckForEnemy does nothing, so the unit keeps reporting no enemy in sight.
		_UnderEMP = true;
		enemyInSight = false;

		yield return new WaitForSeconds(dur);
		_UnderEMP = false;

		empEffectCoroutine = null;
		ColorSprites(Color.white);
	}

	[Header("Sprites List")] [SerializeField] public List<tk2dSprite> spritesList = new List<tk2dSprite>();
	void ColorSprites (Color col)
	{
		for (int i = 0; i < spritesList.Count; i++)
		{
			spritesList[i].color = col;
		}
	}

	#endregion

	#region IPreDeath implementation

	public void PreDeath()
	{
		// Announces the parent to informDeath listeners before DeathSystem finishes the unit.
		informDeath(parent);
	}

	#endregion

	public void KillIt()
	{
		death.Die();
}

	#region Upgrade Handling
	public void HandleUpgradeUnit(string upgradeName, int duration)
	{
		UpgradeUnit(upgradeName, duration);
	}

	void UpgradeUnit(string upgradeID, int duration)
	{
		// Each known ID starts its effect only if the object is active, since coroutines cannot
		// start on an inactive object, but upgradeConsumed is raised either way. Unknown IDs are
		// ignored.
		switch (upgradeID)
		{
			case "double_damage_upg":
				if (gameObject.activeInHierarchy)
				{
					StartCoroutine(DoubleDamage(duration));
				}
				if (upgradeConsumed != null)
				{
					upgradeConsumed(gameObject, UpgradeType.DoubleDamage);
				}
				break;

			case "double_rate_upg":
				if (gameObject.activeInHierarchy)
				{
					StartCoroutine(DoubleRateOfFire(duration));
				}
				if (upgradeConsumed != null)
				{
					upgradeConsumed(gameObject, UpgradeType.DoubleRate);
				}
				break;

			case "shield_upg":
				if (gameObject.activeInHierarchy)
				{
					ShieldItUp(duration);
				}
				if (upgradeConsumed != null)
				{
					upgradeConsumed(gameObject, UpgradeType.Shield);
				}
				break;
		}
	}

	public void RepairUnit()
	{
		defense.ResetHealth();
	}

	IEnumerator FollowMotherShip(GameObject motherShip)
	{
		while (motherShipInSight)
		{
			yield return new WaitForSeconds(0.5f);
			// Every 0.5 s the parent's up axis is aimed at the mothership. The loop ends when its
			// death event or a reset clears motherShipInSight.
			parent.transform.up = (motherShip.transform.position - parent.transform.position).normalized;
		}
	}

	IEnumerator FaceMotherShip(GameObject motherShip, float timeInSeconds, System.Action callback)
	{
		Vector2 dir = (motherShip.transform.position - parent.transform.position).normalized;
		float angleZ = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
		Quaternion targetRot = Quaternion.AngleAxis(angleZ, Vector3.forward);
		Quaternion.Lerp(parent.transform.rotation, targetRot, Time.deltaTime * 10);
		yield return new WaitForSeconds(1);
		callback();
	}

	IEnumerator DoubleDamage(int duration)
	{
		doubleDamage = true;

		// Consumes one unit of the store item whose ID StoreInfoLocal maps from the upgrade's name
		// constant.
		StoreInventory.TakeItem(Singleton<StoreInfoLocal>.Instance.UpgradesID[StoreAssets.NameConstants.DoubleDamageUPG.ToString()], 1);

		unitParams.StartDoubleDamage();

		ShowText("Double Damage");
		AddUpgradeEffect(gameManager.constants.DoubleDamageColor, duration);

		Singleton<AudioManager>.Instance.PlayAudioClip("weapon_powerup", 0.6f);

		// The end steps and the statistic below run only if the coroutine survives the full
		// duration. ResetToDefaults separately resets the parameters and flags.
		yield return new WaitForSeconds(duration);

		unitParams.EndDoubleDamage();
		doubleDamage = false;

		Singleton<GameStatistics>.Instance.LogIncreasingStat("STAT_DD_USED", 1);

		yield return null;
	}

	IEnumerator DoubleRateOfFire(int duration)
	{
		doubleRate = true;
		StoreInventory.TakeItem(Singleton<StoreInfoLocal>.Instance.UpgradesID[StoreAssets.NameConstants.DoubleRateUPG.ToString()], 1);

		unitParams.StartDoubleRate();

		ShowText("Double Rate Of Fire");
		AddUpgradeEffect(gameManager.constants.DoubleRateOfFireColor, duration);

		Singleton<AudioManager>.Instance.PlayAudioClip("weapon_powerup", 0.6f);

		yield return new WaitForSeconds(duration);

		unitParams.EndDoubleRate();
		doubleRate = false;

		Singleton<GameStatistics>.Instance.LogIncreasingStat("STAT_DR_USED", 1);

		yield return null;
	}

	void ShieldItUp(int duration)
	{
		// The pooled shield is placed on the parent with its rotation and linked back through
		// Initialize. It is tracked here until ShieldEnded or a reset removes it.
		GameObject shield = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.WeaponShield, "Shield");

		StoreInventory.TakeItem(Singleton<StoreInfoLocal>.Instance.UpgradesID[StoreAssets.NameConstants.ShieldUPG.ToString()], 1);

		Singleton<AudioManager>.Instance.PlayAudioClip("weapon_shield", 0.6f);

		shield.transform.position = parent.transform.position;
		shield.transform.rotation = parent.transform.rotation;

		// Passing `this` lets the shield reach ShieldEnded and this unit's shield state.
		shield.GetComponent<Shield>().Initialize(20000, duration, this);

		usedPoolObjectsInLifeTime.Add(shield);

		Singleton<GameStatistics>.Instance.LogIncreasingStat("STAT_SHIELD_USED", 1);
	}

	void ShowText(string message)
	{
		// Shows a pooled floating label at this object's position with the fixed 2.5 and 55
		// arguments.
		GameObject indicationText = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.FX, "FXTextIndication");
		indicationText.transform.position = gameObject.transform.position;
		indicationText.GetComponent<FXTextIndication>().Initialize(message, 2.5f, 55);
	}

	void AddUpgradeEffect(Color effectColor, int lifeTime)
	{
		GameObject upgradeEffect = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.FX, "UpgradeEffect");
		usedPoolObjectsInLifeTime.Add(upgradeEffect);
		// Parented to the unit and centred on it so the effect moves with it, then tinted through
		// startColor.
		upgradeEffect.transform.parent = parent.transform;
		upgradeEffect.transform.localPosition = new Vector3(0, 0, 0);

		ParticleSystem upgradeEffectPS = upgradeEffect.GetComponent<ParticleSystem>();
		upgradeEffectPS.startColor = effectColor;

		StartCoroutine(AutoEndUpgradeEffect(upgradeEffect, lifeTime, upgradeEffectPS));
	}

	IEnumerator AutoEndUpgradeEffect(GameObject upgradeEffect, int afterSeconds, ParticleSystem effectPS)
	{
		yield return new WaitForSeconds(afterSeconds);

		// Stopping emission and waiting one more second lets live particles fade before the object
		// goes back to the pool.
		effectPS.Stop();
		yield return new WaitForSeconds(1);

		Singleton<GeneralPool>.Instance.returnItemToPool(upgradeEffect);
		usedPoolObjectsInLifeTime.Remove(upgradeEffect);
	}

	void ReturnActiveUsedPoolObjects ()
	{
		for (int i = 0; i < usedPoolObjectsInLifeTime.Count; i++)
		{
			// Only entries still active are returned to the pool; the whole list is cleared
			// afterwards.
			if (usedPoolObjectsInLifeTime[i].activeInHierarchy)
			{
				Singleton<GeneralPool>.Instance.returnItemToPool(usedPoolObjectsInLifeTime[i]);
			}
		}
		usedPoolObjectsInLifeTime.Clear();
	}

	public void ShieldEnded(GameObject shieldObj)
	{
		if (usedPoolObjectsInLifeTime.Contains(shieldObj))
		{
			usedPoolObjectsInLifeTime.Remove(shieldObj);
		}
	}
	#endregion

	#region ResetToDefaults
	/// <summary>
	/// Puts the unit back into its unplaced state: flags off, pooled objects returned, rotation,
	/// health and parameters reset, and sprites untinted.
	/// </summary>
	public void ResetToDefaults()
	{
		// Cancels any pending mothership rotation tween, which runs on the parent, so it cannot
		// finish on a recycled unit.
		LeanTween.cancel(parent);
		canCheck = false;
		notYetPlaced = true;
		enemyInSight = false;
		enemyInsideDG = false;
		doubleRate = false;
		doubleDamage = false;

		ReturnActiveUsedPoolObjects();

		parent.transform.rotation = Quaternion.Euler(Vector3.zero);

		defense.ResetHealth();
		unitParams.ResetParameters();

		shieldScript = null;
		isShield = false;

		motherShipInSight = false;

		_UnderEMP = false;
		// Cleared so the next EMP hit starts a fresh effect.
		empEffectCoroutine = null;

		ColorSprites(Color.white);
	}
	#endregion
}

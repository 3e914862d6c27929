using System.Collections;
using UnityEngine;

/// <summary>
/// Shield is usually added to friendly defense towers or enemy towers
/// </summary>
[RequireComponent(typeof(DefenseSystem))]
public class Shield : MonoBehaviour,IReset,IPreDeath
{
    public tk2dSprite shieldSprite;
	
	private DefenseSystem defense;
	private DeathSystem death;
	private DamageSystem damage;
	private ObjectData objData;
	private Collider2D col2d;
    private Color col;
	private Color defaultCol;
	private Enemy associatedEnemyUnit;
	private DefenseUnit associatedDefenseUnit;
	private Vector3 originalScale;
	
	#region Unity methods

	/// <summary>
	/// Awake this instance then decompose all required references.
	/// </summary>
	void Awake()
	{
		defense = GetComponent<DefenseSystem> ();
		death = GetComponent<DeathSystem> ();
		damage = GetComponent<DamageSystem> ();
		col2d = GetComponent<Collider2D> ();
		objData = GetComponent<ObjectData> ();
		// The collider stays off until an Initialize call, so an idle pooled shield cannot trigger
		// contacts.
		col2d.enabled = false;
		defaultCol = shieldSprite.color;
		originalScale = transform.localScale;
		
		Singleton<GameManager>.Instance.RegisterObjectData (gameObject,objData);
	}
	#endregion
	#region Event Handling

	/// <summary>
	/// Raises the enable event.
	/// </summary>
	void OnEnable ()
	{
		DamageSystem.damageTaken+=HandledamageTaken;
	}

	/// <summary>
	/// Raises the disable event.
	/// </summary>
	void OnDisable ()
	{
		DamageSystem.damageTaken-=HandledamageTaken;
	}

	/// <summary>
	/// Handles the damage taken event.
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="amount">Amount.</param>
	/// <param name="od">Od.</param>
	void HandledamageTaken (GameObject obj, float amount, ObjectData od)
	{
		// damageTaken fires for every damaged object; only hits on this shield flash it.
		if(obj==gameObject)
		{
			ShowDamageTakenEffect ();
		}
	}
	#endregion
	
	#region Initialze methods
	/// <summary>
	/// It can be used to initialize shields associated to defense units.
	/// </summary>
	/// <param name="shieldPoints">Shield points.</param>
	/// <param name="duration">Duration.</param>
	/// <param name="associatedDUnit">Associated D unit.</param>
	public void Initialize(int shieldPoints,float duration,DefenseUnit associatedDUnit)
	{
		// Scale is restored each time because a pooled shield may come back altered.
		transform.localScale = originalScale;
		// MaxHealth must be set before ResetHealth so the shield fills to the new shieldPoints.
		defense.MaxHealth = shieldPoints;
		defense.ResetHealth ();
		col2d.enabled = true;
		associatedDUnit.isShield = true;
		associatedDUnit.ShieldScript = this;
		associatedDefenseUnit = associatedDUnit;
		// Defense-unit shields end after duration. Enemy shields set up by the other overload have
		// no timer and end only through damage or contact.
		StartCoroutine (AutoEndShield (duration,associatedDUnit));
	}

	/// <summary>
	/// This is the main initialization used by the Shield sub systen
	/// </summary>
	/// <param name="shieldPoints">Shield points.</param>
	/// <param name="enemyScript">Enemy script.</param>
	public void Initialize(int shieldPoints, Enemy enemyScript)
	{
		transform.localScale = originalScale;
		defense.MaxHealth = shieldPoints;
		defense.ResetHealth ();
		col2d.enabled = true;
		enemyScript.isShield = true;
		enemyScript.ShieldScript = this;
		associatedEnemyUnit = enemyScript;
	}


    /// <summary>
	/// Forces the shield to be shut off after the given duration.
	/// </summary>
	/// <returns>The end shield.</returns>
	/// <param name="duration">Duration.</param>
	/// <param name="associatedDUnit">Associated D unit.</param>
	IEnumerator AutoEndShield(float duration,DefenseUnit associatedDUnit)
	{
		yield return new WaitForSeconds (duration);
		// The flag is cleared before Die; PreDeath clears it again along with the other links.
		associatedDUnit.isShield = false;
		KillShields();
	}
	#endregion
	
	#region Shield controls
	/// <summary>
	/// Shows the damage taken effect when the shiled is damaged.
	/// </summary>
	void ShowDamageTakenEffect()
	{
		// Cancelling first makes a new hit restart the flash from the current alpha instead of
		// stacking tweens. Alpha goes to 0.6 over 0.2 s, then back to 1 over 0.2 s.
		LeanTween.cancel (gameObject);
        LeanTween.value(gameObject, SetShieldImageAlpha, shieldSprite.color.a, .6f, 0.2f).setOnComplete(() =>
        {
            // The start value is read when the first tween completes, normally 0.6.
            LeanTween.value(gameObject, SetShieldImageAlpha, shieldSprite.color.a, 1f, 0.2f);
        });
	}
    void SetShieldImageAlpha(float val)
    {
        col = shieldSprite.color;
        col.a = val;
        shieldSprite.color = col;
    }
	
    /// <summary>
	/// Raises the trigger enter2 d event.
	/// </summary>
	/// <param name="col">Col.</param>

	void OnTriggerEnter2D(Collider2D col)
	{
		// Same-tag colliders are ignored. Only Pest or Predator contact breaks the shield, at once
		// and regardless of remaining points.
		if(!col.CompareTag(gameObject.tag))
		{
			if(col.CompareTag(Tags.TagValues[(int)Tags.GameTags.Pest])||col.CompareTag(Tags.TagValues[(int)Tags.GameTags.Predator]))
			{
				KillShields ();
			}
		}
	}
	
    /// <summary>
    /// Called by th IPreDeath interface. Removes the shield from any associated assets.
    /// </summary>
	public void PreDeath ()
	{
		// Links are cleared on both sides so the owner no longer points at a dead shield.
		if(associatedEnemyUnit!=null)
		{
			associatedEnemyUnit.isShield = false;
			associatedEnemyUnit.ShieldScript=null;
			associatedEnemyUnit.ShieldObject = null;
		}
		if(associatedDefenseUnit!=null)
		{
			associatedDefenseUnit.isShield = false;
			associatedDefenseUnit.ShieldScript=null;
			associatedDefenseUnit.ShieldEnded(gameObject);
		}
		// Fields are nulled so a reused pooled shield cannot unlink a previous owner.
		associatedEnemyUnit = null;
		associatedDefenseUnit = null;
	}
	
	/// <summary>
	/// Kills the shields. Function Called by Pest or by Predator.
	/// </summary>
	public void KillShields()
	{
		death.Die ();
	}
	
	/// <summary>
	/// Deals the damage. Function Called by Pest or by Predator.
	/// </summary>
	/// <param name="dmgPts">Dmg points.</param>
	public void DealDamage(int dmgPts)
	{
		damage.ReceiveDamage (dmgPts, objData, DamageSystem.DamageType.Normal, 1f);
	}

	public void ResetToDefaults ()
	{
		// Restores full colour, including an alpha left mid-flash.
		shieldSprite.color = defaultCol;
		col2d.enabled = false;
		transform.localScale = originalScale;
	}

    #endregion
}

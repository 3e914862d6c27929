using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Weapon controller for the Space Mine unit.
/// </summary>
public class SpaceMine : MonoBehaviour, IReset,IInitialize,IWeapon
{
    public GameObject parent;
    public RangeForExplosives range;
    public ParticleSystem chargeEffect;
    public DamageSystem.DamageType dmgType;
    /// <summary>
    /// Passed to CauseDamage for each enemy hit.
    /// </summary>
    public float duration = 1;

    private float timerTime;
    private DefenseUnit dunitScript;
    private UnitParameters unitParams;
    /// <summary>
    /// Degrees per frame, so the spin depends on frame rate. At 60 fps it is 180 degrees per
    /// second.
    /// </summary>
    private float speed = 3;
    #region Event Handling

    /// <summary>
    /// Raises the enable event.
    /// </summary>
    void OnEnable()
    {
        DefenseUnit.initDUnit += HandleinitDUnit;
    }

    /// <summary>
    /// Raises the disable event.
    /// </summary>
    void OnDisable()
    {
        DefenseUnit.initDUnit -= HandleinitDUnit;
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
            StartCoroutine(Rotate());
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
        // Read once here; later changes to ChargeTime do not affect this mine.
        timerTime = unitParams.ChargeTime; //time from charging the mine to its explosion.
    }
    /// <summary>
    /// Resets this weapon class
    /// </summary>
    public void ResetToDefaults()
    {
        // Undoes the spin applied by Rotate.
        gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
        chargeEffect.Stop(true);
    }


    /// <summary>
    /// Rotates the space mine around its center.
    /// </summary>
    IEnumerator Rotate()
    {
        while (true)
        {
            transform.RotateAround(gameObject.transform.position, Vector3.forward, speed);
            yield return null;
        }
        
    }

    /// <summary>
    /// Controls the firing logic of the Space Mine.
    /// </summary>
    public IEnumerator FireWeapon()
    {
        while (true)
        {
            // There is no cool-down; one explosion ends the unit through KillIt.
            if (dunitScript.enemyInSight)
            {
                //charge the mine
                ChargeMine();

                //wait to blow up
                yield return new WaitForSeconds(timerTime);

                //blow it up
                Explode();
            }
            yield return null;
        }
    }
	/// <summary>
	/// Charges the weapon.
	/// </summary>
	void ChargeMine()
	{
        chargeEffect.Play (true);
	}

	/// <summary>
	/// Explode the Space Mine.
	/// </summary>
	void Explode()
	{
        //cause damage to enemies in mines damage radius
        List<GameObject> enemyObjs = range.GetAllEnemiesInRange ();
        // An empty list deals no damage, but the effect still plays and the mine is still killed.
        for (int i = 0; i < enemyObjs.Count; i++) 
        {
            unitParams.damage.CauseDamage(unitParams.DamagePts,enemyObjs[i],dmgType,duration);
        }
        //create explosion graphics
        GameObject explFX = Singleton<GeneralPool> .Instance.getItemFromPool(Tags.GameTags.FX,"ExplosionEnemy");
        // The pool may return null; the effect is then skipped, but the mine is still killed.
        if (explFX != null) 
        {
            explFX.transform.position = gameObject.transform.position;
            explFX.GetComponent<Explosion>().Explode();
        }
		dunitScript.KillIt();
	}
}

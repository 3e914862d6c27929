/*
 * Drives a charge-then-strike beam weapon for one defense unit. After the unit's init event,
 * pooled effects are taken and FireWeapon loops for the unit's life. With an enemy in sight, the
 * loop fades in the recharge sprite over ChargeTime. FireTesla then linecasts from the coil tip to
 * the range edge each frame and, on a hit, fires bolts and an invisible damaging bullet. The flags
 * charging, firing, canHit and isCoolingDown are shared by these coroutines and decide when the
 * next charge may start.
 */
using System;
using Soomla.Store;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TeslaDestroyer : MonoBehaviour, IReset, IInitialize, IWeapon {

    public GameObject CoilTip;
    public GameObject CoilStart;
    public GameObject parent;
    public string weaponAmmo;

    GameObject TeslaBolt;
    GameObject TeslaCharge;
    Line[] TeslaBoltLines;
    Line TeslaChargeLine;
    tk2dSprite rechargeFX;
    float hitTime = 0.7f;

    DefenseUnit dunitScript;
    RaycastHit2D hit;

    float alpha;

    GameManager gameManager;
    GeneralPool generalPool;
    Vector3 outOfScreenPos;
    GameObject newTarget, currentTarget;
    UnitParameters unitParams;
    Vector3 direction;
    
    bool canHit = false, isCoolingDown = false;
    Coroutine coolDownCoroutine;
    Coroutine hitTimeCoroutine;

    bool charging = false, firing = false;
    bool initComplete = false;

    void OnEnable()
    {
        DefenseUnit.initDUnit += HandleinitDUnit;
        DefenseUnit.upgradeConsumed += HandleupgradeConsumed;
        DefenseUnit.empDamage += HandleempDamage;
    }

    void OnDisable()
    {
        DefenseUnit.initDUnit -= HandleinitDUnit;
        DefenseUnit.upgradeConsumed -= HandleupgradeConsumed;
        DefenseUnit.empDamage -= HandleempDamage;
    }

    /// <summary>
    /// An EMP on this unit ends any strike at once and starts a full cooldown.
    /// </summary>
    void HandleempDamage(GameObject obj)
    {
        if(obj == parent)
        {
            CancelHit();
        }
    }

    /// <summary>
    /// DoubleRate clears a running cooldown, so the next charge is not held back by it.
    /// </summary>
    void HandleupgradeConsumed(GameObject DUnit, DefenseUnit.UpgradeType upgType)
    {
        if(DUnit == parent)
        {
            switch (upgType)
            {
                case DefenseUnit.UpgradeType.DoubleRate:
                    if (isCoolingDown)
                    {
                        CancelCoolDown();
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Initialize must already have run, because InitCoreParams uses the cached pool. Parenting the
    /// charge effect to the unit makes it move with the unit.
    /// </summary>
    void HandleinitDUnit(GameObject DUnit, DefenseUnit DUnitScript)
    {
        if (DUnit == parent)
        {
            InitCoreParams();
            StartCoroutine(FireWeapon());
            TeslaCharge.transform.SetParent(parent.transform);
            TeslaChargeLine.DrawLine(CoilStart, CoilTip, 5, "Ammo", 5);
        }
    }

    /// <summary>
    /// Takes the bolt and two effect objects from the pool and caches their Line and sprite
    /// components. It then hides the recharge sprite and parks all three off screen.
    /// </summary>
    void InitCoreParams()
    {
        TeslaBolt = generalPool.getItemFromPool(Tags.GameTags.Ammo, weaponAmmo);
        TeslaBoltLines = TeslaBolt.GetComponentsInChildren<Line>();
        TeslaCharge = generalPool.getItemFromPool(Tags.GameTags.FX, "TeslaCharge");
        TeslaChargeLine = TeslaCharge.GetComponentInChildren<Line>();
        rechargeFX = generalPool.getItemFromPool(Tags.GameTags.FX, "TeslaChargeFX").GetComponent<tk2dSprite>();
        SetAlphaOfTk2dSprite(0f);
        MoveFX();

        initComplete = true;
    }

    public void Initialize()
    { 
        dunitScript = parent.GetComponent<DefenseUnit>();
        unitParams = parent.GetComponent<UnitParameters>();
        outOfScreenPos = new Vector3(100f, 100f, 0f);
        hit = new RaycastHit2D();
        gameManager = Singleton<GameManager>.Instance;
        generalPool = Singleton<GeneralPool>.Instance;
    }

    void MoveFX()
    {
        TeslaBolt.transform.position = outOfScreenPos;
        TeslaCharge.transform.position = outOfScreenPos;
        rechargeFX.transform.position = outOfScreenPos;
    }

    /// <summary>
    /// Acts only while initComplete is set, which InitCoreParams does. It clears the lines, parks
    /// the effects and returns every state flag to idle.
    /// </summary>
    public void ResetToDefaults()
    {
        if(initComplete)
        {
            TeslaChargeLine.ResetToDefaults();
            for (int i = 0; i < TeslaBoltLines.Length; ++i)
            {
                TeslaBoltLines[i].ResetToDefaults();
            }
            MoveFX();
            canHit = false;
            firing = false;
            isCoolingDown = false;
            charging = false;
            initComplete = false;
        }
    }

    /// <summary>
    /// A charge starts only with an enemy in sight, no strike firing and no cooldown running. The
    /// inner loop then holds until ShowDischarging clears charging, so this loop starts one charge
    /// at a time.
    /// </summary>
    public IEnumerator FireWeapon()
    {
        while (true)
        {
            if (dunitScript.enemyInSight && !firing && !isCoolingDown)
            {
                rechargeFX.transform.position = CoilTip.transform.position;
                charging = true;
                ShowCharging();
                while(charging)
                {
                    yield return null;
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// Stops the tracked cooldown and clears the flag, so CancelHit can restart the cooldown from
    /// its full length.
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

    #region First Stage
    /// <summary>
    /// Any earlier fade is cancelled before alpha runs from 0 to 1 over ChargeTime. FireThatWeapon
    /// runs when the tween completes.
    /// </summary>
    void ShowCharging()
    {
        LeanTween.cancel(rechargeFX.gameObject);
        LeanTween.value(rechargeFX.gameObject, SetAlphaOfTk2dSprite, 0f, 1f, unitParams.ChargeTime)
            .setOnComplete(FireThatWeapon);
    }

    void ShowDischarging()
    {
        SetAlphaOfTk2dSprite(0f);
        charging = false;
    }

    /// <summary>
    /// Color is a struct, so the copy is changed and then written back.
    /// </summary>
    void SetAlphaOfTk2dSprite(float alpha)
    {
        Color c = rechargeFX.color;
        c.a = alpha;
        rechargeFX.color = c;
    }
    #endregion

    #region Second Stage
    /// <summary>
    /// If the unit went inactive or lost sight of the enemy, only the charge visuals reset.
    /// FireTesla's first pass runs inside StartCoroutine and sets firing on a hit before charging
    /// is cleared, so FireWeapon cannot start another charge.
    /// </summary>
    void FireThatWeapon()
    {
        if (parent.activeInHierarchy && dunitScript.enemyInSight)
        {
            StartCoroutine(FireTesla());
        }
        ShowDischarging();
    }

    IEnumerator FireTesla()
    {
        canHit = true;
        // The timer of a strike that ended early is stopped, so it cannot cut this strike short.
        if (hitTimeCoroutine != null)
        {
            StopCoroutine(hitTimeCoroutine);
        }
        hitTimeCoroutine = StartCoroutine(CheckForHitTime());
        // The strike lasts while canHit holds; CheckForHitTime or CancelHit clears it.
        while (canHit)
        {
            hit = Physics2D.Linecast(CoilTip.transform.position,
                dunitScript.RangeEdge.transform.position,
                gameManager.constants.enemyMask);
            if (hit.collider != null)
            {
                newTarget = hit.collider.gameObject;
                // Sound, damage and bolts start once per strike. Later frames only check that the
                // same collider is still first on the line, and a different one cancels the
                // strike.
                if (!firing)
                {
                    PlaySoundEffect();
                    firing = true;
                    LaunchInvisibleDamager();
                    currentTarget = newTarget;
                    StartCoroutine(FireBolts(TeslaBoltLines.Length, hitTime));
                }
                else if(newTarget != currentTarget)
                {
                    CancelHit();
                }
            }
            else
            {
                // Nothing on the line ends the strike now. The hit-time coroutine keeps running
                // and still starts the cooldown when hitTime elapses, unless a new strike begins
                // first.
                currentTarget = null;
                newTarget = null;
                firing = false;
                break;
            }
            yield return null;
        }
        ShowDischarging();
        MoveFX();
        firing = false;
    }

    /// <summary>
    /// Clears canHit so FireTesla ends on its next pass. It also drops the pending hit timer so
    /// that timer cannot start a second cooldown.
    /// </summary>
    void CancelHit()
    {
        if (hitTimeCoroutine != null)
        {
            StopCoroutine(hitTimeCoroutine);
            hitTimeCoroutine = null;
        }
        CancelCoolDown();
        StartCoolDown();
        canHit = false;
        firing = false;
    }

    /// <summary>
    /// Normal end of a strike: after hitTime (0.7 s), canHit is cleared and the cooldown begins.
    /// </summary>
    IEnumerator CheckForHitTime()
    {
        yield return new WaitForSeconds(hitTime);
        canHit = false;
        StartCoolDown();
    }

    void StartCoolDown()
    {
        coolDownCoroutine = StartCoroutine(CoolDown());
    }

    IEnumerator CoolDown()
    {
        isCoolingDown = true;
        yield return new WaitForSeconds(unitParams.CoolDownTime);
        isCoolingDown = false;
    }

    /// <summary>
    /// Example: hitTime 0.7 with three lines gives a singleBoltTime of about 0.233 s. Each bolt
    /// then lasts 0.233 to 0.35 s, and the next follows 0.047 to 0.233 s later. Each bolt targets
    /// the collider from FireTesla's latest linecast, and the loop stops once firing is cleared.
    /// </summary>
    IEnumerator FireBolts(int n, float hitTime)
    {
        float singleBoltTime = hitTime / n;
        for (int i = 0; i < n; ++i)
        {
            if (firing)
            {
                TeslaBoltLines[i].LightningBoltToObject(hit.collider.gameObject, CoilTip.transform.position, singleBoltTime + UnityEngine.Random.Range(0f, 0.5f * singleBoltTime), "Default", 5, false);
                yield return new WaitForSeconds(UnityEngine.Random.Range(0.2f * singleBoltTime, singleBoltTime));
            }
            else
            {
                break;
            }
        }
    }

    void PlaySoundEffect()
    {
        Singleton<AudioManager>.Instance.PlayAudioClip("weapon_tesla_destroyer",
            0.2f, false, false, LeanTweenType.linear);
    }

    /// <summary>
    /// Spawns a pooled invisible bullet at the coil tip, moving along this transform's up at speed
    /// 4 and carrying the unit's damage points.
    /// </summary>
    void LaunchInvisibleDamager()
    {
        GameObject ammo = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.Ammo, "InvisibleBullet");
        SingleShootAmmo ammoScript = ammo.GetComponent<SingleShootAmmo>();
        if (newTarget != currentTarget)
        {
            ammoScript.SetDamage(0);
        }
        ammoScript.SetDamage(unitParams.damage.DamagePoints);
        ammo.transform.position = CoilTip.transform.position;
        ammo.transform.rotation = CoilTip.transform.rotation;
        ammoScript.SetVelocity(4f, transform.up);
        ammoScript.Initialize(dunitScript.isDoubleDamage, false, 1, ParticleSystemSimulationSpace.Local);
    }
    #endregion
}

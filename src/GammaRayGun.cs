/*
 * Fires a rail shot from origin toward a fixed target point while an enemy is in sight, then waits
 * out a cooldown. When the init event names this unit's parent, a pooled Line is taken once and
 * parked off screen, and the FireWeapon loop starts. Each shot runs FireThatRail: sound and
 * animation, a short delay, a muzzle flash, a drawn beam from origin to target, and a fast
 * pass-through projectile carrying the damage; the beam is cleared and the cooldown begun before
 * the loop may fire again.
 */
using System.Collections;
using UnityEngine;

public class GammaRayGun : MonoBehaviour, IReset, IInitialize, IWeapon {
    public GameObject parent;
    public GameObject origin;
    public GameObject target;
    public string railLineAmmoName;

    //components
    DefenseUnit dunitScript;
    UnitParameters unitParams;
    Animator WeaponAnimator;
    bool isCoolingDown;
    private Coroutine coolDownCoroutine;

    public Line railLine;
    bool initComplete, hitComplete;
    float speed = 10;
    private Vector3 outofscreenpos = new Vector3(100, 100, 100);

    private void OnEnable() {
        DefenseUnit.initDUnit += HandleinitDUnit;
        DefenseUnit.upgradeConsumed += HandleupgradeConsumed;
    }
    private void OnDisable() {
        DefenseUnit.initDUnit -= HandleinitDUnit;
        DefenseUnit.upgradeConsumed -= HandleupgradeConsumed;
    }
    void HandleupgradeConsumed(GameObject DUnit, DefenseUnit.UpgradeType upgType) {
        if (DUnit == parent) {
            switch (upgType) {
                case DefenseUnit.UpgradeType.DoubleRate:
                    if (isCoolingDown)
                        CancelCoolDown();
                    break;
                default:
                    break;
            }
        }
    }

    void HandleinitDUnit(GameObject DUnit, DefenseUnit DUnitScript) {
        if (DUnit == parent) {
            InitCoreParams();
            StartCoroutine(FireWeapon());
        }
    }

    public void Initialize() {
        dunitScript = parent.GetComponent<DefenseUnit>();
        unitParams = parent.GetComponent<UnitParameters>();
        WeaponAnimator = parent.GetComponent<Animator>();
    }

    private void InitCoreParams() {
        railLine = GeneralPool.Instance.getItemFromPool(Tags.GameTags.Ammo, railLineAmmoName).GetComponentInChildren<Line>();
        initComplete = true;
        MoveFX();
    }
    private void MoveFX() {
        // The Line's parent object is moved to a far-off point so the pooled effect stays out of
        // view until drawn.
        railLine.transform.parent.transform.position = outofscreenpos;
    }

    public IEnumerator FireWeapon() {
        while (true) {
            if (dunitScript.enemyInSight && !isCoolingDown) {
                // hitComplete holds the loop until FireThatRail finishes, so only one rail
                // sequence runs at a time.
                hitComplete = false;
                StartCoroutine(FireThatRail());
                while (!hitComplete)
                    yield return null;
            } else {
                yield return null;
            }
        }
    }

    IEnumerator FireThatRail() {
        AudioManager.Instance.PlayAudioClip("weapon_railgun", 0.5f);
        WeaponAnimator.SetTrigger("Fire");
        yield return new WaitForSeconds(0.1f);
        ShowMuzzleFlare();
        railLine.DrawLine(origin, target, 15, "Default", 2);
        SendInvisibleBulletOfRail();
        yield return new WaitForSeconds(0.5f);
        railLine.ResetToDefaults();
        // The cooldown starts before hitComplete is set, so when FireWeapon resumes it already
        // sees isCoolingDown and waits.
        coolDownCoroutine = StartCoroutine(CoolDownWeapon());
        yield return null;
        hitComplete = true;
    }

    void ShowMuzzleFlare() {
        GameObject f1 = GeneralPool.Instance.getItemFromPool(Tags.GameTags.FX, "flames_impact");
        f1.transform.position = origin.transform.position;
        f1.GetComponent<Explosion>().Explode();
    }

    private void SendInvisibleBulletOfRail() {
        GameObject bullet = GeneralPool.Instance.getItemFromPool(Tags.GameTags.Ammo, "invisible_passthrough_bullet");
        bullet.transform.position = origin.transform.position;
        bullet.transform.rotation = origin.transform.rotation;

        SingleShootAmmo ssw = bullet.GetComponent<SingleShootAmmo>();
        // This invisible projectile, sent from origin along this object's up axis at speed 10,
        // carries the shot's damage, taken from DamagePts.
        ssw.Initialize(dunitScript.isDoubleDamage, false, 100);
        ssw.DamagePoints = unitParams.DamagePts;
        ssw.SetVelocity(speed, transform.up);
    }

    IEnumerator CoolDownWeapon() {
        isCoolingDown = true;
        yield return new WaitForSeconds(unitParams.CoolDownTime);
        isCoolingDown = false;
    }

    void CancelCoolDown() {
        if (coolDownCoroutine != null) {
            StopCoroutine(coolDownCoroutine);
        }
        isCoolingDown = false;
        coolDownCoroutine = null;
    }

    public void ResetToDefaults() {
        // initComplete guards against resetting before InitCoreParams has taken a Line from the
        // pool.
        if (initComplete) {
            if (railLine != null) {
                railLine.ResetToDefaults();
            }
            isCoolingDown = false;
            initComplete = false;
        }
    }
}

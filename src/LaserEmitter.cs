/*
 * Drives a charged beam weapon: while an enemy is in sight and the unit is neither firing nor
 * cooling down, it blinks charge lights through a charge period, then fires beams from each tip at
 * whatever the line from raycastPoint to the range edge hits. A beam follows one target for at
 * most hitTime, dealing damage through a series of invisible projectiles, and ends early when the
 * target is lost or changes or the unit takes EMP damage. Gun directors are tweened onto the
 * target and back, while a separate loop turns each gun toward its director every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LaserEmitter : MonoBehaviour, IReset, IInitialize, IWeapon {
    public GameObject parent;
    public GameObject[] laserTips, laserGuns;
    public GameObject raycastPoint;
    public List<GameObject> chargeLights = new List<GameObject>();
    public List<GameObject> gunDirectors;
    public string weaponAmmo;

    //components
    DefenseUnit dunitScript;
    /// <summary>
    /// Seconds between damage strikes, set in Initialize as hitTime / NumberOfStrikes: 2 / 4 gives
    /// 0.5 s, so the four strikes fill the beam's two seconds.
    /// </summary>
    float damageFrequency;
    Animator anim;
    RaycastHit2D hit;
    Vector3 startPos;
    float alpha;
    GameManager gameManager;
    GeneralPool generalPool;
    Vector3 outOfScreenPos;
    bool firing;
    GameObject newTarget, currentTarget;
    DamageSystem damage;
    DefenseSystem defense;
    UnitParameters unitParams;
    /// <summary>
    /// canHit keeps the FireLaser loop alive and lets LaunchInvisibleDamager send strikes; the hit
    /// timer and CancelHit clear it.
    /// </summary>
    bool canHit, initComplete, isCoolingDown;
    private Coroutine coolDownCoroutine;
    private Coroutine hitTimeCoroutine;
    List<UnityEngine.GameObject> lasers = new List<GameObject>();
    public List<Line> laserLines = new List<Line>();
    List<Vector3> directions = new List<Vector3>();
    List<Vector3> gunDirectorsOrigPos = new List<Vector3>();
    float hitTime = 2f;
    int NumberOfStrikes = 4;
    int chargeCycleIndicatorFrequency = 4;
    private AudioSource audioSource;

    private void OnEnable() {
        DefenseUnit.initDUnit += HandleinitDUnit;
        DefenseUnit.upgradeConsumed += HandleupgradeConsumed;
        DefenseUnit.empDamage += HandleempDamage;
    }
    private void OnDisable() {
        DefenseUnit.initDUnit -= HandleinitDUnit;
        DefenseUnit.upgradeConsumed -= HandleupgradeConsumed;
        DefenseUnit.empDamage -= HandleempDamage;
    }
    void HandleempDamage(GameObject obj) {
        if (obj == parent) {
            // An EMP hit ends the current beam and restarts the cooldown in full.
            CancelHit();
        }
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
            // Both coroutines run for the life of the object; DirectGunsToDirectors keeps aiming
            // the guns even when not firing.
            StartCoroutine(DirectGunsToDirectors());
        }
    }

    private void InitCoreParams() {
        hit = new RaycastHit2D();
        lasers.Clear();
        laserLines.Clear();
        for (int i = 0; i < laserTips.Length; i++) {
            // One pooled laser per tip; its child Line is what FireLaser draws and ResetToDefaults
            // clears.
            lasers.Add(generalPool.getItemFromPool(Tags.GameTags.Ammo, weaponAmmo));
            laserLines.Add(lasers[i].GetComponentInChildren<Line>());
        }
        for (int i = 0; i < gunDirectors.Count; i++) {
            gunDirectorsOrigPos.Add(gunDirectors[i].transform.localPosition);
        }
        // Two zero slots for DirectGunsToDirectors, which overwrites directions[i] by gun index,
        // so laserGuns may hold at most as many entries as this list.
        directions.Add(new Vector3(0, 0, 0));
        directions.Add(new Vector3(0, 0, 0));
        MoveFX();
        initComplete = true;
    }

    public void Initialize() {
        // FireWeapon and InitCoreParams read these cached references, so Initialize has to run
        // before the init event for this parent.
        dunitScript = parent.GetComponent<DefenseUnit>();
        unitParams = parent.GetComponent<UnitParameters>();
        outOfScreenPos = new Vector3(100, 100, -1);
        gameManager = GameManager.Instance;
        generalPool = GeneralPool.Instance;
        damageFrequency = (hitTime / NumberOfStrikes);
    }

    private void MoveFX() {
        for (int i = 0; i < lasers.Count; i++) {
            lasers[i].transform.position = outOfScreenPos;
        }
    }

    public void ResetToDefaults() {
        if (initComplete) {
            for (int i = 0; i < laserGuns.Length; i++) {
                laserGuns[i].transform.up = Vector3.zero;
            }
            for (int i = 0; i < laserLines.Count; i++) {
                laserLines[i].ResetToDefaults();
            }
            // The lasers go back to the pool; the next init takes new ones.
            for (int i = 0; i < lasers.Count; i++) {
                generalPool.returnItemToPool(lasers[i]);
            }
            lasers.Clear();
            laserLines.Clear();
            canHit = false;
            firing = false;
            isCoolingDown = false;
            charging = false;
            initComplete = false;
            MoveFX();
        }
    }

    bool charging;

    public IEnumerator FireWeapon() {
        while (true) {
            if (dunitScript.enemyInSight && !firing && !isCoolingDown) {
                // ShowCharging sets charging before its first yield, so the inner loop starts
                // waiting in the same frame and holds FireWeapon until the charge ends.
                StartCoroutine(ShowCharging());
                while (charging) {
                    yield return null;
                }
            }
            yield return null;
        }
    }

    IEnumerator ShowCharging() {
        charging = true;
        int counter = 0;

        // Example: a ChargeTime of 2 gives stepTime 0.5, so each of the four cycles keeps the
        // lights off 0.25 s and on 0.25 s.
        float stepTime = unitParams.ChargeTime / chargeCycleIndicatorFrequency;

        while (counter < chargeCycleIndicatorFrequency) {
            ShowChargeLights(false);
            yield return new WaitForSeconds(stepTime / 2);
            ShowChargeLights(true);
            yield return new WaitForSeconds(stepTime / 2);
            counter++;
        }
        charging = false;
        // charging is cleared before firing, so FireWeapon resumes next frame; by then FireLaser
        // has set firing if the linecast hit, which keeps a new charge from starting.
        FireThatWeapon();
    }

    void ShowChargeLights(bool val) {
        if (val) {
            for (int i = 0; i < chargeLights.Count; i++) {
                chargeLights[i].SetActive(true);
            }
        } else {
            for (int i = 0; i < chargeLights.Count; i++) {
                chargeLights[i].SetActive(false);
            }
        }
    }


    void FireThatWeapon() {
        // The enemy may have left during the charge, so sight and the parent's active state are
        // checked again before the beam starts.
        if (parent.activeInHierarchy && dunitScript.enemyInSight) {
            StartCoroutine(FireLaser());
        }
    }

    IEnumerator DirectGunsToDirectors() {
        while (true) {
            for (int i = 0; i < laserGuns.Length; i++) {
                // Each gun's up axis is pointed at its director; tweening the directors is how
                // FireLaser and FollowEnemy aim the guns.
                directions[i] = (gunDirectors[i].transform.position - laserGuns[i].transform.position).normalized;
                laserGuns[i].transform.up = directions[i];
            }
            yield return null;
        }
    }

    IEnumerator FireLaser() {
        canHit = true;
        // The timer of a beam that ended early is stopped, so it cannot cut this beam short.
        if (hitTimeCoroutine != null) {
            StopCoroutine(hitTimeCoroutine);
        }
        hitTimeCoroutine = StartCoroutine(CheckForHitTime());
        while (canHit) {
            // The linecast runs from raycastPoint to the unit's range edge against the enemy mask,
            // so the target is the first enemy collider on that line.
            hit = Physics2D.Linecast(raycastPoint.transform.position, dunitScript.RangeEdge.transform.position, gameManager.constants.enemyMask);
            if (hit.collider != null) {
                newTarget = hit.collider.gameObject;
                // First hit of this beam: lock currentTarget, start the sound, tween each director
                // to the enemy over 0.3 s and then hand it to AutoFollowEnemy, draw the lines and
                // begin the damage strikes.
                if (!firing) {
                    PlaySoundEffect();
                    firing = true;
                    currentTarget = newTarget;
                    for (int i = 0; i < laserGuns.Length; i++) {
                        LeanTween.cancel(gunDirectors[i]);
                        LeanTween.moveLocal(gunDirectors[i], base.transform.InverseTransformPoint(hit.collider.transform.position), 0.3f).setOnComplete(AutoFollowEnemy).setOnCompleteParam(gunDirectors[i]);
                    }
                    for (int i = 0; i < laserTips.Length; i++) {
                        laserLines[i].DrawLine(laserTips[i].transform.position, hit.collider.transform.position, 5, "Ammo", 4);
                    }
                    StartCoroutine(LaunchInvisibleDamager());
                } else if (newTarget != currentTarget) {
                    // A different enemy now blocks the line; CancelHit ends the beam at the next
                    // loop check and restarts the cooldown.
                    CancelHit();
                } else {
                    for (int i = 0; i < laserTips.Length; i++) {
                        laserLines[i].DrawLine(laserTips[i].transform.position, hit.collider.transform.position, 5, "Ammo", 4);
                    }
                }
            } else {
                // A miss ends the beam at once; the hit timer keeps running and still starts the
                // cooldown when it expires.
                currentTarget = null;
                newTarget = null;
                firing = false;
                break;
            }
            yield return null;
        }
        // Every way out of the loop clears the lines, parks the lasers off screen and clears
        // firing, which also stops each FollowEnemy.
        for (int i = 0; i < laserLines.Count; i++) {
            laserLines[i].ResetToDefaults();
        }
        MoveFX();
        firing = false;
        StopSoundEffect();
    }

    void CancelHit() {
        canHit = false;
        // Stopping the hit timer keeps it from clearing canHit or starting a second cooldown
        // later; the running cooldown is replaced by a fresh one.
        if (hitTimeCoroutine != null) {
            StopCoroutine(hitTimeCoroutine);
            hitTimeCoroutine = null;
        }
        CancelCoolDown();
        StartCoolDown();
        firing = false;
    }

    void AutoFollowEnemy(object obj) {
        // StartCoroutine cannot run on an inactive object, so the follow is skipped if the tween
        // finishes after the object was disabled.
        if (gameObject.activeInHierarchy) {
            GameObject go = (GameObject)obj;
            StartCoroutine(FollowEnemy(go));
        }
    }

    IEnumerator FollowEnemy(GameObject obj) {
        while (true) {
            if (firing) {
                if (hit.collider != null && hit.collider.gameObject.activeInHierarchy) {
                    obj.transform.localPosition = base.transform.InverseTransformPoint(hit.collider.transform.position);
                }
            } else {
                break;
            }
            yield return null;
        }
        // Each director's FollowEnemy, on ending, tweens every director back to the local position
        // recorded in InitCoreParams over 0.5 s.
        for (int i = 0; i < laserGuns.Length; i++) {
            LeanTween.cancel(gunDirectors[i]);
            LeanTween.moveLocal(gunDirectors[i], gunDirectorsOrigPos[i], 0.5f);
        }
    }

    IEnumerator CheckForHitTime() {
        // Caps a beam at hitTime, 2 s, even when the same target stays in line.
        yield return new WaitForSeconds(hitTime);
        canHit = false;
        StartCoolDown();
    }

    void StartCoolDown() {
        coolDownCoroutine = StartCoroutine(CoolDown());
    }

    IEnumerator CoolDown() {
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

    void PlaySoundEffect() {
        audioSource = AudioManager.Instance.PlayAudioClip("weapon_laser_beam", 0.2f);
    }
    void StopSoundEffect() {
        AudioManager.Instance.StopAudioSource(audioSource, 0.1f);
        AudioManager.Instance.PlayAudioClip("weapon_laser_cooldown", 0.2f);
    }

    IEnumerator LaunchInvisibleDamager() {
        for (int i = 0; i < NumberOfStrikes; i++) {
            if (!canHit) {
                break;
            }
            GameObject invisibleBullet = GeneralPool.Instance.getItemFromPool(Tags.GameTags.Ammo, "InvisibleBullet");
            SingleShootAmmo ssw = invisibleBullet.GetComponent<SingleShootAmmo>();
            if (newTarget != currentTarget) {
                ssw.SetDamage(0);
            }
            // Each strike carries a quarter of the unit's damage: DamagePoints 100 gives four
            // strikes of 25 over the 2 s beam.
            ssw.SetDamage(unitParams.damage.DamagePoints / NumberOfStrikes);
            invisibleBullet.transform.position = raycastPoint.transform.position;
            invisibleBullet.transform.rotation = raycastPoint.transform.rotation;
            ssw.SetVelocity(4, transform.up);
            ssw.Initialize(dunitScript.isDoubleDamage, false, 1);
            yield return new WaitForSeconds(damageFrequency);
        }
    }
}

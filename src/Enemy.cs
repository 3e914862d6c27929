/*
 * Moves one pooled enemy ship down its lane and handles its combat. Initialize is called by the
 * spawner and sets the lane, target and downward velocity. It then starts the optional behaviours
 * as coroutines that run while alive is true: start shield, mothership broadcast, lane shifts,
 * head start and shooting. Hits come in through TakeDamage, which sends them to the shield or the
 * DefenseSystem by damage type, and fire and EMP hits add timed effects tracked in coroutine
 * fields. On a near-death report a shield may be added; PreDeath then stops everything and raises
 * the death events, and ResetToDefaults readies the object for reuse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[RequireComponent(typeof(DeathSystem))]
[RequireComponent(typeof(DefenseSystem))]
[RequireComponent(typeof(DamageSystem))]
public class Enemy : MonoBehaviour, IReset, IDamageType, IPreDeath
{
    #region Events
    /// <summary>
    /// Raised from PreDeath with the GameObject's hash code, the object itself and the lane it was
    /// last in, which ShiftLanes keeps current.
    /// </summary>
    public delegate void EnemyDeath(int enemyHashCode, GameObject enemy, GameObject currentLane);
    public static event EnemyDeath enemyDeath;
    /// <summary>
    /// motherShipAlive repeats every 0.5 s from BroadcastMotherShipSignal while a mothership lives;
    /// motherShipDeath is raised once from PreDeath.
    /// </summary>
    public static event Action<GameObject> motherShipAlive;
    public static event Action<GameObject> motherShipDeath;
    #endregion

    #region Field Declarations
    //--------------------------COMMON------------------//
    GameObject currentDefendingUnit;
    /// <summary>
    /// Changes several damage rules: a weapon crash does 100 instead of 400, a plain EMP does not
    /// stop the ship, and sonic damage is ignored while shielded.
    /// </summary>
    public bool isMotherShip = false;
    public tk2dSprite enemySprite;

    //------------------WEAPON FIRING-------------------//
    public float ShootFrequencyInSeconds;
    public ParticleSystem fireEffectParticles;
    public float weaponSpeed;
    public bool canFire;
    [HideInInspector]
    [SerializeField]
    [Header("Weapon Ammo")]
    GameObject WeaponAmmo;

    //------------ShieldItem--------------//
    public bool isShieldedAtStart;
    [Header("Shield Params")]
    [HideInInspector]
    [SerializeField]
    GameObject shieldPrefab;
    [HideInInspector]
    [SerializeField]
    int shieldHealth;

    //------------Shield at NDE--------------//
    public bool isShieldAtNearDeath;
    [HideInInspector]
    [SerializeField]
    [Header("Shield at NDE")]
    GameObject shieldNDEPrefab;
    [HideInInspector]
    [SerializeField]
    int shieldNDEHealth;
    /// <summary>
    /// Passed to VELTEREL_Utilities.GetChance on each NearDeath call; the near-death shield is
    /// added only when that call returns true.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    int shieldNDEChance;

    //-------------LaneShift----------------//
    public bool canShiftLanes;
    [HideInInspector]
    [Header("Lane Shift Params")]
    [SerializeField]
    int laneShiftChance;
    /// <summary>
    /// Number of shifts DecideShiftingLanes makes once the laneShiftChance roll succeeds, each
    /// after a random 10 to 14 whole-second wait, since integer Random.Range excludes its maximum.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    int laneShiftCount;
    [HideInInspector]
    [SerializeField]
    GameObject shiftLaneFXPrefab;

    //-----------Generic-------------------//
    public float speed = 0.1f;
    /// <summary>
    /// When true, StartShooting fires only if a linecast to the lane target hits something on the
    /// defence-unit mask; when false it fires every cycle.
    /// </summary>
    public bool fireIfPresent = true;
   
    //------------HeadStart-----------------//   
    public bool headStart;
    [HideInInspector]
    [SerializeField]
    [Header("Head Start Params")]
    int headStartChance;

    [Header("Ammo Spawn Points")]
    public List<GameObject> WeaponAmmoSpawnPoints;

    //-------------Commom-------------------//
    bool canFireOriginal;
    GameObject currentLane; //we'll need it to reduce the enemy count in gamemanager.
    /// <summary>
    /// Captured with canFireOriginal in Awake, so that EMPEffect and ResetToDefaults can restore
    /// the inspector values.
    /// </summary>
    float originalSpeed;
    GameObject target;
    /// <summary>
    /// Set in OnEnable and cleared in PreDeath; the mothership broadcast and the shooting loop end
    /// at their next check once it is false.
    /// </summary>
    bool alive;
    Vector3 dir;
    float angle;

    /// <summary>
    /// Read by crash, normal and sonic damage to decide whether a hit goes to the shield; this
    /// class only clears it, so it is set from outside through isShield.
    /// </summary>
    bool shield;
    Shield shieldScript;
    GameObject ShieldObj;
    ParticleSystem headStartFX;
    /// <summary>
    /// Light blue tint shown for the length of an EMP effect; channels are 0-255 values divided by
    /// 255.
    /// </summary>
    Color empColor = new Color(105f / 255f, 185f / 255f, 1f, 1);

    /// <summary>
    /// True while fire damage is active; fireDmgPts then holds the half total that PreDeath spreads
    /// to nearby enemies.
    /// </summary>
    bool isOnFire;
    int fireDmgPts;
    #endregion

    #region Properties
    public bool isShield
    {
        get { return shield; }
        set { shield = value; }
    }

    public Shield ShieldScript { get { return shieldScript; } set { shieldScript = value; } }
    public GameObject ShieldObject { get { return ShieldObj; } set { ShieldObj = value; } }

    public DefenseSystem Defense { get { return _defense; } set { _defense = value; } }

    public DeathSystem Death { get { return _death; } set { _death = value; } }

    public DamageSystem Damage { get { return _damage; } set { _damage = value; } }

    public Rigidbody2D RB2D { get { return _rb2d; } set { _rb2d = value; } }
    public Collider2D Col2D { get { return _col; } set { _col = value; } }

    /// <summary>
    /// Component references kept serialized but hidden; the RequireComponent attributes keep the
    /// three systems on the same object.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    DefenseSystem _defense;
    [HideInInspector]
    [SerializeField]
    DeathSystem _death;
    [SerializeField]
    [HideInInspector]
    DamageSystem _damage;
    [HideInInspector]
    [SerializeField]
    ObjectData _objData;
    [HideInInspector]
    [SerializeField]
    Collider2D _col;
    [SerializeField]
    [HideInInspector]
    Rigidbody2D _rb2d;

    public ObjectData ObjData { get { return _objData; } set { _objData = value; } }

    public bool IsMothership { get { return isMotherShip; } }
    #endregion

    #region Engine Methods    
    /// <summary>
    /// Awake runs once per instance, so ObjectData is registered once even though the pooled object
    /// is spawned many times.
    /// </summary>
    void Awake()
    {
        originalSpeed = speed;
        canFireOriginal = canFire;
        Singleton<GameManager>.Instance.RegisterObjectData(this.gameObject, _objData);
    }

    /// <summary>
    /// Event subscriptions follow the enabled state, so a pooled enemy only hears events while
    /// active; alive is set here, not in Initialize.
    /// </summary>
    void OnEnable()
    {
        DefenseUnit.informDeath += HandleinformDeath;
        GameManager.levelFailed += HandleenemyWon;
        DefenseSystem.objectNearingDeath += HandleobjectNearingDeath;
        alive = true;

    }

    void OnDisable()
    {
        DefenseUnit.informDeath -= HandleinformDeath;
        GameManager.levelFailed -= HandleenemyWon;
        DefenseSystem.objectNearingDeath -= HandleobjectNearingDeath;
    }
    
    /// <summary>
    /// objectNearingDeath is static and fires for every object, so each enemy reacts only to its
    /// own GameObject.
    /// </summary>
    void HandleobjectNearingDeath(GameObject obj)
    {
        if(obj == this.gameObject)
        {
            NearDeath();
        }
    }

    /// <summary>
    /// On level failure the ship halts in place; nothing else about it changes here.
    /// </summary>
    void HandleenemyWon(string levelEndInfo)
    {
        _rb2d.velocity = Vector2.zero;
    }

    void HandleinformDeath(GameObject DUnit)
    {
        if(DUnit == currentDefendingUnit)
        {
            currentDefendingUnit = null;
        }
    }
    #endregion

    /// <summary>
    /// Velocity comes from the object's own down vector, so the spawner must set rotation before
    /// this call. The features are checked in a fixed order; head start multiplies the velocity
    /// just set, and shooting starts only if canFire is true at spawn.
    /// </summary>
    public void Initialize(string lane, EnemySpawner spawner)
    {          
        currentLane = Singleton<GameManager>.Instance.constants.GetLane(lane);
        target = Singleton<GameManager>.Instance.constants.GetLaneTarget(lane);
        _col.enabled = true;
        _rb2d.velocity = -transform.up * speed;

        //check for adding shield
        if (isShieldedAtStart)
        {
            ShieldItUp(shieldPrefab, shieldHealth);
        }

        if(isMotherShip)
        {          
            StartCoroutine(BroadcastMotherShipSignal());
        }

        if(canShiftLanes)
        {
            CheckForShiftingLanes();
        }

        if(headStart)
        {
            CheckForHeadStart();
        }

        if(canFire)
            FireThoseGuns();
    }

    void Lost()
    {        
        Singleton<GameManager>.Instance.LevelFailedEvent();        
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Weapon contact is settled a frame later in CrashWithWeapon; touching an object tagged
        // Planet2D fails the level at once through Lost.
        if (other.gameObject.CompareTag(Tags.TagValues[(int)Tags.GameTags.Weapon]))
        {
            StartCoroutine(CrashWithWeapon(other.gameObject));
        }
        else if (other.CompareTag("Planet2D"))
        {
            Lost();
        }
    }

    #region Shield
    /// <summary>
    /// Replaces any current shield: the old object goes back to the pool, then a new one is taken
    /// by the prefab's tag and name and placed at the enemy's origin with its rotation. Its script
    /// is given the point total and this enemy. If the pool returns null, no shield is attached.
    /// </summary>
    void ShieldItUp(GameObject shield, int shieldPoints)
    {
        if (ShieldObj != null)
            Singleton<GeneralPool>.Instance.returnItemToPool(ShieldObj);

        ShieldObj = Singleton<GeneralPool>.Instance.getItemFromPool(shield.tag, shield.name);
        if (ShieldObj != null)
        {
            Shield tmpShield = ShieldObj.GetComponent<Shield>();
            ShieldObj.transform.SetParent(gameObject.transform);
            ShieldObj.transform.rotation = transform.rotation;
            ShieldObj.transform.localPosition = Vector3.zero;
            tmpShield.Initialize(shieldPoints, this);
        }
    }
    #endregion    

    IEnumerator BroadcastMotherShipSignal()
    {
        while(alive)
        {
            if(motherShipAlive != null) motherShipAlive(this.gameObject);
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// After one frame, four cases of shield and mothership decide the result. An unshielded enemy
    /// takes 400 normal damage and an unshielded mothership 100. A shielded ordinary enemy loses
    /// its shield outright, and a shielded mothership's shield takes 100.
    /// </summary>
    IEnumerator CrashWithWeapon(GameObject weapon)
    {
        yield return null;
        if (!isShield && !isMotherShip)
        {
            _damage.ReceiveDamage(400, _objData, DamageSystem.DamageType.Normal, 1);
        }
        else if (!isShield && isMotherShip)
        {
            _damage.ReceiveDamage(100, _objData, DamageSystem.DamageType.Normal, 1);
        }
        else if (isShield && !isMotherShip)
        {
            shieldScript.KillShields();
        }
        else if (isShield && isMotherShip)
        {
            ShieldScript.DealDamage(100);
        }
    }

    #region Damages
    /// <summary>
    /// Only Normal damage is redirected to an active shield, and Sonic is dropped for a shielded
    /// mothership; every other type reduces the defense directly. Fire, EMP and EMPMega run as
    /// coroutines so their effects outlast this call.
    /// </summary>
    public void TakeDamage(DamageSystem.DamageType type, float duration, int totalDamage)
    {
        switch(type)
        {
            case DamageSystem.DamageType.Normal:
                TakeNormalDamage(totalDamage);
                break;
            case DamageSystem.DamageType.Fire:
                StartCoroutine(TakeFireDamage(totalDamage, duration));
                break;
            case DamageSystem.DamageType.EMP:
                StartCoroutine(TakeEMPDamage(totalDamage, duration));
                break;
            case DamageSystem.DamageType.Sonic:
                TakeSonicDamage(totalDamage);
                break;
            case DamageSystem.DamageType.Mega:
                TakeMegaDamage(totalDamage);
                break;
            case DamageSystem.DamageType.EMPMega:
                StartCoroutine(TakeMegaEMPDamage(totalDamage, duration));
                break;
            default:
                _defense.DecreaseDefense(totalDamage, ObjData);
                break;
        }
    }

    void TakeMegaDamage(int dmgPts)
    {
        _defense.DecreaseDefense(dmgPts, ObjData);
    }

    void TakeNormalDamage(int dmgPts)
    {
        if (!isShield)
            _defense.DecreaseDefense(dmgPts, ObjData);
        else
            shieldScript.DealDamage(dmgPts);
    }

    /// <summary>
    /// Splits fire damage over 5 ticks, rounded up. For example, 12 damage over 2 s becomes 3 per
    /// tick every 0.4 s, 15 in all. The ship counts as burning until the fire ends, and if it dies
    /// then it passes half the total to its neighbours.
    /// </summary>
    IEnumerator TakeFireDamage(int totalDamage, float duration)
    {
        if(gameObject.activeInHierarchy)
        {
            int cycles = 5;
            int damageAtEachCycle = Mathf.CeilToInt((float)totalDamage / (float)cycles);
            float durationOfEachCycle = duration / cycles;

            // Play(true) also starts child particle systems.
            if (!fireEffectParticles.isPlaying)
            {
                fireEffectParticles.Play(true);
            }

            // A new fire hit restarts the burn timer instead of stacking it; the damage loops of
            // earlier hits keep running alongside.
            if (fireEffectCoroutine != null && gameObject.activeInHierarchy)
            {
                StopCoroutine(fireEffectCoroutine);
            }
            fireEffectCoroutine = StartCoroutine(FireDamageEffect(fireEffectParticles, duration));
            isOnFire = true;
            // Integer division overwrites any earlier value, so a 15 damage hit stores 7.
            fireDmgPts = totalDamage / 2;

            for (int i = 0; i < cycles; i++)
            {
                _defense.DecreaseDefense(damageAtEachCycle, _objData);
                yield return new WaitForSeconds(durationOfEachCycle);                
            }
        }        
    }    

    /// <summary>
    /// Finds every collider on the enemy mask within 0.5 units, skips this enemy's own, and sends
    /// each one a Fire hit of duration 4 through the damage system. Each collider found gets its
    /// own hit.
    /// </summary>
    void CheckForNearbyEnemiesAndDealFireDamage(int dmgPts)
    {
        Collider2D[] cols = Physics2D.OverlapCircleAll(transform.position, 0.5f, Singleton<GameManager>.Instance.constants.enemyMask);
        for (int i = 0; i < cols.Length; i++)
        {
            if (cols[i].gameObject != this.gameObject)
            {
                _damage.CauseDamage(dmgPts, cols[i].gameObject, DamageSystem.DamageType.Fire, 4);
            }
        }
    }

    IEnumerator TakeEMPDamage(int totalDamage, float duration)
    {
        if (gameObject.activeInHierarchy)
        {
            // A plain EMP never stops a mothership, and a running EMP effect is not extended by
            // later hits, though the damage still applies each time.
            if (empEffectCoroutine == null && !isMotherShip)
                empEffectCoroutine = StartCoroutine(EMPEffect(duration));
            _defense.DecreaseDefense(totalDamage, _objData);
            yield return null;
        }
        
    }

    IEnumerator TakeMegaEMPDamage(int totalDamage, float duration)
    {
        if (gameObject.activeInHierarchy)
        {
            // Unlike a plain EMP, EMPMega also stops motherships.
            if (empEffectCoroutine == null)
                empEffectCoroutine = StartCoroutine(EMPEffect(duration));
            _defense.DecreaseDefense(totalDamage, _objData);
            yield return null;
        }
    }

    void TakeSonicDamage(int totalDamage)
    {
        if (isMotherShip && !isShield) _defense.DecreaseDefense(totalDamage, _objData);
        else if (!isMotherShip) _defense.DecreaseDefense(totalDamage, _objData);
    }

    /// <summary>
    /// Tints the sprite, stops the ship and blocks firing for the duration. It then restores firing
    /// only if it was enabled at Awake, resets speed and resumes the downward velocity. Clearing
    /// empEffectCoroutine at the end lets the next EMP start a new effect.
    /// </summary>
    IEnumerator EMPEffect(float duration)
    {
        enemySprite.color = empColor;
        _rb2d.velocity = -transform.up * 0;
        canFire = false;
        yield return new WaitForSeconds(duration);
        if(canFireOriginal)
        {
            canFire = true;
        }
        enemySprite.color = Color.white;
        speed = originalSpeed;
        _rb2d.velocity = -transform.up * speed;
        empEffectCoroutine = null;
    }
    #endregion

    Coroutine fireEffectCoroutine;
    Coroutine empEffectCoroutine;
    Coroutine sonicEffectCoroutine;

    /// <summary>
    /// Because TakeFireDamage restarts this, the newest fire hit's duration decides when burning
    /// ends and fireDmgPts goes back to 0.
    /// </summary>
    IEnumerator FireDamageEffect(ParticleSystem ps, float duration)
    {
        yield return new WaitForSeconds(duration);
        isOnFire = false;
        fireDmgPts = 0;
        ps.Stop(true);
        fireEffectCoroutine = null;
    }

    #region weapon firing
    /// <summary>
    /// Each cycle waits ShootFrequencyInSeconds, then, if canFire is still true, fires once from
    /// each spawn point, one per frame. An EMP can pause firing without ending the loop.
    /// </summary>
    IEnumerator StartShooting()
    {
        while (alive)
        {
            yield return new WaitForSeconds(ShootFrequencyInSeconds);
            if (canFire)
            {
                RaycastHit2D hit = new RaycastHit2D();
                if (fireIfPresent)
                    hit = Physics2D.Linecast(transform.position, target.transform.position, Singleton<GameManager>.Instance.constants.dunitMask);
                if (hit.collider != null || !fireIfPresent)
                {
                    for (int i = 0; i < WeaponAmmoSpawnPoints.Count; i++)
                    {
                        FireAmmo(WeaponAmmoSpawnPoints[i]);
                        yield return null;
                    }
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// Takes ammo from the pool by the WeaponAmmo prefab's tag and name, places it on the spawn
    /// point with the same rotation, and sends it along that point's up vector at weaponSpeed.
    /// </summary>
    void FireAmmo(GameObject spawnPoint)
    {
        GameObject tmpAmmo = Singleton<GeneralPool>.Instance.getItemFromPool(WeaponAmmo.tag, WeaponAmmo.name);
        tmpAmmo.transform.position = spawnPoint.transform.position;
        tmpAmmo.transform.rotation = spawnPoint.transform.rotation;
        SingleShootAmmo tmp = tmpAmmo.GetComponent<SingleShootAmmo>();
        tmp.Initialize(false, true, 1, ParticleSystemSimulationSpace.Local);
        tmp.SetVelocity(weaponSpeed, spawnPoint.transform.up);
    }
    #endregion

    public void FireThoseGuns()
    {
        StartCoroutine(StartShooting());
    }

    public void KillIt()
    {
        _death.Die();
    }

    #region Lane Shifting
    void CheckForShiftingLanes()
    {       
        if(VELTEREL_Utilities.GetChance(laneShiftChance))
        {
            StartCoroutine(DecideShiftingLanes());
        }
    }

    IEnumerator DecideShiftingLanes()
    {
        for(int i = 0; i < laneShiftCount; i++)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(10, 15));
            ShiftLanes();
        }
    }

    /// <summary>
    /// The collider stays off for the whole move. The ship shrinks to zero over 0.2 s and is
    /// reparented to the neighbouring lane without keeping world position, so it keeps its local
    /// position in the new lane. It takes that lane's target, resumes its velocity and grows back
    /// over 0.5 s, and only then is the collider turned on again.
    /// </summary>
    void ShiftLanes()
    {
        _col.enabled = false;
        
        // One effect marks the old position here and a second marks the new one after the move.
        GameObject fx = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.FX, shiftLaneFXPrefab.name);
        fx.transform.position = transform.position;

        LeanTween.scale(gameObject, Vector3.zero, 0.2f).setOnComplete(() => {
            _rb2d.velocity = Vector2.zero;
            GameObject newLane = Singleton<GameManager>.Instance.constants.GetBesideLane(currentLane.name);
            transform.SetParent(newLane.transform, false);
            currentLane = newLane;
            target = Singleton<GameManager>.Instance.constants.GetLaneTarget(newLane.name);            
            _rb2d.velocity = -transform.up * speed;
            GameObject fxx = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.FX, shiftLaneFXPrefab.name);
            fxx.transform.position = transform.position;

            LeanTween.scale(gameObject, Vector3.one, 0.5f).setOnComplete(() => {
                _col.enabled = true;
            });            
        });
    }

    #endregion

    #region Head Start
    /// <summary>
    /// Range(1, 101) gives 1 to 100 inclusive, so a chance of 100 always triggers and 0 never
    /// does.
    /// </summary>
    void CheckForHeadStart()
    {
        int rnd = UnityEngine.Random.Range(1, 101);
        if(rnd <= headStartChance)
        {
            headStartFX = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.FX, "HeadStart_FX").GetComponent<ParticleSystem>();
            headStartFX.transform.SetParent(gameObject.transform, false);
            headStartFX.Play();
            StartCoroutine(HeadStart());
        }
    }

    /// <summary>
    /// With speed 0.1 the ship moves at 0.9 units per second for 2.5 s, then drops back to speed
    /// along -transform.up.
    /// </summary>
    IEnumerator HeadStart()
    {
        _rb2d.velocity *= 9;
        yield return new WaitForSeconds(2.5f);
        _rb2d.velocity = -transform.up * speed;
        headStartFX.Stop();
    }
    #endregion

    #region IPreDeath
    /// <summary>
    /// Fire spreads first, while fireDmgPts still holds its value. Then the collider is disabled,
    /// alive is cleared and all coroutines stop, which cuts off any EMP, fire or head-start effect
    /// before its own restore step; ResetToDefaults covers those.
    /// </summary>
    public void PreDeath()
    {
        if(isOnFire)
        {
            CheckForNearbyEnemiesAndDealFireDamage(fireDmgPts);
        }

        _col.enabled = false;
        alive = false;
        StopAllCoroutines();
        if (isMotherShip && motherShipDeath != null)
            motherShipDeath(this.gameObject);
        // Any shield is killed before the death event is raised.
        if (shieldScript != null)
            shieldScript.KillShields();


        if(enemyDeath != null)
        enemyDeath(this.gameObject.GetHashCode(), this.gameObject, currentLane);
        
    }
    #endregion

    #region Near Death
    /// <summary>
    /// Each near-death report rolls again, and a success replaces any existing shield through
    /// ShieldItUp.
    /// </summary>
    public void NearDeath()
    {
        if (isShieldAtNearDeath && VELTEREL_Utilities.GetChance(shieldNDEChance))
            ShieldItUp(shieldNDEPrefab, shieldNDEHealth);
    }
    #endregion

    #region Reset
    /// <summary>
    /// Restores health, the firing flag, speed, the scale that lane shifting tweens, the collider,
    /// shield and fire state, and the effects. Velocity, lane and target are left for the next
    /// Initialize.
    /// </summary>
    public void ResetToDefaults()
    {
        _defense.ResetHealth();
        canFire = canFireOriginal;
        fireEffectCoroutine = null;
        fireEffectParticles.Stop(true);
        empEffectCoroutine = null;
        enemySprite.color = Color.white;
        speed = originalSpeed;
        transform.localScale = new Vector3(1, 1, 1);        
        _col.enabled = true;
        shieldScript = null;
        isShield = false;
        isOnFire = false;
        fireDmgPts = 0;
        if (ShieldObj != null)
        {
            Singleton<GeneralPool>.Instance.returnItemToPool(ShieldObj);
        }

        if (headStartFX != null)
        {
            headStartFX.Stop();
        }        
    }
    #endregion
}

using UnityEngine;

public class UnitParameters: MonoBehaviour
{    
    public DefenseSystem defense;                                           // Defense paramaeters. Health. Can increase. Know when unit dies.
    public DamageSystem damage;                                             // Damage paramaeters. Damage. Can increase. Know whene damage is done.
    private float chargeTime;       // Value with Player ugrade
    private float coolDownTime;     // Value with player upgrade
    private float lifeTime;         // Value with player upgrade
    private float radiusRange;      // Value with player upgrade
    public UpgradeChain.UnitUpgradeLevel currentLevel;                      // The level for which this object is initialized for    
    private int range;              // Value without player upgrade

    private float baseChargeTime;
    private float baseLifeTime;
    private float baseRadiusRange;
    private float baseCoolDownTime;
    private float upgradedChargeTime;
    private float upgradedCoolDownTime;
    private int baseDamage;
    private int baseHealth;
    

    public float ChargeTime { get { return this.chargeTime; } }
    public float CoolDownTime { get { return this.coolDownTime; } }
    public float LifeTime { get { return this.lifeTime; } }
    public int Range { get { return this.range; } }
    public float RadiusRange { get { return this.radiusRange; } }
    public int DamagePts { get { return this.damage.DamagePoints; } }

    private void Awake()
    {
        if (damage == null)
        {
            this.damage = this.GetComponent<DamageSystem>();
        }
        if (defense == null)
        {
            this.defense = this.GetComponent<DefenseSystem>();
        }
    }

    /// <summary>
    /// The upgrade percent raises health, damage, life time and radius, and divides charge and
    /// cooldown. At 50%, health 100 gives 150, and charge 3 s gives 2 s.
    /// </summary>
    public void Initialize(UpgradeChain.UnitUpgradeLevel level, int multiplierPercent)
    {        
        // Stats are found by gameObject.name, so the pooled object must carry the unit's exact
        // name.
        var unit = Singleton<UnitDetails>.Instance.GetUnitWeapon(this.gameObject.name);
        this.baseHealth = unit.Health;
        this.baseDamage = unit.Damage;
        this.range = unit.Range;
        if(unit.type == UnitDetails.UnitType.OUnit)
        {
            var ou = (OffensiveWeapon)unit;            
            this.baseChargeTime = ou.ChargeTime;
            this.baseCoolDownTime = ou.CoolDownTime;
        }else if(unit.type == UnitDetails.UnitType.DUnit)
        {
            var du = (DefensiveWeapon)unit;
            this.baseLifeTime = du.LifeTime;
        }else if(unit.type == UnitDetails.UnitType.Explosive)
        {
            var ex = (ExplosiveWeapon)unit;            
            this.baseChargeTime = ex.ChargeTime;
            this.baseRadiusRange = ex.RadiusRange;
        }
        
        // Integer maths truncates. For example, 33 health at 10% gives 33 + 3 = 36.
        this.defense.MaxHealth = baseHealth + (baseHealth * multiplierPercent / 100);
        this.defense.ResetHealth();        
        // Units without damage leave the DamageSystem untouched.
        if (this.baseDamage > 0)
        {
            this.damage.MaxDamage = baseDamage + (baseDamage * multiplierPercent / 100);
            this.damage.DamagePoints = this.damage.MaxDamage;
        }
        // Base values not set for this unit type stay 0 and are skipped. The ones left over from
        // an earlier Initialize on a pooled object are not cleared.
        if (this.baseChargeTime > 0)
        {
            this.chargeTime = this.upgradedChargeTime = baseChargeTime / (1 + (multiplierPercent / 100f));
        }
        if (this.baseCoolDownTime > 0)
        {
            this.coolDownTime = this.upgradedCoolDownTime = baseCoolDownTime / (1 + (multiplierPercent / 100f));
        }
        if (this.baseLifeTime > 0)
        {
            this.lifeTime = baseLifeTime + (baseLifeTime * (multiplierPercent / 100f));
        }
        if (this.baseRadiusRange > 0)
        {

            this.radiusRange = baseRadiusRange + (baseRadiusRange * (multiplierPercent / 100f));
        }

        this.currentLevel = level;
    }

    /// <summary>
    /// Start doubling the damage points to power up.
    /// </summary>
    public void StartDoubleDamage()
    {
        // Doubles the upgraded damage; EndDoubleDamage goes back to it.
        this.damage.DamagePoints = 2 * this.damage.MaxDamage;
    }

    // Dealocate power. Restore the damage point to its old state.
    public void EndDoubleDamage()
    {
        this.damage.DamagePoints = this.damage.MaxDamage;
    }

    // Start doubling the recharge rate. Meaning cut the rechage times in half.
    public void StartDoubleRate()
    {
        // Halves the upgraded times; EndDoubleRate goes back to them.
        this.chargeTime = upgradedChargeTime / 2;
        this.coolDownTime = upgradedCoolDownTime / 2;
    }

    // Dealocate power. Restore old recharge rate.
    public void EndDoubleRate()
    {
        this.chargeTime = upgradedChargeTime;
        this.coolDownTime = upgradedCoolDownTime;
    }

    // Reset the parameters
    public void ResetParameters()
    {
        EndDoubleDamage();
        EndDoubleRate();
    }
}

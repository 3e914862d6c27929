using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The pool's world prefabs: weapons, modules, enemies, ammo, lines, effects and pickups. Units sit
/// on DUnitLayer and are asked for under their UnitDetails type ("OUnit", "DUnit", "Explosive");
/// enemies sit on EnemyLayer. Art is blank (tk2dSprites without sprites).
/// </summary>
public static partial class Prefabs
{
	static void RegisterUnits()
	{
		RegisterEffects();
		RegisterAmmo();
		RegisterWeapons();
		Module("PowerModule", ResourceManager.ResourceType.Power);
		Module("CrystalModule", ResourceManager.ResourceType.Crystal);
		RegisterEnemies();

		GameObject coins = Build.Prefab(Coins, Tags.GameTags.Pickup);
		Build.Add<tk2dSprite>(coins);
		Build.Add<PickUp>(coins);
	}

	const string Coins = Soomla.Store.norlavia.StoreAssets.COIN_CURRENCY_ITEM_ID;

	// Prefabs other prefabs name in their fields
	static GameObject shieldPrefab, shiftLaneFX, plasmaCharge, enemyBullet;

	#region Effects
	static void RegisterEffects()
	{
		GameObject text = Build.Prefab("FXTextIndication", Tags.GameTags.FX);
		Build.Add<TextMesh>(text);
		Build.Add<FXTextIndication>(text);
		Build.Add<UpgradeEffect>(Particles(Build.Prefab("UpgradeEffect", Tags.GameTags.FX), 0f, true).gameObject);
		Particles(Build.Prefab("HeadStart_FX", Tags.GameTags.FX), 0f, false);
		plasmaCharge = Particles(Build.Prefab("PlasmaCharge", Tags.GameTags.FX), 0f, false).gameObject;
		Explosion("flames_impact", 0.3f);
		Explosion("ExplosionEnemy", 1f);
		// Enemy.ShiftLanes shows it where the ship leaves and lands, and leaves it there
		shiftLaneFX = Particles(Build.Prefab("ShiftLane_FX", Tags.GameTags.FX), 0.5f, true).gameObject;
		Build.Add<FXHelper>(Particles(Build.Prefab("RocketTrail", Tags.GameTags.FX), 0f, false).gameObject);
		Lines("TeslaCharge", Tags.GameTags.FX, 1);
		Build.Add<tk2dSprite>(Build.Prefab("TeslaChargeFX", Tags.GameTags.FX));

		// The shield that power-ups put on units and that enemies carry: its own health, no blast
		shieldPrefab = Build.Prefab("Shield", Tags.GameTags.WeaponShield);
		Shield shield = Build.Add<Shield>(shieldPrefab);
		shield.shieldSprite = Build.Add<tk2dSprite>(shieldPrefab);
		Build.Add<DeathSystem>(shieldPrefab).explosionName = "";
		Build.Add<DamageSystem>(shieldPrefab);
		Build.Add<ObjectData>(shieldPrefab);
		// On a ship its circle joins the ship's body, so it stays inside the smallest hull (0.35):
		// a wider one would crash into a weapon before the hull does, spending the shield that should
		// take the hull's crash
		Build.Circle(shieldPrefab, 0.3f, 0, true);

		// A power-up button of the upgrade menu (UI)
		GameObject item = Build.Prefab("UpgradeItem", Tags.GameTags.UpgradeItem, true);
		UpgradeItem upgrade = Build.Add<UpgradeItem>(item);
		upgrade.Icon = Build.Image("Icon", item);
		upgrade.CooldownCount = Build.Text("Cooldown", item);
		upgrade.DisabledImage = Build.Image("Disabled", item);
		Button button = Build.Add<Button>(item);
		button.targetGraphic = upgrade.Icon;
		button.onClick.AddListener(upgrade.OnClick);
	}

	/// <summary>
	/// A particle system; duration 0 loops until stopped.
	/// </summary>
	static ParticleSystem Particles(GameObject go, float duration, bool playOnAwake)
	{
		ParticleSystem ps = Build.Add<ParticleSystem>(go);
		ps.loop = duration <= 0f;
		ps.duration = duration;
		ps.startLifetime = 0.5f;
		ps.playOnAwake = playOnAwake;
		return ps;
	}

	/// <summary>
	/// A one-shot effect that goes back to the pool when its particles end.
	/// </summary>
	static void Explosion(string name, float duration)
	{
		Build.Add<Explosion>(Particles(Build.Prefab(name, Tags.GameTags.FX), duration, false).gameObject);
	}

	/// <summary>
	/// Beams and bolts: a root with one Line child per line, so the owner can move the root.
	/// </summary>
	static void Lines(string name, Tags.GameTags group, int count)
	{
		GameObject go = Build.Prefab(name, group);
		for (int i = 0; i < count; i++)
		{
			Build.Add<Line>(Build.Obj("Line" + i, go));
		}
	}
	#endregion

	#region Ammo
	static void RegisterAmmo()
	{
		Ammo("TurretShell", DamageSystem.DamageType.Normal, 0.15f);
		Ammo("LaserBolt", DamageSystem.DamageType.Normal, 0.1f);
		Ammo("FireBall", DamageSystem.DamageType.Fire, 0.2f);
		Ammo("EMPBall", DamageSystem.DamageType.EMP, 0.2f);
		Ammo("EMPMegaBall", DamageSystem.DamageType.EMPMega, 0.25f);
		Ammo("Rocket", DamageSystem.DamageType.Normal, 0.15f).trailFXName = "RocketTrail";
		// Solid, so that it bounces off the ship it hits and can hit a second one
		SingleShootAmmo rebound = Ammo("ReboundShell", DamageSystem.DamageType.Normal, 0.15f);
		rebound.GetComponent<CircleCollider2D>().isTrigger = false;
		VELTEREL_BallBounce2D bounce = Build.Add<VELTEREL_BallBounce2D>(rebound.gameObject);
		bounce.Target = rebound.gameObject;
		bounce.collisionTags = new List<Tags.GameTags> { Tags.GameTags.Enemy };
		Ammo("PlasmaBall", DamageSystem.DamageType.Normal, 0.3f);
		Ammo("SonicWave", DamageSystem.DamageType.Sonic, 0.4f);
		Ammo("InvisibleBullet", DamageSystem.DamageType.Normal, 0.1f);
		Ammo("invisible_passthrough_bullet", DamageSystem.DamageType.Normal, 0.1f);
		SingleShootAmmo bullet = Ammo("EnemyBullet", DamageSystem.DamageType.Normal, 0.1f);
		bullet.targetTag = Tags.GameTags.Weapon;
		bullet.DamagePoints = 10;
		enemyBullet = bullet.gameObject;

		Lines("RailLine", Tags.GameTags.Ammo, 1);
		Lines("TeslaBolt", Tags.GameTags.Ammo, 4);
		Lines("LaserBeam", Tags.GameTags.Ammo, 1);

		GameObject meteor = Build.Prefab("Meteor", Tags.GameTags.Ammo);
		Build.Add<tk2dSprite>(meteor);
		Build.Add<Meteor>(meteor);
	}

	/// <summary>
	/// A shot flying on its body with a trigger circle; it hits enemies unless told otherwise.
	/// </summary>
	static SingleShootAmmo Ammo(string name, DamageSystem.DamageType type, float radius)
	{
		GameObject go = Build.Prefab(name, Tags.GameTags.Ammo);
		Build.Add<tk2dSprite>(go);
		Build.Circle(go, radius, 0, true);
		SingleShootAmmo ammo = Build.Add<SingleShootAmmo>(go);
		ammo.damageType = type;
		return ammo;
	}
	#endregion

	#region Weapons
	static void RegisterWeapons()
	{
		Unit<Turret>("Turret", UnitDetails.UnitType.OUnit, Tags.GameTags.Weapon, (w, level) =>
		{
			w.GunAnimator = Build.Add<Animator>(Point("Gun", level, 0, 0));
			w.cannonStart = Point("CannonStart", w.GunAnimator.gameObject, 0, 0.5f);
			w.WeaponAmmoNormal = "TurretShell";
		});
		Unit<LaserTurret>("LaserTurret", UnitDetails.UnitType.OUnit, Tags.GameTags.Weapon, (w, level) =>
		{
			w.LeftGunAnimator = Build.Add<Animator>(Point("LeftGun", level, 0, 0));
			w.RightGunAnimator = Build.Add<Animator>(Point("RightGun", level, 0, 0));
			w.LeftCannonStart = Point("CannonStart", w.LeftGunAnimator.gameObject, -0.2f, 0.5f);
			w.RightCannonStart = Point("CannonStart", w.RightGunAnimator.gameObject, 0.2f, 0.5f);
			w.WeaponAmmoNormal = "LaserBolt";
		});
		Unit<FireCannon>("FireCannon", UnitDetails.UnitType.OUnit, Tags.GameTags.Weapon, (w, level) =>
		{
			w.cannonStart = Point("CannonStart", level, 0, 0.5f);
			w.WeaponAmmoName = "FireBall";
		});
		Unit<EMPCannon>("EMPCannon", UnitDetails.UnitType.OUnit, Tags.GameTags.Weapon, (w, level) =>
		{
			w.cannonStart = Point("CannonStart", level, 0, 0.5f);
			// The level-five cannon's shots also freeze motherships
			w.WeaponAmmoNormal = level.name == "Level5" ? "EMPMegaBall" : "EMPBall";
		});
		Unit<RocketLauncher>("RocketLauncher", UnitDetails.UnitType.OUnit, Tags.GameTags.Weapon, (w, level) =>
		{
			w.LeftCannonStart = Point("LeftCannonStart", level, -0.25f, 0.4f);
			w.RightCannonStart = Point("RightCannonStart", level, 0.25f, 0.4f);
			w.WeaponAmmoName = "Rocket";
		});
		Unit<ReboundTurret>("ReboundTurret", UnitDetails.UnitType.OUnit, Tags.GameTags.Weapon, (w, level) =>
		{
			w.LeftCannonStart = Point("LeftCannonStart", level, -0.2f, 0.5f);
			w.RightCannonStart = Point("RightCannonStart", level, 0.2f, 0.5f);
			w.WeaponAmmoNormal = "ReboundShell";
		});
		Unit<PlasmaCannon>("PlasmaCannon", UnitDetails.UnitType.OUnit, Tags.GameTags.Weapon, (w, level) =>
		{
			w.cannonStart = Point("CannonStart", level, 0, 0.6f);
			w.chargeFXPrefab = plasmaCharge;
			w.WeaponAmmoNormal = "PlasmaBall";
		});
		Unit<SonicEmitter>("SonicEmitter", UnitDetails.UnitType.OUnit, Tags.GameTags.Weapon, (w, level) =>
		{
			w.AmmoStart = Point("AmmoStart", level, 0, 0.5f);
			w.WeaponAmmoNormal = "SonicWave";
		});
		Unit<GammaRayGun>("GammaRayGun", UnitDetails.UnitType.OUnit, Tags.GameTags.Weapon, (w, level) =>
		{
			w.origin = Point("Origin", level, 0, 0.6f);
			w.target = Point("Target", level, 0, 8f);
			w.railLineAmmoName = "RailLine";
		});
		Unit<TeslaDestroyer>("TeslaDestroyer", UnitDetails.UnitType.OUnit, Tags.GameTags.Weapon, (w, level) =>
		{
			w.CoilStart = Point("CoilStart", level, 0, 0.1f);
			w.CoilTip = Point("CoilTip", level, 0, 0.7f);
			w.weaponAmmo = "TeslaBolt";
		});
		Unit<LaserEmitter>("LaserEmitter", UnitDetails.UnitType.OUnit, Tags.GameTags.Weapon, (w, level) =>
		{
			w.raycastPoint = Point("RaycastPoint", level, 0, 0.5f);
			w.laserGuns = new[] { Point("LeftGun", level, -0.25f, 0), Point("RightGun", level, 0.25f, 0) };
			w.laserTips = new[] { Point("Tip", w.laserGuns[0], 0, 0.5f), Point("Tip", w.laserGuns[1], 0, 0.5f) };
			w.gunDirectors = new List<GameObject> { Point("LeftDirector", level, -0.25f, 2f), Point("RightDirector", level, 0.25f, 2f) };
			w.chargeLights = new List<GameObject> { Point("LeftLight", level, -0.25f, 0.3f), Point("RightLight", level, 0.25f, 0.3f) };
			w.weaponAmmo = "LaserBeam";
		});
		Unit<SpaceMine>("SpaceMine", UnitDetails.UnitType.Explosive, Tags.GameTags.WeaponModule, (w, level) =>
		{
			w.range = w.parent.GetComponent<RangeForExplosives>();
			w.chargeEffect = Particles(Point("Charge", level, 0, 0), 0f, false);
		});
		Unit<WormholeWeapon>("WormholeWeapon", UnitDetails.UnitType.DUnit, Tags.GameTags.WeaponModule, (w, level) =>
		{
			w.CoreEffect = Particles(Point("Core", level, 0, 0), 0f, false);
			w.SuckEffect = Particles(Point("Suck", level, 0, 0), 0f, false);
			// Enemies flying into this circle are swallowed; the weapon switches it on
			Build.Circle(level, 1f, 0, true).enabled = false;
		}, true);
	}

	/// <summary>
	/// A placed unit. The root (tag Weapon or WeaponModule) carries the unit scripts and its collider;
	/// children: the range edge, the level icon, a badge shown at level five, and the visuals of levels
	/// one-two, three-four and five ("Level1", "Level3", "Level5"), each with the weapon script that
	/// setUp fills in. With oneVisual the first serves every level: a weapon whose reset needs its
	/// Awake to have run (the wormhole's collider) must not sit on a visual that never woke.
	/// </summary>
	static void Unit<T>(string name, UnitDetails.UnitType type, Tags.GameTags tag, Action<T, GameObject> setUp, bool oneVisual = false) where T : MonoBehaviour
	{
		GameObject root = Build.Obj(name);
		root.SetActive(false);
		root.tag = tag.ToString();
		UnityEngine.Object.DontDestroyOnLoad(root);
		Singleton<GeneralPool>.Instance.RegisterPrefab(type.ToString(), root);

		DefenseUnit unit = Build.Add<DefenseUnit>(root);
		unit.parent = root;
		unit.enemyMask = 1 << Constants.EnemyLayer;
		unit.spritesList.Add(Build.Add<tk2dSprite>(root));
		Build.Add<DamageSystem>(root);
		Build.Add<DefenseSystem>(root);
		Build.Add<DeathSystem>(root);
		Build.Add<ObjectData>(root);
		Build.Add<Animator>(root);
		Build.Circle(root, 0.5f, Constants.DUnitLayer, true);
		UnitParameters parameters = Build.Add<UnitParameters>(root);
		parameters.damage = root.GetComponent<DamageSystem>();
		parameters.defense = root.GetComponent<DefenseSystem>();
		if (type == UnitDetails.UnitType.Explosive)
		{
			unit.rangeForExplosives = Build.Add<RangeForExplosives>(root);
		}
		else
		{
			unit.rangeSightScript = Build.Add<RangeSightSystem>(root);
			unit.rangeSightScript.RangeEdgeObject = Build.Obj("RangeEdge", root);
		}

		UpgradableUnit upgradable = Build.Add<UpgradableUnit>(root);
		upgradable.parentUnit = root;
		upgradable.CurrLevelIcon = Point("LevelIcon", root, 0.4f, -0.4f);
		Build.Add<SpriteRenderer>(upgradable.CurrLevelIcon);
		upgradable.DefaultLevelObject = Visual("Level1", root, setUp);
		upgradable.VisualUpgrade1Object = oneVisual ? upgradable.DefaultLevelObject : Visual("Level3", root, setUp);
		upgradable.VisualUpgrade2Object = oneVisual ? upgradable.DefaultLevelObject : Visual("Level5", root, setUp);

		GameObject badge = Point("Level5Badge", root, 0, -0.4f);
		Build.Add<tk2dSprite>(badge);
		UpgradedObject upgraded = Build.Add<UpgradedObject>(badge);
		upgraded.ParentUnit = root;
		upgraded.belongsToLevel = UpgradeChain.UnitUpgradeLevel.five;
	}

	/// <summary>
	/// One level's look with its weapon script, whose parent is the unit.
	/// </summary>
	static GameObject Visual<T>(string name, GameObject root, Action<T, GameObject> setUp) where T : MonoBehaviour
	{
		GameObject level = Build.Obj(name, root);
		Build.Add<tk2dSprite>(level);
		T weapon = Build.Add<T>(level);
		Build.Set(weapon, "parent", root);
		setUp(weapon, level);
		return level;
	}

	/// <summary>
	/// A child marking a place on its parent (muzzles, tips, spawn points).
	/// </summary>
	static GameObject Point(string name, GameObject parent, float x, float y)
	{
		GameObject go = Build.Obj(name, parent);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// A building for the module pods; it produces its resource once placed.
	/// </summary>
	static void Module(string name, ResourceManager.ResourceType resource)
	{
		GameObject go = Build.Prefab(name, Tags.GameTags.Building);
		go.tag = Tags.GameTags.Module.ToString();
		Build.Add<tk2dSprite>(go);
		ResourceProductionUnit production = Build.Add<ResourceProductionUnit>(go);
		production.resourceType = resource;
		Build.Add<ObjectData>(go);
		Build.Circle(go, 0.5f, 0, true);
		Build.Add<Button>(Build.Obj("Sell", go, true)).onClick.AddListener(production.Sell);
	}
	#endregion

	#region Enemies
	/// <summary>
	/// Scout: shifts lanes. Raider: shielded at start, may get a head start. Gunship: fires at the
	/// defenders in its lane and may shield itself near death. mothership1: the mothership, shielded
	/// and firing.
	/// </summary>
	static void RegisterEnemies()
	{
		Enemy scout = EnemyShip("Scout", 60, 0.3f, 0.35f, 2);
		scout.canShiftLanes = true;
		Build.Set(scout, "laneShiftChance", 50);
		Build.Set(scout, "laneShiftCount", 1);
		Build.Set(scout, "shiftLaneFXPrefab", shiftLaneFX);

		Enemy raider = EnemyShip("Raider", 100, 0.25f, 0.4f, 3);
		ShieldAtStart(raider, 40);
		raider.headStart = true;
		Build.Set(raider, "headStartChance", 50);

		Enemy gunship = EnemyShip("Gunship", 160, 0.2f, 0.5f, 5);
		Guns(gunship, 3f, -0.3f, 0.3f);
		gunship.isShieldAtNearDeath = true;
		Build.Set(gunship, "shieldNDEPrefab", shieldPrefab);
		Build.Set(gunship, "shieldNDEHealth", 60);
		Build.Set(gunship, "shieldNDEChance", 50);

		Enemy mothership = EnemyShip("mothership1", 800, 0.1f, 1f, 20);
		mothership.isMotherShip = true;
		ShieldAtStart(mothership, 200);
		Guns(mothership, 2f, -0.6f, 0f, 0.6f);
	}

	/// <summary>
	/// A ship flying down its lane: the damage, defense and death systems, a solid circle on the
	/// enemy layer (a solid shot bounces off it), a body, and coins it may drop (up to maxCoins).
	/// </summary>
	static Enemy EnemyShip(string name, int health, float speed, float radius, int maxCoins)
	{
		GameObject go = Build.Prefab(name, Tags.GameTags.Enemy);
		Enemy enemy = Build.Add<Enemy>(go);
		enemy.speed = speed;
		enemy.enemySprite = Build.Add<tk2dSprite>(go);
		enemy.fireEffectParticles = Particles(Build.Obj("Fire", go), 0f, false);
		enemy.WeaponAmmoSpawnPoints = new List<GameObject>();
		go.GetComponent<DefenseSystem>().MaxHealth = health;
		Build.Set(enemy, "_defense", go.GetComponent<DefenseSystem>());
		Build.Set(enemy, "_death", go.GetComponent<DeathSystem>());
		Build.Set(enemy, "_damage", go.GetComponent<DamageSystem>());
		Build.Set(enemy, "_objData", Build.Add<ObjectData>(go));
		Build.Set(enemy, "_col", Build.Circle(go, radius, Constants.EnemyLayer));
		Build.Set(enemy, "_rb2d", Build.Add<Rigidbody2D>(go));

		ItemDropper dropper = Build.Add<ItemDropper>(go);
		dropper.DropChance = 50;
		dropper.canDropList = new List<ItemDrop> { new ItemDrop { dropItemID = Coins, maxDropValue = maxCoins } };
		return enemy;
	}

	static void ShieldAtStart(Enemy enemy, int health)
	{
		enemy.isShieldedAtStart = true;
		Build.Set(enemy, "shieldPrefab", shieldPrefab);
		Build.Set(enemy, "shieldHealth", health);
	}

	/// <summary>
	/// Guns under the ship pointing down, firing when a defender is in the lane below.
	/// </summary>
	static void Guns(Enemy enemy, float everySeconds, params float[] xs)
	{
		enemy.canFire = true;
		enemy.ShootFrequencyInSeconds = everySeconds;
		enemy.weaponSpeed = 2f;
		Build.Set(enemy, "WeaponAmmo", enemyBullet);
		foreach (float x in xs)
		{
			GameObject gun = Point("Gun", enemy.gameObject, x, -0.4f);
			gun.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
			enemy.WeaponAmmoSpawnPoints.Add(gun);
		}
	}
	#endregion
}

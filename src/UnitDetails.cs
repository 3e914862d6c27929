using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

/// <summary>
/// The units the player can place, read once, on first use, from XMLFiles/UnitDetails.xml. A
/// unit's name is its pool prefab's name.
/// </summary>
public class UnitDetails : Singleton<UnitDetails>
{
	/// <summary>
	/// The name is also the pool tag the unit slots take units under.
	/// </summary>
	public enum UnitType { OUnit, DUnit, Explosive }

	// In the file's order, which is the order the menus list them in
	List<UnitWeapon> units;
	// unit name -> power-up ID -> duration in seconds
	Dictionary<string, Dictionary<string, int>> upgrades = new Dictionary<string, Dictionary<string, int>>();

	List<UnitWeapon> Units
	{
		get
		{
			Load();
			return units;
		}
	}

	#region Queries
	/// <summary>
	/// Null for a name that is not a unit.
	/// </summary>
	public UnitWeapon GetUnitWeapon(string name)
	{
		return Units.Find(u => u.Name == name);
	}

	public List<string> GetAllUnits()
	{
		return Units.ConvertAll(u => u.Name);
	}

	/// <summary>
	/// The power-up IDs (double_damage_upg, double_rate_upg, shield_upg) the unit can take.
	/// </summary>
	public List<string> GetAllUpgradesFor(string unitName)
	{
		Load();
		return new List<string>(upgrades[unitName].Keys);
	}

	public List<WeaponParameter> GetUnitWeaponParameters(string unitName)
	{
		return GetUnitWeapon(unitName).Parameters;
	}

	public int GetDurationOfUpgrade(string unitName, string upgID)
	{
		Load();
		return upgrades[unitName][upgID];
	}
	#endregion

	#region Loading
	void Load()
	{
		if (units != null)
		{
			return;
		}
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(Resources.Load<TextAsset>("XMLFiles/UnitDetails").text);

		units = new List<UnitWeapon>();
		foreach (XmlElement e in doc.DocumentElement.GetElementsByTagName("Unit"))
		{
			UnitWeapon unit = ReadUnit(e);
			units.Add(unit);

			Dictionary<string, int> unitUpgrades = new Dictionary<string, int>();
			foreach (XmlElement upg in e.GetElementsByTagName("Upgrade"))
			{
				unitUpgrades.Add(upg.GetAttribute("ID"), int.Parse(upg.GetAttribute("duration")));
			}
			upgrades.Add(unit.Name, unitUpgrades);
		}

		// Each unit gets the parameters it has a value for, in the file's order.
		foreach (XmlElement p in doc.DocumentElement.GetElementsByTagName("Parameter"))
		{
			string id = p.GetAttribute("ID");
			float max = 0f;
			foreach (UnitWeapon unit in units)
			{
				max = Mathf.Max(max, StatFor(id, unit));
			}
			foreach (UnitWeapon unit in units)
			{
				float val = StatFor(id, unit);
				if (val > 0f)
				{
					unit.Parameters.Add(new WeaponParameter {
						ID = id,
						Name = p.GetAttribute("name"),
						description = p.GetAttribute("description"),
						isVisibleOnUI = bool.Parse(p.GetAttribute("isVisibleOnUI")),
						isUpgradable = bool.Parse(p.GetAttribute("isUpgradable")),
						displayMin = 0f,
						displayMax = max,
						displayVal = val
					});
				}
			}
		}
	}

	static UnitWeapon ReadUnit(XmlElement e)
	{
		UnitWeapon unit;
		UnitType type = (UnitType)Enum.Parse(typeof(UnitType), e.GetAttribute("type"));
		switch (type)
		{
		case UnitType.OUnit:
			unit = new OffensiveWeapon { ChargeTime = Num(e, "chargeTime"), CoolDownTime = Num(e, "coolDownTime") };
			break;
		case UnitType.DUnit:
			unit = new DefensiveWeapon { LifeTime = Num(e, "lifeTime") };
			break;
		default:
			unit = new ExplosiveWeapon { ChargeTime = Num(e, "chargeTime"), RadiusRange = Num(e, "radiusRange") };
			break;
		}
		unit.type = type;
		unit.Name = e.GetAttribute("name");
		unit.Description = e.GetAttribute("description");
		unit.Health = (int)Num(e, "health");
		unit.Damage = (int)Num(e, "damage");
		unit.Range = (int)Num(e, "range");
		unit.ResourceRequired = (int)Num(e, "crystals");
		unit.PowerRequired = (int)Num(e, "power");
		unit.RechargeTime = Num(e, "rechargeTime");
		unit.UnlockedAtXPLevel = (int)Num(e, "unlockedAtXPLevel");
		unit.isPremium = bool.Parse(e.GetAttribute("isPremium"));
		return unit;
	}

	static float Num(XmlElement e, string attribute)
	{
		return float.Parse(e.GetAttribute(attribute), CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The unit's value for a parameter; 0 when the unit does not have it.
	/// </summary>
	static float StatFor(string paramID, UnitWeapon unit)
	{
		OffensiveWeapon offensive = unit as OffensiveWeapon;
		DefensiveWeapon defensive = unit as DefensiveWeapon;
		switch (paramID)
		{
		case "health":
			return unit.Health;
		case "damage":
			return unit.Damage;
		case "range":
			return unit.Range;
		case "rate_of_fire":
			// shots a second: one charge and one cool-down per shot
			return offensive == null ? 0f : 1f / (offensive.ChargeTime + offensive.CoolDownTime);
		case "life_time":
			return defensive == null ? 0f : defensive.LifeTime;
		}
		return 0f;
	}
	#endregion
}

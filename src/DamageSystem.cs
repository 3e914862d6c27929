using UnityEngine;

/// <summary>
/// Carries an object's damage points and takes the hits aimed at it. Health itself lives in the
/// DefenseSystem beside it.
/// </summary>
public class DamageSystem : MonoBehaviour
{
	public enum DamageType { Normal, Fire, EMP, Sonic, Mega, EMPMega }

	public delegate void DamageTaken(GameObject obj, float amount, ObjectData od);
	/// <summary>
	/// Raised for every object that receives a hit, after the hit is applied.
	/// </summary>
	public static event DamageTaken damageTaken;

	public int DamagePoints;
	public int MaxDamage;

	#region Damage
	/// <summary>
	/// Objects that react to damage types (Enemy, DefenseUnit) take the hit themselves: they
	/// decide about shields, fire ticks, EMP and lower their own health. An object with no
	/// IDamageType (a shield) loses the points straight away, whatever the type.
	/// </summary>
	public void ReceiveDamage(int dmg, ObjectData od, DamageType type, float duration)
	{
		IDamageType[] damageTypes = GetComponents<IDamageType>();
		if (damageTypes.Length == 0)
		{
			GetComponent<DefenseSystem>().DecreaseDefense(dmg, od);
		}
		else
		{
			for (int i = 0; i < damageTypes.Length; i++)
			{
				damageTypes[i].TakeDamage(type, duration, dmg);
			}
		}

		if (damageTaken != null)
		{
			damageTaken(gameObject, dmg, od);
		}
	}

	/// <summary>
	/// Deals damage to another object; its ObjectData comes from the GameManager cache.
	/// </summary>
	public void CauseDamage(int dmg, GameObject target, DamageType type, float duration)
	{
		target.GetComponent<DamageSystem>().ReceiveDamage(dmg, Singleton<GameManager>.Instance.GetObjectDataFor(target), type, duration);
	}
	#endregion
}

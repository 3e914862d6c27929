using UnityEngine;

/// <summary>
/// Sits on a unit's root: caches the unit's scripts so others can reach them by type, and registers
/// itself with GameManager as the unit's data.
/// </summary>
public class ObjectData : MonoBehaviour
{
	MonoBehaviour[] monos;

	/// <summary>
	/// Called when the unit is placed on a pod; takes in the scripts on the object and its children
	/// and starts the unit (its DefenseUnit, the IInitialize on the root; modules have none).
	/// </summary>
	public void Initialize()
	{
		monos = GetComponentsInChildren<MonoBehaviour>(true);
		Singleton<GameManager>.Instance.RegisterObjectData(gameObject, this);

		IInitialize unit = GetComponent<IInitialize>();
		if (unit != null)
		{
			unit.Initialize();
		}
	}

	/// <summary>
	/// The first script of type T on the unit, or null. Read once the unit is placed.
	/// </summary>
	public MonoBehaviour GetMonoOfType<T>() where T : MonoBehaviour
	{
		for (int i = 0; i < monos.Length; i++)
		{
			if (monos[i] is T)
			{
				return monos[i];
			}
		}
		return null;
	}
}

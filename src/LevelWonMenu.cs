using System;
using UnityEngine;

/// <summary>
/// The menu shown when a stage is won (the "LevelWonMenu" pool item). When it shows, it hands its
/// rewards container to whoever fills in the reward cards.
/// </summary>
public class LevelWonMenu : MonoBehaviour
{
	public static event Action<GameObject> levelEndMenuReady;

	public GameObject rewardsContainer;

	void OnEnable()
	{
		if (levelEndMenuReady != null)
		{
			levelEndMenuReady(rewardsContainer);
		}
	}
}

using System;
using UnityEngine;

/// <summary>
/// The menu shown when a stage is won (the "LevelWonMenu" pool item). When it shows, it hands its
/// rewards container to whoever fills in the reward cards; the cards go back to the pool with it.
/// </summary>
public class LevelWonMenu : MonoBehaviour, IReset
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

	// A reused menu starts without the cards of the last win.
	public void ResetToDefaults()
	{
		foreach (RewardCard card in rewardsContainer.GetComponentsInChildren<RewardCard>())
		{
			Singleton<GeneralPool>.Instance.returnItemToPool(card.gameObject);
		}
	}
}

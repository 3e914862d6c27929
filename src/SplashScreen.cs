using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's start. Initializes the boot singletons one after another (GameManager first); each
/// unregisters itself when done. When all have, the game data is loaded and the main menu loads.
/// </summary>
public class SplashScreen : MonoBehaviour
{
	public static event Action gameDataLoaded;

	static List<GameObject> registeredSingletons = new List<GameObject>();
	Queue<IInitCallBack> initQueue = new Queue<IInitCallBack>();

	void Start()
	{
		registeredSingletons.Clear();

		Register(Singleton<GameManager>.Instance);
		Register(Singleton<VELTEREL_AchievementsManager>.Instance);
		Register(Singleton<VELTEREL_AdManager>.Instance);
		Register(Singleton<PlanetSystemDetails>.Instance);

		InitNext();
	}

	void Register(MonoBehaviour singleton)
	{
		registeredSingletons.Add(singleton.gameObject);
		initQueue.Enqueue((IInitCallBack)singleton);
	}

	// Passed as each Init's callback, so the next singleton starts when the previous one is done.
	void InitNext()
	{
		if (initQueue.Count > 0)
		{
			initQueue.Dequeue().Init(InitNext);
		}
	}

	public static void UnRegisterSingleton(GameObject singleton)
	{
		if (registeredSingletons.Remove(singleton) && registeredSingletons.Count == 0)
		{
			if (gameDataLoaded != null)
			{
				gameDataLoaded();
			}
			Singleton<LevelLoader>.Instance.LoadLevel(Constants.GameLevels.Scene_Main_Menu, true);
		}
	}
}

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the game's levels behind the loading cover: the cover fades in, beforeLevelLoad is raised,
/// the scene loads, and the cover fades out once the new level is loaded and every registered
/// loading object has unregistered (the main level registers GameManager until its stage is set up).
/// </summary>
public class LevelLoader : Singleton<LevelLoader>
{
	public static event Action<string> beforeLevelLoad;

	// The loading cover (inspector field)
	public LevelLoading loadingScreen;

	public bool isLoadComplete = true;

	// Name of the level that was loaded before the current one.
	public string prevLevel = string.Empty;

	List<GameObject> loadingObjects = new List<GameObject>();
	bool levelWasLoaded;

	#region Loading objects
	public static void RegisterLoadingObject(GameObject obj)
	{
		Instance.loadingObjects.Add(obj);
	}

	public static void UnregisterLoadingObject(GameObject obj)
	{
		Instance.loadingObjects.Remove(obj);
	}
	#endregion

	/// <summary>
	/// showLoadingScreen fades the cover in before the load and out after it. A load always runs at
	/// normal speed, so a level left while paused does not stay frozen.
	/// </summary>
	public void LoadLevel(Constants.GameLevels level, bool showLoadingScreen)
	{
		isLoadComplete = false;
		Time.timeScale = 1;

		if (showLoadingScreen)
		{
			loadingScreen.ShowLoading(() => {
				StartCoroutine(Load(level, true));
			});
		}
		else
		{
			StartCoroutine(Load(level, false));
		}
	}

	IEnumerator Load(Constants.GameLevels level, bool hideLoadingScreen)
	{
		prevLevel = Application.loadedLevelName;

		if (beforeLevelLoad != null)
		{
			beforeLevelLoad(level.ToString());
		}

		levelWasLoaded = false;
		Application.LoadLevel(level.ToString());

		while (!levelWasLoaded || loadingObjects.Count > 0)
		{
			yield return null;
		}

		if (hideLoadingScreen)
		{
			loadingScreen.HideLoading();
			// The fade runs on scaled time: a level that pauses play as it opens (the stage objectives
			// dialog) would keep the cover over it, so then the cover goes at once.
			while (loadingScreen.gameObject.activeSelf && Time.timeScale > 0)
			{
				yield return null;
			}
			LeanTween.cancel(loadingScreen.gameObject);
			loadingScreen.gameObject.SetActive(false);
		}
		isLoadComplete = true;
	}

	void OnLevelWasLoaded(int level)
	{
		levelWasLoaded = true;
	}
}

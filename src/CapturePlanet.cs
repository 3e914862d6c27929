/*
 * Runs a timed tapping challenge. Initialize sets the tap target from the difficulty code,
 * StartGame resets the count and starts the CountDown coroutine, and each TapPlanet during play
 * moves toward the target. Reaching the target first stops the timer, marks the selected planet
 * captured and logs statistics; if timeLimit passes first, CountDown ends play with a time-out.
 * Close stops a running game and returns the object to the pool. Every step is announced on static
 * events, so listeners hear it from every instance.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The capture-planet mini-game (the "UICapturePlanet" pool item): after the start, the planet must
/// be tapped tapsPerDifficulty times its capture difficulty code before the time runs out.
/// </summary>
public class CapturePlanet : MonoBehaviour
{
	public static event Action startGame;
	public static event Action planetCaptured;
	public static event Action stopGame;
	public static event Action timeOut;
	public static event Action capturePlanetOpened;
	public static event Action capturePlanetClosed;

	public Text infoText;
	public float timeLimit = 10f;
	public int tapsPerDifficulty = 10;

	int tapsNeeded;
	int taps;
	bool isPlaying;
	float startTime;
	Coroutine timer;

	public void Initialize(int captureDifficultyCode)
	{
		// Code 3 with the default 10 per level needs 30 taps; code 0 needs none, so the first tap
		// after StartGame captures the planet.
		tapsNeeded = tapsPerDifficulty * captureDifficultyCode;
		taps = 0;
		isPlaying = false;
		infoText.text = "Tap the planet " + tapsNeeded + " times in " + timeLimit + " seconds";

		if (capturePlanetOpened != null)
		{
			capturePlanetOpened();
		}
	}

	public void StartGame()
	{
		// Drops a CountDown left from an earlier start, so a restart cannot fire timeOut on the
		// old schedule.
		StopAllCoroutines();
		taps = 0;
		startTime = Time.time;
		isPlaying = true;
		timer = StartCoroutine(CountDown());
		if (startGame != null)
		{
			startGame();
		}
	}

	public void TapPlanet()
	{
		if (!isPlaying)
		{
			return;
		}

		taps++;
		infoText.text = (tapsNeeded - taps) + " taps left";

		if (taps >= tapsNeeded)
		{
			EndGame();
			PDVA_Planet planet = Singleton<PlanetSystemDetails>.Instance.GetCurrentSelectedPlanet();
			// Read before isCaptured is set, so capturing the same planet again adds nothing to
			// STAT_PLANETS_CAPTURED.
			if (!planet.isCaptured)
			{
				Singleton<GameStatistics>.Instance.LogIncreasingStat("STAT_PLANETS_CAPTURED", 1);
			}
			planet.isCaptured = true;
			// Logs whole seconds since StartGame, rounded down, so 7.8 s logs 7.
			Singleton<GameStatistics>.Instance.LogLowestStat("STAT_BEST_CAPTURE_PLANET_TIME", Mathf.FloorToInt(Time.time - startTime));
			if (CurrentGame.currentPlanet == MyUniverse.Planets.Nereus)
			{
				Singleton<GameStatistics>.Instance.LogIncreasingStat("STAT_CAPTURE_PLANET_NEREUS", 1);
			}
			infoText.text = VELTEREL_Strings.Planet_Captured;

			if (planetCaptured != null)
			{
				planetCaptured();
			}
		}
	}

	IEnumerator CountDown()
	{
		yield return new WaitForSeconds(timeLimit);

		isPlaying = false;
		infoText.text = "Time out!";
		if (timeOut != null)
		{
			timeOut();
		}
	}

	void EndGame()
	{
		isPlaying = false;
		StopCoroutine(timer);
	}

	/// <summary>
	/// Closing during play stops the game first.
	/// </summary>
	public void Close()
	{
		if (isPlaying)
		{
			EndGame();
			if (stopGame != null)
			{
				stopGame();
			}
		}

		if (capturePlanetClosed != null)
		{
			capturePlanetClosed();
		}
		Singleton<GeneralPool>.Instance.returnItemToPool(gameObject);
	}
}

using UnityEngine;
using Xunit;

/// <summary>
/// The capture-planet mini-game played again; each start counts afresh, and a capture is
/// counted once for its planet and logs the stats the capture achievements wait for.
/// </summary>
public class CapturePlanetTests : HostTest
{
	const string Capture = "GeneralPool/UICapturePlanet";

	string Tap(int times)
	{
		for (int i = 0; i < times; i++)
		{
			Run("click " + Capture + "/Planet");
		}
		return Run("show " + Capture + "/Info");
	}

	[Fact]
	public void EachStartCountsAfreshAndAPlanetIsCountedOnce()
	{
		Boot();
		Run("click MainMenu/Play", "run 2", "click SystemSelect/AlphaR24", "run 2",
			"call PlanetarySystem GeneralHelperMethods.SetCurrentPlanet Nereus", "click PlanetarySystem/CapturePlanet", "click " + Capture + "/Start");
		Tap(6);
		Run("run 11", "click " + Capture + "/Start", "run 2", "click " + Capture + "/Start", "run 3");
		Assert.Contains("6 taps left", Tap(14));
		Tap(6);
		Assert.Contains("Planet Captured", Run("run 9", "show " + Capture + "/Info"));

		Run("click " + Capture + "/Start", "run 5");
		Tap(20);
		Assert.Equal(1, PlayerPrefs.GetInt("STAT_PLANETS_CAPTURED"));
		Assert.Equal(3, PlayerPrefs.GetInt("STAT_BEST_CAPTURE_PLANET_TIME"));
		Assert.Equal(2, PlayerPrefs.GetInt("STAT_CAPTURE_PLANET_NEREUS"));
	}
}

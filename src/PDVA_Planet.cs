using UnityEngine;

/// <summary>
/// A planet of a planetary system. ID is its tag value (MyUniverse.PlanetTagValues). Its capture
/// through the capture-planet mini-game is saved in PlayerPrefs.
/// </summary>
public class PDVA_Planet
{
	public string ID;
	public int captureDifficultyCode;

	public bool isCaptured
	{
		get { return PlayerPrefs.GetInt("PlanetCaptured_" + ID, 0) == 1; }
		set { PlayerPrefs.SetInt("PlanetCaptured_" + ID, value ? 1 : 0); }
	}
}

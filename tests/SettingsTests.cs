/*
 * Moves the settings sliders and the sound toggle through host commands and reads the AudioManager
 * mixer back, then checks what closing the menu saves to PlayerPrefs and what a boot loads from
 * them.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The settings menu's sliders and toggle set the AudioManager mixer and are saved on close.
/// </summary>
public class SettingsTests : HostTest
{
	const string Menu = "GeneralPool/UISettings";

	static float Mixer(string parameter)
	{
		float value;
		Singleton<AudioManager>.Instance.masterMixer.GetFloat(parameter, out value);
		return value;
	}

	[Fact]
	public void TheSlidersAndToggleSetTheMixerAndAreSavedOnClose()
	{
		Boot();
		Run("click MainMenu/Settings", "call " + Menu + "/Music Slider.value -10", "click " + Menu + "/Sound");
		Assert.Equal(-10f, Mixer("musicVol"));
		// Clicking Sound turns sound off, which shows as -80 on the master parameter; nothing is
		// saved before Close.
		Assert.Equal(-80f, Mixer("masterVol"));
		Assert.False(PlayerPrefs.HasKey("MusicVolume"));

		Run("click " + Menu + "/Close");
		Assert.False(Find(Menu).activeSelf);
		Assert.Equal(-10f, PlayerPrefs.GetFloat("MusicVolume"));
		Assert.Equal(0, PlayerPrefs.GetInt("MasterAudioToggle"));
	}

	// The slider's minimum mutes, on both sliders
	[Theory]
	[InlineData("Music", "musicVol")]
	[InlineData("Effects", "sfxVol")]
	public void ASliderAtItsMinimumMutes(string slider, string parameter)
	{
		Boot();
		// -25 is the slider's minimum, and it sets the mixer to -80 rather than -25.
		Run("click MainMenu/Settings", "call " + Menu + "/" + slider + " Slider.value -25");
		Assert.Equal(-80f, Mixer(parameter));
	}

	[Fact]
	public void SavedSettingsAreAppliedAtBootAndShownInTheMenu()
	{
		PlayerPrefs.SetFloat("MusicVolume", -25);
		PlayerPrefs.SetFloat("SFXVolume", -7);
		PlayerPrefs.SetInt("MasterAudioToggle", 0);
		Boot();
		// A saved music value at the minimum loads as the mute level -80, while the menu still
		// shows the slider at -25.
		Assert.Equal(-80f, Mixer("musicVol"));
		Assert.Equal(-7f, Mixer("sfxVol"));
		Assert.Equal(-80f, Mixer("masterVol"));

		string shown = Run("click MainMenu/Settings", "show " + Menu);
		Assert.Contains("Music [-25/0]", shown);
		Assert.Contains("Effects [-7/0]", shown);
		Assert.Contains("Sound (off)", shown);
	}
}

using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Settings window that reads and writes the mixer's exposed parameters. It is returned to
/// GeneralPool rather than destroyed, so OnEnable runs on every reopen.
/// </summary>
public class UISettings: MonoBehaviour 
{
    public Slider musicControl;                                         //Audio settings sliders
    public Slider soundEffectControl;
    public Toggle soundToggle;
    public string appVersion;                                           //Version in the settings menu
    public Text appVersionText;
    private bool listen;  
    private AudioMixer masterMixer;

    private void Awake()
    {
        // Taken in Awake so the mixer is ready before OnEnable calls InitSound, which runs before
        // Start.
        masterMixer = Singleton<AudioManager>.Instance.masterMixer;
    }

    private void Start()
    {
        if (appVersionText != null)
        {
            appVersionText.text = appVersion;                           //Show the version of the app
        }
    }

    private void OnEnable()
    {
        InitSound();                                                    //Initialize audio settings(Volume)
    }


    /// <summary>
    /// Sliders are filled from the mixer's current values, not from PlayerPrefs, so they show what
    /// is playing now. Setting a slider value can fire its change callback and write the same value
    /// back.
    /// </summary>
    private void InitSound()
    {
        float soundVolume;
        // GetFloat leaves soundVolume at 0 if the parameter is not exposed, and the slider then
        // shows 0.
        masterMixer.GetFloat("musicVol", out soundVolume);              //Initialise the music audio slider
        musicControl.value = soundVolume;

        masterMixer.GetFloat("sfxVol", out soundVolume);                //Initialise the sounfeffects audio slider
        soundEffectControl.value = soundVolume;

        // A missing key defaults to 1, so audio is on at first launch.
        int toggle = PlayerPrefs.GetInt("MasterAudioToggle", 1);        //Initialise the audio toggle . Default 1
        soundToggle.isOn = (toggle == 1) ? true : false;

    }
    //Setter for the  Music audio slider
    public void SetMusicVolume(float vol)
    {
        // -25 is taken as the slider's minimum. Since the match is exact, only that value mutes,
        // by going down to -80.
        if(vol == -25)
        {
            masterMixer.SetFloat("musicVol", -80);                      // When the min value of the slider is reached mute the music
        }else
        {
            masterMixer.SetFloat("musicVol", vol);
        }
    }
    //Setter for the SoundEFfect audio slider
    public void SetSoundEffectsVolume(float vol)
    {
        if (vol == -25)
        {
            masterMixer.SetFloat("sfxVol", -80);                        // When the min value of the slider is reached mute the sound effects
        }else
        {
            masterMixer.SetFloat("sfxVol", vol);
        }
    }
    //Setter for the audio toggle
    public void SetSoundOnOff(Toggle tg)
    {
        // The toggle changes only masterVol, so the music and sfx levels are kept while muted.
        if (tg.isOn)
        {
            masterMixer.SetFloat("masterVol", 0);
        }
        else
        {
            masterMixer.SetFloat("masterVol", -80);
        }
    }


    #region CloseMenu

    // Close the settings window
    public void CloseMenu()
    {
        // Saved before pooling, because the pooled object may keep or lose its slider values.
        SaveAudioSettings();                                            //Save the audio settings when closing the window
        Singleton<GeneralPool>.Instance.returnItemToPool(this.gameObject);
    }
    //Save the audio settings when the menu is closed
    public void SaveAudioSettings()
    {
        PlayerPrefs.SetFloat("MusicVolume", musicControl.value);        
        PlayerPrefs.SetFloat("SFXVolume", soundEffectControl.value);
        int audio = soundToggle.isOn ? 1 : 0;
        PlayerPrefs.SetInt("MasterAudioToggle", audio);

    }
    #endregion
}

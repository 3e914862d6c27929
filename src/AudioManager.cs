using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Plays the game's sounds and music. Each sound gets a child AudioSource, reused once it has
/// finished; music plays a playlist, one clip after the other, on its own source. Clips are found
/// by name among audioClips; a name not there gets a blank one-second clip. The mixer carries the
/// volumes the settings menu sets (saved in PlayerPrefs, applied at start).
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
	// The mixer asset, exposing masterVol, musicVol and sfxVol
	public AudioMixer masterMixer;
	// The game's sound clips, found by name
	public List<AudioClip> audioClips = new List<AudioClip>();
	public float fadeInTime = 0.5f;
	public float musicFadeOutTime = 1f;

	AudioSource musicSource;
	List<AudioSource> soundSources = new List<AudioSource>();

	List<AudioClip> playlist;
	int trackIndex;
	bool loopPlaylist;

	public bool IsPaused { get; private set; }

	void Awake()
	{
		// The settings menu's slider minimum (-25) mutes (-80).
		float music = PlayerPrefs.GetFloat("MusicVolume", 0f);
		float sfx = PlayerPrefs.GetFloat("SFXVolume", 0f);
		masterMixer.SetFloat("musicVol", music == -25 ? -80 : music);
		masterMixer.SetFloat("sfxVol", sfx == -25 ? -80 : sfx);
		masterMixer.SetFloat("masterVol", PlayerPrefs.GetInt("MasterAudioToggle", 1) == 1 ? 0 : -80);

		musicSource = NewSource("Music");
	}

	void Update()
	{
		// The next track once the current one has ended
		if (playlist != null && !IsPaused && !musicSource.isPlaying)
		{
			PlayNextTrack();
		}
	}

	#region Sounds
	public AudioSource PlayAudioClip(string clipName, float volume = 1f, bool fadeIn = false, bool looping = false, LeanTweenType ease = LeanTweenType.linear)
	{
		AudioClip clip = audioClips.Find(c => c.name == clipName);
		if (clip == null)
		{
			clip = AudioClip.Create(clipName, 44100, 1, 44100, false);
			audioClips.Add(clip);
		}
		return PlayAudioClip(clip, volume, fadeIn, looping, ease);
	}

	/// <summary>
	/// A faded-in sound rises from silence to its volume over fadeInTime.
	/// </summary>
	public AudioSource PlayAudioClip(AudioClip clip, float volume = 1f, bool fadeIn = false, bool looping = false, LeanTweenType ease = LeanTweenType.linear)
	{
		// While paused every source is silent, so none is taken as free.
		AudioSource source = IsPaused ? null : soundSources.Find(s => !s.isPlaying);
		if (source == null)
		{
			source = NewSource("Sound");
			soundSources.Add(source);
		}
		LeanTween.cancel(source.gameObject);
		source.clip = clip;
		source.loop = looping;
		source.volume = fadeIn ? 0f : volume;
		source.Play();
		if (fadeIn)
		{
			LeanTween.value(source.gameObject, v => source.volume = v, 0f, volume, fadeInTime).setEase(ease);
		}
		if (IsPaused)
		{
			source.Pause();
		}
		return source;
	}

	/// <summary>
	/// Fades the source out and stops it; nothing for no source.
	/// </summary>
	public void StopAudioSource(AudioSource source, float fadeTime)
	{
		if (source != null)
		{
			FadeOut(source, fadeTime, () => { });
		}
	}

	void FadeOut(AudioSource source, float fadeTime, Action onFaded)
	{
		LeanTween.cancel(source.gameObject);
		LeanTween.value(source.gameObject, v => source.volume = v, source.volume, 0f, fadeTime)
			.setOnComplete(() =>
			{
				source.Stop();
				onFaded();
			});
	}

	AudioSource NewSource(string name)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(transform);
		AudioSource source = go.AddComponent<AudioSource>();
		source.playOnAwake = false;
		return source;
	}
	#endregion

	#region Music
	/// <summary>
	/// Plays the clips one after the other (in a random order when shuffled), from the top again
	/// at the end when looped.
	/// </summary>
	public void PlayPlayList(List<AudioClip> clips, float volume, bool loopList, bool shuffle)
	{
		LeanTween.cancel(musicSource.gameObject);
		playlist = shuffle ? VELTEREL_Utilities.ShuffleList(new List<AudioClip>(clips)) : clips;
		loopPlaylist = loopList;
		trackIndex = -1;
		musicSource.volume = volume;
		PlayNextTrack();
	}

	void PlayNextTrack()
	{
		trackIndex++;
		if (trackIndex >= playlist.Count)
		{
			if (!loopPlaylist)
			{
				playlist = null;
				musicSource.Stop();
				return;
			}
			trackIndex = 0;
		}
		musicSource.clip = playlist[trackIndex];
		musicSource.Play();
		if (IsPaused)
		{
			musicSource.Pause();
		}
	}

	/// <summary>
	/// Fades the music out, then calls onStopped (at once when no music plays).
	/// </summary>
	public void StopMusic(Action onStopped)
	{
		playlist = null;
		if (musicSource.isPlaying)
		{
			FadeOut(musicSource, musicFadeOutTime, onStopped);
		}
		else
		{
			musicSource.Stop();
			onStopped();
		}
	}
	#endregion

	#region Pause
	public void PauseAllAudio()
	{
		IsPaused = true;
		musicSource.Pause();
		foreach (AudioSource source in soundSources)
		{
			source.Pause();
		}
	}

	public void ResumeAllAudio()
	{
		IsPaused = false;
		musicSource.UnPause();
		foreach (AudioSource source in soundSources)
		{
			source.UnPause();
		}
	}
	#endregion
}

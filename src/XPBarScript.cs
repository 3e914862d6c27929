/*
 * Drives an XP slider, level label and XP texts from ProgressionManager. Refresh copies the
 * current level, XP into the level and XP needed; it runs on enable or start once
 * ProgressionManager is initialized, and when StoreInfoLocal finishes initializing. On each XP
 * update the bar tweens for two seconds while a looping sound plays. On a level-up it fills to the
 * old maximum, then OnLevelChange updates the level, raises the level-up event and tweens the new
 * level's bar up from zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class XPBarScript : MonoBehaviour
{
	public Slider XPBar;
	public Text LevelText;
	public Text CurrentXPText;
	public Text RequiredXPText;

	//buffer variables
	private int currLevel = 0;
	/// <summary>
	/// These hold what the bar currently shows; the buffer fields below hold values read at the
	/// latest update, and OnLevelChange applies them.
	/// </summary>
	private int currLevelXP = 0;
	private int nextLevelXP = 0;

	private int newCurrXPBuffer = 0;
	private int newNextLevelXPBuffer = 0;

    /// <summary>
    /// Looping tick sound for a running tween; stopped on disable, on each new update and when the
    /// final tween ends.
    /// </summary>
    private AudioSource source;

    void OnEnable()
    {
        ProgressionManager.updateXPPoints += HandleupdateXPPoints;
        Soomla.Store.norlavia.StoreInfoLocal.storeInfoLocalInitComplete += HandlestoreInfoLocalInitComplete;
		//refresh values
        if (Singleton<ProgressionManager>.Instance.initialized)
        {
            Refresh();
        }
    }

    void OnDisable()
    {
        ProgressionManager.updateXPPoints -= HandleupdateXPPoints;
        Soomla.Store.norlavia.StoreInfoLocal.storeInfoLocalInitComplete -= HandlestoreInfoLocalInitComplete;

        Singleton<AudioManager>.Instance.StopAudioSource(source, 0.5f);
        source = null;
    }

    void HandlestoreInfoLocalInitComplete()
    {
        Refresh();
    }

	void HandleupdateXPPoints ()
	{
        // A tween still running from an earlier update is dropped; this one starts from where the
        // bar stands, so a level-up not yet shown is shown once.
        LeanTween.cancel(this.gameObject);
        newCurrXPBuffer = Singleton<ProgressionManager>.Instance.CurrLevelXP;
        newNextLevelXPBuffer = Singleton<ProgressionManager>.Instance.NextLevelXP;

        Singleton<AudioManager>.Instance.StopAudioSource(source, 0.1f);
        source = null;
        source = Singleton<AudioManager>.Instance.PlayAudioClip("ui_select_2", 0.15f, looping:true);

        // A level-up is detected only by a change in required XP; for example, if the old
        // requirement is 100 and the new one 150, the bar fills to 100 and then restarts from 0.
        if (nextLevelXP != newNextLevelXPBuffer)
		{
			//level up so loop
            LeanTween.value(this.gameObject, SetXPBarValue, XPBar.value, nextLevelXP, 2.0f)
                .setOnComplete(OnLevelChange);
		}
		else
		{
			LeanTween.value(this.gameObject, SetXPBarValue, XPBar.value, newCurrXPBuffer, 2.0f)
                .setOnComplete(() =>
                {
                    Singleton<AudioManager>.Instance.StopAudioSource(source, 0.5f);
                    source = null;
                });
		}
	}

    void SetXPBarValue(float value)
    {
        XPBar.value = value;

        // Updated on every tween frame, with the float value truncated for display.
        CurrentXPText.text = ((int)value).ToString();
    }

	void OnLevelChange()
	{
		//update ui buffer then start LeanTween to increment new buffer
		currLevel = Singleton<ProgressionManager>.Instance.CurrLevel;
		LevelText.text = currLevel.ToString();

        //Call level up event through ProgressionManager for classes that need to respond to it
        Singleton<ProgressionManager>.Instance.LevelUpEvent(currLevel);

		//reset slider values
		currLevelXP = newCurrXPBuffer;
		nextLevelXP = newNextLevelXPBuffer;

		XPBar.minValue = 0;
		// The maximum is set to the new requirement before the value is reset to 0, so the slider
		// does not clamp the new tween.
		XPBar.maxValue = newNextLevelXPBuffer;

		XPBar.value = XPBar.minValue;

		CurrentXPText.text = currLevelXP.ToString();
		RequiredXPText.text = nextLevelXP.ToString();

        // Targets the live CurrLevelXP rather than newCurrXPBuffer, so XP gained during the first
        // tween is included.
        LeanTween.value(this.gameObject, SetXPBarValue, 0f, Singleton<ProgressionManager>.Instance.CurrLevelXP, 2.0f)
            .setOnComplete(() =>
            {
                Singleton<AudioManager>.Instance.StopAudioSource(source, 0.1f);
                source = null;
            });

	}
	
	void Start()
	{
		//refresh values
        if (Singleton<ProgressionManager>.Instance.initialized)
        {
			Refresh();   
		}
	}

	void Refresh()
	{
		currLevel = Singleton<ProgressionManager>.Instance.CurrLevel;
		currLevelXP = Singleton<ProgressionManager>.Instance.CurrLevelXP;
		nextLevelXP = Singleton<ProgressionManager>.Instance.NextLevelXP;

		XPBar.minValue = 0;
		XPBar.maxValue = nextLevelXP;

		XPBar.value = currLevelXP;

		LevelText.text = currLevel.ToString();
		CurrentXPText.text = currLevelXP.ToString();
		RequiredXPText.text = nextLevelXP.ToString();
	}
}

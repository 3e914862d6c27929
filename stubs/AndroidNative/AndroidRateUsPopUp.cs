// Stand-in for Stan's Assets' AndroidRateUsPopUp (Android Native plug-in), for running the game's scripts without Unity.
// The popup prints itself and shows the device's dialog as a root object "AndroidRateUsPopUp" with a button for each
// answer (RATED, REMIND, DECLINED, side by side): a tap on one answers the popup and closes the dialog. A test may also
// answer through Current.Answer(result).
using System;
using UnityEngine;
using UnityEngine.UI;

public class AndroidRateUsPopUp
{
	// The popup waiting for an answer, null when none is.
	public static AndroidRateUsPopUp Current { get; private set; }

	public event Action<AndroidDialogResult> ActionComplete;

	// The dialog on screen; it stays over scene loads until answered, as the device's does.
	GameObject dialog;

	static AndroidRateUsPopUp()
	{
		Engine.OnReset += () => Current = null;
	}

	public static AndroidRateUsPopUp Create(string title, string message, string url)
	{
		Debug.Log("Rate popup: " + title + " - " + message + " [RATED / REMIND / DECLINED]");
		AndroidRateUsPopUp popUp = new AndroidRateUsPopUp();
		popUp.dialog = new GameObject("AndroidRateUsPopUp", typeof(RectTransform), typeof(Canvas));
		UnityEngine.Object.DontDestroyOnLoad(popUp.dialog);
		foreach (AndroidDialogResult result in Enum.GetValues(typeof(AndroidDialogResult)))
		{
			GameObject go = new GameObject(result.ToString(), typeof(RectTransform));
			go.transform.SetParent(popUp.dialog.transform, false);
			go.transform.localPosition = new Vector3(((int)result - 1) * 3f, -1f, 0f);
			Button button = go.AddComponent<Button>();
			button.targetGraphic = go.AddComponent<Image>();
			button.onClick.AddListener(() => popUp.Answer(result));
		}
		Current = popUp;
		return Current;
	}

	public void Answer(AndroidDialogResult result)
	{
		Debug.Log("Rate popup answered: " + result);
		if (Current == this)
			Current = null;
		// Closed at once, so a second tap finds no dialog
		dialog.SetActive(false);
		UnityEngine.Object.Destroy(dialog);
		if (ActionComplete != null)
			ActionComplete(result);
	}
}

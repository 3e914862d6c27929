// Stand-in for Stan's Assets' AndroidRateUsPopUp (Android Native plug-in), for running the game's scripts without Unity.
// The popup prints itself and waits; a test answers it through Current.Answer(result).
using System;
using UnityEngine;

public class AndroidRateUsPopUp
{
	// The popup waiting for an answer, null when none is.
	public static AndroidRateUsPopUp Current { get; private set; }

	public event Action<AndroidDialogResult> ActionComplete;

	static AndroidRateUsPopUp()
	{
		Engine.OnReset += () => Current = null;
	}

	public static AndroidRateUsPopUp Create(string title, string message, string url)
	{
		Debug.Log("Rate popup: " + title + " - " + message + " [RATED / REMIND / DECLINED]");
		Current = new AndroidRateUsPopUp();
		return Current;
	}

	public void Answer(AndroidDialogResult result)
	{
		Debug.Log("Rate popup answered: " + result);
		if (Current == this)
			Current = null;
		if (ActionComplete != null)
			ActionComplete(result);
	}
}

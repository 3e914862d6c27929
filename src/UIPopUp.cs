using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pooled popup opened by UISystem: a title, a message and an icon. The confirm popup's Yes/No
/// buttons answer through Yes()/No(); the info popup's OK button calls Yes(). Answering closes it.
/// Notifications use the same layout without buttons and are closed by UISystem.
/// </summary>
public class UIPopUp : MonoBehaviour
{
	public Text TitleText;
	public Text MessageText;
	public Image Icon;

	Action<bool> onAnswer;

	/// <summary>
	/// A null iconName hides the icon; a null onAnswer means nobody waits for the answer.
	/// </summary>
	public void Initialize(string title, string message, string iconName, Action<bool> answerCallback)
	{
		TitleText.text = title;
		MessageText.text = message;
		Icon.enabled = iconName != null;
		if (iconName != null)
		{
			Icon.sprite = Singleton<SpritesManager>.Instance.GetUIIconFor(iconName);
		}
		onAnswer = answerCallback;
	}

	public void Yes()
	{
		Answer(true);
	}

	public void No()
	{
		Answer(false);
	}

	// Closed before the callback runs, so the callback may open another popup.
	void Answer(bool answer)
	{
		Action<bool> callback = onAnswer;
		onAnswer = null;
		Singleton<GeneralPool>.Instance.returnItemToPool(gameObject);

		if (callback != null)
		{
			callback(answer);
		}
	}
}

using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Info panel ("UIGenericInfo" pool item): a heading and a text, closed by its button (Close),
/// which then runs the caller's onClose. Back in the pool it is blank again.
/// </summary>
public class UIGenericInfo : MonoBehaviour, IReset
{
	public Text HeadingText;
	public Text InfoText;

	Action onClose;

	/// <summary>
	/// One line per entry, for example one per stage objective.
	/// </summary>
	public void Initialize(string heading, List<string> lines, Action closeCallback)
	{
		Initialize(heading, string.Join("\n", lines));
		onClose = closeCallback;
	}

	public void Initialize(string heading, string info)
	{
		HeadingText.text = heading;
		InfoText.text = info;
		onClose = null;
	}

	public void Close()
	{
		Action callback = onClose;
		onClose = null;
		Singleton<GeneralPool>.Instance.returnItemToPool(gameObject);

		if (callback != null)
		{
			callback();
		}
	}

	public void ResetToDefaults()
	{
		HeadingText.text = string.Empty;
		InfoText.text = string.Empty;
	}
}

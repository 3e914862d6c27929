using System;
using UnityEngine;

/// <summary>
/// Opens the game's pooled popups and notifications.
/// </summary>
public class UISystem : Singleton<UISystem>
{
	public enum NotificationLocation { Top }
	public enum PopUpPosition { Above, Below }

	// Seconds a notification stays when the caller gives no duration.
	float defaultNotificationTime = 2f;

	#region Notifications

	public void ShowGenericUINotification(string msg, string iconName, NotificationLocation location)
	{
		ShowNotification(msg, iconName, defaultNotificationTime, location);
	}

	public void ShowGenericUINotification(string msg, float duration, NotificationLocation location)
	{
		ShowNotification(msg, null, duration, location);
	}

	public void ShowGenericUINotification(string msg, NotificationLocation location)
	{
		ShowNotification(msg, null, defaultNotificationTime, location);
	}

	/// <summary>
	/// Each location has its own pooled layout ("UINotificationTop"), returned to the pool after the
	/// duration.
	/// </summary>
	void ShowNotification(string msg, string iconName, float duration, NotificationLocation location)
	{
		Debug.Log("Notification: " + msg);

		GameObject notification = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.UI, "UINotification" + location.ToString());
		notification.GetComponent<UIPopUp>().Initialize(string.Empty, msg, iconName, null);

		LeanTween.value(notification, 0f, 1f, duration).setOnComplete(() => {
			Singleton<GeneralPool>.Instance.returnItemToPool(notification);
		});
	}

	#endregion

	#region PopUps

	/// <summary>
	/// Places the pooled popup on the world canvas at the anchor, moved half its height above or
	/// below it so it does not cover the anchor.
	/// </summary>
	public void OpenPopUpAtObject(GameObject anchor, string popUpName, PopUpPosition position, out GameObject popUp)
	{
		popUp = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.UI, popUpName);

		RectTransform rT = (RectTransform)popUp.transform;
		rT.SetParent(Singleton<GameManager>.Instance.worldUICanvas.transform);
		rT.localScale = Vector3.one;
		rT.position = anchor.transform.position;

		float direction = (position == PopUpPosition.Above) ? 1f : -1f;
		rT.localPosition = rT.localPosition + new Vector3(0, direction * rT.rect.height / 2f, 0);
	}

	public void OpenPopUpConfirm(string message, string title, Action<bool> onAnswer, string iconName)
	{
		GameObject popUp = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.UI, "PopUpConfirm");
		popUp.GetComponent<UIPopUp>().Initialize(title, message, iconName, onAnswer);
	}

	public void OpenPopUpInfo(string info)
	{
		GameObject popUp = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.UI, "PopUpInfo");
		popUp.GetComponent<UIPopUp>().Initialize(string.Empty, info, null, null);
	}

	public void ShowUIInfoMenu(string heading, string info)
	{
		GameObject infoMenu = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.UI, "UIGenericInfo");
		infoMenu.GetComponent<UIGenericInfo>().Initialize(heading, info);
	}

	#endregion
}

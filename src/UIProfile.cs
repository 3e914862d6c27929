using UnityEngine;

/// <summary>
/// The profile menu ("UIProfile" pool item) with a profile tab and a quests tab. It opens on the
/// profile tab; GeneralHelperMethods.openQuestsMenu switches it to quests.
/// </summary>
public class UIProfile : MonoBehaviour
{
	public GameObject ProfileTab;
	public GameObject QuestsTab;

	void OnEnable()
	{
		GeneralHelperMethods.openQuestsMenu += OpenQuestsTab;
		OpenProfileTab();
	}

	void OnDisable()
	{
		GeneralHelperMethods.openQuestsMenu -= OpenQuestsTab;
	}

	public void OpenProfileTab()
	{
		QuestsTab.SetActive(false);
		ProfileTab.SetActive(true);
	}

	public void OpenQuestsTab()
	{
		ProfileTab.SetActive(false);
		QuestsTab.SetActive(true);
	}

	public void CloseMenu()
	{
		Singleton<GeneralPool>.Instance.returnItemToPool(gameObject);
	}
}

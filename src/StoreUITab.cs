using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A store tab button and the panel it shows. Its click (OnClick) opens the tab through the StoreUI
/// above it.
/// </summary>
public class StoreUITab : MonoBehaviour
{
	public delegate void TabOpened(StoreUI.StoreTabs tab);
	public static event TabOpened tabOpened;

	public StoreUI.StoreTabs tab;
	public Button button;
	public GameObject panel;

	public void OnClick()
	{
		GetComponentInParent<StoreUI>().OpenTab(tab);
	}

	/// <summary>
	/// The panel is shown first, so listeners that subscribe in Awake or OnEnable hear the event.
	/// </summary>
	public void Open()
	{
		panel.SetActive(true);

		if (tabOpened != null)
		{
			tabOpened(tab);
		}
	}
}

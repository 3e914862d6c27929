/*
 * HUD button for one upgrade of a unit. If the UpgradableUnit reports a cooldown above 0 at
 * Initialize, the button locks. It then polls the cooldown every frame, showing the seconds left,
 * until it reaches 0. A click while unlocked raises upgradeConsumed with the upgrade ID and then
 * powerUpClicked with this object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class UpgradeItem : MonoBehaviour,IReset
{
	public Image Icon;
	public Text CooldownCount;
	public Image DisabledImage;
	string upgradeID;
	bool locked;

	public delegate void UpgradeItemEvent(string upgID);
	public static event UpgradeItemEvent upgradeConsumed;

	UpgradableUnit UUScript;

	public static event System.Action<GameObject> powerUpClicked;

	public void Initialize(UpgradableUnit upgScript,string upgID,string unitName)
	{		
		DisabledImage.enabled = false;
		CooldownCount.enabled = false;
		upgradeID = upgID;	
		Icon.sprite = Singleton<SpritesManager> .Instance .GetUIIconFor (upgID);
		UUScript = upgScript;

		// Only a cooldown already running at Initialize is watched here.
		if (UUScript .GetCurrentCoolDownOfUpgrade (upgID) > 0) {
			StartCoroutine (CheckForUpgradeCooldown());
		}
	}

	IEnumerator CheckForUpgradeCooldown(){		
		CooldownCount.text = UUScript .GetCurrentCoolDownOfUpgrade (upgradeID).ToString ();		
		LockItem ();

		while (locked) {
			int cooldown = UUScript .GetCurrentCoolDownOfUpgrade (upgradeID);
			CooldownCount.text = cooldown.ToString ();
			// Unlocking clears locked, so the loop ends at its next check.
			if (cooldown == 0) {
				UnLockItem ();
			}
			yield return null;
		}
	}

	void LockItem()
	{
		CooldownCount.enabled = true;
		DisabledImage.enabled = true;
		locked = true;
	}

	void UnLockItem()
	{
		CooldownCount.enabled = false;
		DisabledImage.enabled = false;
		locked = false;
	}

	public void OnClick(){
		// A locked button ignores clicks, and either event is skipped when it has no subscribers.
		if (!locked) {
			if (upgradeConsumed != null) {
				upgradeConsumed (upgradeID);
			}
			if (powerUpClicked != null) {
				powerUpClicked (gameObject);
			}
		}
	}

	public void ResetToDefaults(){
		upgradeID = string.Empty;
		DisabledImage.enabled = false;
		locked = false;
	}
}

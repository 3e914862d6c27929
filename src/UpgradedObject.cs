/*
 * Shows this GameObject only for one upgrade level of its parent unit. On Awake it reads the level
 * stored under ParentUnit's name and stays active only when that level equals belongsToLevel.
 */
using UnityEngine;

public class UpgradedObject : MonoBehaviour
{
    public GameObject ParentUnit;
    public UpgradeChain.UnitUpgradeLevel belongsToLevel;

	// Use this for initialization
	void Awake()
    {
        CheckLevelAndProcess();
    }

    private void CheckLevelAndProcess()
    {
        UpgradeChain.UnitUpgradeLevel lvl = Singleton<GameDataManager>.Instance.GetUnitUpgradeLevel(ParentUnit.name);

        if(lvl == belongsToLevel)
        {
            this.gameObject.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }	
}

/*
 * Pooled popup that pays for an upgrade with either skill points or coins. A successful payment
 * spends the amount, calls back with true and returns the popup to the pool. Cancel calls back
 * with false. ResetToDefaults clears both costs and the callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UpgradeChainItemConfirm : MonoBehaviour,IReset {

	public Button SkillCostButton;
	public Button CoinsCostButton;
	public Text SkillCost;
	public Text CoinsCost;
	int skillCost;
	int coinsCost;
	Action<bool> callBackStatus;

	public void Initialize(int coins,int skill,Action<bool> callBack)
	{		
		skillCost = skill;
		coinsCost = coins;
		SkillCost.text = skill.ToString ();
		CoinsCost.text = coins.ToString ();
		callBackStatus = callBack;
	}

	public void UpgradeWithSkillPoint()
	{
		// The balance is checked before spending. If it falls short, a message appears, the popup
		// stays open and the callback is not called.
		if (Singleton<ProgressionManager> .Instance.GetSkillPointBalance () >= skillCost) {
			Singleton<ProgressionManager> .Instance .ConsumeSkillPoint (skillCost);
			callBackStatus (true);
			CloseMenu ();
		} else {
			Singleton< UISystem> .Instance .OpenPopUpInfo ("Not Enough Skill Points");
		}
	}

	public void UpgradeWithCoins()
	{
		if (Singleton<ResourceManager> .Instance.Coins >= coinsCost) {
			Singleton<ResourceManager> .Instance .TakeCoins (coinsCost);
			callBackStatus (true);
			CloseMenu ();	
		} else {
			Singleton< UISystem> .Instance.OpenPopUpInfo ("Not Enough Coins");
		}
	}

	public void CancelMenu()
	{
		callBackStatus (false);
		CloseMenu ();
	}

	void CloseMenu()
	{
		Singleton<GeneralPool> .Instance.returnItemToPool (gameObject);
	}

	/// <summary>
	/// Runs on return to the pool and drops the callback, so a reused popup must get Initialize
	/// before any button is pressed.
	/// </summary>
	public void ResetToDefaults(){
		coinsCost = 0;
		skillCost = 0;
		callBackStatus = null;
		CoinsCost.text = coinsCost.ToString ();
		SkillCost.text = skillCost.ToString ();
	}
}

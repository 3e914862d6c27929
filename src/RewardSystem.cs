using System.Collections.Generic;
using Soomla;
using Soomla.Store;
using Soomla.Store.norlavia;

/// <summary>
/// The rewards for winning the current stage: the coins of its properties at the chosen
/// difficulty, and as many again, as a double-coins reward, for a player who owns double coins;
/// then its XP, given through ProgressionManager.
/// </summary>
public class RewardSystem : Singleton<RewardSystem>
{
	public void GiveRewardsForCurrentLevel()
	{
		foreach (VirtualItemReward reward in GetRewardsForCurrentLevel())
		{
			if (reward.ID == "XP")
			{
				Singleton<ProgressionManager>.Instance.GiveXP(reward.Amount);
			}
			else
			{
				StoreInventory.GiveItem(reward.AssociatedItemId, reward.Amount);
			}
		}
	}

	public List<VirtualItemReward> GetRewardsForCurrentLevel()
	{
		int coins = CurrentGame.currentStageProps.rewardCoins;

		List<VirtualItemReward> rewards = new List<VirtualItemReward>();
		rewards.Add(new VirtualItemReward(StoreAssets.COIN_CURRENCY_ITEM_ID, "Coins", StoreAssets.COIN_CURRENCY_ITEM_ID, coins));

		if (StoreInventory.GetItemBalance(StoreAssets.DOUBLE_COINS_ID) > 0)
		{
			rewards.Add(new VirtualItemReward(StoreAssets.DOUBLE_COINS_ID, "Double Coins", StoreAssets.COIN_CURRENCY_ITEM_ID, coins));
		}
		rewards.Add(new VirtualItemReward("XP", "Experience Points", "XP", CurrentGame.currentStageProps.rewardXP));
		return rewards;
	}
}

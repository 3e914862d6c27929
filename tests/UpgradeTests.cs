using System.Collections.Generic;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The store's Weapons tab lists the weapons with their stats, locks and upgrade chain, and
/// buys a weapon's next level with coins or a skill point.
/// </summary>
public class UpgradeTests : HostTest
{
	const string Tab = "GeneralPool/StoreCanvas/Panels/Weapons";
	const string Confirm = "GeneralPool/UpgradeChainItemConfirm";

	/// <summary>
	/// The Weapons tab, the Turret chosen, for a player with saved XP and skill points, the coins
	/// given and the Turret's level bought before.
	/// </summary>
	void OpenWeaponsTab(int xp, int skillPoints, int coins, UpgradeChain.UnitUpgradeLevel turret = UpgradeChain.UnitUpgradeLevel.one)
	{
		PlayerPrefs.SetInt("TotalXP", xp);
		PlayerPrefs.SetInt("SkillPoints", skillPoints);
		Boot();
		StoreInventory.GiveItem("coins_gold", coins);
		Singleton<GameDataManager>.Instance.SetUnitUpgradeLevel("Turret", turret);
		Run("click MainMenu/Store", "run 0.5", "click GeneralPool/StoreCanvas/Tabs/Weapons", "run 1");
	}

	static UpgradeChainItem ChainItem(int i)
	{
		return Find(Tab + "/Chain").transform.GetChild(i).GetComponent<UpgradeChainItem>();
	}

	[Fact]
	public void BuyingTheNextLevelWithCoinsChargesThemSavesTheLevelAndRefreshesTheIcons()
	{
		OpenWeaponsTab(25, 0, 1500);
		string shown = Run("show " + Tab);
		Assert.Contains("Name \"Turret\"", shown);
		Assert.Contains("Crystals \"50\"", shown);
		Assert.Contains("Slider [20/150]", shown);

		Assert.Contains("Cost \"1000\"", Run("click " + Tab + "/Chain/UpgradeChainItem/Upgrade", "show " + Confirm));
		Run("click " + Confirm + "/Coins", "run 0.5");
		Assert.Equal(500, StoreInventory.GetItemBalance("coins_gold"));
		Assert.Equal(UpgradeChain.UnitUpgradeLevel.two, Singleton<GameDataManager>.Instance.GetUnitUpgradeLevel("Turret"));
		Assert.True(ChainItem(0).UpgradedIndicator.activeSelf);
		Assert.Contains("Bonus \"+15%\"", Run("show " + Tab + "/Details/Params"));
		Assert.Equal("upg_two", Find(Tab + "/Details/Level").GetComponent<Image>().sprite.name);
		Assert.Equal("upg_two", Find(Tab + "/Units/Items/Turret/UpgLevel").GetComponent<Image>().sprite.name);
	}

	#region Costs and locks
	/// <summary>
	/// Each chain level (two to five): owned, buyable (the next one, once its XP level is reached),
	/// dimmed (further on) or locked (XP level not reached); and the coins the buyable one costs.
	/// </summary>
	[Theory]
	[InlineData(0, UpgradeChain.UnitUpgradeLevel.one, "lock lock lock lock", 0)]
	[InlineData(750, UpgradeChain.UnitUpgradeLevel.one, "buy dim lock lock", 1000)]
	[InlineData(750, UpgradeChain.UnitUpgradeLevel.two, "owned buy lock lock", 3000)]
	[InlineData(25375, UpgradeChain.UnitUpgradeLevel.three, "owned owned buy dim", 8000)]
	[InlineData(25374, UpgradeChain.UnitUpgradeLevel.four, "owned owned owned lock", 0)]
	[InlineData(25375, UpgradeChain.UnitUpgradeLevel.four, "owned owned owned buy", 20000)]
	public void AChainLevelIsBuyableOnlyNextAndOnceItsXPLevelIsReached(int xp, UpgradeChain.UnitUpgradeLevel owned, string states, int cost)
	{
		OpenWeaponsTab(xp, 0, 0, owned);
		List<string> seen = new List<string>();
		for (int i = 0; i < 4; i++)
		{
			UpgradeChainItem item = ChainItem(i);
			seen.Add(item.LockObject.activeSelf ? "lock" : item.UpgradedIndicator.activeSelf ? "owned"
				: item.UpgradeButton.interactable ? "buy" : "dim");
			if (seen[i] == "buy")
			{
				item.UpgradeButton.onClick.Invoke();
				Assert.Contains("Cost \"" + cost + "\"", Run("show " + Confirm + "/Coins"));
			}
		}
		Assert.Equal(states, string.Join(" ", seen));
	}

	/// <summary>
	/// A weapon above the player's XP level is locked with the level shown; a premium one stays
	/// locked, the premium pack's market purchase answering unpaid.
	/// </summary>
	[Theory]
	[InlineData("PlasmaCannon", 0, "XP 2")]
	[InlineData("PlasmaCannon", 25, "open")]
	[InlineData("LaserEmitter", 0, "XP 5 Premium")]
	[InlineData("LaserEmitter", 750, "Premium")]
	[InlineData("TeslaDestroyer", 25375, "Premium")]
	public void AWeaponIsLockedBelowItsXPLevelAndWhenPremium(string weapon, int xp, string locks)
	{
		OpenWeaponsTab(xp, 0, 0);
		Assert.Contains("go_premium not paid", Run("call GeneralPool/StoreCanvas/Panels/GoPremium StoreBuyHelper.Buy"));
		Run("click " + Tab + "/Units/Items/" + weapon);
		UpgradeChain chain = Find(Tab).GetComponent<UpgradeChain>();
		string seen = chain.LockPanel.activeSelf ? "" : "open";
		if (chain.XPLockInfo.activeSelf)
			seen += "XP " + chain.UnlockedAtLevlText.text;
		if (chain.PremiumLockInfo.activeSelf)
			seen = (seen + " Premium").Trim();
		Assert.Equal(locks, seen);
		Assert.Equal(locks == "open", chain.Chain.activeSelf);
	}

	/// <summary>
	/// The confirm charges coins or a skill point; short of either it shows the popup and buys nothing.
	/// </summary>
	[Theory]
	[InlineData("Coins", 1000, 0, true, "")]
	[InlineData("Coins", 999, 1, false, "Not Enough Coins")]
	[InlineData("SkillPoint", 0, 1, true, "")]
	[InlineData("SkillPoint", 5000, 0, false, "Not Enough Skill Points")]
	public void TheNextLevelIsPaidWithCoinsOrASkillPoint(string pay, int coins, int skillPoints, bool bought, string popUp)
	{
		OpenWeaponsTab(25, skillPoints, coins);
		Run("click " + Tab + "/Chain/UpgradeChainItem/Upgrade", "click " + Confirm + "/" + pay);
		Assert.Equal(bought, Singleton<GameDataManager>.Instance.GetUnitUpgradeLevel("Turret") == UpgradeChain.UnitUpgradeLevel.two);
		Assert.Equal(bought ? 0 : coins, StoreInventory.GetItemBalance("coins_gold"));
		Assert.Equal(bought ? 0 : skillPoints, Singleton<ProgressionManager>.Instance.GetSkillPointBalance());
		Assert.Equal(bought, !Find(Confirm).activeSelf);
		if (!bought)
		{
			Assert.Contains("Message \"" + popUp + "\"", Run("show GeneralPool/PopUpInfo"));
		}
	}
	#endregion
}

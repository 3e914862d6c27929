using System.Text.RegularExpressions;
using Soomla.Store;
using Soomla.Store.norlavia;
using UnityEngine;
using Xunit;

/// <summary>
/// The store window, its tabs and their product lists; power-ups are bought with coins and
/// real-money purchases are never paid.
/// </summary>
public class StoreTests : HostTest
{
	const string Store = "GeneralPool/StoreCanvas";

	[Fact]
	public void PowerUpsAreBoughtWithCoinsAndACoinPackIsNotPaid()
	{
		Boot();
		StoreInventory.GiveItem(StoreAssets.COIN_CURRENCY_ITEM_ID, 120);
		Assert.Contains("Title \"Store\"", Run("click MainMenu/Store", "run 1", "show " + Store));

		Run("click " + Store + "/Tabs/PowerUps", "run 1", "click " + Store + "/Panels/PowerUps/Items/StoreVirtualItem/Buy");
		Assert.Equal(1, StoreInventory.GetItemBalance(StoreAssets.DOUBLE_DAMAGE_ID));
		Assert.Equal(20, StoreInventory.GetItemBalance(StoreAssets.COIN_CURRENCY_ITEM_ID));

		Assert.Contains("market purchase of coins_pack_1000 not paid",
			Run("click " + Store + "/Tabs/CoinPacks", "run 1", "click " + Store + "/Panels/CoinPacks/Items/StoreMarketItem/Buy"));
		Assert.Equal(20, StoreInventory.GetItemBalance(StoreAssets.COIN_CURRENCY_ITEM_ID));

		Run("click " + Store + "/Close");
		Assert.False(Find(Store).activeSelf);

		// The balances are kept in the save folder for the next start
		Restart();
		Assert.Equal(1, StoreInventory.GetItemBalance(StoreAssets.DOUBLE_DAMAGE_ID));
		Assert.Equal(20, StoreInventory.GetItemBalance(StoreAssets.COIN_CURRENCY_ITEM_ID));
	}

	#region Store branches
	/// <summary>
	/// Each tab shows its panel alone, and opening it again lists its products once, also in a new
	/// window after the first was destroyed.
	/// </summary>
	[Theory]
	[InlineData("PowerUps", "Double Damage Power-Up|Double Rate Of Fire Power-Up|Weapon Shields Power-Up|Meteor Strike Super Power")]
	[InlineData("CoinPacks", "1000 Coins|5000 Coins")]
	[InlineData("Scanners", "Planet Scanner Small|Planet Scanner Medium|Planet Scanner Large|Double Coins")]
	[InlineData("GoPremium", "Premium Pack: unlocks the premium weapons")]
	public void EachTabListsItsProductsOnce(string tab, string products)
	{
		Boot();
		string panels = Run("click MainMenu/Store", "click " + Store + "/Tabs/" + tab, "run 1", "click " + Store + "/Tabs/Store",
			"click " + Store + "/Tabs/" + tab, "run 1", "show " + Store + "/Panels");
		Assert.Equal(new[] { "  " + tab }, System.Linq.Enumerable.Select(Regex.Matches(panels, "^  \\w+", RegexOptions.Multiline), m => m.Value));
		MatchCollection shown = Regex.Matches(panels, "Description \"(.*)\"");
		Assert.Equal(products.Split('|'), System.Linq.Enumerable.Select(shown, m => m.Groups[1].Value));

		// A window destroyed (as with its scene) leaves no loader listening: a new window lists them all
		Object.Destroy(Find(Store));
		shown = Regex.Matches(Run("run 0.1", "click MainMenu/Store", "click " + Store + "/Tabs/" + tab, "run 1", "show " + Store + "/Panels"), "Description \"(.*)\"");
		Assert.Equal(products.Split('|'), System.Linq.Enumerable.Select(shown, m => m.Groups[1].Value));
	}

	[Fact]
	public void APowerUpCostingMoreCoinsThanHeldIsNotBought()
	{
		Boot();
		StoreInventory.GiveItem(StoreAssets.COIN_CURRENCY_ITEM_ID, 99);
		string shown = Run("click MainMenu/Store", "click " + Store + "/Tabs/PowerUps", "run 1",
			"click " + Store + "/Panels/PowerUps/Items/StoreVirtualItem/Buy", "show GeneralPool/PopUpInfo");
		Assert.Contains("Message \"Not enough Coins!\"", shown);
		Assert.Equal(0, StoreInventory.GetItemBalance(StoreAssets.DOUBLE_DAMAGE_ID));
		Assert.Equal(99, StoreInventory.GetItemBalance(StoreAssets.COIN_CURRENCY_ITEM_ID));
	}

	[Fact]
	public void TheStoreInAStagePausesItWithoutTheWeaponsTabUntilClosed()
	{
		OpenTestLevel();
		Assert.Contains("Weapons (disabled)", Run("call GameCanvas GeneralHelperMethods.OpenInAppStoreInMainLevel", "run 1", "show " + Store + "/Tabs"));
		Assert.Equal(0f, Time.timeScale);

		Run("click " + Store + "/Close");
		Assert.Equal(1f, Time.timeScale);
		Assert.DoesNotContain("(disabled)", Run("call GameCanvas GeneralHelperMethods.OpenInAppStore", "show " + Store + "/Tabs"));
	}
	#endregion
}

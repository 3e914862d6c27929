using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A store card: price, description and a buy button (Buy). Item IDs are also the market product
/// IDs, so one StoreInventory.BuyItem covers both kinds: goods priced in coins are paid from the
/// coin balance, and real-money items go to the market.
/// </summary>
public class StoreBuyHelper : MonoBehaviour
{
	public Text PriceText;
	public Text DescriptionText;
	// Set by Initialize, or in the inspector for a fixed card (the premium pack).
	public string productId;

	/// <summary>
	/// noMarketPrice is true when the market gave no price; the card then shows "Get It" and the
	/// item name, and buying still goes through the market.
	/// </summary>
	public void Initialize(string id, string priceText, string description, bool noMarketPrice)
	{
		productId = id;
		PriceText.text = priceText;
		DescriptionText.text = description;
	}

	public void Buy()
	{
		try
		{
			StoreInventory.BuyItem(productId);
		}
		catch (InsufficientFundsException)
		{
			Singleton<UISystem>.Instance.OpenPopUpInfo(VELTEREL_Strings.Not_Enough_Coins);
		}
	}
}

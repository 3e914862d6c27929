using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A reward or unlock card: the item's icon and a text (an amount or an unlock title).
/// </summary>
public class RewardCard : MonoBehaviour
{
	public Image Icon;
	public Text AmountText;

	public void Initialize(string id, string amountText)
	{
		Icon.sprite = Singleton<SpritesManager>.Instance.GetUIIconFor(id);
		AmountText.text = amountText;
	}

	// The card shows the rewarded item (for example coins) and how many were given.
	public void Initialize(Soomla.VirtualItemReward reward)
	{
		Initialize(reward.AssociatedItemId, reward.Amount.ToString());
	}
}

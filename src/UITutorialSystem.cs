using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tutorial pointers: a pooled hand shown over a target for a while, and a unit icon that flies
/// from one object to another.
/// </summary>
public class UITutorialSystem : Singleton<UITutorialSystem>
{
	public enum HandType { Click }

	// Seconds the icon takes to fly between the two objects.
	float iconMoveTime = 0.5f;

	/// <summary>
	/// Each hand type has its own pooled hand ("TutorialHandClick"), placed beside the target and
	/// returned to the pool after the duration.
	/// </summary>
	public void ShowTutorialHand(GameObject target, HandType handType, float duration)
	{
		Debug.Log("Tutorial hand (" + handType + ") on " + target.name);

		GameObject hand = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.UI, "TutorialHand" + handType.ToString());
		hand.transform.SetParent(target.transform.parent);
		hand.transform.localScale = Vector3.one;
		hand.transform.position = target.transform.position;
		hand.transform.SetAsLastSibling();

		LeanTween.value(hand, 0f, 1f, duration).setOnComplete(() => {
			Singleton<GeneralPool>.Instance.returnItemToPool(hand);
		});
	}

	/// <summary>
	/// iconName is a unit name; its icon moves from one object to the other and then goes back to
	/// the pool.
	/// </summary>
	public void ShowIconMoveFromTo(GameObject from, GameObject to, string iconName)
	{
		GameObject icon = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.UI, "UIIconMove");
		icon.GetComponent<Image>().sprite = Singleton<SpritesManager>.Instance.GetIconForUnit(iconName);
		icon.transform.SetParent(from.transform.parent);
		icon.transform.localScale = Vector3.one;
		icon.transform.position = from.transform.position;
		icon.transform.SetAsLastSibling();

		LeanTween.move(icon, to.transform.position, iconMoveTime).setOnComplete(() => {
			Singleton<GeneralPool>.Instance.returnItemToPool(icon);
		});
	}
}

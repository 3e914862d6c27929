using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One weapon parameter shown as a slider in the parameter's colour, with its name and the
/// upgrade bonus text (empty at upgrade level one).
/// </summary>
public class UIParamSlider : MonoBehaviour
{
	public Slider slider;
	public Image Fill;
	public Text NameText;
	public Text BonusText;

	public void Initialize(string id, float min, float max, float val, string paramName, string bonusText)
	{
		slider.minValue = min;
		slider.maxValue = max;
		slider.value = val;
		Fill.color = Singleton<GameManager>.Instance.GetWeaponParameterColor(id);
		NameText.text = paramName;
		BonusText.text = bonusText;
	}
}

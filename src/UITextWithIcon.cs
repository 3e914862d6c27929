using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row with a unit icon and text that opens an info popup holding the stored text. It is reset
/// through IReset when it goes back to the pool.
/// </summary>
public class UITextWithIcon: MonoBehaviour, IReset
{
    public Image icon;                                              //Unit image
    public Text descr;                                              //Description text
    private string information;                                     //Unit information

    public void Initialize(string iconName, string description, Color descriptionColor, string info)
    {
        icon.sprite = Singleton<SpritesManager>.Instance.GetUIIconFor(iconName);    //Initialize the icon based on type name
        descr.text = description;
        descr.color = descriptionColor;
        information = info;
    }
    public void OnClick()
    {
        //On Click open the Info Popup bu passing the the information
        Singleton<UISystem>.Instance.OpenPopUpInfo(information);
    }
    /// <summary>
    /// The text is left as it is, since Initialize always overwrites it.
    /// </summary>
    public void ResetToDefaults()
    {
        //When Reseting the Unit Info clear the image and make the color default
        icon.sprite = null;
        descr.color = Color.white;
    }
}

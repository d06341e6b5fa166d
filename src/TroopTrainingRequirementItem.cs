using UnityEngine;

/// <summary>
/// One requirement line under a troop in the training view: its text, tinted by whether it is
/// met, and a met/unmet mark.
/// </summary>
public class TroopTrainingRequirementItem : MonoBehaviour
{
    public UILabel lblDesc;
    public UISprite sprIsOK;
    public Color yesColor = Color.white;
    public Color noColor = Color.red;

    public void SetData(string desc, bool isOk)
    {
        lblDesc.text = desc;
        lblDesc.color = isOk ? yesColor : noColor;
        sprIsOK.spriteName = "com_icon_" + (isOk ? "true" : "false");
    }
}

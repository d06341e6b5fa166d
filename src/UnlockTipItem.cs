/*
 * Fills one unlock-tip row: it shows the icon only when the tip has one, then sets the detail
 * text.
 */
using UnityEngine;

/// <summary>
/// One row of the unlock tips.
/// </summary>
public class UnlockTipItem : MonoBehaviour
{
    public UISprite sprIcon;
    public UILabel lblDetail;

    public void SetData(UnlockTipVO tip)
    {
        bool hasIcon = !string.IsNullOrEmpty(tip.Icon);
        Utils.SetActive(sprIcon.gameObject, hasIcon);
        if (hasIcon)
        {
            // A hidden icon keeps its old sprite name.
            sprIcon.spriteName = tip.Icon;
        }
        lblDetail.text = tip.Detail;
    }
}

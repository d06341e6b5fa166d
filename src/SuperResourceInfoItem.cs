/*
 * Fills one resource info row in one of three modes: amount left to collect, gathering speed per
 * minute, or time until the tile refreshes. Each setter sets a localized prefix and a value text.
 * It also shows exactly one of the resource icon and the clock icon, and shows the speed object
 * only in speed mode.
 */
using UnityEngine;
using proto_structs;

public class SuperResourceInfoItem : MonoBehaviour
{
    public UILabel lbPrefix;
    public UILabel lbinfo;
    public UISprite sprIcon;
    public UISprite sprTimeIcon;
    public GameObject sprSpeedObj;

    /// <summary>
    /// The amount is formatted in full, and both the clock icon and the speed object are hidden.
    /// </summary>
    public void SetResourceNum(int res_type, int num)
    {
        lbPrefix.text = DI18n.T("dialog.collectable_resource");
        lbinfo.text = UILabel.FormateNumberText(num.ToString(), UILabel.NumShowType.Full);
        sprTimeIcon.gameObject.SetActive(false);
        sprIcon.gameObject.SetActive(true);
        sprSpeedObj.SetActive(false);
        sprIcon.spriteName = GetResInconName(res_type);
    }

    /// <summary>
    /// The speed reads as the base rate plus any bonus per localized minute: speed 120 with
    /// speedAdd 30 gives "120+30/" and the minute word. A speedAdd of zero or less drops the "+"
    /// part.
    /// </summary>
    public void SetReourceSpeed(int res_type, int speed_per_min, int speedAdd=0)
    {
        sprTimeIcon.gameObject.SetActive(false);
        sprIcon.gameObject.SetActive(true);
        sprSpeedObj.SetActive(true);
        sprIcon.spriteName = GetResInconName(res_type);

        lbPrefix.text = DI18n.T("dialog.gather_speed");
        string _count = string.Empty;
        if (speedAdd > 0)
        {
            _count = speed_per_min.ToString() + "+" + speedAdd.ToString() + "/" + DI18n.T("common.minute");
        }
        else
        {
            _count = speed_per_min.ToString() + "/" + DI18n.T("common.minute");
        }
        lbinfo.text = _count;
    }

    /// <summary>
    /// The resource icon is swapped for the clock icon, and the seconds are formatted with -1 as
    /// the formatter's second argument.
    /// </summary>
    public void SetResourceRecoverTime(int recoverTime)
    {
        sprTimeIcon.gameObject.SetActive(true);
        sprIcon.gameObject.SetActive(false);
        sprSpeedObj.SetActive(false);
        lbPrefix.text = DI18n.T("dialog.super_resource_tile.refresh_time");
        lbinfo.text = TimeFormatter.FormatH2M2S2Trim(recoverTime, -1);
    }

    /// <summary>
    /// Type codes 1, 2 and 3 map to the food, wood and silver sprites, and any other code gives an
    /// empty sprite name.
    /// </summary>
    private string GetResInconName(int type)
    {
        if (type == 1)
        {
            return "icon_food";
        }
        else if (type == 2)
        {
            return "icon_wood";
        }
        else if (type == 3)
        {
            return "icon_silver";
        }
        else
        {
            return string.Empty;
        }
    }
}

/*
 * Shows a general's portrait and quality frame, picking both sprites by name and mirroring the
 * portrait for defenders.
 */
using UnityEngine;

/// <summary>
/// 显示在Journey界面上的General 头像，用于炫耀
/// </summary>
public class GeneralHead : MonoBehaviour
{
    public UISprite head;
    public UISprite quality;

    public void SetData(string generalName, bool isAttacker = true)
    {
        if (generalName == null) return;
        head.spriteName = "gnr_icon_" + generalName.ToLower();
        quality.spriteName = "general_quality" + App.GDSMgr.Getgeneral_stats(generalName).general_quality;
        ChangeOrientation(isAttacker);
    }

    public void ChangeOrientation(bool isAttacker)
    {
        // A negative x scale flips the portrait horizontally, so defenders face the other way.
        if (isAttacker)
        {
            head.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            head.transform.localScale = new Vector3(-1, 1, 1);
        }
    }
}

/*
 * One button of a cost/time choice. SetData stores its index and whether it is the active choice,
 * then shows the checked or unchecked sprite set. Both sets carry the same text and icon. A click
 * reaches callback with the index only when this button is not already active.
 */
using UnityEngine;
using System;

/// <summary>
/// 费用/时间切换按钮
/// </summary>
public class ResearchToggle : MonoBehaviour
{
    public UISprite sprChecked;
    public UILabel lblDesc1;
    public UISprite sprIcon1;
    public UISprite sprUnchecked;
    public UILabel lblDesc2;
    public UISprite sprIcon2;
    public UISprite sprHourglass;
    public GameObject hint;

    public Action<int> callback;

    /// <summary>
    /// Clicking does not change this flag; only another SetData call does, so the owner must
    /// refresh the buttons to switch choice.
    /// </summary>
    private bool isActivate;
    private int idx;

    public void SetData(int idx, bool isActivate, string desc, string icon)
    {
        this.idx = idx;
        this.isActivate = isActivate;
        Utils.SetActive(sprChecked.gameObject, isActivate);
        Utils.SetActive(sprUnchecked.gameObject, !isActivate);
        lblDesc1.text = desc;
        lblDesc2.text = desc;
        sprIcon1.spriteName = icon;
        sprIcon2.spriteName = icon;
    }

    public void SetHourglass(bool active)
    {
        Utils.SetActive(sprHourglass.gameObject, active);
    }

    public void OnClick()
    {
        if (isActivate)
        {
            return;
        }
        if (callback != null)
        {
            callback(idx);
        }
    }
}

/*
 * Fills one UI row with a stat's current value and its gain at the next step, and passes presses
 * on the row to a callback. The string overload of SetData stores the stat name and sets the name
 * label, icon and value labels. It shows "growrate" as a percentage and other stats as plain
 * integers. The int overload only writes the two raw numbers. OnPress sends the stored name to
 * pressHandler.
 */
using UnityEngine;
using System;


public class GeneralPropItem : MonoBehaviour
{
    public UILabel lblPropName;
    public UILabel lblPropValue;
    public UILabel lblNextPropValue;
    public UISprite propIcon;
    public UISprite sprUp;

    public Action<Transform, string, bool> pressHandler;

    private string propName;

    public void SetData(string propName, int propVal, int nextPropVal, bool isShowUp = false)
    {
        this.propName = propName;
        lblPropName.text = DI18n.T("common." + propName);
        propIcon.spriteName = "general_" + propName;

        // A next value of -1, or one not above the current value, shows "--" in a pale tint.
        // Otherwise the text is set further down.
        if (nextPropVal == -1 || propVal >= nextPropVal)
        {
            lblNextPropValue.text = "--";
            lblNextPropValue.color = new Color(1f, 0.972549f, 0.7921569f);
        }

        bool upFlag = false;
        if (propName.Equals("growrate"))
        {
            double val = 0;
            double val2 = 0;
            val = App.GameFormula.GeneralEnhanceNumber2Ratio(propVal);
            val2 = App.GameFormula.GeneralEnhanceNumber2Ratio(nextPropVal);
            // The gain is the rounded ratio difference in percent. For example, ratios 0.12345 and
            // 0.15 give 0.0266, shown as roughly "+ 2.66%".
            val2 = Math.Round(val2 - val, 4) * 100;
            val = Math.Round(val, 4) * 100;
            lblPropValue.text = (val).ToString() + "%";
            // This compares the raw next value with propVal, the current level.
            if (nextPropVal > propVal)
            {
                lblNextPropValue.text = "+ " + val2.ToString() + "%";
                upFlag = true;
            }
        }
        else
        {
            if (nextPropVal > propVal)
            {
                upFlag = true;
            }
            lblPropValue.text = propVal.ToString();
            if (upFlag)
            {
                // Other stats show the plain difference, so 12 and 15 give "+ 3".
                lblNextPropValue.text = "+ " + (nextPropVal - propVal).ToString() + string.Empty;
            }
        }

        // sprUp is always hidden here. Only its color is used, to tint the gain label.
        sprUp.gameObject.SetActive(false);
        if (upFlag)
        {
            lblNextPropValue.color = sprUp.color;
        }
    }

    /// <summary>
    /// Writes the raw next value rather than a gain. The tint and propName stay as they were.
    /// </summary>
    public void SetData(int propVal, int nextPropVal)
    {
        lblPropValue.text = propVal.ToString();
        if (nextPropVal == -1)
        {
            lblNextPropValue.text = "--";
        }
        else
        {
            lblNextPropValue.text = nextPropVal.ToString();
        }
    }

    public void ShowUpNextPropValue()
    {
        lblNextPropValue.color = sprUp.color;
    }

    /// <summary>
    /// Reports this row's transform and the name stored by the string overload of SetData. The name
    /// is null if only the int overload has run.
    /// </summary>
    void OnPress(bool isPressed)
    {
        if (pressHandler != null)
            pressHandler(transform, propName, isPressed);
    }
}

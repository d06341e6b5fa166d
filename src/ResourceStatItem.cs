/*
 * Shows one resource stat row: a name plus silver, food and wood values. Each value is shown as a
 * plain number or a rounded percent, with an optional per-hour suffix. Init sets short number
 * display on the three value labels; SetData then fills all four labels from one ResourceStat.
 */
using System;
using UnityEngine;

public class ResourceStatItem : MonoBehaviour
{
    public UILabel labelResName;
    public UILabel labelSilver;
    public UILabel labelFood;
    public UILabel labelWood;

    public void Init()
    {
        labelSilver.numberShowType = UILabel.NumShowType.Short;
        labelFood.numberShowType = UILabel.NumShowType.Short;
        labelWood.numberShowType = UILabel.NumShowType.Short;
    }

    public void SetData(ResourceStat stat)
    {
        labelResName.text = DI18n.T(stat.key);
        labelSilver.text = GetStrValue(stat.silver, stat.isPercent, stat.isRate);
        labelFood.text = GetStrValue(stat.food, stat.isPercent, stat.isRate);
        labelWood.text = GetStrValue(stat.wood, stat.isPercent, stat.isRate);
    }

    private string GetStrValue(ulong value, bool isPercent, bool isRate)
    {
        string str;
        if (isPercent)
        {
            str = GetPercentVaue(value);
        }
        else
        {
            str = value.ToString();
        }
        if (isRate)
        {
            str += "/" + DI18n.T("common.hour");
        }
        return str;
    }

    private string GetPercentVaue(ulong value)
    {
        // The value is in thousandths: 250 gives 25%, and 125 gives 12.5, which Math.Round rounds
        // to even, so 12%.
        double percent = value * 1.0 / 1000.0 * 100.0;
        percent = Math.Round(percent);
        return ((int)percent).ToString() + "%";
    }
}

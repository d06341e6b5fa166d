/*
 * Shows a city's defense on a battle report as a "cur/max" label, a progress bar, a fore color
 * chosen from the current share of the maximum, and an optional label for the defense lost.
 */
using UnityEngine;

public class BattleReportCityDefense : MonoBehaviour {
    public UIProgressBar progressDefense;
    public UISprite progressFore;
    public UILabel labelValue;
    public UILabel labelCut;

    public void SetData(int curValue, int maxValue, int cutValue = 0)
    {
        labelValue.text = curValue.ToString() + "/" + maxValue.ToString();
        // Casting before dividing keeps the fraction, so 35 of 50 gives 0.7, which picks green and
        // sets the bar to 1 - 0.7 = 0.3.
        float barValue = (float)curValue / maxValue;

        progressDefense.value = 1 - barValue;
        if(barValue >= 0.7f)
        {
            progressFore.color = Utils.GetProgressGreenColor();
        }
        else if(barValue >= 0.4f)
        {
            progressFore.color = Utils.GetProgressYellowColor();
        }
        else
        {
            progressFore.color = Utils.GetProgressRedColor();
        }

        if(cutValue == 0)
        {
            Utils.SetActive(labelCut.gameObject, false);
        }
        else
        {
            // A positive cut is negated so the label reads as a loss, e.g. 120 is shown as -120; a
            // cut that is already negative is shown unchanged.
            if(cutValue > 0)
            {
                cutValue = 0 - cutValue;
            }
            Utils.SetActive(labelCut.gameObject, true);
            labelCut.text = DI18n.T("dialog.city_defence") + " " + cutValue.ToString();
        }
    }
}

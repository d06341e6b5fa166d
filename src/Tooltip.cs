/*
 * Fades a panel in with a message or out, 0.4 seconds each way, after sizing its background to the
 * text through an anchor or else a sprite.
 */
using UnityEngine;

public class Tooltip : MonoBehaviour
{

    public UILabel tips;
    public GUIAnchor tipsAnchor;
    public UIPanel pnl;
    public UISprite bgSpirit;

    public void ShowTooltip(string msg)
    {
        // Stops any running fade first so an unfinished hide cannot keep pulling alpha toward 0
        // during this show.
        Go.killAllTweensWithTarget(pnl);
        tips.text = msg;

        // Fit the background to the text
        if (tipsAnchor != null)
        {
            tipsAnchor.SetDirty();
        }
        else if (bgSpirit != null)
        {
            // A text 20 high gives a background 64 high.
            bgSpirit.height = (int)tips.height + 44;
        }
        else
        {
            Debug.LogError("GUIAnchor and UISpirit can not Both null !!");
            return;
        }

        Go.to(pnl, 0.4f, new GoTweenConfig().floatProp("alpha", 1));
    }

    public void HideTooltip()
    {
        Go.killAllTweensWithTarget(pnl);
        Go.to(pnl, 0.4f, new GoTweenConfig().floatProp("alpha", 0));
    }

}

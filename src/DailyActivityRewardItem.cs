/*
 * Drives one reward slot on the daily activity score track. Init stores the config record and
 * shows its score threshold and icon. SetData then switches the slot between unfinished, claimable
 * and collected looks, and it reads GdsInfo, so it needs Init first. SetData keeps the state, and
 * CheckVisible reuses it to show the claim effects only while the slot lies inside a panel's
 * visible area. A click opens the collect dialog for this reward.
 */
using GDSKit;
using System.Collections.Generic;
using UnityEngine;

public class DailyActivityRewardItem : MonoBehaviour
{
    public UILabel lblScore;
    public UISprite sprRewardIcon;
    public UISprite sprBackRing;
    public GameObject effectS;
    public GameObject effectM;
    public GameObject effectL;
    public GameObject effectRoot;
    /// <summary>
    /// Holds the last state passed to SetData; CheckVisible and the effect root toggle read it.
    /// </summary>
    private DailyActivityData.RewardState rewardState;

    private static Color Nomal_Text_Color = new Color(250 / 255f, 187 / 255f, 48 / 255f);
    private static Color CanCollect_Text_Color = new Color(250 / 255f, 187 / 255f, 48 / 255f);
    private static Color Finish_Ring_Color = new Color(250 / 255f, 187 / 255f, 48 / 255f);
    private static Color Collected_Ring_Color = new Color(250 / 255f, 187 / 255f, 48 / 255f);

    public dailyactivity_reward GdsInfo { get; set; }

    public void Init(dailyactivity_reward info)
    {
        GdsInfo = info;
        lblScore.text = info.need_dailyactivity_score.ToString();
        sprRewardIcon.spriteName = GdsInfo.dailyactivity_reward_icon;
    }

    public void SetData(DailyActivityData.RewardState state, bool largeFlag)
    {
        rewardState = state;
        // All three effects are cleared first, so at most the one matched in the FINISH branch
        // ends up active, and the other states leave none on.
        effectS.gameObject.SetActive(false);
        effectM.gameObject.SetActive(false);
        effectL.gameObject.SetActive(false);

        if (state == DailyActivityData.RewardState.UNFINISH)
        {
            lblScore.color = Nomal_Text_Color;
            sprRewardIcon.spriteName = GdsInfo.dailyactivity_reward_icon;
            sprRewardIcon.gameObject.SetActive(true);
            sprBackRing.gameObject.SetActive(false);
        }
        else if (state == DailyActivityData.RewardState.FINISH)
        {
            lblScore.color = CanCollect_Text_Color;
            // Each effect is chosen by comparing the reward icon name with its GameObject's name;
            // an icon matching none of the three shows no effect.
            effectS.gameObject.SetActive(GdsInfo.dailyactivity_reward_icon == effectS.gameObject.name);
            effectM.gameObject.SetActive(GdsInfo.dailyactivity_reward_icon == effectM.gameObject.name);
            effectL.gameObject.SetActive(GdsInfo.dailyactivity_reward_icon == effectL.gameObject.name);
            sprRewardIcon.gameObject.SetActive(false);
            sprBackRing.gameObject.SetActive(true);
            sprBackRing.color = Finish_Ring_Color;
        }
        else if (state == DailyActivityData.RewardState.COLLECTED)
        {
            lblScore.color = Nomal_Text_Color;
            // Collected rewards use the icon name with an "_empty" suffix, for example "box"
            // becomes "box_empty".
            sprRewardIcon.spriteName = GdsInfo.dailyactivity_reward_icon + "_empty";
            sprRewardIcon.gameObject.SetActive(true);
            sprBackRing.gameObject.SetActive(true);
            sprBackRing.color = Collected_Ring_Color;
        }
        // Resizes the sprite to the size of the sprite now assigned, since the state may have
        // changed the icon.
        sprRewardIcon.MakePixelPerfect();
        Utils.SetActive(effectRoot, (rewardState == DailyActivityData.RewardState.FINISH));
    }

    public void OnClickReward(GameObject go)
    {
        Dictionary<string, string> dictParam = new Dictionary<string, string>();
        dictParam.Add("reward", GdsInfo.dailyactivity_reward_name);
        dictParam.Add("type", "active");
        // The dialog receives the reward name and the type "active" as string parameters.
        App.GUIMgr.OpenDialog(GUIDialogId.DailyActivityCollect, dictParam, null, null, GUIMgr.GUIDialogWaitOption.Inherited);
    }

    public void CheckVisible(UIPanel panel)
    {
        // Visibility is tested at the effect root's world position, and the effects stay on only
        // if the slot is also claimable.
        bool isVisible = panel.IsVisible(this.effectRoot.transform.position);
        Utils.SetActive(effectRoot, isVisible && rewardState == DailyActivityData.RewardState.FINISH);
    }
}

/*
 * Shows one star-reward slot for the kingdom daily quest with three looks: unfinished, claimable
 * and collected. No Init is provided, so the caller sets GdsInfo before calling SetData or
 * OnClickReward, both of which read it. The score label's colour is not changed here. A click
 * opens the same collect dialog as the activity rewards, but with the type "kingdom".
 */
using GDSKit;
using System.Collections.Generic;
using UnityEngine;

public class DailyKingdomQuestRewardItem : MonoBehaviour
{
    public UILabel lblScore;
    public UISprite sprRewardIcon;
    public UISprite sprBackRing;
    public GameObject effectS;
    public GameObject effectM;
    public GameObject effectL;

    private static Color Nomal_Text_Color = new Color(146 / 255f, 119 / 255f, 63 / 255f);
    private static Color CanCollect_Text_Color = new Color(240 / 255f, 192 / 255f, 103 / 255f);
    private static Color Finish_Ring_Color = new Color(250 / 255f, 187 / 255f, 48 / 255f);
    private static Color Collected_Ring_Color = new Color(114 / 255f, 56 / 255f, 0f );

    /// <summary>
    /// Must be assigned before SetData or OnClickReward, because both read its icon and name
    /// fields.
    /// </summary>
    public daily_quest_stars GdsInfo { get; set; }

    public void SetData(DailyKingdomQuestProxy.RewardState state)
    {
        // All three effects are cleared first, so after SetData at most one is active and only in
        // the FINISH state.
        effectS.gameObject.SetActive(false);
        effectM.gameObject.SetActive(false);
        effectL.gameObject.SetActive(false);

        if (state == DailyKingdomQuestProxy.RewardState.UNFINISH)
        {
            sprRewardIcon.spriteName = GdsInfo.quest_stars_reward_icon;
            sprRewardIcon.gameObject.SetActive(true);
            sprBackRing.gameObject.SetActive(false);
        }
        else if (state == DailyKingdomQuestProxy.RewardState.FINISH)
        {
            // Each effect is picked by matching the star reward icon name against its GameObject
            // name; without a match, none shows.
            effectS.gameObject.SetActive(GdsInfo.quest_stars_reward_icon == effectS.gameObject.name);
            effectM.gameObject.SetActive(GdsInfo.quest_stars_reward_icon == effectM.gameObject.name);
            effectL.gameObject.SetActive(GdsInfo.quest_stars_reward_icon == effectL.gameObject.name);
            sprRewardIcon.gameObject.SetActive(false);
            sprBackRing.gameObject.SetActive(true);
            sprBackRing.color = Finish_Ring_Color;
        }
        else if (state == DailyKingdomQuestProxy.RewardState.COLLECTED)
        {
            // Collected rewards switch to the icon name plus "_empty", shown over a ring in the
            // collected colour.
            sprRewardIcon.spriteName = GdsInfo.quest_stars_reward_icon + "_empty";
            sprRewardIcon.gameObject.SetActive(true);
            sprBackRing.gameObject.SetActive(true);
            sprBackRing.color = Collected_Ring_Color;
        }
        sprRewardIcon.MakePixelPerfect();
    }

    public void OnClickReward(GameObject go)
    {
        Dictionary<string, string> dictParam = new Dictionary<string, string>();
        dictParam.Add("reward", GdsInfo.quest_stars_name);
        // The type "kingdom" sets these rewards apart from the "active" ones in the shared dialog.
        dictParam.Add("type", "kingdom");
        App.GUIMgr.OpenDialog(GUIDialogId.DailyActivityCollect, dictParam, null, null, GUIMgr.GUIDialogWaitOption.Inherited);
    }
}

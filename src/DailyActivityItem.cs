/*
 * Fills one quest row from a dailyactivity_quest record, using progress figures that the
 * DailyActivityData singleton returns for the quest name. SetData sets the localized name, icon
 * and score, and a progress label whose colour markup depends on completion. It then uses the
 * player's level to choose between a lock message and a guide button.
 */
using GDSKit;
using System.Collections.Generic;
using UnityEngine;

public class DailyActivityItem : MonoBehaviour
{
    public UILabel lblName;
    public UILabel lblProgress;
    public LoadTexture icon;
    public UILabel lblScoreTips1;
    public UILabel lblLock;
    public UIButton btnGoto;
    public UILabel lblButtonText;
    public dailyactivity_quest mQuestInfo;

    private Color NormalBack_Color = new Color(59/255f, 45/255f, 33/255f);
    private Color SelectBack_Color = new Color(109/255f, 66/255f, 31/255f);
    private Color CompleteBack_Color = new Color(59/255f, 89/255f, 35/255f);

    public void SetData(dailyactivity_quest questInfo)
    {
        lblButtonText.text = DI18n.T("button.guide");
        mQuestInfo = questInfo;
        lblName.text = DI18n.T("dailyactivity." + questInfo.dailyactivity_name + ".name");
        // Both current and maximum progress are looked up by the quest's name, not by the record
        // itself.
        int progress = DailyActivityData.GetInstance().GetQuestProgress(questInfo.dailyactivity_name);
        int totalProgress = DailyActivityData.GetInstance().GetQuestProgressMax(questInfo.dailyactivity_name);
        icon.spriteName = questInfo.dailyactivity_icon;
        lblName.text = DI18n.T("dailyactivity." + questInfo.dailyactivity_name + ".name");

        // Reaching or passing the maximum counts as complete, so 5 of 5 and 6 of 5 both qualify,
        // while 3 of 5 takes the first branch.
        bool isComplete = progress >= totalProgress;
        if (progress < totalProgress)
        {
            // An unfinished quest renders as two colour-tagged segments, so 3 of 5 shows "3" in
            // one colour and "/5" in another; each segment is closed with "[-]".
            string color_1 = "[c4b596]" + progress + "[-]";
            string color_2 = "[f0c067]" + "/" + totalProgress + "[-]";
            lblProgress.text = color_1 + color_2;
        }
        else
        {
            // A finished quest shows the whole "5/5" in a single colour tag.
            lblProgress.text = "[15d740]" + (string.Format("{0}/{1}", progress, totalProgress)) + "[-]";
        }
        lblScoreTips1.text = questInfo.dailyactivity_score.ToString();

        // Only a level strictly below the unlock level locks the row; a player exactly at that
        // level sees the unlocked branch.
        if (App.ProxyMgr.PlayerProxy.player.level < questInfo.unlock_player_level)
        {
            Utils.SetActive(btnGoto.gameObject, false);
            Utils.SetActive(lblLock.gameObject, true);
            lblLock.text = DI18n.T("dialog.dailyactivity.unlock", new Dictionary<string, object>
            {
                { "level", questInfo.unlock_player_level }
            });
        }
        else
        {
            Utils.SetActive(lblLock.gameObject, false);
            // The guide button appears only when the record's guideable flag is nonzero and the
            // quest is not yet complete.
            Utils.SetActive(btnGoto.gameObject, questInfo.dailyactivity_guideable != 0 && !isComplete);
        }
    }
}

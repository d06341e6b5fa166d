/*
 * Fills one daily kingdom quest row from server data: name and progress text, reward icon, star
 * rating and a job timer. The quest status decides which action button shows. Every SetData call
 * rebuilds each button's click handler around the latest quest data. After a claim, the row calls
 * back through an optional handler with its position and star count so the parent can animate
 * stars.
 */
using UnityEngine;
using System.Collections.Generic;
using proto_structs;
using System;

public class DailyKingdomQuestItem : MonoBehaviour
{
    public UILabel lblName;
    public UILabel lblProgress;
    public GameObject dropItemRoot;
    public GUIAnchor anchorStarRoot;
    public UIButton btnAcceptQuest;
    public UIButton btnClaimAward;
    public UIButton btnSpeedUp;
    public UILabel lblAcceptQuest;
    public UILabel lblClaimAward;
    public UILabel lblSpeedUp;
    public UIProgressBar progressJob;
    public UILabel lblJobTime;
    public GameObject awardEffectTemp;
    private GameObject awardEffect;

    private Action<int, int> animHandle;

    /// <summary>
    /// Created on the first SetData call and reused afterwards; once set, it marks that the reward
    /// icon and award effect already exist.
    /// </summary>
    DropItem rewardItem = null;

    public void SetData(DailyKingdomQuest questData,DropItem template,Action<int, int> animCb=null)
    {
        // A null quest leaves the row exactly as it was, including its old click handlers.
        if(questData==null)
        {
            return;
        }

        animHandle = animCb;

        GDSKit.daily_quest_quality qualityInfo = GDSKit.daily_quest_quality.GetInstance((int)questData.quality);
        // The award effect is parented under the cloned reward icon, so it moves with that icon.
        if (rewardItem == null)
        {
            GameObject step = UnityEngine.Object.Instantiate(template.gameObject);
            rewardItem = step.GetComponent<DropItem>();
            awardEffect = UnityEngine.Object.Instantiate(awardEffectTemp);
            Utils.AddChildAndReset(dropItemRoot, rewardItem.gameObject,true,true);
            Utils.AddChildAndReset(step,awardEffect, true, true);
        }

        // The name and progress get one color tag while progress is below the maximum and another
        // once progress reaches or passes it.
        if (questData.curProcess < questData.maxProcess)
        {
            lblName.text = "[c4b596]"+DI18n.T("daily_quest."+questData.questId+".name");
            lblProgress.text = "[F0C067]"+questData.curProcess + "/" + questData.maxProcess;
        }else
        {
            lblName.text = "[15D740]" + DI18n.T("daily_quest." + questData.questId + ".name");
            lblProgress.text ="[15D740]"+ questData.curProcess + "/" + questData.maxProcess;
        }

        lblProgress.gameObject.SetActive( questData.status == DailyKingdomQuestStatus.DAILY_KINGDOM_QUEST_STATUS_UNFINISHED
            || questData.status == DailyKingdomQuestStatus.DAILY_KINGDOM_QUEST_STATUS_COMPLETED);

        DropItemVO item = DropItemVO.CreatDropItemVO(questData.reward, DropItemVO.DropStyle.CountRightBottom, true, false);
        rewardItem.SetData(item);

        // At most one of these buttons is active, since each matches a different status.
        btnAcceptQuest.gameObject.SetActive( questData.status==DailyKingdomQuestStatus.DAILY_KINGDOM_QUEST_STATUS_NONE);
        btnSpeedUp.gameObject.SetActive( questData.status == DailyKingdomQuestStatus.DAILY_KINGDOM_QUEST_STATUS_UNFINISHED);
        btnClaimAward.gameObject.SetActive(questData.status == DailyKingdomQuestStatus.DAILY_KINGDOM_QUEST_STATUS_COMPLETED);
        awardEffect.SetActive(questData.status == DailyKingdomQuestStatus.DAILY_KINGDOM_QUEST_STATUS_COMPLETED);

        // Assigning onClick replaces the previous handler, so a reused row acts on the quest
        // passed last.
        UIEventListener.Get(btnAcceptQuest.gameObject).onClick = delegate(GameObject go) 
        {
            // When the accepted count has reached the maximum, only a confirmation dialog opens
            // and no request is sent.
            if(App.ProxyMgr.DailyKingdomQuestProxy.GetKingdomQuestMaxAcceptedCount() <= App.ProxyMgr.DailyKingdomQuestProxy.GetKingdomQuestAcceptedCount())
            {
                App.GUIMgr.OpenDialog(GUIDialogId.Confirmation, DI18n.T("popup.daily_quest_limit"), null, null, GUIMgr.GUIDialogWaitOption.Inherited);
            }else
            {
                App.ProxyMgr.DailyKingdomQuestProxy.AcceptDailyKingdomQuest(questData.questId, questData.position);
            }
        };
        UIEventListener.Get(btnClaimAward.gameObject).onClick = delegate(GameObject go) 
        {
            App.SoundMgr.Play("se_other_reward");
            // The toaster and star animation run in the completion callback, using the quest
            // captured when this handler was set.
            App.ProxyMgr.DailyKingdomQuestProxy.ClaimDailyKingdomQuest(questData.questId, questData.position, () => {
                Dictionary<string, object> args = new Dictionary<string, object>();
                args.Add("quest_reward_quantity", questData.reward.num);
                args.Add("reward_type", ItemUseFunc.GetItemName(questData.reward.type, questData.reward.name));
                App.GUIMgr.ShowTextToaster(DI18n.T("toaster.collect_daily_quest_rewards", args));

                if (animHandle != null)
                {
                    animHandle((int)questData.position,qualityInfo.quest_stars);
                }
            });
        };

        UIEventListener.Get(btnSpeedUp.gameObject).onClick = delegate (GameObject go)
        {
            App.GUIMgr.OpenDialog(GUIDialogId.InstantFinish, new Tupple<string, Action>(questData.jobId, null), null, null, GUIMgr.GUIDialogWaitOption.Inherited);
        };

        lblAcceptQuest.text = DI18n.T("button.start_quest");
        lblClaimAward.text = DI18n.T("button.claim");
        lblSpeedUp.text = DI18n.T("button.speedup");


        progressJob.gameObject.SetActive(questData.status == DailyKingdomQuestStatus.DAILY_KINGDOM_QUEST_STATUS_UNFINISHED);
        // Seconds left is runAt minus the current server time, clamped to zero. The bar shows that
        // value times 1000 over auto_finish_time, so 30 seconds left with auto_finish_time 60000
        // gives 0.5.
        int time = (int)(questData.runAt - (long)App.ProxyMgr.ApplicationProxy.CurrentServerTime);
        if (time < 0)
            time = 0;
        progressJob.value = time * 1000f / qualityInfo.auto_finish_time ;
        lblJobTime.text = TimeFormatter.FormatH2M2S2Trim(time);

        // star1 serves as the size reference, and the row is centred by starting at half the
        // leftover width. With a width of 200, a sprite width of 30 and 3 stars, the start is
        // (200-90)/2 = 55. The stars then sit at 55, 85 and 115, and the hidden star4 and star5
        // continue at 145 and 175.
        GameObject startemp = Utils.FindChild(anchorStarRoot.gameObject, "star1");
        UISprite starsprite = startemp.GetComponent<UISprite>();
        float starpos = (anchorStarRoot.Width - (starsprite.width * qualityInfo.quest_stars)) * 0.5f;
        for (int i = 0; i < 5; ++i)
        {
           GameObject star=Utils.FindChild(anchorStarRoot.gameObject, "star" + (i + 1));
            star.SetActive( i<= qualityInfo.quest_stars-1);
            star.transform.localPosition = new Vector3(starpos, 0, 0);
            starpos += starsprite.width;
        }
    }
}

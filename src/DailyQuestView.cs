/*
 * Drives the daily quest panel: a star progress bar with reward boxes along it, three quest rows,
 * and free, gold and VIP-gated refresh buttons. InitView builds the boxes, fills everything from
 * DailyKingdomQuestProxy and sets the star launch points. UpdateView and HeartBeatUpdate just
 * repeat UpdateInfo, and RegisterEvent wires the refresh buttons. When a quest row reports a
 * claim, ShowStarAnimation flies pooled star objects from that row toward a fixed target while
 * replaying the award effect.
 */
using UnityEngine;
using System.Collections;
using proto_structs;
using System.Collections.Generic;
using System;

public class DailyQuestView : MonoBehaviour
{
    public GameObject boxRoot;
    public UILabel lblTotalStarText;
    public UILabel lblAcceptedQuestText;
    public UILabel lblTotalStar;
    public UILabel lblAccetedQuest;
    public UILabel lblTips;
    public UIProgressBar progressStar;
    public GameObject awardEffect;

    public UIButton btnRefreshAdvance;
    public UIButton btnRefreshFree;
    public UIButton btnRefreshNormal;

    public UILabel lblRefreshAdvance;
    public UILabel lblRefreshFree;
    public UILabel lblRefreshNormal;
    public UILabel lblNeedVIPLevel;
    public UILabel lblVipRefreshGold;

    public UISprite sprVipLevel;
    public GameObject vipRoot;
    public GameObject advanceCost;

    public UILabel lblFreeTimes;
    public UILabel lblRefreshNormalCost;
    public UILabel lblRefreshAdvanceCost;

    /// <summary>
    /// UpdateInfo reads indices 0 to 2, so at least three rows must be assigned.
    /// </summary>
    public DailyKingdomQuestItem[] quest;
    public TooltipBtn tooltipButton;

    public DropItem dropItemTemplate;
    /// <summary>
    /// Filled by InitBox and updated on each UpdateInfo; each item keeps its star-tier data in
    /// GdsInfo.
    /// </summary>
    private List<DailyKingdomQuestRewardItem> rewardBoxList = new List<DailyKingdomQuestRewardItem>();

    public GameObject boxTemplate;
    public float boxWdith = 134;
    public float boxHeight = 134;

    public void InitView()
    {
        InitBox();
        UpdateInfo();
        InitStartPos();
    }

    public void UpdateInfo()
    {
        tooltipButton.msg = DI18n.T("hints.daily_quest");
        // The cost labels show the raw parameter text, and the VIP label reuses the legendary
        // refresh price.
        lblRefreshNormalCost.text = GDSKit.parameter.GetInstance("daily_quest_nomal_refresh_price").parameter_value;
        lblRefreshAdvanceCost.text = GDSKit.parameter.GetInstance("daily_quest_auto_refresh_legend_price").parameter_value;
        lblVipRefreshGold.text =  GDSKit.parameter.GetInstance("daily_quest_auto_refresh_legend_price").parameter_value;

        lblTotalStarText.text = DI18n.T("dialog.daily_quest.collected_stars");
        lblTotalStar.text = App.ProxyMgr.DailyKingdomQuestProxy.GetKingdomQuestAcquireStar().ToString();
        lblTotalStarText.gameObject.GetComponent<GUIAnchor>().SetDirty();

        lblAcceptedQuestText.text = DI18n.T("dialog.daily_quest.collected_quests");
        lblAccetedQuest.text = App.ProxyMgr.DailyKingdomQuestProxy.GetKingdomQuestAcceptedCount() + "/" + App.ProxyMgr.DailyKingdomQuestProxy.GetKingdomQuestMaxAcceptedCount();
        lblAcceptedQuestText.gameObject.GetComponent<GUIAnchor>().SetDirty();

        lblTips.text = DI18n.T("dialog.daily_quest.daily_refresh");

        // Fraction of all tier stars collected, so 45 of 100 gives 0.45.
        progressStar.value = App.ProxyMgr.DailyKingdomQuestProxy.GetKingdomQuestAcquireStar() * 1.0f / App.ProxyMgr.DailyKingdomQuestProxy.GetTotalRewardStars();

        lblRefreshAdvance.text = DI18n.T("button.all_legendary");
        lblRefreshFree.text = DI18n.T("button.free_refresh");
        lblRefreshNormal.text = DI18n.T("button.refresh");

        //免费刷新次数
        lblFreeTimes.text=DI18n.T("dialog.daily_quest.free_times")+App.ProxyMgr.DailyKingdomQuestProxy.GetKingdomFreeRefreshTimes();

        int vipLevel=App.ProxyMgr.DailyKingdomQuestProxy.GetAdvanceRefreshNeedVIP();

        lblNeedVIPLevel.text = App.ProxyMgr.DailyKingdomQuestProxy.GetAdvanceRefreshNeedVIP().ToString();

        // Below the required VIP level, the advanced button is disabled and the VIP requirement
        // shows in place of the cost.
        bool isEnable = App.ProxyMgr.VIPProxy.VIPLevel()>= App.ProxyMgr.DailyKingdomQuestProxy.GetAdvanceRefreshNeedVIP();
        btnRefreshAdvance.isEnabled = isEnable;

        vipRoot.gameObject.SetActive(!isEnable);
        advanceCost.gameObject.SetActive(isEnable);

        // Exactly one of the free and paid refresh buttons is active: the free one while free
        // refreshes remain above zero, the paid one otherwise.
        btnRefreshFree.gameObject.SetActive(App.ProxyMgr.DailyKingdomQuestProxy.GetKingdomFreeRefreshTimes()>0);
        btnRefreshNormal.gameObject.SetActive(App.ProxyMgr.DailyKingdomQuestProxy.GetKingdomFreeRefreshTimes() <= 0);

        for(int i=0;i< rewardBoxList.Count;i++)
        {
            DailyKingdomQuestRewardItem rewardItem = rewardBoxList[i];
            rewardItem.SetData(App.ProxyMgr.DailyKingdomQuestProxy.GetRewardState(rewardItem.GdsInfo.quest_stars_name));
        }

        for(int i = 0; i <3;++i)
        {
            // Rows are filled by index and given ShowStarAnimation as their claim callback.
            quest[i].SetData(App.ProxyMgr.DailyKingdomQuestProxy.GetKingdomQuestInfoByIndex(i),dropItemTemplate,ShowStarAnimation);
        }

    }

    public void InitBox()
    {
        // Only the count of this list is used; tiers are looked up by name from 1 to that count.
        List<GDSKit.daily_quest_stars> questStarInfo = App.ProxyMgr.DailyKingdomQuestProxy.GetAllRewardInfo();

        int totalRewardNum = questStarInfo.Count;

        GUIAnchor anchor = boxRoot.GetComponent<GUIAnchor>();

        float width = 0;
        // Clearing the list and destroying old children lets InitBox run again without duplicate
        // boxes.
        rewardBoxList.Clear();
        Utils.DestroyAllChildren(boxRoot);

        for (int i = 0; i < totalRewardNum; ++i)
        {
            GDSKit.daily_quest_stars starInfo = GDSKit.daily_quest_stars.GetInstance("queststars_reward_level_"+(i+1));
            // A box's x is its star threshold's share of the bar width, moved left by half a box.
            // A width of 800 with tier 25 of 100 stars gives 200 - 67 = 133, and y is half the box
            // height.
            width = anchor.Width * starInfo.quest_stars / App.ProxyMgr.DailyKingdomQuestProxy.GetTotalRewardStars();

            GameObject step = UnityEngine.Object.Instantiate(boxTemplate);
            DailyKingdomQuestRewardItem rewardItem = step.GetComponent<DailyKingdomQuestRewardItem>();
            width -= boxWdith * 0.5f;

            rewardItem.GdsInfo = starInfo;
            rewardBoxList.Add(rewardItem);

            rewardItem.lblScore.text = starInfo.quest_stars.ToString();

            UIEventListener.Get(step).onClick = rewardItem.OnClickReward;

            Utils.AddChildAndReset(boxRoot, step, true, true);
            step.transform.localPosition = new Vector3(width, boxHeight / 2f, 0);
        }
    }

    public void UpdateView()
    {
        UpdateInfo();
    }

    public void HeartBeatUpdate()
    {
        UpdateInfo();
    }

    public void RegisterEvent()
    {
        UIEventListener.Get(btnRefreshAdvance.gameObject).onClick = delegate(GameObject go) 
        {
         
            // Advanced refresh needs the proxy to allow refreshing and enough gold for the
            // legendary price; int.Parse throws if that parameter is not integer text.
            if(!App.ProxyMgr.DailyKingdomQuestProxy.KingdomQuestCanRefresh())
            {
                return;
            }

            if(!App.ProxyMgr.PlayerProxy.IsEnoughGold(int.Parse(GDSKit.parameter.GetInstance("daily_quest_auto_refresh_legend_price").parameter_value)))
            {
                return;
            }

            //cost
            App.ProxyMgr.DailyKingdomQuestProxy.RefreshDailyKingdomQuest(DailyKingdomQuestRefreshType.DAILY_KINGDOM_QUEST_REFRESH_TYPE_ADV);

        };

        UIEventListener.Get(btnRefreshFree.gameObject).onClick = delegate (GameObject go)
        {
            if (!App.ProxyMgr.DailyKingdomQuestProxy.KingdomQuestCanRefresh())
            {
                return;
            }

            // The free button sends the normal refresh type without any gold check.
            App.ProxyMgr.DailyKingdomQuestProxy.RefreshDailyKingdomQuest(DailyKingdomQuestRefreshType.DAILY_KINGDOM_QUEST_REFRESH_TYPE_NORMAL);
            
        };

        UIEventListener.Get(btnRefreshNormal.gameObject).onClick = delegate (GameObject go)
        {
            if (!App.ProxyMgr.DailyKingdomQuestProxy.KingdomQuestCanRefresh())
            {
                return;
            }

            // The paid refresh checks gold against the normal price, then sends the same type as
            // the free one.
            if (!App.ProxyMgr.PlayerProxy.IsEnoughGold(int.Parse(GDSKit.parameter.GetInstance("daily_quest_nomal_refresh_price").parameter_value)))
            {
                return;
            }

            //cost 
            App.ProxyMgr.DailyKingdomQuestProxy.RefreshDailyKingdomQuest(DailyKingdomQuestRefreshType.DAILY_KINGDOM_QUEST_REFRESH_TYPE_NORMAL);
           
        };

    }

    //--------------------------------star animation --------------------
    public Transform starAnimRoot;
    public GameObject starObj;
    /// <summary>
    /// Sets one launch point per quest row, keyed 0 to 2, with x = 295 + i*531 (295, 826 and 1357).
    /// ShowStarAnimCo looks up the row index here, so an index outside that range throws.
    /// </summary>
    private void InitStartPos()
    {
        startPos.Clear();

        for(int i=0;i<3;++i)
        {
            startPos.Add(i, new Vector3(295+i*531,-294,0));
        }
    }

    Queue<GameObject> starsPool = new Queue<GameObject>();
    
    /// <summary>
    /// Pooled stars come back inactive and keep their parent, while new ones are created under
    /// starAnimRoot with unit scale. InitStarAnim activates either kind.
    /// </summary>
    private GameObject GetAnimStar()
    {
        GameObject star=null;
        if(starsPool.Count>0)
        {
            star = starsPool.Dequeue();
        }else
        {
            star = UnityEngine.Object.Instantiate(starObj);
            star.transform.parent = starAnimRoot;
            star.transform.localScale = Vector3.one;
        }

        return star;
    }

    private void CollectStarObj(GameObject star)
    {
        star.SetActive(false);
        starsPool.Enqueue(star);
    }

    /// <summary>
    /// Seconds between star launches and the flight time of each star.
    /// </summary>
    float interval = 0.09f;
    float duration = 0.4f;
    int starShowNum = 0;
    /// <summary>
    /// Time accumulated toward the next launch; it is a field, so leftover time carries into the
    /// next animation run.
    /// </summary>
    float val = 0;
    int currShowIndex = 0;
    private Dictionary<int, Vector3> startPos=new Dictionary<int, Vector3>();
    Vector3 tartgetPos = new Vector3(190, 190, 0);

    IEnumerator ShowStarAnimCo()
    {
        // Frame time accumulates in val. A frame where val reaches interval launches one star and
        // subtracts interval, so at most one star leaves per frame, roughly every 0.09 s, until
        // count reaches zero.
        int count = starShowNum;

        while (count>0)
        {
            if(val>=interval)
            {
                GameObject star = GetAnimStar();
                Vector3 startPosition = startPos[currShowIndex];

                TweenPosition tp =  InitStarAnim(star, startPosition, tartgetPos);
                tp.duration = duration;
                tp.PlayForward();


                count--;

                val -= interval;

                val += Time.deltaTime;
            }else
            {
                val += Time.deltaTime;
            }
            yield return null;
        }
    }

    private TweenPosition InitStarAnim(GameObject star,Vector3 beginPos,Vector3 endPos)
    {
        star.SetActive(true);
        star.transform.localPosition = beginPos;
        TweenPosition tp =  TweenPosition.Begin(star, duration, endPos);
        tp.delay = 0;

        // When the tween ends, the star is hidden and returned to the pool for GetAnimStar.
        tp.SetOnFinished(() => {
            star.SetActive(false);
            starsPool.Enqueue(star);
        });
        return tp;
    }

    private void ShowGetAwarEffect()
    {
        if(awardEffect!=null)
        {
            // Turning the effect off before on makes it activate afresh even when it was already
            // on.
            awardEffect.SetActive(false);
            awardEffect.SetActive(true);
        }
    }

    IEnumerator HideGetAwardEffect()
    {
        // Waits one frame before hiding the effect.
        yield return null;
        if(awardEffect!=null)
        {
            awardEffect.SetActive(false);
        }
    }
    public void ShowStarAnimation(int index,int num)
    {
        starShowNum = num;
        currShowIndex = index;
        App.TaskMgr.Exec(ShowStarAnimCo());

        ShowGetAwarEffect();
        // The time covers all launches plus the last flight and a small margin, so 3 stars give
        // 3*0.09 + 0.4 + 0.05 = 0.72 s.
        float time = starShowNum * interval + duration+0.05f;
        DelayTask task=new DelayTask(HideGetAwardEffect(),time);
    }
}

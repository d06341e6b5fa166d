/*
 * Shows the seven-day score-reward dialog. Init fills the fixed texts and the final reward's
 * general, showing a Spine animation and falling back to a texture when it does not load. SetData
 * chooses one tier or two neighbouring tiers from the proxy's RewardList by total score, sets the
 * claim button and restarts a per-second countdown. Init must run before SetData because it sets
 * the proxy field. Clicking claim forwards to CallbackClaim, and Dispose stops the countdown.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using GDSKit;
using proto_structs;

public class ActivitySevenGoalRewardDialog : GUIDialog
{
    [Header("Common")]
    public UILabel labelTitle;
    public UILabel labelDesc;
    public UILabel labelNotice;
    public UIButton buttonClaim;
    public UILabel labelTime;

    [Header("Double")]
    public GameObject goDouble;
    public UILabel labelLeftTarget;
    public UILabel labelLeftTargetValue;
    public Transform transLeftReward;
    public UILabel labelRightTarget;
    public UILabel labelRightTargetValue;
    public Transform transRightReward;

    [Header("Single")]
    public GameObject goSingle;
    public UILabel labelSingleTarget;
    public UILabel labelSingleTargetValue;
    public Transform transSingleReward;
    public UILabel labelSingleRewardNotice;
    public GameObject goSingleEffect;

    [Header("Right Part")]
    public GameObject generalAnimRoot;
    public LoadTexture generalTex;
    public UILabel labelRewardTarget;
    public UILabel labelRewardTargetValue;
    public UILabel labelRewardDesc;
    public UILabel labelGeneralName;
    public UISprite spriteQuality;
    public UISprite spriteTroop;
    public UILabel labelFinalReward;
    public GameObject goGeneralEffect;

    /// <summary>
    /// Invoked without a null check when claim is clicked, so the caller must assign it first.
    /// </summary>
    public System.Action CallbackClaim;

    /// <summary>
    /// A single WaitForSeconds instance is created once and reused on every countdown tick.
    /// </summary>
    readonly WaitForSeconds UPDATE_DELAY = new WaitForSeconds(1f);
    
    int totalScore;
    DropItem singleRewardItem;
    DropItem leftRewardItem;
    DropItem rightRewardItem;
    ActivitySevenGoalProxy proxy;
    Coroutine updateTimeCoroutine;

    public void Init()
    {
        // SetData and SetSingle read the activity state through this field.
        proxy = App.ProxyMgr.ActivitySevenGoalProxy;

        labelTitle.text = DI18n.T("dialog.seven_days_goals.title");
        labelDesc.text = DI18n.T("dialog.seven_days_goals.desc");
        labelNotice.text = DI18n.T("dialog.seven_days_goals.tip");
        labelRewardTarget.text = DI18n.T("dialog.seven_days_goals.reach");
        labelRewardDesc.text = DI18n.T("dialog.seven_days_goals.now");
        labelFinalReward.text = DI18n.T("dialog.seven_days_goals.ultra");

        buttonClaim.title.text = DI18n.T("button.claim");
        UIEventListener.Get(buttonClaim.gameObject).onClick = OnClaim;

        //General Right Part
        seven_days_score_reward srr = App.ProxyMgr.ActivitySevenGoalProxy.GetFinalReward();
        labelRewardTargetValue.text = srr.goal_step.ToString();
        general_stats general = null;
        if (srr.seven_days_reward[0].name.EndsWith("fragment"))
        {//碎片
            general_fragment_state state = general_fragment_state.GetInstance(srr.seven_days_reward[0].name);
            general = general_stats.GetInstance(state.fragment_matching_general);
        }
        else
        {//武将
            general = general_stats.GetInstance(srr.seven_days_reward[0].name);
        }
        labelGeneralName.text = DI18n.T("general." + general.general_name + ".name");
        spriteQuality.spriteName = "general_quality" + general.general_quality;
        spriteTroop.spriteName = "icon_" + general.recommend_troop;

        goGeneralEffect.SetActive(true);

        Dictionary<string, GeneralProxy.GeneralFinalInfo> gfDics = App.ProxyMgr.GeneralProxy.GeneralFinalInfos;
        // The Spine animation is loaded only when GeneralFinalInfos holds an entry for this
        // general. Otherwise the anim root and the texture are left as they are.
        GeneralProxy.GeneralFinalInfo generalFinalInfo = gfDics.ContainsKey(general.general_name) ? gfDics[general.general_name] : null;
        if (generalFinalInfo != null)
        {
            Utils.DestroyAllChildren(generalAnimRoot);
            string modename = "Spine_" + generalFinalInfo.avatar;
            // The callback receives null when the Spine prefab fails to load. In that case the
            // static texture named from the same avatar is shown instead.
            Utils.AddPrefab(this, modename, generalAnimRoot, Vector3.zero, delegate (GameObject spine)
            {
                if (spine == null)
                {
                    generalTex.spriteName = "gnr_tex_" + generalFinalInfo.avatar;
                    generalTex.gameObject.SetActive(true);
                }
                else
                {
                    generalTex.gameObject.SetActive(false);
                }
            });
        }
    }

    /// <summary>
    /// A negative argument leaves the stored total unchanged. With goal steps 10, 20 and 30, a
    /// score of 5 shows tier 10 as next, 30 or more shows tier 30 as complete, and 25 shows the
    /// pair 20 and 30.
    /// </summary>
    public void SetData(int totalScore)
    {
        if (totalScore >= 0)
        {
            this.totalScore = totalScore;
        }

        List<seven_days_score_reward> list = proxy.RewardList;
        seven_days_score_reward first = list[0];
        seven_days_score_reward last = list[list.Count - 1];

        if (totalScore < first.goal_step)
        {
            SetSingle(first, false);
        }
        else if (totalScore >= last.goal_step)
        {
            SetSingle(last, true);
        }

        for (int i = 0; i < list.Count - 1; i++)
        {
            if (totalScore >= list[i].goal_step && totalScore < list[i + 1].goal_step)
            {
                SetDouble(list[i], list[i + 1]);
            }
        }

        // Stopping the previous coroutine keeps a single loop writing to labelTime when SetData is
        // called again.
        if (updateTimeCoroutine != null)
        {
            StopCoroutine(updateTimeCoroutine);
        }
        updateTimeCoroutine = StartCoroutine(UpdateTime());
    }

    void SetSingle(seven_days_score_reward reward, bool isFinal)
    {
        goSingle.SetActive(true);
        goDouble.SetActive(false);

        labelSingleTarget.text = isFinal ? DI18n.T("dialog.seven_days_goals.complete") : DI18n.T("dialog.seven_days_goals.next");
        labelSingleTargetValue.text = reward.goal_step.ToString();

        // The final-reward notice, including its parent, is visible only for the last tier.
        labelSingleRewardNotice.transform.parent.gameObject.SetActive(isFinal);
        labelSingleRewardNotice.text = DI18n.T("dialog.seven_days_goals.ultra");
        seven_days_score_reward srr = proxy.GetFinalReward();
        // Claim is enabled only on the final tier when it has not been claimed and the score
        // reaches the final goal step.
        buttonClaim.isEnabled = isFinal && !proxy.FinalGot && !(totalScore < srr.goal_step);

        seven_days_score_reward.composed_seven_days_reward composedReward = reward.seven_days_reward[0];
        DropItemVO vo = DropItemVO.CreatDropItemVO((ItemType)composedReward.type, composedReward.name, composedReward.count, DropItemVO.DropStyle.CountBelowIcon);
        InitDropItem(singleRewardItem, transSingleReward, vo);

        goSingleEffect.SetActive(isFinal);
    }

    void SetDouble(seven_days_score_reward leftReward, seven_days_score_reward rightReward)
    {
        goSingle.SetActive(false);
        goDouble.SetActive(true);

        labelLeftTarget.text = DI18n.T("dialog.seven_days_goals.complete");
        labelLeftTargetValue.text = leftReward.goal_step.ToString();
        labelRightTarget.text = DI18n.T("dialog.seven_days_goals.next");
        labelRightTargetValue.text = rightReward.goal_step.ToString();

        // A middle pair of tiers has no claim action.
        buttonClaim.isEnabled = false;

        seven_days_score_reward.composed_seven_days_reward composedReward = leftReward.seven_days_reward[0];
        DropItemVO vo = DropItemVO.CreatDropItemVO((ItemType)composedReward.type, composedReward.name, composedReward.count, DropItemVO.DropStyle.CountBelowIcon);
        InitDropItem(leftRewardItem, transLeftReward, vo);

        composedReward = rightReward.seven_days_reward[0];
        vo = DropItemVO.CreatDropItemVO((ItemType)composedReward.type, composedReward.name, composedReward.count, DropItemVO.DropStyle.CountBelowIcon);
        InitDropItem(rightRewardItem, transRightReward, vo);
    }

    /// <summary>
    /// With no existing item, the DropItem prefab is loaded asynchronously, instantiated under the
    /// parent and filled in the load callback. The error callback does nothing.
    /// </summary>
    void InitDropItem(DropItem dropItem, Transform parent, DropItemVO vo)
    {
        if (dropItem == null)
        {
            App.ResMgr.LoadAsync<GameObject>(this, "DropItem", delegate (GameObject obj)
            {
                GameObject go = Instantiate(obj);
                dropItem = go.GetComponent<DropItem>();
                Utils.AddChildAndReset(parent.gameObject, go, true, true);
                dropItem.SetData(vo);
                go.SetActive(true);
            }, delegate (string error)
            {
            });
        }
        else
        {
            dropItem.SetData(vo);
        }
    }

    /// <summary>
    /// Stops the countdown so UpdateTime no longer writes labelTime.
    /// </summary>
    public void Dispose()
    {
        if (updateTimeCoroutine != null)
        {
            StopCoroutine(updateTimeCoroutine);
            updateTimeCoroutine = null;
        }
    }

    IEnumerator UpdateTime()
    {
        while (true)
        {
            // Refreshed every second with the time left until the end of day seven, formatted as
            // hours, minutes and seconds.
            int time = App.ProxyMgr.ActivitySevenGoalProxy.GetRemainingTime(ActivitySevenGoalProxy.SEVEN);
            labelTime.text = TimeFormatter.FormatH2M2S2Trim(time);
            yield return UPDATE_DELAY;
        }
    }

    void OnClaim(GameObject go)
    {
        CallbackClaim();
    }
}

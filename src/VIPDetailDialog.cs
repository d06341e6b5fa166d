/*
 * Shows two VIP levels side by side along with the player's progress toward a target level. Init
 * must run first, because it creates the left and right detail items from a template that SetData
 * later refills. SetCurrentLevel stores the player's level in currLevel, and SetData uses it to
 * choose which level the next-level label, exp text and buy-more amount refer to. Arrow clicks go
 * to handlers assigned from outside. The pay button closes this dialog before opening the payment
 * dialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using proto_structs;

public class VIPDetailDialog : GUIDialog
{
    /// <summary>
    /// Holds the player's VIP level as last passed to SetCurrentLevel, and SetData's branches
    /// depend on it, so SetCurrentLevel should be called before SetData.
    /// </summary>
    private int currLevel = 1;
    public UILabel lblTitle;
    public GameObject contentRegion;
    public GameObject detailItemTemplate;
    public GameObject leftButton;
    public GameObject rightButton;
    public UIProgressBar pbVIPExp;
    public UILabel lblCurrentVIPLevel;
    public UISprite sprCurrentVIPLevel;
    public UILabel lblVIPExp;
    public UILabel lblBuyMore;
    public UILabel lblUpgrade;
    public UILabel lblBuyMoreGoldValue;
    public UILabel lblNextVIPLevel;
    public UILabel lblGoToPay;
    public UISprite sprNextVIPLevel;
    public UILabel lblMaxLevel;
    public UIButton btnBuyMore;
    public GameObject goMaxLevel;
    public GameObject goBuyMore;
    /// <summary>
    /// These colours become markup prefixes for the current-exp part and the target part of the exp
    /// label.
    /// </summary>
    public Color currentExpColor;
    public Color nextLvlExpColor;

    /// <summary>
    /// Created once in Init and reused by every SetData call, so SetData needs Init to have run.
    /// </summary>
    VIPDetailItem _leftItem;
    VIPDetailItem _rightItem;

    /// <summary>
    /// These must be assigned before the arrow buttons are clicked, because the click methods
    /// invoke them directly.
    /// </summary>
    public Action leftClickHandler;
    public Action rightClickHandler;

    private void InitString()
    {
        lblUpgrade.text = DI18n.T("dialog.vip.next_level");
        lblMaxLevel.text = DI18n.T("common.max_level");
        lblTitle.text = DI18n.T("dialog.vip.title");
        lblGoToPay.text = DI18n.T("button.payment");
    }

    public void Init(int leftLevel, int rightLevel)
    {
        InitString();
        _leftItem = AddOneDetailItem(leftLevel, GUIAnchor.AnchorType.Left);
        _rightItem = AddOneDetailItem(rightLevel, GUIAnchor.AnchorType.Right);
    }

    public void SetCurrentLevel(int currentLevel, ulong currentLevelExp, ulong nextLevelExp)
    {
        currLevel = currentLevel;
        ulong yushu = 0;
        lblCurrentVIPLevel.text = currentLevel.ToString();
        // The max-level badge shows only when the level equals MaxVIPLevel exactly.
        goMaxLevel.SetActive(currentLevel == App.ProxyMgr.VIPProxy.MaxVIPLevel);

        if (currentLevel < App.ProxyMgr.VIPProxy.MaxVIPLevel)
        {
            goBuyMore.SetActive(true);
            // Renders as current/next in two colours, for example 150/300.
            lblVIPExp.text = Utils.ToHtmlColor(currentExpColor) + currentLevelExp + Utils.ToHtmlColor(nextLvlExpColor) + "/" + nextLevelExp;
        }
        else
        {
            lblVIPExp.text = Utils.ToHtmlColor(currentExpColor)  + DI18n.T("common.max_level");
            goBuyMore.SetActive(false);
        }

        // This is the bar's fill ratio; 150 of 300 gives 0.5.
        pbVIPExp.value = (float)currentLevelExp / (float)nextLevelExp;
        yushu = nextLevelExp - currentLevelExp;
        // The next level is capped at the maximum, so level 11 shows 12 and level 12 also shows
        // 12.
        int  currlvl = currentLevel + 1 < App.ProxyMgr.VIPProxy.MaxVIPLevel? currentLevel + 1 : App.ProxyMgr.VIPProxy.MaxVIPLevel ;
        lblNextVIPLevel.text = (currlvl) + "";
        Dictionary<string, object> param = new Dictionary<string, object>();
        // The buy-more text receives the remaining gap, for example 300 - 150 = 150.
        param.Add("gold_count", yushu.ToString());
        lblBuyMore.text = DI18n.T("dialog.vip.buy_more", param);
    }

    public void SetData(int leftLevel, int rightLevel)
    {
        List<VIPProxy.VIPPropertyVO> leftProps = App.ProxyMgr.VIPProxy.GetVIPProps(leftLevel);
        _leftItem.SetData(leftLevel, leftProps, GetVipExtraAward(leftLevel));

        List<VIPProxy.VIPPropertyVO> rightProps = App.ProxyMgr.VIPProxy.GetVIPProps(rightLevel);
        _rightItem.SetData(rightLevel, rightProps, GetVipExtraAward(rightLevel));

        // Player exp goes through CurrentExp, which caps it at the top level's recharge threshold.
        ulong curExp = App.ProxyMgr.VIPProxy.CurrentExp(App.ProxyMgr.PlayerProxy.player.vipExperience);
        ulong yushu = 0;
        Dictionary<string, object> param = new Dictionary<string, object>();

        // When the viewed pair is above the player's level, the target is the right-hand level and
        // its recharge threshold. For example, currLevel 3 viewing 5 and 6 targets 6 and shows exp
        // against level 6's threshold.
        if (leftLevel > currLevel && currLevel > 0)
        {
            lblNextVIPLevel.text = rightLevel.ToString();
            ulong needRechargeGold = (ulong)GDSKit.vip.GetInstance(rightLevel).need_recharge_gold;
            if (currLevel < App.ProxyMgr.VIPProxy.MaxVIPLevel)
            {
                lblVIPExp.text = Utils.ToHtmlColor(currentExpColor) + curExp + Utils.ToHtmlColor(nextLvlExpColor) + "/" + needRechargeGold;
            }
            else
            {
                lblVIPExp.text = Utils.ToHtmlColor(currentExpColor) + DI18n.T("common.max_level");
            }
            yushu = needRechargeGold - curExp;
            param.Clear();
            param.Add("gold_count", yushu.ToString());
            lblBuyMore.text = DI18n.T("dialog.vip.buy_more", param);
        }
        else if (leftLevel <= currLevel && currLevel > 0)
        {
            if (currLevel < App.ProxyMgr.VIPProxy.MaxVIPLevel)
            {
                lblNextVIPLevel.text = (currLevel + 1).ToString();
                ulong needRechargeGold = (ulong)GDSKit.vip.GetInstance(currLevel + 1).need_recharge_gold;
                lblVIPExp.text = Utils.ToHtmlColor(currentExpColor) + curExp + Utils.ToHtmlColor(nextLvlExpColor) + "/"  + needRechargeGold;
                yushu = needRechargeGold - curExp;
                param.Clear();
                param.Add("gold_count", yushu.ToString());
                lblBuyMore.text = DI18n.T("dialog.vip.buy_more", param);
            }
        }
        else if ( currLevel == 0)
        {
            lblNextVIPLevel.text = leftLevel.ToString();
            ulong needRechargeGold = (ulong)GDSKit.vip.GetInstance(leftLevel).need_recharge_gold;
            lblVIPExp.text = Utils.ToHtmlColor(currentExpColor) + curExp + Utils.ToHtmlColor(nextLvlExpColor) + "/" + needRechargeGold;
            yushu = needRechargeGold - curExp;
            param.Clear();
            param.Add("gold_count", yushu.ToString());
            lblBuyMore.text = DI18n.T("dialog.vip.buy_more", param);
        }
    }

    VIPDetailItem AddOneDetailItem(int level, GUIAnchor.AnchorType anchorType)
    {
        // Copies the template, parents it under contentRegion, sets the side it anchors to,
        // activates it and fills it with that level's properties and rewards.
        GameObject vipDetailItemGo = GameObject.Instantiate(detailItemTemplate) as GameObject;
        GUIAnchor guiAnchor = contentRegion.GetComponent<GUIAnchor>();
        GUIAnchor vipDetailItemGUIAnchor = vipDetailItemGo.GetComponent<GUIAnchor>();
        VIPDetailItem vipDetailItem = vipDetailItemGo.GetComponent<VIPDetailItem>();

        Utils.AddChildAndReset(contentRegion, vipDetailItemGo);

        vipDetailItemGUIAnchor.anchorType = anchorType;
        List<VIPProxy.VIPPropertyVO> props = App.ProxyMgr.VIPProxy.GetVIPProps(level);
        vipDetailItemGo.SetActive(true);
        vipDetailItem.SetData(level, props, GetVipExtraAward(level));
        return vipDetailItem;
    }

    public void OnLeftClick()
    {
        leftClickHandler();
    }

    public void OnRightClick()
    {
        rightClickHandler();
    }

    public void OnGoToPayClick()
    {
        // Payment is opened from the afterClosed callback, so it opens only after this dialog has
        // finished closing.
        GUIMgr.GUIDialogCloseRequest cmd = new GUIMgr.GUIDialogCloseRequest();
        cmd.dialogId = dialogId;
        cmd.waitOption = GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly;
        cmd.afterClosed = () =>
        {
            App.GUIMgr.OpenDialog(GUIDialogId.Payment, null, null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
        };
        App.GUIMgr.CloseDialog(cmd);
    }

    private List<DropItemVO> GetVipExtraAward(int vipLevel)
    {
        // Converts the level's reward table into drop items drawn with the count below the icon. A
        // missing level or a null reward array gives an empty list.
        List<DropItemVO> ret = new List<DropItemVO>();
        if (GDSKit.vip.HasInstance(vipLevel))
        {
            GDSKit.vip vip = GDSKit.vip.GetInstance(vipLevel);
            if (vip.vip_reward_content != null)
            {
                for (int i = 0; i < vip.vip_reward_content.Length; i++)
                {
                    GDSKit.vip.composed_vip_reward_content reward = vip.vip_reward_content[i];
                    DropItemVO item = DropItemVO.CreatDropItemVO((ItemType)reward.reward_type, reward.reward_name, reward.item_quantity, DropItemVO.DropStyle.CountBelowIcon);
                    ret.Add(item);
                }
            }
        }
        return ret;
    }
    
}

/*
 * Displays the monthly-card activity panel. Its labels show fixed description text and tooltip
 * text, plus a claim button and a remaining-days label whose state depends on the cards
 * PaymentProxy reports. Clicks are not handled here: the two public click methods invoke the
 * gotHandle and gotoBuyHandle actions that the mediator assigns. Init fills the tips and buttons
 * when the panel opens, and UpdateView recomputes only the buttons after payment changes.
 */
using proto_structs;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ActivityPaymentView : GUIView
{
    public UILabel labelContent;
    public UILabel btnGotoLb;
    public UILabel btnGotLb;
    public UILabel lbLeftTime;
    public UIButton GotBtn;
    public UIButton gotoBuyBtn;
    public UILabel[] lblContents;
    public TooltipBtn toolTipBtn;
    /// <summary>
    /// Assigned by the mediator. A click with no handler assigned does nothing.
    /// </summary>
    public Action gotHandle;
    public Action gotoBuyHandle;
    private Queue<GameObject> itemPool = new Queue<GameObject>();

    public ActivityPaymentView()
    {
    }

    public void Init()
    {
        this.InitTips();
        this.InitButtons();
    }

    private void InitButtons()
    {
        this.btnGotoLb.text = DI18n.T("button.go_and_buy");
        // flag tells whether any payment was made; flag2, set in the loop, tells whether some card
        // can be claimed now.
        bool flag = App.ProxyMgr.PaymentProxy.HavePayMent();
        bool flag2 = false;
        List<string> allPaymnetIds = App.ProxyMgr.PaymentProxy.GetAllPaymnetIds();
        // After the loop, rec is the first claimable card. If no card is claimable, it is the last
        // card with days remaining, else the first card, or null if there is none. Its remaining
        // days are shown.
        PaymentGoldMineRec rec = null;
        Dictionary<string, object> vars = new Dictionary<string, object>();
        for (int i = 0; i < allPaymnetIds.Count; i++)
        {
            PaymentGoldMineRec goldmine = App.ProxyMgr.PaymentProxy.GetGoldmine(allPaymnetIds[i]);
            if ((goldmine != null) && PaymentProxy.CanClaimGoldmine(goldmine))
            {
                flag2 = true;
                rec = goldmine;
                break;
            }
            // For example, with card A at 0 days and card B at 5 days, neither claimable, rec
            // becomes A first and then B, so 5 days is shown.
            if ((goldmine != null) && ((rec == null) || (PaymentProxy.GetGoldmineRemainTimes(goldmine) > 0)))
            {
                rec = goldmine;
            }
        }
        // There are three states. With nothing bought, claim is disabled and no timer is shown.
        // When bought with nothing to claim, the disabled button reads claimed and days show if a
        // card was found. When something is claimable, claim is enabled and that card's days are
        // shown.
        if (!flag)
        {
            this.GotBtn.isEnabled = false;
            this.btnGotLb.text = DI18n.T("common.didnot_buy");
            this.lbLeftTime.gameObject.SetActive(false);
        }
        else if (flag && !flag2)
        {
            this.GotBtn.isEnabled = false;
            this.btnGotLb.text = DI18n.T("button.claimed");
            this.lbLeftTime.gameObject.SetActive(rec != null);
            // With no record the label is hidden but is still given 0 days.
            ulong goldmineRemainTimes = (rec != null) ? PaymentProxy.GetGoldmineRemainTimes(rec) : 0UL;
            vars.Clear();
            vars.Add("month_card_remaining_days", goldmineRemainTimes.ToString());
            this.lbLeftTime.text = DI18n.T("monthly_card.remainingdays", vars);
        }
        else if (flag && flag2)
        {
            this.GotBtn.isEnabled = true;
            this.btnGotLb.text = DI18n.T("button.claim");
            this.lbLeftTime.gameObject.SetActive(true);
            ulong remainDays = PaymentProxy.GetGoldmineRemainTimes(rec);
            vars.Clear();
            vars.Add("month_card_remaining_days", remainDays.ToString());
            this.lbLeftTime.text = DI18n.T("monthly_card.remainingdays", vars);
        }
    }

    private void InitTips()
    {
        for (int i = 0; i < this.lblContents.Length; i++)
        {
            // Keys are numbered from 1, so lblContents[0] gets detail_description1.
            this.lblContents[i].text = DI18n.T("monthly_card.detail_description" + (i + 1));
        }
        this.toolTipBtn.msg = DI18n.T("hints.monthly_card");
    }

    public void OnGotBtnClick()
    {
        if (this.gotHandle != null)
        {
            this.gotHandle();
        }
    }

    public void OnGotoBuyBtnClick()
    {
        if (this.gotoBuyHandle != null)
        {
            this.gotoBuyHandle();
        }
    }

    public void UpdateView()
    {
        // The tip texts do not change, so only the buttons are rebuilt.
        this.InitButtons();
    }
}

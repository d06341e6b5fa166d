/*
 * Payment dialog view. Init prepares the grid, the localized labels and the benefit button.
 * SetVipLevel fills the VIP level, experience text and progress bar from values the caller
 * supplies. The benefit button only invokes hdlBtnVipBenefitClicked, which the owner assigns;
 * while it is null, a click does nothing.
 */
using UnityEngine;
using GDSKit;
using System.Collections.Generic;
using System;

public class PaymentDialog : GUIDialog 
{
    public UILabel          lblTitle;
    public PaymentGridView  gridView;

    public UILabel          lblCurVipLevel;
    public UISprite         sprCurVipLevel;
    public UIProgressBar    proVipExp;
    public UILabel          lblVipExp;
    public Color            currentExpColor;
    public Color            nextLvlExpColor;
    public GameObject       objMax;
    public GameObject       objBuyMore;
    public UILabel          lblLevelMax;
    public UILabel          lblBuyMore;
    public UILabel          lblBuyMoreGoldValue;
    public UILabel          lblIncreaseVip;
    public UILabel          lblNextVipLevel;
    public UISprite         sprNextVipLevel;

    public UILabel          lblBenefit;
    public UIButton         btnBenefit;

    public System.Action    hdlBtnVipBenefitClicked = null;


    public void Init () 
    {
        gridView.Init();
        InitString();

        AddList();
    }

    private void AddList()
    {
        // Assigning rather than adding means repeated Init calls replace the handler instead of
        // stacking it.
        UIEventListener.Get(btnBenefit.gameObject).onClick = OnBtnVipBenefit;
    }

    private void InitString()
    {
        lblTitle.text = DI18n.T("dialog.payment.title");

        lblLevelMax.text = DI18n.T("common.max_level");
        lblBenefit.text = DI18n.T("button.VIP");
    }

    public void SetVipLevel(int currentLevel, ulong currentLevelExp, int nextLevel, ulong nextLevelExp)
    {
        bool isMax = currentLevel == App.ProxyMgr.VIPProxy.MaxVIPLevel;
        lblCurVipLevel.text = currentLevel.ToString();

        objBuyMore.SetActive(!isMax);
        objMax.SetActive(isMax);

       

        // Experience still needed, e.g. 500 of 1200 gives "700". nextLevelExp is expected to be at
        // least currentLevelExp, since the ulong difference would otherwise wrap.
        string numStr = (nextLevelExp - currentLevelExp).ToString();   

        Dictionary<string, object> dicPar = new Dictionary<string, object>() {
            { "gold_count", numStr},
        };

        lblBuyMore.text = DI18n.T("dialog.vip.buy_more", dicPar)  + "[ffffff]VIP [fabb30]" + nextLevel.ToString();


        // Below the maximum the text reads current/next in two colours; at the maximum only the
        // max-level label is shown.
        if (currentLevel < App.ProxyMgr.VIPProxy.MaxVIPLevel) {
            lblVipExp.text = Utils.ToHtmlColor(currentExpColor) + currentLevelExp.ToString() + Utils.ToHtmlColor(nextLvlExpColor) + "/" + nextLevelExp.ToString();
        }
        else {
            lblVipExp.text = Utils.ToHtmlColor(currentExpColor) + DI18n.T("common.max_level");   
        }

        // Fill fraction, e.g. 600 of 1200 gives 0.5.
        proVipExp.value = (float)currentLevelExp / (float)nextLevelExp;
        lblNextVipLevel.text = nextLevel.ToString();
    }



    private void OnBtnVipBenefit(GameObject go)
    {
        if (hdlBtnVipBenefitClicked != null)
        {
            hdlBtnVipBenefitClicked();
        }
    }
}

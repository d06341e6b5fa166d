/// <summary>
/// Holds the widget references for the stamina purchase dialog, grouped into title info, VIP limit
/// increase, recovery time, promotion, buy and VIP upgrade sections. Init fills the fixed labels
/// and the tooltip with localized text from DI18n and sets the buy-count input's text and caret
/// colors. Counts, times and gold are not written here, so those labels keep their current content
/// until other code sets them.
/// </summary>
public class EnergyDialog : GUIDialog {
    public UnityEngine.GameObject objTitleInfo;// 标题下的信息层
    public UILabel lblTitle;
    public UILabel lblCanBuyTimes;

    public UnityEngine.GameObject objVipIncrease;//VIP增加上限
    public UISprite sprVipIcon;
    public UILabel lblVipIncreaseFront;
    public UILabel lblVipIncreaseLevel;
    public UILabel lblVipIncreaseEnd;
    
    public UILabel lblFixResumeTime;//文字精力恢复时间
    public UILabel lblResumeTime;   //精力恢复时间
    public TooltipBtn toolTipBtn;
    
    public UnityEngine.GameObject objPromotionGroup; //促销容器
    public UnityEngine.GameObject objBuyGroup; //购买体力的容器
    public UnityEngine.GameObject objVipGroup;//提升VIP
    
    public UIInput inputBuyCount;
    public UIButton btnAddCount;
    public UIButton btnReduceCount;
    public UIButton btnBuy;
    public UILabel lblBuy;
    public UILabel lblResumeFront;
    public UILabel lblResumeEnd;
    public UILabel lblResumeCount;
    public UILabel lblGold;
    
    public UILabel lblIncreaseVip;
    public UIButton btnIncreaseVip;
    public UILabel lblIncreaseDesc;
    
    public void Init() {
        this.lblTitle.text = DI18n.T("dialog.stamina.title");
        this.lblBuy.text = DI18n.T("button.buy");
        this.lblIncreaseVip.text = DI18n.T("button.upgrade_vip");
        this.lblIncreaseDesc.text = DI18n.T("dialog.stamina.no_stamina_tips");
        // The trailing space here and the leading space below keep these texts apart from whatever
        // is shown between them.
        this.lblResumeFront.text = DI18n.T("dialog.stamina.buy") + " ";
        this.lblResumeEnd.text = " " + DI18n.T("dialog.stamina.stamina");
        this.lblFixResumeTime.text = DI18n.T("dialog.stamina.recovery_time");
        // Runs after the recovery-time text is set, so the anchored layout is recomputed for the
        // new string's size.
        lblFixResumeTime.GetComponent<GUIAnchor>().ForceUpdateLayouts(true);
        this.toolTipBtn.msg = DI18n.T("hints.stamina");
        // UnityEngine.Color takes channels from 0 to 1, so each byte value is divided by 255. For
        // example, 248f / 255f is about 0.973.
        this.inputBuyCount.activeTextColor = new UnityEngine.Color(255f / 255f, 248f / 255f, 202f / 255f);
        this.inputBuyCount.caretColor = new UnityEngine.Color(255f / 255f, 248f / 255f, 202f / 255f);
    }
}

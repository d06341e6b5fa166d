/*
 * Draws one trade station grid cell from a TradeGood passed in by the dialog. A null good shows
 * the coming-soon text. Otherwise the cell shows the title, icon and amount, either the free
 * button or the gold button with its cost, and the result overlay chosen by the good's display
 * state. The trade button reports the stored resource through btnTradeClicked.
 */
using UnityEngine;

public class TradeStationItem : MonoBehaviour
{
    /// <summary>
    /// Set whenever a good is drawn; a null good leaves the previous value unchanged.
    /// </summary>
    private proto_structs.ResourceType _res_type;
    public GameObject content;
    public UILabel nodata_label;


    public UILabel title_label;
    public LoadTexture resource_icon;
    public UILabel amount_label;

    public GameObject free_btn;
    public GameObject buy_btn;
    public UILabel free_label;
    public UILabel buy_label;
    public GameObject cost_icon;
    public UILabel cost_label;

    public GameObject GetShow;
    public ParticleSystem GetShowEffect;
    public Animator icon_animator;
    public Animator crit_animator;
   
    public UILabel getResNum;
    public UILabel getcritNum;
    
    public BtnTradeClicked btnTradeClicked;

    public void UpdateItem(TradeStationDialog.TradeGood good, bool is_free)
    {
        if (good == null)
        {
            Utils.SetActive(content, false);
            Utils.SetActive(nodata_label.gameObject, true);
            nodata_label.text = DI18n.T("dialog.tap_resource.coming_soon");
        }
        else
        {
            Utils.SetActive(content, true);
            Utils.SetActive(nodata_label.gameObject, false);

            _res_type = good.res_type;
            title_label.text = good.title;
            resource_icon.spriteName = good.icon_name;
            amount_label.text = string.Format("[c4b596]{0}[-] [f0c067]{1}[-]", DI18n.T("common.get"), good.amount.ToString());
            // The free button and the gold button with its cost icon are mutually exclusive, both
            // chosen by the dialog's is_free.
            if (is_free)
            {
                Utils.SetActive(free_btn, true);
                Utils.SetActive(buy_btn, false);
                free_label.text = DI18n.T("button.free_tap_resource");

                Utils.SetActive(cost_icon.gameObject, false);
            }
            else
            {
                Utils.SetActive(free_btn, false);
                Utils.SetActive(buy_btn, true);
                buy_label.text = DI18n.T("button.tap_resource");

                Utils.SetActive(cost_icon.gameObject, true);
                cost_label.text = good.cost.ToString();
                
            }

            // Waitting plays the animated result, Showing shows the same numbers without
            // animation, and Ended hides the overlay.
            if (good.resultShowStatus == TradeStationDialog.TradeGood.ResultShowStatus.Waitting)
            {
                this.ShowGetWithEffect(good.amount, good.multiple);
            }
            else if (good.resultShowStatus == TradeStationDialog.TradeGood.ResultShowStatus.Showing)
            {
                ShowGet(good.amount, good.multiple);
            }
            else if (good.resultShowStatus == TradeStationDialog.TradeGood.ResultShowStatus.Ended)
            {
                Utils.SetActive(GetShow, false);
            }
        }
    }

    public void OnBtnTradeClicked()
    {
        if (btnTradeClicked != null)
        {
            btnTradeClicked(_res_type);
        }
    }

    /// <summary>
    /// Shows "+amount", and "x" with the multiple only when multiple is above 1; for example, 500
    /// and 3 give "+500" and "x3", while multiple 1 clears the crit label.
    /// </summary>
    public void ShowGet(uint amount, int multiple)
    {
        Utils.SetActive(GetShow, true);
        getResNum.text = "+"+amount.ToString();
        if (multiple > 1)
        {
            getcritNum.text = "x" + multiple.ToString();
        }
        else
        {
            getcritNum.text = string.Empty;
        }
    }

    /// <summary>
    /// Both animations restart at normalized time 0, so a repeated draw replays them from the
    /// start; the multiplier animation plays only when multiple is above 1.
    /// </summary>
    public void ShowGetWithEffect(uint amount, int multiple)
    {
        ShowGet(amount, multiple);
        icon_animator.Play("ani_Icon_baoxiang", 0, 0.0f);
        if (multiple > 1)
        {
            crit_animator.Play("ani_multiplelabel", 0, 0.0f);
        }
        GetShowEffect.Play();
    }

    /// <summary>
    /// Returns the localised name of food, silver or wood, or an empty string for any other type.
    /// </summary>
    string GetResourceName(proto_structs.ResourceType _type)
    {
        switch (_type)
        {
            case proto_structs.ResourceType.RES_FOOD:
                return DI18n.T("common.food");
            case proto_structs.ResourceType.RES_SILVER:
                return DI18n.T("common.silver");
            case proto_structs.ResourceType.RES_WOOD:
                return DI18n.T("common.wood");
        }
        return string.Empty;
    }

    public delegate void BtnTradeClicked(proto_structs.ResourceType res_type);
}

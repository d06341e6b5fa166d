/*
 * Fills a confirmation dialog for consuming one item and reports the player's choice through
 * hdlUse. Init picks one of two button groups based on the owned count: a use group that shows the
 * count, or a buy-and-use group that shows the shop price. Update marks the price anchor dirty
 * once more a little later. The button methods invoke hdlUse with false for use and true for
 * buy-and-use.
 */
using System;
using UnityEngine;
using proto_structs;

public class ItemConsumeDialog : GUIDialog
{
    public UILabel lblConfirm;

    public LoadTexture texItemIcon;
    public UILabel lblItemName;
    public UISprite sprItemQuatity;

    public UILabel lblOwn;
    public UILabel lblUse;
    public GameObject useGroup;
    public Color FixOwnColor;
    public Color OwnColor;

    public UILabel lblBuyAndUse;
    public UILabel lblPrice;
    public GUIAnchor anchPrice;
    public GameObject buyAndUseGroup;
    public Color DefaultColorWhenOff;
    public Color OffPriceColor;

    /// <summary>
    /// The frame on which Update marks the price anchor dirty again. The value -1 leaves it idle
    /// until the buy branch of Init sets it.
    /// </summary>
    private int m_refreshFrameCount = -1;
    public Action<bool> hdlUse;

    public void Init(int itemCount, GDSKit.shop _shop, GDSKit.item _item, string confirm, string useStr, string buyAndUseStr)
	{
        lblConfirm.text = confirm;
        lblConfirm.GetComponent<GUIAnchor>().SetDirty();

		texItemIcon.spriteName = _item.item_icon;
		sprItemQuatity.color = Utils.getQualityColor(_item.item_quality);
		lblItemName.text = ItemVO.getName(_item);
        lblItemName.GetComponent<GUIAnchor>().SetDirty();

        // A count of zero or less selects the buy-and-use group, so the shop argument is only read
        // in that branch.
        if (itemCount > 0)
        {
            useGroup.gameObject.SetActive(true);
            buyAndUseGroup.gameObject.SetActive(false);

            lblUse.text = useStr;
            lblUse.GetComponent<GUIAnchor>().SetDirty();

            lblOwn.text = Utils.ToHtmlColor(FixOwnColor) + DI18n.T("common.own") + ": " + Utils.ToHtmlColor(OwnColor) + itemCount.ToString();
            lblOwn.GetComponent<GUIAnchor>().SetDirty();
        }
        else
        {
            useGroup.gameObject.SetActive(false);
            buyAndUseGroup.gameObject.SetActive(true);

            lblBuyAndUse.text = buyAndUseStr;
            lblBuyAndUse.GetComponent<GUIAnchor>().SetDirty();

            // For off_price 80 and default_price 100, the label shows 100 struck through in
            // DefaultColorWhenOff, followed by 80 in OffPriceColor. An equal or higher off price
            // shows the default price alone.
            if (_shop.off_price < _shop.default_price)
            {
                lblPrice.text = Utils.ToHtmlColor(DefaultColorWhenOff) + "[s]" + _shop.default_price + "[/s] " + Utils.ToHtmlColor(OffPriceColor) + _shop.off_price.ToString();
            }
            else
            {
                lblPrice.text = _shop.default_price.ToString();
            }

            lblPrice.GetComponent<GUIAnchor>().SetDirty();
            // Schedules one extra anchor refresh two frames later. Update compares for equality,
            // so the refresh fires on a single frame only.
            m_refreshFrameCount = Time.frameCount + 2;
        }
	}

    void Update()
    {
        if(m_refreshFrameCount == Time.frameCount)
        {
            anchPrice.GetComponent<GUIAnchor>().SetDirty();
        }
    }
    
    public void OnBtnUse()
    {
        // The handler is optional; without one, clicks do nothing.
        if (hdlUse != null)
            hdlUse(false);
    }

    public void OnBtnUseAndBuy()
    {
        if (hdlUse != null)
            hdlUse(true);
    }
}

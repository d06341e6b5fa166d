/*
 * Shows one repair item row and passes its button clicks to whoever set the handler fields.
 * SetData chooses between a use group, when the player holds the item, and a buy-and-use group
 * with the shop price, deciding by the live inventory count rather than the stored one. Clicking
 * the row opens the item info dialog.
 */
using UnityEngine;
using System;
using proto_structs;

public class CityDefenseRepairItem : MonoBehaviour
{
    public UILabel lblTitle;
    public LoadTexture texIcon;
    public UISprite sprQuality;
    public Transform contengBg;

    public GameObject objUseGroup;
    public UILabel lblFixOwn;
    public UILabel lblOwnCount;
    public UILabel lblUse;

    public GameObject objBuyGroup;
    public UILabel lblBuyAndUse;
    public UILabel lblPrice;

    public Color DefaultColorWhenOff;
    public Color OffPriceColor;

    private ItemVO m_Item;

    public Action<ItemVO> hdlBtnBuyClicked;
    public Action<ItemVO> hdlBtnUseClicked;

    public void SetData(ItemVO itemVO)
    {
        m_Item = itemVO;
        lblTitle.text = m_Item.name;
        texIcon.spriteName = m_Item.item.item_icon;
        sprQuality.color = Utils.getQualityColor(m_Item.item.item_quality);

        // The live proxy count decides the branch, so a row built with a stale count still shows
        // the current state.
        int count = App.ProxyMgr.PlayerItemProxy.GetItemCount(m_Item.item.item_name);
        if (count > 0)
        {
            objUseGroup.SetActive(true);
            objBuyGroup.SetActive(false);

            lblFixOwn.text = DI18n.T("common.own") + ": ";
            // Anchors, where attached, are marked dirty after each text change to these labels.
            if (lblFixOwn.GetComponent<GUIAnchor>() != null)
            {
                lblFixOwn.GetComponent<GUIAnchor>().SetDirty();
            }

            lblOwnCount.text = UILabel.FormateNumberText(count.ToString(), UILabel.NumShowType.Full);
            if (lblOwnCount.GetComponent<GUIAnchor>() != null)
            {
                lblOwnCount.GetComponent<GUIAnchor>().SetDirty();
            }
            lblUse.text = DI18n.T("button.use");

        }
        else
        {
            objUseGroup.SetActive(false);
            objBuyGroup.SetActive(true);

            lblBuyAndUse.text = DI18n.T("button.buy_and_use");
            // With a default price of 100 and an off price of 80, the label shows 100 struck
            // through in one color, then 80 in the other; an equal or higher off price shows only
            // the default. This branch reads the shop entry, which only shop-built items carry.
            if (m_Item.shop.off_price < m_Item.shop.default_price)
            {
                lblPrice.text = Utils.ToHtmlColor(DefaultColorWhenOff) + "[s]" + m_Item.shop.default_price + "[/s]  " + Utils.ToHtmlColor(OffPriceColor) + m_Item.shop.off_price.ToString();
            }
            else
            {
                lblPrice.text = m_Item.shop.default_price.ToString();
            }
            if (lblPrice.GetComponent<GUIAnchor>() != null)
            {
                lblPrice.GetComponent<GUIAnchor>().SetDirty();
            }
            m_refreshFrame = Time.frameCount + 2;
        }
    }

    public void OnBtnBuyClicked()
    {
        hdlBtnBuyClicked(m_Item);
    }

    public void OnBtnUseClicked()
    {
        hdlBtnUseClicked(m_Item);
    }

    public void OnItemClicked()
    {
        // Opens item info for a single unit of this row's item.
        DropItemVO vo = DropItemVO.CreatDropItemVO(ItemType.ITEM_NORMAL, m_Item.item.item_name,1,DropItemVO.DropStyle.CountBelowIcon,true,false);
        App.GUIMgr.OpenDialog(GUIDialogId.ItemInfo, vo);
    }

    /// <summary>
    /// Starts at -1; the buy branch of SetData sets it two frames past the current frame.
    /// </summary>
    int m_refreshFrame = -1; 
}

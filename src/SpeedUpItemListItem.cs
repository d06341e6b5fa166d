/*
 * Renders one row of a speed-up item list from an ItemVO and forwards its button clicks to
 * handlers set by the owner. SetData reads the player's stock of the item to choose between a use
 * group with the owned count and a buy-and-use group with the shop price. It then sizes the row
 * for an optional group header. The click methods pass the stored item to hdlBtnUseClicked or
 * hdlBtnBuyClicked, or open an item info dialog for it.
 */
using System;
using UnityEngine;
using proto_structs;
using GDSKit;

public class SpeedUpItemListItem : MonoBehaviour
{
    public UILabel lblTitle;
    public LoadTexture texIcon;
    public UISprite sprQuality;

    public UILabel lblGroupTitle;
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

    /// <summary>
    /// Row heights supplied by SetData: height_1 is used without a group header and height_2 with
    /// one.
    /// </summary>
    private float height_2;
    private float height_1;
    private int m_refreshFrame = -1;
    private ItemVO m_Item;
    /// <summary>
    /// Static offsets for the content background. pos_2 moves it 50 units down to make room for the
    /// header, and pos_1 keeps it at the origin.
    /// </summary>
    private static Vector3 pos_1 = new Vector3(0, 0, 0);
    private static Vector3 pos_2 = new Vector3(0, -50, 0);
    public Action<ItemVO> hdlBtnBuyClicked;
    public Action<ItemVO> hdlBtnUseClicked;
    /// <summary>
    /// Must be called before any click method, since those use the item stored here.
    /// </summary>
    public void SetData(ItemVO itemVO, string title, float height1, float height2)
    {
        height_1 = height1;
        height_2 = height2;
        m_Item = itemVO;
        lblTitle.text = m_Item.name;
        texIcon.spriteName = m_Item.item.item_icon;
        sprQuality.color = Utils.getQualityColor(m_Item.item.item_quality);
        // Stock is looked up by item name on each call, so calling SetData again refreshes the row
        // after the count changes.
        int itemInstackCount = App.ProxyMgr.PlayerItemProxy.GetItemCount(m_Item.item.item_name);
        if (itemInstackCount > 0)
        {
            objUseGroup.SetActive(true);
            objBuyGroup.SetActive(false);

            lblFixOwn.text = DI18n.T("common.own") + ": ";
            // Anchors are optional on these labels, so each one is null-checked before being
            // marked dirty.
            if (lblFixOwn.GetComponent<GUIAnchor>() != null)
            {
                lblFixOwn.GetComponent<GUIAnchor>().SetDirty();
            }

            lblOwnCount.text = UILabel.FormateNumberText(itemInstackCount.ToString(), UILabel.NumShowType.Full);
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
            // This uses the same price rule as the consume dialog. A lower off_price shows the
            // default price struck through, followed by the discounted one; otherwise only the
            // default price is shown.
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

        // Any non-null title shows the header, applies height2 and shifts the background down. A
        // null title hides the header and restores height1 and the origin position.
        if (title != null)
        {
            Utils.SetActive(lblGroupTitle.gameObject, true);
            lblGroupTitle.text = title;
            if (this.gameObject.GetComponent<GUIAnchor>() != null)
            {
                this.gameObject.GetComponent<GUIAnchor>().Height = height_2;
            }

            contengBg.localPosition = SpeedUpItemListItem.pos_2;
        }
        else
        {
            Utils.SetActive(lblGroupTitle.gameObject, false);
            if (this.gameObject.GetComponent<GUIAnchor>() != null)
            {
                this.gameObject.GetComponent<GUIAnchor>().Height = height_1;
            }

            contengBg.localPosition = SpeedUpItemListItem.pos_1;
            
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
        // Builds a display item from the item's name with count 1, which the info dialog receives
        // as its argument.
        DropItemVO dropItem = DropItemVO.CreatDropItemVO(ItemType.ITEM_NORMAL, m_Item.item.item_name, 1, DropItemVO.DropStyle.CountBelowIcon, true, false);
        App.GUIMgr.OpenDialog(GUIDialogId.ItemInfo, dropItem);
    }
}

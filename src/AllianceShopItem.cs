/*
 * Fills one alliance shop row from a shop table entry and the player's purchase record, then turns
 * a buy click into a purchase request. SetData must run before OnBuyClick, because it stores the
 * table entry, the display VO and the remaining capacity that the click handler reads. A click
 * first checks contribution points. It then either opens a quantity dialog or buys a single unit
 * through PlayerItemProxy.
 */
using UnityEngine;
using System.Collections.Generic;
using proto_structs;

public class AllianceShopItem : MonoBehaviour{


    public UIButton btnBuy;
    public UILabel lblName;
    public UILabel lblCap;
    public UILabel lblOwn;
    public UILabel lblAllianceLv;
    public UILabel lblPrice;
    public UILabel lblBtnBuy;
    public GameObject parentDropItem;
    public GameObject itemTmp;

    /// <summary>
    /// Icon view created from itemTmp on the first SetData and reused by later calls, so rebinding
    /// the row does not add another child under parentDropItem.
    /// </summary>
    DropItem item;


    GDSKit.alliance_shop _itemGds;
    AllianceBuyRecord _record;
    DropItemVO _vo;
    int _capacity;



    public void SetData(GDSKit.alliance_shop itemGds, AllianceBuyRecord record)
    {
        if(item == null)
        {
            GameObject go = GameObject.Instantiate(itemTmp) as GameObject;
            go.SetActive(true);
            Utils.AddChildAndReset(parentDropItem, go);
            item = go.GetComponent<DropItem>();
        }
        _itemGds = itemGds;
        _record = record;

        DropItemVO vo = DropItemVO.CreatDropItemVO((proto_structs.ItemType)itemGds.ware_content.ware_type, itemGds.ware_content.ware_name, 1, DropItemVO.DropStyle.NoCount);
        _vo = vo;
        lblName.text = vo.name;
        lblName.color = Utils.getQualityColor(vo.quality);
        item.SetData(vo);

        // Remaining purchases are the table quantity minus what the record says was already
        // bought; a null record counts as none bought. Example: ware_quantity 5 and
        // record.quantity 2 give 3.
        int capacity = itemGds.ware_content.ware_quantity - (record == null ? 0 : record.quantity);
        _capacity = capacity;

        //alliance level limit
        AllianceInfo alliance = App.ProxyMgr.AllianceProxy.allianceInfo;
        // A player with no alliance info is treated as level 1, so only entries whose level limit
        // is at most 1 pass the check.
        uint allianceLv = alliance == null ? 1 : alliance.level;
        bool alllianceLvSatisfied = false;
        if (allianceLv >= itemGds.limit_alliance_level)
        {
            lblAllianceLv.gameObject.SetActive(false);
            lblCap.gameObject.gameObject.SetActive(true);
            lblCap.text = DI18n.T("dialog.alliance_shop.buy_enable") + ": " + capacity;
            alllianceLvSatisfied = true;
        }
        else
        {
            lblAllianceLv.gameObject.SetActive(true);
            lblCap.gameObject.SetActive(false);
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("alliance_level", itemGds.limit_alliance_level.ToString());
            lblAllianceLv.text = DI18n.T("dialog.alliance_shop.need_level", param);
        }
        lblOwn.text = DI18n.T("common.own") + ": " + vo.GetOwnCount();
        lblPrice.text = itemGds.ware_price.ToString();
        // The label reads bought whenever capacity is zero or below, whether or not the level
        // check passed.
        lblBtnBuy.text = capacity > 0 ? DI18n.T("button.buy") : DI18n.T("button.bought");

        // Buying needs both stock left and the alliance level limit met; otherwise the button
        // stays disabled.
        btnBuy.isEnabled = capacity > 0 && alllianceLvSatisfied;
    }
    public void OnBuyClick()
    {
		ulong ownContributionPoint = App.ProxyMgr.PlayerProxy.player.playerContributePoints;
		// Checked before anything else. On a shortfall no request is sent, and the dialog's go-to
		// action closes the city info view and opens the alliance view on the contribution menu.
		if (ownContributionPoint < (ulong)(_itemGds.ware_price * 1))
		{
			App.GUIMgr.OpenDialog(GUIDialogId.Confirmation, new Tupple<string, string, System.Action> (DI18n.T("errors.contribute.lack"), DI18n.T("button.go_to"),()=>
			{
				App.GUIMgr.MainChrome.CloseCityInfoView();
				App.GUIMgr.MainChrome.OpenEventMenu(new object[] { GUIViewId.AllianceView, null, false, AllianceFuncMenuId.Contribute});
			})
			);
			return;
		}

        // With more than one unit left the player picks a count in a dialog; with one or fewer the
        // purchase of a single unit goes straight out.
        if (_capacity > 1)
        {
            ItemOperationVO opVo = new ItemOperationVO();
            opVo.opType = ItemOperationType.Advance;
            opVo.ItemType = _itemGds.ware_content.ware_type;
            opVo.ItemName = _itemGds.ware_content.ware_name;
            opVo.PriceType = ItemPriceType.Contribution;
            opVo.Price = _itemGds.ware_price;
            opVo.DiscountPrice = _itemGds.ware_price;
            // The affordable count is integer division of points by price, then capped by
            // capacity. Example: 250 points, price 100 and capacity 3 give MaxCount 2.
            int remianBuy = (int)(ownContributionPoint / (ulong)_itemGds.ware_price);
            opVo.MaxCount = Mathf.Min(remianBuy, _capacity);
            opVo.Name = _vo.name;
            opVo.Desc = _vo.desc;
            opVo.OwnCount = _vo.GetOwnCount();
            // The count chosen in the dialog is sent as is; MaxCount is the only cap applied to it
            // here.
            opVo.OperationHandler = (opType, item, count, needCount) =>
            {
                App.ProxyMgr.PlayerItemProxy.BuyAllianceShopItem(_itemGds.ware_id, count);
            };
            App.GUIMgr.OpenDialog(GUIDialogId.ItemOperation, opVo);
        }
        else
        {
            App.ProxyMgr.PlayerItemProxy.BuyAllianceShopItem(_itemGds.ware_id, 1);
        }
    }
}

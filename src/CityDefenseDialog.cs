/*
 * Drives the city defense dialog, which shows current against maximum defense and switches between
 * a repair info panel and a list of repair items. InitView fills the fixed labels and forces a
 * first refresh, and UpdateCityDefense and UpdateViewSatus read the city proxy again each time
 * they run. The fast repair button swaps panels and then builds the item list from shop entries
 * and owned items of the city endurance type, which a ListView renders through pooled row objects.
 * Repair, buy-and-use and use clicks go outward through the public handler fields, so the owner of
 * the dialog must set them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using proto_structs;

public class CityDefenseDialog:GUIDialog
{
    public UILabel labelTitle;
    public LoadTexture IconBuilding;
    public UIProgressBar progressDefense;
    public UISprite defenseFore;
    public UILabel labelDefense;
    public UILabel labelRepairLeftTime;
    public GameObject repairInfoRoot;
    public UILabel labelDesc;
    public UIButton buttonRepair;
    public UILabel labelRepair;
    public UIButton buttonFastRepair;
    public UILabel labelFastRepair;
    public UILabel labelRepairNeedTime;

    public GameObject itemUseRoot;
    public ListView listView;
    public GameObject ListItemTmp;
    /// <summary>
    /// Holds rows the list has handed back, already hidden, for GetItem to reuse before any new
    /// instance is made.
    /// </summary>
    private Queue<GameObject> m_Pool = new Queue<GameObject>();

    public delegate void repairCallBack();
    public repairCallBack hdlRepairCallBack;
    public Action<ItemVO> hdlBtnBuyAndUseClicked;
    public Action<ItemVO> hdlBtnUseClicked;

    /// <summary>
    /// Backs the list view's count and row data, and is replaced as a whole by InitRepairItems.
    /// </summary>
    private List<ItemVO> listData = new List<ItemVO>();
    /// <summary>
    /// Opens on the repair info panel with the item list hidden, then refreshes with forceUpdate so
    /// the broken-status early return is skipped.
    /// </summary>
    public void InitView()
    {
        Utils.SetActive(repairInfoRoot, true);
        Utils.SetActive(itemUseRoot, false);

        labelTitle.text = DI18n.T("dialog.city_defence.repair");
        labelRepair.text = DI18n.T("button.outfire");
        labelFastRepair.text = DI18n.T("button.quick_repair");
        labelDesc.text = DI18n.T("dialog.city_defence.info");

        UpdateCityDefense(true);
    }

    public void UpdateCityDefense(bool forceUpdate = false)
    {
        // Without forceUpdate, a broken city leaves every widget as it was.
        if (!forceUpdate && App.ProxyMgr.CityProxy.GetCityStatus() == proto_structs.CityStatusType.CITYSTATUS_BROKEN)
        {
            return;
        }

        int city_now_defense = App.ProxyMgr.CityProxy.GetCityNowDefense();
        int city_max_defense = App.ProxyMgr.CityProxy.GetCityMaxDefense();
        labelDefense.text = city_now_defense.ToString() + "/" + city_max_defense.ToString();
        // The bar is filled with the missing share: 700 of 1000 gives a ratio of 0.7, a bar of 0.3
        // and green; 500 of 1000 gives yellow; anything below 0.4 is red.
        float imax = (float)city_now_defense / (float)city_max_defense;
        progressDefense.value = 1 - imax;
        if (imax >= 0.7f)
        {
            defenseFore.color = Utils.GetProgressGreenColor();
        }
        else if (imax >= 0.4f)
        {
            defenseFore.color = Utils.GetProgressYellowColor();
        }
        else
        {
            defenseFore.color = Utils.GetProgressRedColor();
        }

        // At or above maximum, all repair buttons and timers hide. Below maximum, a status other
        // than recovering or none matches no branch, so those widgets keep their previous
        // visibility.
        if (city_now_defense >= city_max_defense)
        {
            Utils.SetActive(buttonRepair.gameObject, false);
            Utils.SetActive(buttonFastRepair.gameObject, false);
			Utils.SetActive(labelRepairNeedTime.gameObject, false);
			Utils.SetActive(labelRepairLeftTime.gameObject, false);
        }
        else if (App.ProxyMgr.CityProxy.GetCityStatus() == CityStatusType.CITYSTATUS_RECOVERING)
        {
            Utils.SetActive(buttonRepair.gameObject, false);
            Utils.SetActive(buttonFastRepair.gameObject, true);
			Utils.SetActive(labelRepairNeedTime.gameObject, false);
			Utils.SetActive(labelRepairLeftTime.gameObject, true);

            // While recovering, only fast repair stays available, and the left-time label shows
            // the proxy's recover time.
            labelRepairLeftTime.text = TimeFormatter.FormatH2M2S2Trim(App.ProxyMgr.CityProxy.GetDefenseRecoverNeedTime());
        }
        else if (App.ProxyMgr.CityProxy.GetCityStatus() == CityStatusType.CITYSTATUS_NONE)
        {
            Utils.SetActive(buttonRepair.gameObject, true);
            Utils.SetActive(buttonFastRepair.gameObject, true);
			Utils.SetActive(labelRepairNeedTime.gameObject, true);
            labelRepairNeedTime.text = TimeFormatter.FormatH2M2S2Trim(App.ProxyMgr.CityProxy.GetDefenseRecoverNeedTime());
			Utils.SetActive(labelRepairLeftTime.gameObject, false);

        }
    }

    public void UpdateViewSatus()
    {
        int city_now_defense = App.ProxyMgr.CityProxy.GetCityNowDefense();
        int city_max_defense = App.ProxyMgr.CityProxy.GetCityMaxDefense();
        // Once defense reaches maximum, the item panel closes in favour of repair info; otherwise
        // an open item panel is rebuilt so owned counts are current. The defense view is then
        // refreshed with force in either case.
        if(city_now_defense>=city_max_defense)
        {
            Utils.SetActive(repairInfoRoot, true);
            Utils.SetActive(itemUseRoot, false);
        }
        else
        {
            if (itemUseRoot.activeSelf)
            {
                InitRepairItems();
            }
        }
        UpdateCityDefense(true);
    }

    public void InitRepairItems()
    {
        // Builds only while the item panel is showing, so callers that open it must activate
        // itemUseRoot first.
        if (!itemUseRoot.activeSelf)
            return;

        listView.getItemHandler = GetItem;
        listView.getItemCountHandler = GetItemCount;
        listView.returnItemHandler = ReturnItem;
        listView.getItemHeightHandler = GetItemHeight;
        listView.updateItemDataHandler = UpdateItemData;

        // Rebuilt on each call, so entries and counts follow the current inventory.
        listData = getItemList(PlayerItemType.ITEM_TYPE_CITY_ENDURANCE);

        listView.ReloadData();
    }

    /// <summary>
    /// Merges shop entries and owned items of one item type, keyed by item name, so an owned item
    /// that is also sold appears once, together with its shop data.
    /// </summary>
    private List<ItemVO> getItemList(PlayerItemType _useItemType)
    {
        Dictionary<string, ItemVO> itemDic = new Dictionary<string, ItemVO>();

        //build shop item
        GDSKit.shop.Find((obj) =>
        {
            GDSKit.item _item = GDSKit.item.GetInstance(obj.item_name);
            if (_item.item_type == (int)_useItemType)
            {
                ItemVO itemVO = new ItemVO();
                itemVO.item = _item;
                itemVO.shop = obj;
                itemVO.ownCnt = App.ProxyMgr.PlayerItemProxy.GetItemCount(obj.item_name);
                itemDic.Add(obj.item_name, itemVO);
            }
            return false;
        });

        foreach (KeyValuePair<string, int> pair in App.ProxyMgr.PlayerItemProxy.itemsDict)
        {
            GDSKit.item _item = GDSKit.item.GetInstance(pair.Key);
            if (_item.item_type != (int)_useItemType)
                continue;

            // Owned items already added from the shop are skipped; the rest get no shop entry and
            // take their count from the inventory dictionary.
            if (itemDic.ContainsKey(_item.item_name))
                continue;

            ItemVO itemVO = new ItemVO();
            itemVO.item = _item;
            itemVO.ownCnt = pair.Value;
            itemDic.Add(pair.Key, itemVO);
        }
        // The order follows the dictionary's enumeration, not shop or inventory order.
        List<ItemVO> result = new List<ItemVO>(itemDic.Values);
        return result;
    }

#region list delegates
    private GameObject GetItem(int index)
    {
        GameObject item = null;
        // Reuses a queued row when one exists, else clones the template; either way the row is
        // activated before the list takes it.
        if (m_Pool.Count > 0)
        {
            item = m_Pool.Dequeue();
        }
        else
        {
            item = (GameObject)Instantiate(ListItemTmp);
        }
        item.SetActive(true);
        return item;
    }

    private void ReturnItem(GameObject item, int index)
    {
        item.SetActive(false);
        m_Pool.Enqueue(item);
    }

    private void UpdateItemData(GameObject itemGo, int index)
    {
        // The handlers are reassigned on each bind because a pooled row may have shown another
        // item before.
        var itemVO = listData[index];
        var arrowVo = itemGo.GetComponent<CityDefenseRepairItem>();
        arrowVo.SetData(itemVO);
        arrowVo.hdlBtnBuyClicked = OnBtnBuyAndUseClicked;
        arrowVo.hdlBtnUseClicked = OnBtnUseClicked;
    }

    private int GetItemCount()
    {
        return listData.Count;
    }

    private float GetItemHeight(int index)
    {
        // Every row has the same fixed height, whatever the index.
        return 180f;
    }

#endregion
    public void OnBtnRepairClicked()
    {
        if (hdlRepairCallBack != null)
            hdlRepairCallBack();
    }

    public void OnBtnFastRepairClicked()
    {
        // The panel swap comes first because InitRepairItems returns at once while itemUseRoot is
        // inactive.
        Utils.SetActive(repairInfoRoot, false);
        Utils.SetActive(itemUseRoot, true);

        InitRepairItems();
    }

    private void OnBtnBuyAndUseClicked(ItemVO itemVO)
    {
        // Forwards the row's click to the dialog's owner through the public handler.
        hdlBtnBuyAndUseClicked(itemVO);
    }

    private void OnBtnUseClicked(ItemVO itemVO)
    {
        hdlBtnUseClicked(itemVO);
    }

}

/*
 * Shop window with tabbed sub views; each toggle in togTypes maps by position to a value of
 * ItemFilterType, and tab changes go out through hdlBtnFilterTypeSelected. Start hides all sub
 * views except the second, labels each toggle from its filter type, and shows lock buttons for the
 * mystery, alliance and arena shops based on player level, alliance membership and arena unlock.
 * InitSubView loads the black market view and then the arena view into their containers. The
 * alliance shop grid is set up once; later data only reloads it, with grid cells recycled through
 * a private pool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using proto_structs;
using UnityEngine;
using GDSKit;





public class ItemShopView : GUIView
{
    public ItemListView itemListView;
    public ItemFilterView itemFilterView;
    public UIToggle[] togTypes;
    public GameObject[] subViews;
    public GameObject blackMarketViewContainer;
    public GameObject arenaViewContainer;
    public GameObject btnArenaLock;
    public GameObject btnMysteryLock;
    public GameObject btnAllianceLock;
    public GameObject btnInventory;
    public BlackMarketShopView blackMarketView;
    /// <summary>
    /// Last filter set through SetSelectFilter; read after the black market view loads.
    /// </summary>
    private ItemFilterType mSelectType;
    public System.Action<ItemFilterType> hdlBtnFilterTypeSelected;
    public GameObject contentRoot;
    public GameObject loadingRoot;
    public GridView gvAllianceShopItems;
    public GameObject allianceShopItemTemplate;
    public UILabel lblAllianceCont;
    public UILabel lblAllianceShopInfo;
    public GameObject allianceInfo;
    public TooltipBtn tooltip;

    /// <summary>
    /// Inactive alliance shop cells kept for reuse by the grid handlers.
    /// </summary>
    private Queue<GameObject> _pool = new Queue<GameObject>();
    /// <summary>
    /// Latest buy-count records, read by the cell update handler and passed again by
    /// RefreshAllianceShopItems.
    /// </summary>
    private RpAllianceWareBuyTimes _allianceBuyTimes;
    private List<GDSKit.alliance_shop> _allianceItems;
    /// <summary>
    /// Set once the sorted item list and grid handlers exist, so later calls skip that setup.
    /// </summary>
    private bool _inited;

    void Start()
    {
        foreach (var child in subViews)
        {
            child.SetActive(false);
        }

        subViews[1].SetActive(true);
        Array ftvs = Enum.GetValues(typeof(ItemFilterType));
        for (int i = 0; i < togTypes.Length; i++)
        {
            var labels = togTypes[i].gameObject.GetComponentsInChildren<UILabel>(true);
            // Toggle i is labelled with the i-th declared ItemFilterType value, so toggle order
            // has to follow enum declaration order; a toggle past the enum count makes GetValue
            // throw IndexOutOfRangeException.
            ItemFilterType fType = (ItemFilterType)ftvs.GetValue(i);
            for (int j = 0; j < labels.Length; j++)
            {
                labels[j].text = ItemFilterVO.GetFilterTypeName(fType);
            }
        }
       UIEventListener.Get(allianceInfo).onClick = OnAllianceInfoClick;
       tooltip.msg = DI18n.T("hints.alliance_shop");
        SetlockState();
    }



    /// <summary>
    /// Finds the filter's position among the enum values, checks the toggle at that position,
    /// records the filter and raises the selection handler.
    /// </summary>
    public void SetSelectFilter(ItemFilterType selectFilterType)
    {
        Array ftvs = Enum.GetValues(typeof(ItemFilterType));
        int index = -1;
        for (int i = 0; i < ftvs.Length; i++)
        {
            if ((int)ftvs.GetValue(i) == (int)selectFilterType)
            {
                index = i;
                break;
            }
        }

        togTypes[index].value = true;
        mSelectType = selectFilterType;
        
        if (hdlBtnFilterTypeSelected != null)
        {
            hdlBtnFilterTypeSelected(selectFilterType);
        }
    }

    /// <summary>
    /// Reports the first checked toggle through the same position mapping and does nothing when
    /// none is checked; unlike SetSelectFilter, it leaves mSelectType unchanged.
    /// </summary>
    public void OnTypeToggleValueChanged()
    {
        int index = -1;
        for (int i = 0; i < togTypes.Length; i++)
        {
            if (togTypes[i].value)
            {
                index = i;
                break;
            }
        }

        if (index < 0)
        {
            return;
        }

        Array ftvs = Enum.GetValues(typeof(ItemFilterType));
        ItemFilterType fType = (ItemFilterType)ftvs.GetValue(index);

        if (hdlBtnFilterTypeSelected != null)
        {
            hdlBtnFilterTypeSelected(fType);
        }
    }



    private void OnMysteryLockClick(GameObject go)
    {
        int unlockPlayerLevel = (int)App.GDSMgr.Getfunction_unlock("mystery_shop").player_level;
        var d = new Dictionary<string, object>();
        d.Add("player_level", unlockPlayerLevel);
        App.GUIMgr.OpenConfirmation(DI18n.T("popup.blackmarket.need_level", d), null);
    }

    private void OnArenaLockClick(GameObject go)
    {
        int unlockPlayerLevel = App.ProxyMgr.ArenaProxy.GetUnlockPlayerLevel();
        var d = new Dictionary<string, object>();
        d.Add("unlock_level", unlockPlayerLevel);
        App.GUIMgr.OpenConfirmation(DI18n.T("popup.arena.locked", d), null);
    }

    private void OnAllianceLockClick(GameObject go)
    {        
        bool inShelter = false;
        if (inShelter)
        {
            //用户处于避难所，描述里补上“离开避难所”
            App.GUIMgr.OpenConfirmation(DI18n.T("popup.confirm_to_leave_alliance_1"), null);
        }
        else
        {
            // Clicks on the alliance lock lead to the join-alliance guide.
            App.ProxyMgr.PlayerProxy.GuideToJoinAlliance();
        }
        
    }
    
    private void OnAllianceInfoClick(GameObject go)
    {
       
    }

    public void InitSubView()
    {
        App.TaskMgr.Exec(InitSubViewCo());
    }

    /// <summary>
    /// Yields on the black market subview first and the arena subview after it.
    /// </summary>
    private IEnumerator InitSubViewCo()
    {
        yield return App.GUIMgr.AddSubviewCoroutine(this, blackMarketViewContainer, GUIViewId.BlackMarketShopView, Vector3.zero, (child) =>
        {
            blackMarketView = child.GetComponent<BlackMarketShopView>();

            // Turning an active child off and on runs its components' disable and enable
            // callbacks.
            child.gameObject.SetActive(false);
            child.gameObject.SetActive(true);

            // If MysteryShop was already selected before this view existed, the selection is
            // raised again so listeners can act on the loaded view.
            if (child != null && mSelectType == ItemFilterType.MysteryShop)
            {
                if (hdlBtnFilterTypeSelected != null)
                {
                    hdlBtnFilterTypeSelected(mSelectType);
                }
            }
        });

        yield return App.GUIMgr.AddSubviewCoroutine(this, arenaViewContainer, GUIViewId.ArenaShopView, Vector3.zero, null);
    }

    /// <summary>
    /// Labels are filled before the null check, so null data still shows content with updated
    /// labels but leaves the grid as it was.
    /// </summary>
    public void InitAllianceShoptGridView(RpAllianceWareBuyTimes allianceBuyTimes)
    {
        Utils.SetActive(contentRoot, true);
        Utils.SetActive(loadingRoot, false);
        
        lblAllianceCont.text = App.ProxyMgr.PlayerProxy.player.playerContributePoints.ToString();
        lblAllianceShopInfo.text = DI18n.T("dialog.alliance_shop.refresh_time");
        if (allianceBuyTimes == null) return;
        // After the first setup only the data is swapped and the grid reloaded; the item list and
        // handlers stay.
        if (_inited)
        {
            _allianceBuyTimes = allianceBuyTimes;
            gvAllianceShopItems.ReloadData();
            return;
        }

        _allianceBuyTimes = allianceBuyTimes;
        // The predicate accepts every row, so all alliance_shop entries are listed.
        _allianceItems = GDSKit.alliance_shop.Find((allianceShop) =>
        {   
            return true;
        });

        // Sorts ascending by required alliance level, then by ware_order. For example, levels 2
        // and 1 put the level 1 entry first, and equal levels with orders 5 and 3 put order 3
        // first.
        _allianceItems.Sort((x, y) =>
        {
            if (x.limit_alliance_level > y.limit_alliance_level){
                return 1;
            }
            else if (x.limit_alliance_level < y.limit_alliance_level){
                return -1;
            }
            return x.ware_order - y.ware_order;
        });

        gvAllianceShopItems.getItemCountHandler = () =>
        {
            return _allianceItems.Count;
        };

        gvAllianceShopItems.getItemHandler = (row, col) =>
        {
            GameObject go = null;
            if (_pool.Count > 0)
            {
                go = _pool.Dequeue();
            }
            else
            {
                go = GameObject.Instantiate(allianceShopItemTemplate) as GameObject;
            }

            go.SetActive(true);
            return go;
        };

        gvAllianceShopItems.updateItemDataHandler = (item, row, col) =>
        {
            // The cell position becomes a list index; the buy record is matched by ware_id and is
            // the default value when no record has that id.
            int index = gvAllianceShopItems.RowColToIndex(row, col);
            item.GetComponent<AllianceShopItem>().SetData(_allianceItems[index],
                _allianceBuyTimes.records.Find(r => (_allianceItems[index].ware_id == r.id)));
        };

        gvAllianceShopItems.returnItemHandler = (item, row, col) =>
        {
            item.SetActive(false);
            _pool.Enqueue(item);
        };

        _inited = true;
        gvAllianceShopItems.ReloadData();
    }

    /// <summary>
    /// Runs the init again with the stored data; after setup this only reloads the grid.
    /// </summary>
    public void RefreshAllianceShopItems()
    {
        InitAllianceShoptGridView(_allianceBuyTimes);
    }

    public void ShowAllianceShopLoading()
    {
        Utils.SetActive(contentRoot, false);
        Utils.SetActive(loadingRoot, true);
    }
    //大擂台，黑市
    public void SetlockState()
    {
        UIEventListener.Get(btnArenaLock).onClick = OnArenaLockClick;
        UIEventListener.Get(btnMysteryLock).onClick = OnMysteryLockClick;
        UIEventListener.Get(btnAllianceLock).onClick = OnAllianceLockClick;

        // Each lock button is shown while its feature is still locked.
        bool mysteryUnlock = App.ProxyMgr.PlayerProxy.player.level >= App.GDSMgr.Getfunction_unlock("mystery_shop").player_level;
        btnMysteryLock.SetActive(!mysteryUnlock);         
        btnAllianceLock.SetActive(!App.ProxyMgr.AllianceProxy.HasAlliance());
        btnArenaLock.SetActive(!App.ProxyMgr.ArenaProxy.HasUnLock());
    }
}

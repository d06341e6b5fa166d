/*
 * Shows a treasure mail report: the end time, whether a hijack brought rewards, the treasure tile
 * icon and coordinate, and the player's portrait, banner and coordinate. SetData drives four
 * refresh steps that reuse the views built by earlier calls. Reward icons are taken from two
 * per-grid queues that CollectItems refills at the start of each refresh. Treasure tile shells
 * come from ObjectPoolManager and are tracked in pool_gameobjects_ until OnRemove returns them.
 * SetCoordModel must run before the first SetData, because coordinates are cloned from that model.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TreasureReportView : GUIView
{

    private UnityEngine.GameObject battleCoordModel;

    private DropItem mHijickItem = null;
    private BattleReportCoord mTreasureCoord = null;
    private BattleReportCoord mPlayerCoord = null;
    private AllianceBanner mAlliBanner = null;

    public UILabel lblHeaderSubject;
    public UILabel lblHeaderGatherTime;
    public GameObject itemTarget;
    public UILabel lblTreasureInfo;
    public UILabel lblTreasureLevel;
    public UILabel lbltreasureBuildName;
    public Transform treasureIconTarget;
    public GameObject treasureCoordTarget;

    public UISprite sprPlayerIcon;
    public UISprite sprPlayerCamp;
    public UILabel lblPlayerName;
    public UILabel lblPlayerlevel;
    public GameObject bannerTarget;
    public GameObject playerCoordTarget;
    public UILabel lbFailInfo;
    public UIGrid group1;
    public UIGrid group2;
    public DropItem dropItemTemplate;
    public GameObject allianceBannerTemplate;
    public int maxNumPerLine = 8;



    /// <summary>
    /// Hidden reward items waiting for reuse: one queue for group1 and one for group2.
    /// </summary>
    Queue<DropItem> itemPool1 = new Queue<DropItem>();
    Queue<DropItem> itemPool2 = new Queue<DropItem>();
    /// <summary>
    /// Reward items now shown in each grid; CollectItems moves them back to the matching queue.
    /// </summary>
    List<DropItem> itemsGroup1 = new List<DropItem>();
    List<DropItem> itemsGroup2 = new List<DropItem>();
    
    /// <summary>
    /// Tile shells borrowed from ObjectPoolManager, keyed by pool name; a shell destroyed in
    /// RefreshTreasureInfo is removed from here first, so only live objects are returned.
    /// </summary>
    private Dictionary<string, GameObject> pool_gameobjects_ = new Dictionary<string , GameObject>();

    private void Start ()
    {
        lblTreasureInfo.text = DI18n.T ("report.treasure_detail");
    }

    public void SetCoordModel (GameObject model)
    {
        this.battleCoordModel = model;
    }

    public void OnRemove ()
    {
        // Each borrowed shell goes back to ObjectPoolManager under the key it was taken with.
        var enumerator = pool_gameobjects_.GetEnumerator ();
        while (enumerator.MoveNext ())
        {
            ObjectPoolManager.Instance ().ReturnObject (enumerator.Current.Key, enumerator.Current.Value);
        }
        pool_gameobjects_.Clear ();
    }

    public void SetData (MailVo mailVO)
    {
        RefreshHeader (mailVO.ReportContent.treasureContent);
        RefreshHijackInfo (mailVO.ReportContent.treasureContent);
        RefreshTreasureInfo (mailVO.ReportContent.treasureContent);
        // The player coordinate comes from the report's from position, not from the player's info.
        Coord atkCoord = new Coord ((int)mailVO.ReportContent.treasureContent.fromX, (int)mailVO.ReportContent.treasureContent.fromY);
        RefreshPlayerInfo (mailVO.ReportContent.treasureContent.playerInfo, atkCoord);
    }

    private void RefreshHijackInfo (proto_structs.TreasureReportContent _treasureReport,bool isWin = false)
    {
        // Items from the previous report are hidden and queued, so they can be reused for the new
        // rewards.
        CollectItems ();
        bool isHijack = false;
        // A hijack counts as successful only when its item list has at least one entry; a null
        // hijack info, a null list or an empty list all show the failure text.
        if (_treasureReport.hijackInfo == null || _treasureReport.hijackInfo.itemList == null || _treasureReport.hijackInfo.itemList.Count <= 0)
        {
            lblHeaderSubject.text = DI18n.T ("report.treasure_fail");
        } else
        {
            lblHeaderSubject.text = DI18n.T ("report.treasure_success");
            isHijack = true;
        }
        if (! isHijack)
        {
            lbFailInfo.gameObject.SetActive (true);
            lbFailInfo.text = DI18n.T ("report.treasure_fail.reason");
        } else
        {
            lbFailInfo.gameObject.SetActive (false);
            // Entries with the same name and type are merged first, so the count here is of
            // distinct rewards.
            List<proto_structs.Reward> mergerRewards = MergerReward (_treasureReport.hijackInfo.itemList);
            int currReward = mergerRewards.Count;
            // Up to maxNumPerLine rewards fill group1 and the rest go into group2. The second loop
            // runs at most maxNumPerLine times, so rewards past 2 × maxNumPerLine are not shown.
            // With 11 rewards and 8 per line, group1 gets 8 and group2 gets 3.
            if (currReward > maxNumPerLine)
            {
                
                for (int i = 0; i < maxNumPerLine; i++)
                {
                    DropItem item = SwapnItem (1);
                    GameObject gameObject = item.gameObject;
                    gameObject.SetActive (true);
                    gameObject.name = "item" + i.ToString ();
                    itemsGroup1.Add (item);
                    DropItemVO vo = DropItemVO.CreatDropItemVO (mergerRewards [i], DropItemVO.DropStyle.CountBelowIcon , true ,false);
                    vo.isShowName = false;
                    vo.isShowCount = true;
                    item.SetData (vo);
                    Utils.AddChildAndReset (group1.gameObject, item.gameObject, false, true);
                }
                for (int i = 0; i < maxNumPerLine; i++)
                {
                    // With 11 rewards this stops at i = 3, since 3 + 8 ≥ 11.
                    if (i + maxNumPerLine >= currReward)
                    {
                        break;
                    }
                    DropItem item = SwapnItem (2);
                    GameObject gameObject = item.gameObject;
                    gameObject.SetActive (true);
                    gameObject.name = "item" + i.ToString ();
                    itemsGroup2.Add (item);
                    
                    DropItemVO vo = DropItemVO.CreatDropItemVO (mergerRewards [i + maxNumPerLine], DropItemVO.DropStyle.CountBelowIcon, true ,false);
                    vo.isShowName = false;
                    vo.isShowCount = true;
                    item.SetData (vo);
                    Utils.AddChildAndReset (group2.gameObject, item.gameObject, false, true);
                }
                // Both grids are told to re-lay out their children after the items change.
                group1.repositionNow = true;
                group2.repositionNow = true;
            } else
            {
                for (int i = 0; i < currReward; i++)
                {
                    DropItem item = SwapnItem (1);
                    GameObject gameObject = item.gameObject;
                    gameObject.SetActive (true);
                    gameObject.name = "item" + i.ToString ();
                    itemsGroup1.Add (item);
                    DropItemVO vo = DropItemVO.CreatDropItemVO (mergerRewards [i], DropItemVO.DropStyle.CountBelowIcon, true, false);
                    vo.isShowName = false;
                    vo.isShowCount = true;
                    item.SetData (vo);
                    Utils.AddChildAndReset (group1.gameObject, item.gameObject, false, true);
                }
                group1.repositionNow = true;
            }
        }
    }

    /// <summary>
    /// Hiding happens before queueing, so a reused item stays invisible until SwapnItem's caller
    /// activates it.
    /// </summary>
    private void CollectItems ()
    {
        for (int i = 0; i < itemsGroup1.Count; i++)
        {
            DropItem target = itemsGroup1 [i];
            target.gameObject.SetActive (false);
            itemPool1.Enqueue (target);
        }
        for (int i = 0; i < itemsGroup2.Count; i++)
        {
            DropItem target = itemsGroup2 [i];
            target.gameObject.SetActive (false);
            itemPool2.Enqueue (target);
        }
        itemsGroup1.Clear ();
        itemsGroup2.Clear ();
        
    }

    /// <summary>
    /// Returns a queued item from the given group's pool, or a new clone of dropItemTemplate when
    /// that queue is empty. Callers pass only 1 or 2.
    /// </summary>
    private DropItem SwapnItem (int groupIndex)
    {
        Queue<DropItem> pool = null;
        if (groupIndex == 1)
        {
            pool = itemPool1;
        } else if (groupIndex == 2)
        {
            pool = itemPool2;
        }
        
        DropItem target = null;
        if (pool.Count > 0)
        {
            target = pool.Dequeue ();
        } else
        {
            target = (DropItem)GameObject.Instantiate (dropItemTemplate);
        }
        return target;
    }


    private void RefreshHeader (proto_structs.TreasureReportContent treasureReport)
    {
        // endAt is cast to ulong and shown as a UTC timestamp string.
        lblHeaderGatherTime.text = TimeFormatter.TimeStampToUTC ((ulong)treasureReport.endAt) ;
    }
    
    private void RefreshPlayerInfo (proto_structs.RpPlayerInfo playerInfo, Coord c)
    {
        // The coordinate widget is created and parented once, then given fresh data on every call.
        if (mPlayerCoord == null)
        {
            mPlayerCoord = CreateCoord ();
            Utils.AddChildAndReset (playerCoordTarget, mPlayerCoord.gameObject, true ,true);
        }
        
        string allianceTag = string.Empty;
        // The banner is cloned only the first time an alliance player appears; later players
        // without an alliance hide it. The "[TAG]" prefix is added only when there is an alliance.
        if (AllianceProxy.HasAlliance (playerInfo.allianceId))
        {
            if (mAlliBanner == null)
            {
                GameObject obj = GameObject.Instantiate (allianceBannerTemplate) as GameObject;
                mAlliBanner = obj.GetComponent<AllianceBanner> ();
                Utils.AddChildAndReset (bannerTarget.gameObject, mAlliBanner.gameObject, true, true);
            }
            mAlliBanner.SetFlagStr (playerInfo.allianceFlag);
            mAlliBanner.gameObject.SetActive (true);
            allianceTag = "[" + playerInfo.allianceTag + "]";
        }
        else if (mAlliBanner != null)
        {
            mAlliBanner.gameObject.SetActive (false);
        }
        mPlayerCoord.SetData (c);
        mPlayerCoord.SetFontSize (false);
        lblPlayerName.text = allianceTag + playerInfo.playerName;
        lblPlayerlevel.text = playerInfo.playerLevel.ToString ();
        sprPlayerIcon.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName (PlayerIconType.Head, playerInfo.playerIcon);
        // The camp enum value is cast to an index into RankListProxy.CampIcon.
        sprPlayerCamp.spriteName = RankListProxy.CampIcon [(int)playerInfo.camp];
    }
    
    private void RefreshTreasureInfo (proto_structs.TreasureReportContent treasureReport)
    {
        Coord tresareCoord = new Coord ((int)treasureReport.X , (int)treasureReport.Y);
        MapTileVO mapTile = App.ProxyMgr.MapProxy.GetTile (tresareCoord);
        
        int tresareId = treasureReport.tid;
        string buildName = string.Empty;
        // The tile shell's pool key comes from the treasure id; for example, id 3 gives
        // "maptile_treasure_3".
        buildName = "maptile_treasure_" + tresareId.ToString ();
        bool isNewTresure = true;
        // The anchor holds at most one shell. A shell with the same key is kept; a different one
        // is removed from the dictionary and destroyed, not returned to the pool.
        if (treasureIconTarget.childCount > 0)
        {
            Transform child = treasureIconTarget.GetChild (0);
            if (child.name != buildName)
            {
                pool_gameobjects_.Remove (child.name);
                GameObject.Destroy (child.gameObject);
            } else
            {
                isNewTresure = false;
            }
        }
        if (isNewTresure)
        {
            // Only treasure shells have their camp icon hidden; other shells are added as they
            // are.
            MapTileShellBase shell = ObjectPoolManager.Instance ().GetObject (buildName).GetComponent<MapTileShellBase> ();
            MapTileTreasureShell treasureShell = shell.gameObject.GetComponent<MapTileTreasureShell>();
            if(treasureShell != null)
                treasureShell.HideCampIcon();
            
            shell.name = buildName;
            Utils.MatchSortingOrder (1, shell.gameObject);
            Utils.AddChildAndReset (treasureIconTarget.gameObject, shell.gameObject, true, true);
            // Adding is safe from duplicate keys, because the only tracked shell was either reused
            // or removed above.
            pool_gameobjects_.Add (buildName, shell.gameObject);
        }
        // The coordinate is created on first use and filled for every report.
        if (mTreasureCoord == null)
        {
            mTreasureCoord = CreateCoord ();
            Utils.AddChildAndReset (treasureCoordTarget, mTreasureCoord.gameObject, true,true);
            mTreasureCoord.SetFontSize (false);
        }
        mTreasureCoord.SetData (new Coord ((int)treasureReport.X, (int)treasureReport.Y));
        
        // The display name is looked up under the key "treasure.<id>.name".
        lbltreasureBuildName.text = DI18n.T ("treasure." + tresareId + ".name");
        
        lbltreasureBuildName.GetComponent<GUIAnchor> ().SetDirty ();
    }
    
    /// <summary>
    /// Clones the coordinate model without parenting it; each caller attaches it to its own target.
    /// Its click handler closes the report dialog and moves the map to the clicked coordinate.
    /// </summary>
    private BattleReportCoord CreateCoord ()
    {
        BattleReportCoord coord;
        GameObject model = GameObject.Instantiate (battleCoordModel) as GameObject;
        model.SetActive (true);
        coord = model.GetComponent<BattleReportCoord> ();
        coord.onClickHandler = delegate(Coord c) {
            App.GUIMgr.MainChrome.consoleMenu.OnExpandClick();
            GUIMgr.GUIDialogCloseRequest request = new GUIMgr.GUIDialogCloseRequest ();
            request.dialogId = GUIDialogId.Report;
            request.ignoreCloseCallback = true;
            App.GUIMgr.CloseDialog (request);
            App.GUIMgr.MainChrome.ResumeFromHide ();
            App.ProxyMgr.MapProxy.MoveTo (c);
        };
        return coord;
    }

    /// <summary>
    /// Groups rewards by name plus type and sums their num. For example, gold 5, gold 3 and wood 2
    /// become gold 8 and wood 2. Each group gets a fresh Reward object, so the input rewards'
    /// counts are never changed. A null list yields an empty list.
    /// </summary>
    private List<proto_structs.Reward> MergerReward (List<proto_structs.Reward> rewards)
    {
        if (rewards == null)
        {
            return new List<proto_structs.Reward> ();
        }
        Dictionary<string , proto_structs.Reward> dict = new Dictionary<string, proto_structs.Reward> ();
        for (int i = 0; i < rewards.Count; i++)
        {
            string key = rewards[i].name + rewards[i].type.ToString();
            if(!dict.ContainsKey(key))
            {
                proto_structs.Reward reward = new proto_structs.Reward();
                reward.name = rewards[i].name;
                reward.num = rewards[i].num;
                reward.type = rewards[i].type;
                dict.Add(key , reward);
            }
            else
            {
                dict[key].num = dict[key].num + rewards[i].num;
            }
        }
        List<proto_structs.Reward> result = new List<proto_structs.Reward>(dict.Values);
        return result;
    }
}

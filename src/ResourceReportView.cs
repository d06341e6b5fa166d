/*
 * Fills a gathering report panel from a mail: the gathering time, the time spent and the amount
 * taken, the look, level, name and coordinate of the resource tile, and the gathering player's
 * identity and coordinate. SetData hands the same gather content to four refresh steps in turn.
 * The drop item, the coordinate widgets and the banner are created on first use and reused by
 * later SetData calls. Tile looks are taken from ObjectPoolManager and recorded in
 * pool_gameobjects_ so that OnRemove can give them back. SetCoordModel has to run before the first
 * SetData, because CreateCoord clones battleCoordModel.
 */
using System;
using System.Collections.Generic;
using GDSKit;
using proto_structs;
using UnityEngine;

public class ResourceReportView : GUIView
{
    public UILabel lblHeaderSubject;
    public UILabel lblHeaderGatherTime;

    /// <summary> 掠夺Item容器 </summary>
    public GameObject itemTarget;

    public UILabel lblFixHijackTime;
    public UILabel lblHijackTime;

    /// <summary> 采集信息标签 </summary>
    public UILabel lblResourceInfo;

    /// <summary> 建筑等级 </summary>
    public UILabel lblResourceLevel;

    /// <summary> 采集信息建筑名称 </summary>
    public UILabel lblResourceBuildName;

    /// <summary> 资源外观容器 </summary>
    public Transform resourceIconTarget;

    /// <summary> 资源坐标容器 </summary>
    public GameObject resourceCoordTarget;

    public UISprite sprPlayerIcon;
    public UISprite sprPlayerCamp;
    public UILabel lblPlayerName;
    public UILabel lblPlayerlevel;
    public GameObject bannerTarget;

    /// <summary> 玩家坐标容器 </summary>
    public GameObject playerCoordTarget;

    /// <summary> 掠夺Item模板 </summary>
    public DropItem dropItemTemplate;

    /// <summary> 联盟旗帜模板 </summary>
    public GameObject allianceBannerTemplate;

    /// <summary>
    /// Template for the coordinate widgets, set through SetCoordModel and cloned by CreateCoord.
    /// </summary>
    GameObject battleCoordModel;
    /// <summary>
    /// Created lazily from dropItemTemplate on the first RefreshHijackInfo and reused on later
    /// calls.
    /// </summary>
    DropItem mHijickItem;
    BattleReportCoord mResourceCoord;
    BattleReportCoord mPlayerCoord;
    AllianceBanner mAlliBanner;

    /// <summary> 地块外观对象池备份 </summary>
    private Dictionary<string, GameObject> pool_gameobjects_ = new Dictionary<string, GameObject>();

    /// <summary> 资源外观实体名称 </summary>
    private string partResourcePrefabName = string.Empty;

    /// <summary>
    /// Sets the two fixed, localized captions once; SetData does not touch them.
    /// </summary>
    private void Start()
    {
        lblHeaderSubject.text = DI18n.T("report.gather_resource");
        lblResourceInfo.text = DI18n.T("report.gather_squad");
    }

    public void SetCoordModel(GameObject model)
    {
        battleCoordModel = model;
    }

    /// <summary>
    /// Each pooled object goes back under the key it was stored with, which is the pool name it was
    /// fetched by. The dictionary is then cleared so that a second call returns nothing.
    /// </summary>
    public void OnRemove()
    {
        // 把显示时从对象池取出的外观对象归还对象池
        var it = pool_gameobjects_.GetEnumerator();
        while (it.MoveNext())
        {
            ObjectPoolManager.Instance().ReturnObject(it.Current.Key, it.Current.Value);
        }
        pool_gameobjects_.Clear();
    }

    /// <summary>
    /// Every step reads mailVO.ReportContent.gatherReportContent, so that content has to be
    /// present.
    /// </summary>
    public void SetData(MailVo mailVO)
    {
        RefreshHeader(mailVO.ReportContent.gatherReportContent);

        RefreshHijackInfo(mailVO.ReportContent.gatherReportContent);

        RefreshResourceInfo(mailVO.ReportContent.gatherReportContent);

        // The player coordinate comes from the report's fromX/fromY, not from the resource tile's
        // X/Y.
        Coord attackerCoord = new Coord((int) mailVO.ReportContent.gatherReportContent.fromX,
            (int) mailVO.ReportContent.gatherReportContent.fromY);
        RefreshPlayerInfo(mailVO.ReportContent.gatherReportContent.playerInfo, attackerCoord);
    }

    /// <summary>
    /// 采集掠夺的数量
    /// </summary>
    /// <param name="_gatherReport"></param>
    private void RefreshHijackInfo(GatherReportContent _gatherReport)
    {
        lblFixHijackTime.text = DI18n.T("report.gather_time_used") + ":";
        lblFixHijackTime.GetComponent<GUIAnchor>().SetDirty();
        // The duration is endAt minus startAt, in seconds. For example, startAt 1000 and endAt
        // 4661 pass 3661 to the formatter.
        lblHijackTime.text = TimeFormatter.FormatH2M2S2Trim((int) (_gatherReport.endAt - _gatherReport.startAt));

        // Created only once, then parented and reset under itemTarget.
        if (mHijickItem == null)
        {
            GameObject itemObj = UnityEngine.Object.Instantiate(dropItemTemplate.gameObject) as GameObject;
            mHijickItem = itemObj.GetComponent<DropItem>();
            itemObj.SetActive(true);
            Utils.AddChildAndReset(itemTarget, itemObj);
        }
        // If the resource type matches no case, the item shows as food with an amount of 0.
        ItemType type = ItemType.ITEM_FOOD;
        int hijackNum = 0;
        // Only the amount for the gathered resource is shown. For example, RES_WOOD reads
        // hijackInfo.wood and shows it with the wood item type.
        switch (_gatherReport.resourceType)
        {
            case ResourceType.RES_FOOD:
                type = ItemType.ITEM_FOOD;
                hijackNum = (int) _gatherReport.hijackInfo.food;
                break;
            case ResourceType.RES_WOOD:
                type = ItemType.ITEM_WOOD;
                hijackNum = (int) _gatherReport.hijackInfo.wood;
                break;
            case ResourceType.RES_SILVER:
                type = ItemType.ITEM_SILVER;
                hijackNum = (int) _gatherReport.hijackInfo.silver;
                break;
            default:
                break;
        }
        mHijickItem.SetData(DropItemVO.CreatDropItemVO(type, string.Empty, hijackNum,
            DropItemVO.DropStyle.CountBelowIcon, true));
    }

    #region RefreshHeader

    private void RefreshHeader(GatherReportContent gatherReport)
    {
        // The header time is the gather start time.
        lblHeaderGatherTime.text = TimeFormatter.TimeStampToUTC((ulong) gatherReport.startAt);
    }

    #endregion

    private void RefreshPlayerInfo(RpPlayerInfo playerInfo, Coord c)
    {
        // The player coordinate widget is created on first use under playerCoordTarget.
        if (mPlayerCoord == null)
        {
            mPlayerCoord = CreateCoord();
            Utils.AddChildAndReset(playerCoordTarget, mPlayerCoord.gameObject);
        }
        string allianceTag = string.Empty;
        // With an alliance, the banner is shown and the name gets a prefix: tag T and name N
        // become "[T]N". Without one, an existing banner is hidden and the name has no prefix.
        if (AllianceProxy.HasAlliance(playerInfo.allianceId))
        {
            if (mAlliBanner == null)
            {
                var banner = (GameObject) Instantiate(allianceBannerTemplate);
                mAlliBanner = banner.GetComponent<AllianceBanner>();
                Utils.AddChildAndReset(bannerTarget.gameObject, mAlliBanner.gameObject);
            }
            mAlliBanner.gameObject.SetActive(true);
            mAlliBanner.SetFlagStr(playerInfo.allianceFlag);
            allianceTag = "[" + playerInfo.allianceTag + "]";
        }
        else if (mAlliBanner != null)
        {
            mAlliBanner.gameObject.SetActive(false);
        }
        mPlayerCoord.SetData(c);
        mPlayerCoord.SetFontSize(false);

        lblPlayerName.text = allianceTag + playerInfo.playerName;
        lblPlayerlevel.text = playerInfo.playerLevel.ToString();
        sprPlayerIcon.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(
            PlayerIconType.Head, playerInfo.playerIcon);
        // The camp value is used directly as an index into CampIcon.
        sprPlayerCamp.spriteName = RankListProxy.CampIcon[(int) playerInfo.camp];
    }

    private void RefreshResourceInfo(GatherReportContent gatherReport)
    {
        Coord c = new Coord((int) gatherReport.X, (int) gatherReport.Y);
        // Tile data is read from the map proxy at the report's X,Y, so the look and the
        // super-resource level come from the current map state.
        MapTileVO tileVo = App.ProxyMgr.MapProxy.GetTile(c, null);
        
        // The default shell is for ordinary resource tiles. A super resource picks its own shell
        // from camp1 read as a ResourceType. If no case matches, the default name stays, but
        // showSuperRes is still set.
        string strViewName = "MapTileResourceShell";
        bool showSuperRes = false;
        if (tileVo.type == MapTileType.SuperResource)
        {
            ResourceType resType = (ResourceType) tileVo.camp1;
            switch (resType)
            {
                case ResourceType.RES_FOOD:
                    strViewName = "Alliance_super_food_tile";
                    break;
                case ResourceType.RES_SILVER:
                    strViewName = "Alliance_super_silver_tile";
                    break;
                case ResourceType.RES_WOOD:
                    strViewName = "Alliance_super_wood_tile";
                    break;
            }
            showSuperRes = true;
        }
        // True means a new look has to be built. It is cleared when the child already under
        // resourceIconTarget can be reused.
        bool showResourceLv = true;
        // The existing look is recognised by its object name, which is set to strViewName when the
        // look is built.
        if (resourceIconTarget.childCount > 0)
        {
            var child = resourceIconTarget.GetChild(0);
            // 先判断是否是同一个类型 不是资源建筑外观的 比如一下子点了神殿又点了联盟驻扎点 都要删除上一个先
            if (child.name != strViewName)
            {
                ObjectPoolManager.Instance().ReturnObject(child.name, child.gameObject);
                pool_gameobjects_.Remove(child.name);
            }
            else
            {
                // 如果是同一个类型 如果不是超级资源采集点 并且是相同等级预制名称的
                if (!showSuperRes)
                {
                    string prefabName = MapPrefabDef.GetMapTileResourcePfbNameByLevel
                        (tileVo.campType, gatherReport.resourceType, gatherReport.resourceLevel);
                    // An ordinary tile is reused only when the shell name matches and the
                    // level-based part name equals the one recorded last time. Otherwise the old
                    // shell goes back to the pool and a new one is built.
                    if (!string.IsNullOrEmpty(partResourcePrefabName) && partResourcePrefabName.Equals(prefabName))
                    {
                        showResourceLv = false;
                    }
                    else
                    {
                        ObjectPoolManager.Instance().ReturnObject(child.name, child.gameObject);
                    }
                }
                else
                {
                    // A super-resource shell with the same name is reused as it is, because it has
                    // no level-based part.
                    showResourceLv = false;
                }
            }
        }

        if (showResourceLv)
        {
            if (!showSuperRes)
            {
                // The part name is stored so that the next refresh can compare against it.
                this.partResourcePrefabName = MapPrefabDef.GetMapTileResourcePfbNameByLevel
                (tileVo.campType, gatherReport.resourceType, gatherReport.resourceLevel);

                MapTileShellBase shell =
                    ObjectPoolManager.Instance().GetObject(strViewName).GetComponent<MapTileShellBase>();
                var resource = ObjectPoolManager.Instance().GetObject(partResourcePrefabName);

                shell.name = strViewName;
                shell.AttachPart(resource);
                shell.ShowInUi();
                // Brings the shell's sorting order in line with the UI (order 1) before it is
                // parented.
                Utils.MatchSortingOrder(1, shell.gameObject);
                Utils.AddChildAndReset(resourceIconTarget.gameObject, shell.gameObject);
                
                // Both shell and part are recorded under their pool names so OnRemove can return
                // them.
                pool_gameobjects_[strViewName] = shell.gameObject;
                pool_gameobjects_[partResourcePrefabName] = resource;
            }
            else
            {
                // 要区分是资源类型超级资源采集点
                MapTileShellBase shell =
                    ObjectPoolManager.Instance().GetObject(strViewName).GetComponent<MapTileShellBase>();
                // Cleared so that a later ordinary tile never matches a part name left over from
                // an earlier tile.
                partResourcePrefabName = string.Empty;
                shell.name = strViewName;
                shell.ShowInUi();
                Utils.MatchSortingOrder(1, shell.gameObject);
                Utils.AddChildAndReset(resourceIconTarget.gameObject, shell.gameObject);
                // Super-resource shells are shown at 0.4 of their size.
                shell.transform.localScale = Vector3.one*0.4f;
                pool_gameobjects_[strViewName] = shell.gameObject;
            }
        }

        if (mResourceCoord == null)
        {
            mResourceCoord = CreateCoord();
            Utils.AddChildAndReset(resourceCoordTarget, mResourceCoord.gameObject);
        }
        mResourceCoord.SetData(c);
        mResourceCoord.SetFontSize(false);

        // An ordinary tile takes level and name from the report. A super resource takes its level
        // from the tile's pveLevel and its name from the super_resource_tile entry for pveLevel
        // and camp1. If no entry exists, the name label keeps its previous text.
        if (!showSuperRes)
        {
            lblResourceLevel.text = gatherReport.resourceLevel.ToString();
            lblResourceBuildName.text = DI18n.T(MapProxy.GetMapResourceNameKey(
                gatherReport.resourceType,
                gatherReport.resourceLevel));
        }
        else
        {
            lblResourceLevel.text = tileVo.pveLevel.ToString();
            super_resource_tile superInstance = super_resource_tile.GetInstance(tileVo.pveLevel,tileVo.camp1);
            if (superInstance != null)
            {
                lblResourceBuildName.text = DI18n.T("super_resource_tile."+superInstance.super_resource_tile_name+".name");
            }
        }
    }

    /// <summary>
    /// Clicking the coordinate expands the console menu, closes the Report dialog without its close
    /// callback, restores the main chrome and moves the map to the clicked coordinate.
    /// </summary>
    private BattleReportCoord CreateCoord()
    {
        GameObject coordGo = (GameObject) Instantiate(battleCoordModel);
        coordGo.SetActive(true);
        BattleReportCoord coord = coordGo.GetComponent<BattleReportCoord>();
        coord.onClickHandler = delegate(Coord toCoord)
        {
            App.GUIMgr.MainChrome.consoleMenu.OnExpandClick();
            GUIMgr.GUIDialogCloseRequest closeRequest = new GUIMgr.GUIDialogCloseRequest();
            closeRequest.dialogId = GUIDialogId.Report;
            closeRequest.ignoreCloseCallback = true;
            App.GUIMgr.CloseDialog(closeRequest);
            App.GUIMgr.MainChrome.ResumeFromHide();
            App.ProxyMgr.MapProxy.MoveTo(toCoord);
        };
        return coord;
    }
}

/*
 * Shows one battle report mail. SetData parses the mail into a BattleReport, then fills the header
 * (location, time, clickable coordinate), the round list, the loot grid and the detail button
 * label, in that order. Init must run first: it wires the list's replay callback and the grid
 * handlers that read itemList and recycle views through itemPool. The mail, the parsed report and
 * the isMass, showMass and showDetail flags are shared between the refresh steps and the button
 * handlers. Replay and share clicks are only packaged here and passed to the owner through
 * hdlBtnReplayClicked and hdlBtnShareClicked.
 */
using System;
using System.Collections.Generic;
using GDSKit;
using proto_structs;
using UnityEngine;

public class BattleReportView : GUIView
{
    public UILabel lblHeaderSubject;
    public UILabel lblFixBattleAt;
    public UILabel lblBattleAt;
    public UILabel lblHeaderBattleTime;
    public GameObject headerBattleCoordAnchor;
    public Color colCoord;
    /// <summary>
    /// Prefab set by SetCoordModel. RefreshHeader clones it into the header, and it is also handed
    /// to the round and mass lists.
    /// </summary>
    private GameObject _battleCoordModel;
    /// <summary>
    /// Created on the first RefreshHeader that has a model, then reused, so later reports only
    /// update its coordinate.
    /// </summary>
    private BattleReportCoord _headerBattleCoord;

    public UIButton btnReplay;
    public UILabel lblBtnReplay;
    public UILabel lblHijackTitle;
    
    public UIButton btnDetail;
    public UILabel lbBtnDetail;

    public Color gainResourceColor;
    public Color lostResourceColor;

    public BattleReportListView reportList;
    public UIGrid itemGrid;
    public GridView itemGridView;
    public GUIAnchor itemGridAnchor;
    /// <summary>
    /// The grid anchor uses this height normally and shortItemGridHeight when the stronghold loss
    /// row takes space below it.
    /// </summary>
    public float normalItemGridHeight;
    public float shortItemGridHeight;
    public GameObject strongHoldLostGroup;
    public UILabel lbFixStrongHoldLost;
    public UILabel lbStrongHoldLost;

    public UILabel lblFlagResult;
    public DropItem itemTemplate;
    public GameObject rewardItemTemplete;
    
    /// <summary>
    /// Rewards for the current report, rebuilt by RefreshItem and read by index in the grid's data
    /// handler.
    /// </summary>
    private List<DropItemVO> itemList = new List<DropItemVO>();
    /// <summary>
    /// Views the grid gives back are deactivated and queued here; getItemHandler reuses them before
    /// instantiating rewardItemTemplete.
    /// </summary>
    private Queue<GameObject> itemPool = new Queue<GameObject>();

    public UIButton btnSwitch;
    public BattleReportMassListView massList;

    public UILabel lbTerritoryBattleRlst;
    public GameObject btnShare;

    private MailVo _mailVO;
    private BattleReport _battleReport;

    /// <summary>
    /// isMass is set in SetData when the report has mass members; showMass and showDetail are view
    /// toggles driven by the switch and detail buttons.
    /// </summary>
    private bool isMass = false;
    private bool showMass = false;
    private bool showDetail = false;

    /// <summary>
    /// Receives the round index to replay: 0 from the header button, or whatever index the round
    /// list reports.
    /// </summary>
    public Action<int> hdlBtnReplayClicked;
    public Action<ChatShareInfo> hdlBtnShareClicked;
    
    /// <summary>
    /// Must be set before SetData for the header coordinate widget to be built; with no model,
    /// RefreshHeader skips it.
    /// </summary>
    public void SetCoordModel(GameObject model)
    {
        this._battleCoordModel = model;
    }
    
    void ReplaceKey()
    {
        this.lblBtnReplay.text = DI18n.T("button.replay");
        this.lblHijackTitle.text = DI18n.T("report.spoils") + ":";
        this.lbFixStrongHoldLost.text = DI18n.T("report.troop_pond_loss");
    }
    
    /// <summary>
    /// Call once before SetData. The replay hook is assigned before reportList.Init, and the grid
    /// handlers must exist before RefreshItem reloads the grid.
    /// </summary>
    public void Init()
    {
        this.ReplaceKey();
        this.reportList.hdlOnReplayBtnClicked = OnReplayClicked;
        this.reportList.Init();
        this.InitItemGridView();
    }

    public void SetData(MailVo mailVO)
    {
        this._mailVO = mailVO;
        // Every later step reads this parsed report, so it is rebuilt for each new mail.
        this._battleReport = new BattleReport(_mailVO.ReportContent);
        this.isMass = (_battleReport.massMemberList != null && _battleReport.massMemberList.Count > 0);
        // Resetting here makes RefreshBtn show the plain detail label for the new mail.
        this.showDetail = false;

        this.RefreshHeader();
        this.RefreshBattleResult();
        this.RefreshItem();
        this.RefreshBtn();

        // Runs until the PlayerPrefs flag is set on this device. Going by the inline comment,
        // faction 0 is the attacker and 1 the defender. So a last-turn battle with
        // winner_faction_id 0 and attacker.player_id equal to the player counts as a win. The loop
        // does not stop after a match, so each matching battle in this report sets the flag and
        // calls IsShouldPopComment.
        if (!PlayerPrefs.HasKey("HasLookedFirstPHAS_LOOKED_FIRST_PVP"))
        {
            List<Battle> battleList = mailVO.ReportContent.battleReportContent.battleList;
            if (battleList != null && battleList.Count > 0)
            {
                string playerId = App.ProxyMgr.PlayerProxy.player.id;
                for (int i = 0;i < battleList.Count; i ++)
                {
                    Battle battle = battleList[i];
                    if (battle.lastTurn && battle.type != BattleType.BATTLE_TYPE_PRIVATE_RAID && battle.type != BattleType.BATTLE_TYPE_PRIVATE_RAID)
                    {
                        // 玩家为攻击方并胜利，或防御方并胜利
                        if ((battle.result.winner_faction_id == 0 && battle.attacker.player_id == playerId) || (battle.result.winner_faction_id == 1 && battle.defender.player_id == playerId))
                        {
                            PlayerPrefs.SetInt("HasLookedFirstPHAS_LOOKED_FIRST_PVP", 1);
                            App.GUIMgr.IsShouldPopComment();
                        }
                    }
                }
            }
        }
    }

    private void RefreshBtn()
    {
        // While details are shown, the label switches to the common.common text so the same button
        // can turn them off.
        this.lbBtnDetail.text = showDetail ? DI18n.T("common.common") : DI18n.T("button.detail");
    }
    
    private void RefreshHeader()
    {
        // Share starts visible; only the alliance territory case below may hide it.
        Utils.SetActive(btnShare, true);
        this.lblHeaderSubject.text = _mailVO.subjectTrans.Text;
        this.lbTerritoryBattleRlst.gameObject.SetActive(false);
        // The index stays 0, so the header always describes the first battle.
        var index = 0;
        //战斗发生在哪儿
        Coord coord;
        // Reports with no battles fall back to the defender coordinates stored on the report
        // content.
        if (_mailVO.ReportContent.battleReportContent.battleList.Count>0)
        {
            coord = new Coord((int) _mailVO.ReportContent.battleReportContent.battleList[index].x,
            (int) _mailVO.ReportContent.battleReportContent.battleList[index].y);
        }
        else
        {
            coord = new Coord((int)_mailVO.ReportContent.battleReportContent.defender_x,
                (int)_mailVO.ReportContent.battleReportContent.defender_y);
        }
        this.lblFixBattleAt.text = DI18n.T("report.battle_at") + ":";
        if (_mailVO.ReportContent.battleReportContent.battleList.Count>0)
        {
            // Each battle type builds its own location text. A type not listed here leaves
            // lblBattleAt holding the text from the previous report.
            switch (_mailVO.ReportContent.battleReportContent.battleList[index].type)
            {
                case BattleType.BATTLE_TYPE_CITY:
                case BattleType.BATTLE_TYPE_CITY_MASS://主动方发起集结战斗，检查此条战报
                    this.lblBattleAt.text = _mailVO.ReportContent.battleReportContent.battleList[index].defender_name + DI18n.T("common.player_castle");
                    break;
                case BattleType.BATTLE_TYPE_PRIVATE_RAID:
                    this.lblBattleAt.text = App.ProxyMgr.MapProxy.GetPVEPointName(coord);
                    break;
                case BattleType.BATTLE_TYPE_WILD:
                    // A super resource tile is named from its GDS entry, looked up by pveLevel and
                    // camp1, and the label is left unchanged if that lookup is null. Any other or
                    // missing tile is named from the battle location's resource type and level.
                    MapTileVO tile = App.ProxyMgr.MapProxy.GetTile(coord);
                    if (tile != null && tile.type == MapTileType.SuperResource)
                    {
                        super_resource_tile superResGds = super_resource_tile.GetInstance(tile.pveLevel, tile.camp1);
                        if (superResGds != null)
                        {
                            this.lblBattleAt.text = DI18n.T("super_resource_tile." + superResGds.super_resource_tile_name + ".name");
                        }
                    }
                    else
                    {
                        this.lblBattleAt.text = DI18n.T(MapProxy.GetMapResourceNameKey(_mailVO.ReportContent.battleReportContent.battleList[index].location.resourceType, _mailVO.ReportContent.battleReportContent.battleList[index].location.resourceLevel));
                    }
                    break;
                case BattleType.BATTLE_TYPE_FRONTIER_FORTRESS:
                    MapTileVO tileVo = App.ProxyMgr.MapProxy.GetTile(coord);
                    // The coordinate is expected to hold a stronghold tile; its GDS rule supplies
                    // the tile_id used in the name key.
                    Utils.Assert(tileVo.type == MapTileType.Stronghold, string.Format("error coord x : {0} , y : {1}" , coord.x , coord.y));
                    border_fortress_rule rule = tileVo.GetStrongholdGDS();
                    this.lblBattleAt.text = DI18n.T("border_fortress." + rule.tile_id + ".name");
                    break;
                case BattleType.BATTLE_TYPE_BOSS_SUMMON:
                    // Boss summon fights replace the fixed "battle at" caption and clear the
                    // location.
                    this.lblFixBattleAt.text = DI18n.T("dialog.alliance_boss_fight");
                    this.lblBattleAt.text = string.Empty;
                    break;
                case BattleType.BATTLE_TYPE_TREASURE:
                    var treasureId = _mailVO.ReportContent.battleReportContent.tid;
                    // HasInstance guards GetInstance, so an unknown treasure id gives an empty
                    // label.
                    treasure treasureGds =  treasure.HasInstance(treasureId) ? treasure.GetInstance(treasureId) : null;
                    if (treasureGds != null)
                    {
                        this.lblBattleAt.text = DI18n.T("treasure." + treasureGds.treasure_id + ".name");
                    }
                    else
                    {
                        this.lblBattleAt.text = string.Empty;
                    }
                    break;
                case BattleType.BATTLE_TYPE_ALLIANCE_TERRITORY:
                    // Shows the endurance line: beat_hp is attackEndurance and remain_hp is
                    // currEndurance.
                    this.lbTerritoryBattleRlst.gameObject.SetActive(true);
                    var allianceTag = _mailVO.ReportContent.battleReportContent.battleList[index].defenderAllianceTag;
                    this.lblBattleAt.text = "[" + allianceTag + "]" + AllianceTerritoryProxy.GetAllianceBuildingName(_mailVO.ReportContent.battleReportContent.territoryType);
                    var params1 = new Dictionary<string, object>();
                    params1.Add("beat_hp", _mailVO.ReportContent.battleReportContent.attackEndurance.ToString());
                    params1.Add("remain_hp", _mailVO.ReportContent.battleReportContent.currEndurance.ToString());
                    this.lbTerritoryBattleRlst.text = DI18n.T("report.attack_endure.tip", params1);
                    if (string.IsNullOrEmpty(_mailVO.ReportContent.battleReportContent.battleList[index].defender_name))//对方玩家名字为空隐藏分享按钮
                    {
                        Utils.SetActive(btnShare, false);
                    }
                    else
                    {
                        Utils.SetActive(btnShare, true);
                    }
                    break;
                case BattleType.BATTLE_TYPE_PVE_BOSS:
                    // Reads the PvE name from the parsed report's first round, not from the raw
                    // battle list.
                    lblBattleAt.text = _battleReport.roundList[index].defender.pveName;
                    break;
                case BattleType.BATTLE_TYPE_CHALLENGE_MISSION:
                    this.lblBattleAt.text = _mailVO.ReportContent.battleReportContent.battleList[index].defender_name + DI18n.T("common.player_castle");
                    break;
            }
        }
        else
        {
            // A report with no battles is treated as a territory report. A non-null tag "AB" gives
            // "[AB]" plus the building name; a null tag gives the building name alone.
            this.lbTerritoryBattleRlst.gameObject.SetActive(true);
            var allianceTag = _mailVO.ReportContent.battleReportContent.territoryAllianceTag;
            var str = (allianceTag != null) ? "[" + allianceTag + "]" : string.Empty;
            this.lblBattleAt.text = str + AllianceTerritoryProxy.GetAllianceBuildingName(_mailVO.ReportContent.battleReportContent.territoryType);
            var params1 = new Dictionary<string, object>();
            params1.Add("beat_hp", _mailVO.ReportContent.battleReportContent.attackEndurance.ToString());
            params1.Add("remain_hp", _mailVO.ReportContent.battleReportContent.currEndurance.ToString());
            this.lbTerritoryBattleRlst.text = DI18n.T("report.attack_endure.tip", params1);
        }
        // A zero battle time falls back to the mail's creation time.
        if (_battleReport.battleTime != 0) 
        {
            lblHeaderBattleTime.text = TimeFormatter.TimeStampToUTC(_battleReport.battleTime);
        }
        else 
        {
            lblHeaderBattleTime.text = TimeFormatter.TimeStampToUTC(_mailVO.createdAt);
        }
        // Build the widget only once; later calls skip this block and just update its data.
        if (_battleCoordModel != null && _headerBattleCoord == null)
        {
            GameObject coordGObj = GameObject.Instantiate(_battleCoordModel) as GameObject;
            _headerBattleCoord = coordGObj.GetComponent<BattleReportCoord>();
            coordGObj.SetActive(true);
            // Existing children under the anchor are cleared before the clone is attached.
            Utils.DestroyAllChildren(headerBattleCoordAnchor);
            Utils.AddChildAndReset(headerBattleCoordAnchor, coordGObj, true);
            coordGObj.GetComponent<GUIAnchor>().SetDirty();
            _headerBattleCoord = coordGObj.GetComponent<BattleReportCoord>();
            // A click expands the console menu, closes the report dialog without its close
            // callback, restores the main chrome and moves the map to the clicked coordinate.
            _headerBattleCoord.onClickHandler = (Coord c) =>
            {
                App.GUIMgr.MainChrome.consoleMenu.OnExpandClick();
                GUIMgr.GUIDialogCloseRequest request = new GUIMgr.GUIDialogCloseRequest();
                request.dialogId = GUIDialogId.Report;
                request.ignoreCloseCallback = true;
                App.GUIMgr.CloseDialog(request);
                App.GUIMgr.MainChrome.ResumeFromHide();
                App.ProxyMgr.MapProxy.MoveTo(c);
            };
        }
        // Runs on every refresh so a reused widget shows the new report's coordinate.
        if (_headerBattleCoord != null)
        {
            _headerBattleCoord.SetData(coord, colCoord);
        }
    }

    private void RefreshBattleResult()
    {
        // Each new report starts on the round list with the mass list hidden.
        this.massList.gameObject.SetActive(false);
        this.reportList.gameObject.SetActive(true);
        this.reportList.SetData(_battleReport.roundList, this.isMass, _battleCoordModel);

        // Replay and detail buttons appear only for single-round reports; with several rounds,
        // replay is started from the list's own buttons.
        Utils.SetActive(this.btnReplay.gameObject, _battleReport.roundList.Count == 1);
        Utils.SetActive(this.btnDetail.gameObject, _battleReport.roundList.Count == 1);

        Dictionary<string, object> dict = new Dictionary<string, object>();
        // The failure text gets its level gap from the flagplacing_deltalevel parameter. It is
        // shown only when the player was not hijacked and flag placing failed on the level
        // difference.
        dict.Add("level_diff", parameter.GetInstance("flagplacing_deltalevel").parameter_value);
        this.lblFlagResult.text = DI18n.T("report.flagplacing_fail", dict);
        this.lblFlagResult.gameObject.SetActive(!_battleReport.isHijacked &&
                                                this._battleReport.placedFlagStatus ==
                                                PlacedFlagStatus.PLACED_FLAG_DELTA_LEVEL_FAILED);
    }

    /// <summary>
    /// Feats are added as a glory item only when positive; zero or less adds nothing.
    /// </summary>
    private void UpdateFeatsInfo(List<DropItemVO> itemList)
    {
        if (_battleReport.myFeats > 0)
        {
            itemList.Add(
                DropItemVO.CreatDropItemVO(ItemType.ITEM_GLORY, string.Empty, (int) _battleReport.myFeats,
                    DropItemVO.DropStyle.CountBelowIcon, true));
        }
    }
    
    private void RefreshItem()
    {
        // Cleared first so rewards from the previous mail never reach the grid.
        itemList.Clear();

        // Stronghold status comes from the first battle when it is an alliance territory fight, or
        // from the territory type when there are no battles.
        bool isStrongHold = false;      // 是否是要塞
        if (_mailVO.ReportContent.battleReportContent.battleList.Count > 0)
        {
            var battleType = _mailVO.ReportContent.battleReportContent.battleList[0].type;
            if (battleType == BattleType.BATTLE_TYPE_ALLIANCE_TERRITORY &&
                App.ProxyMgr.AllianceTerritoryProxy.IsStrongHoldType(_mailVO.ReportContent.battleReportContent.territoryType))
            {
                isStrongHold = true;
            }
        }
        else
        {
            if (App.ProxyMgr.AllianceTerritoryProxy.IsStrongHoldType(_mailVO.ReportContent.battleReportContent.territoryType))
            {
                isStrongHold = true;
            }
        }
        var battleNum = _mailVO.ReportContent.battleReportContent.battleList.Count;
        // Only the last battle's destroyedUnits count. A report with no battles never shows the
        // loss row.
        bool hasDropTroops = battleNum > 0 && _mailVO.ReportContent.battleReportContent.battleList[battleNum - 1].destroyedUnits != null;
        if (isStrongHold && hasDropTroops)
        {
            itemGridAnchor.Height = shortItemGridHeight;
            Utils.SetActive(strongHoldLostGroup, true);
            SetStrongHoldLostInfo();
        }
        else
        {
            itemGridAnchor.Height = normalItemGridHeight;
            Utils.SetActive(strongHoldLostGroup, false);
        }
        // After the height changes, the anchor is re-laid out and the grid object is switched off
        // and on to refresh it at the new size.
        itemGridAnchor.SetDirty();
        itemGridAnchor.ForceUpdateLayouts(false);
        itemGridAnchor.UpdateToAnchor();
        var gameObj = itemGridView.gameObject;
        Utils.SetActive(gameObj, false);
        Utils.SetActive(gameObj, true);
        if (_battleReport.hijackInfo != null)
        {
            // Negates counts when the player was the one hijacked; for example, silver 500 is
            // shown as -500. Feats are added first, and exp is never negated.
            int multiple = _battleReport.isHijacked ? -1 : 1;
            UpdateFeatsInfo(itemList);
            if (_battleReport.hijackInfo.silver != 0)
            {
                itemList.Add(
                    DropItemVO.CreatDropItemVO(ItemType.ITEM_SILVER, string.Empty, (int)_battleReport.hijackInfo.silver * multiple,
                        DropItemVO.DropStyle.CountBelowIcon, true));
            }

            if (_battleReport.hijackInfo.wood != 0)
            {
                itemList.Add(
                    DropItemVO.CreatDropItemVO(ItemType.ITEM_WOOD, string.Empty, (int)_battleReport.hijackInfo.wood * multiple,
                        DropItemVO.DropStyle.CountBelowIcon, true));
            }

            if (_battleReport.hijackInfo.food != 0)
            {
                itemList.Add(
                    DropItemVO.CreatDropItemVO(ItemType.ITEM_FOOD, string.Empty, (int)_battleReport.hijackInfo.food * multiple,
                        DropItemVO.DropStyle.CountBelowIcon, true));
            }

            if (_battleReport.hijackInfo.exp != 0)
            {
                itemList.Add(
                    DropItemVO.CreatDropItemVO(ItemType.ITEM_GENERAL_EXP, string.Empty, (int)_battleReport.hijackInfo.exp,
                        DropItemVO.DropStyle.CountBelowIcon, true));
            }

            for (int i = 0; i < _battleReport.hijackInfo.itemList.Count; i++)
            {
                Reward tempReward = _battleReport.hijackInfo.itemList[i];
                DropItemVO dropItemVO = DropItemVO.CreatDropItemVO(tempReward, DropItemVO.DropStyle.CountBelowIcon, true);
                // Item rewards take the same sign as the resources above.
                dropItemVO.count = dropItemVO.count * multiple;
                itemList.Add(dropItemVO);
            }
        }
        else
        {
            UpdateFeatsInfo(itemList);
        }
        
        // Reload after itemList is complete, since the handlers read its count and entries during
        // the reload.
        itemGridView.ReloadData();
        itemGridView.ResetPosition();
        // The switch button is only shown for mass reports and always starts on the round list,
        // matching RefreshBattleResult.
        showMass = false;
        this.btnSwitch.gameObject.SetActive(isMass);
        this.btnSwitch.GetComponentInChildren<UILabel>().text = DI18n.T("button.mass_info");
    }

    /// <summary>
    /// Called only when the last battle has destroyedUnits, so the list is non-empty here. A
    /// garrison count of 120 is shown as "-120".
    /// </summary>
    private void SetStrongHoldLostInfo()
    {
        // 设置失去据点所带的其他士兵
        var battleNum = _mailVO.ReportContent.battleReportContent.battleList.Count;
        RpUnitList dropUnits = _mailVO.ReportContent.battleReportContent.battleList[battleNum - 1].destroyedUnits;
        ulong lostCount = App.ProxyMgr.AllianceTerritoryProxy.CountStrongHoldGarrisonNum(dropUnits);
        string lostCountStr = "-" + lostCount;
        lbStrongHoldLost.text = lostCountStr;
    }

    private void InitItemGridView()
    {
        // These handlers close over itemList and itemPool, so refilling the list and calling
        // ReloadData is enough to refresh the grid.
        itemGridView.getItemCountHandler = () =>
        {
            return itemList.Count;
        };
        itemGridView.returnItemHandler = (item, row, col) =>
        {
            item.SetActive(false);
            itemPool.Enqueue(item);
        };
        itemGridView.getItemHandler = (row, col) =>
        {
            GameObject go = null;
            if (itemPool.Count > 0)
            {
                go = itemPool.Dequeue();
            }
            else
            {
                go = GameObject.Instantiate(rewardItemTemplete) as GameObject;
            }
            go.SetActive(true);
            return go;
        };
        itemGridView.updateItemDataHandler = (item, row, col) =>
        {
            ReportAwardItem reportAwardItem = item.GetComponent<ReportAwardItem>();
            // Maps the grid cell to its position in itemList.
            int itemIndex = itemGridView.RowColToIndex(row, col);
            DropItemVO dropItemVO = itemList[itemIndex];
            reportAwardItem.SetData(dropItemVO, itemTemplate.gameObject);
        };
    }

    /// <summary>
    /// The header replay button always asks for round 0.
    /// </summary>
    public void OnBtnReplayClicked()
    {
        OnReplayClicked(0);
    }

    private void OnReplayClicked(int index)
    {
        // With no handler assigned, replay clicks do nothing.
        if (hdlBtnReplayClicked != null)
        {
            hdlBtnReplayClicked(index);
        }
    }
    
    public void OnBtnSwitchClicked()
    {
        // Flips between the mass list and the round list. The detail button is touched only for
        // single-round reports, where it is visible to begin with.
        this.showMass = !this.showMass;
        this.btnSwitch.GetComponentInChildren<UILabel>().text = showMass ? DI18n.T("button.fight_info") : DI18n.T("button.mass_info");
        this.massList.gameObject.SetActive(this.showMass);
        if (this._battleReport != null && this._battleReport.roundList.Count == 1)
        {
            this.btnDetail.gameObject.SetActive(!this.showMass);
        }
        this.reportList.gameObject.SetActive(!this.showMass);
        
        if (this.showMass)
        {
            // The mass list is re-initialized and refilled each time it is shown, using the first
            // round's attacker.
            this.massList.Init();
            BattleReportSideInfo attacker = _battleReport.roundList[0].attacker;
            this.massList.SetData(attacker, _battleReport.massMemberList, _battleCoordModel);
        }
    }

    public void OnBtnViewStrongHoldTroopClick()
    {
        // Repeats the destroyedUnits check from RefreshItem, so the click does nothing when there
        // are no lost troops.
        int battleNum = _mailVO.ReportContent.battleReportContent.battleList.Count;
        bool hasDropTroops = battleNum > 0 && _mailVO.ReportContent.battleReportContent.battleList[battleNum - 1].destroyedUnits != null;
        if (!hasDropTroops)
        {
            return;
        }
        
        // 查看要塞部队
        RpUnitList dropUnits = _mailVO.ReportContent.battleReportContent.battleList[battleNum - 1].destroyedUnits;
        List<object> list = new List<object>();
        // The dialog receives the destroyed units as the first entry of its parameter list.
        list.Add(dropUnits);
        App.GUIMgr.OpenDialog(GUIDialogId.AllianceStrongHoldTroop, list);
    }

    public void OnBtnShareClicked()
    {
        if (hdlBtnShareClicked != null)
        {
            // Nothing is shared when there is no handler or no rounds. The text comes from the
            // first round; for example, attacker Bob of alliance AB against Ann with no alliance
            // gives "[AB]Bob VS Ann".
            if (_battleReport.roundList.Count == 0)
            {
                return;
            }
            BattleReportRoundInfo roundInfo = _battleReport.roundList[0];
            string attackName = roundInfo.attacker.playerName;
            string defName = string.Empty;

            if (!string.IsNullOrEmpty(roundInfo.attacker.allianceId))
            {
                attackName = "[" + roundInfo.attacker.allianceTag + "]" + attackName;
            }
            // Mass city attacks add the localized mass tag after the attacker's name.
            if (roundInfo.battleType == BattleType.BATTLE_TYPE_CITY_MASS)
            {
                attackName = attackName + "[" + DI18n.T("common.mass") + "]";
            }
            // PvE-style fights use the defender's PvE name with no alliance tag.
            if (roundInfo.battleType == BattleType.BATTLE_TYPE_BOSS_SUMMON || roundInfo.battleType == BattleType.BATTLE_TYPE_PRIVATE_RAID || roundInfo.battleType == BattleType.BATTLE_TYPE_PVE_BOSS)
            {
                defName = roundInfo.defender.pveName;
            }
            else
            {
                defName = roundInfo.defender.playerName;
                if (!string.IsNullOrEmpty(roundInfo.defender.allianceId))
                {
                    defName = "[" + roundInfo.defender.allianceTag + "]" + defName;
                }
            }
            
            ChatShareInfo chatShareInfo = new ChatShareInfo();
            // The mail's contentId is what the chat share points to.
            chatShareInfo.shareId = _mailVO.contentId;
            chatShareInfo.shareDesc = attackName + " VS " + defName;
            hdlBtnShareClicked(chatShareInfo);
        }
    }

    public void OnBtnDetailClick()
    {
        // Works only on single-round reports: it toggles details for round 0 and updates the label
        // the same way RefreshBtn does.
        if (_battleReport != null && _battleReport.roundList.Count == 1 && reportList != null)
        {
            showDetail = !showDetail;
            reportList.ShowDetailInfo(0, showDetail);
            this.lbBtnDetail.text = showDetail ? DI18n.T("common.common") : DI18n.T("button.detail");
        }
    }
}

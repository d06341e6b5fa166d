/// <summary>
/// Battle report side item script
/// Battle report side item 脚本
/// </summary>
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fills one side (attacker or defender) of a battle report panel from a BattleReportSideInfo. It
/// mirrors anchors, labels and background colors for that side, then shows either a player or
/// alliance-building header or a PVE header, and fills five unit group rows plus a ten-slot grid of
/// BattleReportUnitTeamItem cells. Init must run before SetData, because it records the prefab's
/// original label positions and content scaling factors, which SetData mirrors from. Child objects
/// (the coordinate widget, alliance banner, group rows and team cells) are created on the first
/// SetData and reused by later calls. BattleReportUnitTeamItem draws one grid cell as empty, locked
/// or filled, and opens the general detail dialog when its portrait is clicked.
/// </summary>
public class BattleReportSideItem:MonoBehaviour
{
    /// <summary>
    /// Coordinate widget, created once on the first SetData that receives a non-null coordModel and
    /// reused afterwards.
    /// </summary>
    private BattleReportCoord mCoord;
    private GameObject mCoordModel;
    /// <summary>
    /// Sorting order the coordinate panel had when it was created, so ResetPanelSortOrder can put
    /// both sortingOrder and depth back to it.
    /// </summary>
    private int mCoordPanelSortOreder;
    
    public UILabel lblFixPower;
    public UILabel lblPower;
    public GUIAnchor powerTopAnch;
    public GUIAnchor powerAnchLeft;
    public GUIAnchor powerAnchRight;
    public GUIAnchor thaneAnch;
    public GUIAnchor thaneAnchLeft;
    public GUIAnchor thaneAnchRoundRight;
    public GUIAnchor thaneAnchCommonRight;
    public GameObject objPVE;
    public GameObject objPlayer;
    public UISprite sprPveIcon;
    public Color colCoord;

    public UISprite sprPlayer;
    public UISprite sprAllianceBuilding;
    public GUIAnchor playerLeftAnch;
    public GUIAnchor playerRightAnch;
    public UILabel lblPlayerName;
    public UILabel lblMass;
    public UISprite sprPlayerCamp;
    public Color colAllianceTag;
    public Color colPlayerName;
    public UILabel lblPlayerLvl;
    public GameObject playerLevel;

    public GUIAnchor critAnchor;
    public GUIAnchor missAnchor;
    public GUIAnchor damageAnchor;
    public GUIAnchor hurtAnchor;
    public GameObject titleObjCrit;
    public GameObject titleObjMiss;
    public GameObject titleObjDamage;
    public GameObject titleObjHurt;
    public Vector2 critRightAnchorPos;
    public Vector2 critLeftAnchorPos;
    public Vector2 missRightAnchorPos;
    public Vector2 missLeftAnchorPos;
    public Vector2 damageRightAnchorPos;
    public Vector2 damageLeftAnchorPos;
    public Vector2 hurtRightPos;
    public Vector2 hurtLeftAnchorPos;

    /// <summary>
    /// Original prefab positions captured in Init. Defending sides mirror from these saved values,
    /// so repeated SetData calls never flip an already mirrored position back.
    /// </summary>
    private Vector2 posFixPower;
    private Vector2 posPower;
    private Vector2 posPlayerName;

    public GameObject objBannerTarget;
    public Vector3 bannerLeftPos;
    public Vector3 bannerRightPos;
    private AllianceBanner mAllianceBanner;

    public UILabel lblPveName;
    public UILabel lblPveLevel;

    public GUIAnchor coordAnchor;
    public GUIAnchor coordLeftAnch;
    public GUIAnchor coordRightAnch;

    public GUIAnchor anchContent;

    /// <summary>
    /// Horizontal scaling factors of anchContent as authored, stored in Init; SetData keeps them in
    /// order for the attacker and swaps them for the defender.
    /// </summary>
    private float contentLeftH;
    private float contentRightH;

    public GameObject items;
    public GameObject detailInfo;

    /// <summary>
    /// Vertical gap in pixels added between the stacked group rows when they are first created.
    /// </summary>
    public int groupItemInterval = 15;

    /// <summary>
    /// Right side unit team info use
    /// 右侧的部队信息
    /// </summary>
    public GameObject teamInfo;

    /// <summary>
    /// Team cells in creation order; index 0..9 matches the squad position used to look up orgInfos
    /// and hurtInfos by pos.
    /// </summary>
    private List<BattleReportUnitTeamItem> unitTeams;
    /// <summary>
    /// Maps a squad position to its index in unitTeams; it is filled as the identity (key i to i)
    /// when the cells are built.
    /// </summary>
    private Dictionary<int, int> teamIndexDic;

    /// <summary>
    /// Side data from the latest SetData, read by SetTeamInfo to find each squad's origin and hurt
    /// info.
    /// </summary>
    private BattleReportSideInfo msideInfo;
    /// <summary>
    /// Chooses which view SetData and RefreshDetailInfo show: the detail rows when true, the team
    /// grid when false.
    /// </summary>
    public bool isShowDetail;

    /// <summary>
    /// Player id from the latest SetData, handed to hdlPlayerClicked when the player icon is
    /// clicked.
    /// </summary>
    private string mPlayerId;
    /// <summary>
    /// Optional callback for player icon clicks; nothing happens on a click while it is null.
    /// </summary>
    public System.Action<string> hdlPlayerClicked;

    public GUIAnchor titleInfoGroupAchor;
    
    public UISprite sprGeneralsBg;
    public Color leftBgColor;
    public Color rightBgColor;

    public UIPanel tiltlTipKeyPnl;
    public UILabel lbTitleTip;
    public UISprite sprTitleTipBg;
    public Transform titlTipTran;

    public GameObject groupItemTemplate;
    public GameObject allianceBannerTemplate;
    public GameObject unitTeamInfoItem;

    public void Init()
    {
        // Init wires the click, then snapshots positions and factors that SetData later mirrors.
        // Calling SetData before Init would mirror from zero vectors.
        UIEventListener.Get(sprPlayer.gameObject).onClick = OnPlayerClicked;

        posFixPower = lblFixPower.GetComponent<GUIAnchor>().Position;
        posPower = lblPower.GetComponent<GUIAnchor>().Position;
        posPlayerName = lblPlayerName.GetComponent<GUIAnchor>().Position;

        contentLeftH = anchContent.hScalableFactor0;
        contentRightH = anchContent.hScalableFactor1;

        // Only the four column titles get press tips; their localization keys are stored on the
        // listeners for OnPressTip to read.
        SetTitleTip();
    }

    private void SetTitleTip()
    {
        var uiEventButton = UIEventListener.Get(titleObjCrit);
        // The listener's parameter carries the localization key; OnPressTip casts it back to
        // string and translates it.
        uiEventButton.parameter = "dialog.num_of_crit";
        uiEventButton.onPress = OnPressTip;

        var uiEventKill = UIEventListener.Get(titleObjMiss);
        uiEventKill.parameter = "dialog.num_of_dodge";
        uiEventKill.onPress = OnPressTip;

        var uiEventDeath = UIEventListener.Get(titleObjDamage);
        uiEventDeath.parameter = "common.damage.name";
        uiEventDeath.onPress = OnPressTip;

        var uiEventInjury = UIEventListener.Get(titleObjHurt);
        uiEventInjury.parameter = "common.hurt.name";
        uiEventInjury.onPress = OnPressTip;
    }

    public void ResetPanelSortOrder()
    {
        // Nothing to restore until SetData has created the coordinate widget.
        if (mCoord != null)
        {
            mCoord.GetComponent<UIPanel>().sortingOrder = mCoordPanelSortOreder;
            mCoord.GetComponent<UIPanel>().depth = mCoordPanelSortOreder;
        }
    }


    /// <summary>
    /// Sets the data.
    /// </summary>
    /// <param name="sideInfo">Side info.</param>
    /// <param name="coordModel">暂时用于攻击方部分</param>
    /// <param name="isAttack">If set to <c>true</c> is attack.</param>
    public void SetData(BattleReportSideInfo sideInfo, GameObject coordModel, bool isAttack, bool isCommonReport, bool isMass)
    {
        mPlayerId = sideInfo.playerId;
        msideInfo = sideInfo;

        // The widget is built only once; later calls just update its data, so a different
        // coordModel passed afterwards is ignored.
        if (coordModel != null && mCoord == null)
        {
            mCoord = BattleReportCoord.CreateCoord(coordModel, coordAnchor);
            mCoordPanelSortOreder = mCoord.GetComponent<UIPanel>().sortingOrder;
        }

        // The attacking side anchors the four stat columns to the left edge and takes the
        // positions from the fields named with Right; the defending side anchors right and takes
        // the Left-named positions.
        critAnchor.anchorType = isAttack ? GUIAnchor.AnchorType.Left : GUIAnchor.AnchorType.Right;
        critAnchor.attachmentAnchorType = isAttack ? GUIAnchor.AnchorType.Left : GUIAnchor.AnchorType.Right;
        critAnchor.Position = isAttack ? critRightAnchorPos : critLeftAnchorPos;

        missAnchor.anchorType = isAttack ? GUIAnchor.AnchorType.Left : GUIAnchor.AnchorType.Right;
        missAnchor.attachmentAnchorType = isAttack ? GUIAnchor.AnchorType.Left : GUIAnchor.AnchorType.Right;
        missAnchor.Position = isAttack ? missRightAnchorPos : missLeftAnchorPos;

        damageAnchor.anchorType = isAttack ? GUIAnchor.AnchorType.Left : GUIAnchor.AnchorType.Right;
        damageAnchor.attachmentAnchorType = isAttack ? GUIAnchor.AnchorType.Left : GUIAnchor.AnchorType.Right;
        damageAnchor.Position = isAttack ? damageRightAnchorPos : damageLeftAnchorPos;

        hurtAnchor.anchorType = isAttack ? GUIAnchor.AnchorType.Left : GUIAnchor.AnchorType.Right;
        hurtAnchor.attachmentAnchorType = isAttack ? GUIAnchor.AnchorType.Left : GUIAnchor.AnchorType.Right;
        hurtAnchor.Position = isAttack ? hurtRightPos : hurtLeftAnchorPos;

        // SetDirty makes each GUIAnchor recompute its layout with the new anchor types and
        // positions.
        critAnchor.SetDirty();
        missAnchor.SetDirty();
        damageAnchor.SetDirty();
        hurtAnchor.SetDirty();


        //alignument
        GUIAnchor lAnch = null;

        // The defender's general block has two alignment targets, one for common reports and one
        // for round reports; the attacker always uses the left one.
        if (isAttack)
            lAnch = thaneAnchLeft;
        else
        {
            if (isCommonReport)
                lAnch = thaneAnchCommonRight;
            else
                lAnch = thaneAnchRoundRight;
        }

        thaneAnch.AlignTo(lAnch);

        powerTopAnch.AlignTo(isAttack ? powerAnchLeft : powerAnchRight);

        sprPlayer.GetComponent<GUIAnchor>().AlignTo(isAttack ? playerLeftAnch : playerRightAnch);
        coordAnchor.AlignTo(isAttack ? coordLeftAnch : coordRightAnch);

        
        lblFixPower.text = DI18n.T("common.power");
        lblPower.text = sideInfo.teamPower.ToString();
        GUIAnchor lblPowerAnchor = lblPower.GetComponent<GUIAnchor>();
        GUIAnchor fixPowerAnchor = lblFixPower.GetComponent<GUIAnchor>();
        // The power label pair is mirrored by flipping both anchor sides and negating x. For
        // example, a saved posPower of (20, 5) becomes (-20, 5) for the defender, while y stays
        // the same.
        if (isAttack)
        {
            lblPowerAnchor.anchorType = GUIAnchor.AnchorType.Right;
            lblPowerAnchor.attachmentAnchorType = GUIAnchor.AnchorType.Left;
            lblPowerAnchor.Position = posPower;

            fixPowerAnchor.anchorType = GUIAnchor.AnchorType.Right;
            fixPowerAnchor.attachmentAnchorType = GUIAnchor.AnchorType.Left;
            fixPowerAnchor.Position = posFixPower;

        }
        else
        {
            fixPowerAnchor.anchorType = GUIAnchor.AnchorType.Left;
            fixPowerAnchor.attachmentAnchorType = GUIAnchor.AnchorType.Right;
            fixPowerAnchor.Position = new Vector2(-posFixPower.x, posFixPower.y);

            lblPowerAnchor.anchorType = GUIAnchor.AnchorType.Left;
            lblPowerAnchor.attachmentAnchorType = GUIAnchor.AnchorType.Right;
            lblPowerAnchor.Position = new Vector2(-posPower.x, posPower.y);
        }

        fixPowerAnchor.SetDirty();
        lblPowerAnchor.SetDirty();

        //高亮玩家的城池坐标
        if (sideInfo.type == proto_structs.BattleType.BATTLE_TYPE_CHALLENGE_MISSION && isAttack)
        {
            if (mCoord != null)
                mCoord.gameObject.SetActive(false);
        }
        else
        {
            if (mCoord != null)
            {
                mCoord.gameObject.SetActive(true);
                mCoord.SetData(sideInfo.coord, colCoord);
                mCoord.SetFontSize(false);
            }
        }

        // PVE points and players use separate header objects, and exactly one of them is active.
        Utils.SetActive(objPVE, sideInfo.pvePoint);
        Utils.SetActive(objPlayer, !sideInfo.pvePoint);

        if (!sideInfo.pvePoint)
        {
            string tag = string.Empty;
            // The tag is added only when the side belongs to an alliance. The banner is
            // instantiated lazily on the first such side and then reused, with only its flag
            // string and position updated.
            if (!string.IsNullOrEmpty(sideInfo.allianceId))
            {
                tag = Utils.ToHtmlColor(colAllianceTag) + "[" + sideInfo.allianceTag + "]";
                if (mAllianceBanner == null)
                {
                    GameObject banner = GameObject.Instantiate(allianceBannerTemplate) as GameObject;
                    mAllianceBanner = banner.GetComponent<AllianceBanner>();
                    Utils.AddChildAndReset(objBannerTarget, mAllianceBanner.gameObject, true, true);
                }
                mAllianceBanner.SetFlagStr(sideInfo.allianceFlag);
                objBannerTarget.transform.localPosition = isAttack ? bannerLeftPos : bannerRightPos;
            }

            bool isAllianceBuilding = sideInfo.isAllianceBuilding;

            // Name order mirrors the side: the attacker reads "[tag]name", and the defender reads
            // "name[tag]". For an alliance building, the defender's name is the building's display
            // name instead of the player name.
            if (isAttack)
            {
                lblPlayerName.text = tag + Utils.ToHtmlColor(colPlayerName) + sideInfo.playerName;
            }
            else
            {
                string nameText = string.Empty;
                if (isAllianceBuilding)
                {
                    nameText = AllianceTerritoryProxy.GetAllianceBuildingName(sideInfo.buildingType);
                }
                else
                {
                    nameText = sideInfo.playerName;
                }
                lblPlayerName.text = Utils.ToHtmlColor(colPlayerName) + nameText + tag;
            }

            // Alliance buildings replace the player head and camp icon with a building icon.
            // Players get the camp icon, the head sprite from the player info proxy, and a level
            // label.
            if (isAllianceBuilding)
            {
                sprPlayerCamp.gameObject.SetActive(false);
                sprPlayer.gameObject.SetActive(false);
                sprAllianceBuilding.gameObject.SetActive(true);
                sprAllianceBuilding.spriteName = GetAllianceBuildIcoName(sideInfo.buildingType);
            }
            else
            {
                sprPlayerCamp.spriteName = RankListProxy.CampIcon[sideInfo.playerCamp];
                sprPlayerCamp.gameObject.SetActive(true);
                sprPlayer.gameObject.SetActive(true);
                sprAllianceBuilding.gameObject.SetActive(false);
                sprPlayer.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Head, sideInfo.playerIcon);
                lblPlayerLvl.text = sideInfo.playerLvl.ToString();
            }

            GUIAnchor playerNameAnchor = lblPlayerName.GetComponent<GUIAnchor>();
            // The name label is anchored and text-aligned toward the outer edge of its side, with
            // x negated for the defender in the same way as the power labels.
            if (isAttack)
            {
                playerNameAnchor.attachmentAnchorType = GUIAnchor.AnchorType.Left;
                playerNameAnchor.anchorType = GUIAnchor.AnchorType.Left;
                playerNameAnchor.Position = posPlayerName;
                lblPlayerName.alignment = NGUIText.Alignment.Left;
            }
            else
            {
                playerNameAnchor.attachmentAnchorType = GUIAnchor.AnchorType.Right;
                playerNameAnchor.anchorType = GUIAnchor.AnchorType.Right;
                playerNameAnchor.Position = new Vector2(-posPlayerName.x, posPlayerName.y);
                lblPlayerName.alignment = NGUIText.Alignment.Right;

            }
            playerNameAnchor.SetDirty();
        }
        else
        {
            // A challenge mission shown through the PVE header uses the opponent's player name and
            // level; other PVE points use pveName and pveLeve.
            bool pvp = sideInfo.type == proto_structs.BattleType.BATTLE_TYPE_CHALLENGE_MISSION;
            lblPveName.text = pvp ? sideInfo.playerName : sideInfo.pveName;
            lblPveName.GetComponent<GUIAnchor>().SetDirty();
            lblPveLevel.text = pvp ? sideInfo.playerLvl.ToString() : sideInfo.pveLeve.ToString();
            lblPveLevel.GetComponent<GUIAnchor>().SetDirty();
            // An explicit icon wins. Without one, the icon comes from the map tile at the side's
            // coordinate, and tile types other than PVE and SuperPVE leave the sprite unchanged.
            if (!string.IsNullOrEmpty(sideInfo.playerIcon))
            {
                sprPveIcon.spriteName = sideInfo.playerIcon;
            }
            else
            {
                MapTileVO tileVO = App.ProxyMgr.MapProxy.GetTile(sideInfo.coord, null);
                if (tileVO.type == MapTileType.PVE)
                {
                    sprPveIcon.spriteName = "gnr_icon_alisdair";
                }
                else if (tileVO.type == MapTileType.SuperPVE)
                {
                    sprPveIcon.spriteName = "gnr_icon_alisdair_elite";
                }
            }
        }

        // Swapping the two factors mirrors the content area. For example, saved values of 0.1 and
        // 0.4 stay 0.1 and 0.4 for the attacker and become 0.4 and 0.1 for the defender.
        anchContent.hScalableFactor0 = isAttack ? contentLeftH : contentRightH;
        anchContent.hScalableFactor1 = isAttack ? contentRightH : contentLeftH;
        anchContent.SetDirty();

        sprGeneralsBg.color = isAttack ? leftBgColor : rightBgColor;


        // There are always five group rows, whatever the data count. Rows beyond the available
        // data receive nulls and show as empty.
        int itemCount = 5;

        List<proto_structs.UnitGroupInfo> tempOrgInfos = new List<proto_structs.UnitGroupInfo>();
        List<proto_structs.UnitGroupInfo> tempHurtInfos = new List<proto_structs.UnitGroupInfo>();

        tempOrgInfos.AddRange(sideInfo.orgInfos);
        tempHurtInfos.AddRange(sideInfo.hurtInfos);

        // The rows are built on the first call only and stacked downward. With a row height of 60
        // and an interval of 15, their y positions are 0, -75, -150, -225 and -300, and x is kept
        // from the template.
        if (items.transform.childCount == 0)
        {
            int currentY = 0;
            for (int i = 0; i < itemCount; i++)
            {
                GameObject go = GameObject.Instantiate(groupItemTemplate) as GameObject;
                go.SetActive(true);
                Utils.AddChildAndReset(items, go, true, true);
                GUIAnchor gAnchor = go.GetComponent<GUIAnchor>();

                gAnchor.Position = new Vector2(gAnchor.Position.x, currentY);
                currentY -= (int)(gAnchor.Height + groupItemInterval);
                gAnchor.SetDirty();
            }
        }

        int dataCount = sideInfo.orgInfos.Count ;
        for (int i = 0; i < itemCount; i++)
        {
            proto_structs.UnitGroupInfo unitGroupInfo = null;
            proto_structs.UnitGroupInfo hurtInfo = null;
            proto_structs.UnitStatics unitInfo = null;

            // Rows pair orgInfos[i] with hurtInfos[i] by index, and look up detail stats by the
            // group's pos. hurtInfos must be at least as long as orgInfos, and detailInfoDic must
            // hold every pos, or the indexing throws. Only the first five groups are displayed.
            if (i < dataCount)
            {
                unitGroupInfo = sideInfo.orgInfos[i];
                hurtInfo = sideInfo.hurtInfos[i];
                unitInfo = sideInfo.detailInfoDic[unitGroupInfo.pos];
            }

            var uInfoItem = items.transform.GetChild(i).GetComponent<UnitGroupItem>();
            // The boss id is passed on only for alliance boss reports; the row keeps whatever
            // value it already had otherwise.
            if (sideInfo.isAllianceBoss)
            {
                uInfoItem.allianceBossId = sideInfo.allianceBossId;
            }
            uInfoItem.SetData(unitGroupInfo, hurtInfo, unitInfo, isAttack, false);
        }

        // The grid is filled before the view toggle, so both the team view and the detail view are
        // up to date whichever one is shown.
        SetTeamInfo(isAttack);
        detailInfo.SetActive(isShowDetail);
        teamInfo.SetActive(!isShowDetail);

        lblMass.text = "[" + DI18n.T("common.mass") + "]";
        // The mass label appears only on the attacking side of a mass attack.
        lblMass.gameObject.SetActive(isAttack && isMass);
    }

    private string GetAllianceBuildIcoName(string buildingType)
    {
        // Only "flag" and "main_hall" have icons; any other type yields an empty sprite name.
        if (buildingType.Equals("flag"))
        {
            return "icon_flag";
        }
        else if (buildingType.Equals("main_hall"))
        {
            return "icon_building";
        }

        return string.Empty;
    }


    private int SortGroupInfo(proto_structs.UnitGroupInfo x, proto_structs.UnitGroupInfo y)
    {
        return 0;
    }

    private void SetTeamInfo(bool isAttack)
    {
        // Ten squads laid out in columns of five gives two columns.
        int teamCount = 10;
        int lineCount = 5;

        // Squad positions reported as locked by the march team proxy; these are drawn as
        // placeholders instead of data.
        var lockTeams = App.ProxyMgr.MarchTeamProxy.GetLockedSquadPosition();
        //初始化单位小队，teamIndexDic为小队在数组的索引对应位置表，
        if (teamInfo.transform.childCount == 0)
        {
            unitTeams = new List<BattleReportUnitTeamItem>();
            teamIndexDic = new Dictionary<int, int>();

            int xIndex = 0;
            // Rounds the column count up, so a partial last column still gets a column. For ten
            // squads and five per column this gives exactly 2.
            int totalLine = teamCount / lineCount;
            if ((teamCount % lineCount) > 0)
            {
                totalLine += 1;
            }

            float itemHeight = -1, itemWidthHeight = -1;
            //动态计算坐标用
            for (int i = 0; i < teamCount; i++)
            {
                var uTeam = GameObject.Instantiate(unitTeamInfoItem) as GameObject;

                Utils.AddChildAndReset(teamInfo, uTeam, false, true);
                uTeam.SetActive(true);


                // Cell size is read from the first instantiated cell and used for the whole grid.
                if (itemHeight < 0 || itemWidthHeight < 0)
                {
                    var guiAnchor = uTeam.GetComponent<GUIAnchor>();
                    itemHeight = guiAnchor.Size.y;
                    itemWidthHeight = guiAnchor.Size.x;
                }

                //计算堆叠列数
                int line = (i + 1) / lineCount + (((i + 1) % lineCount > 0) ? 1 : 0);
                //右侧从1开始堆叠，左边要倒过来.
                xIndex = isAttack ? totalLine - line : line - 1;
                //计算每个item的座标 xIndex + 横格:[0..5] + 竖格[0..n]
                float xPos = xIndex * itemWidthHeight;
                // Traced for 10 squads: i 0..4 fall in column 1 and i 5..9 in column 2. The
                // attacker places the first five at xIndex 1 and the rest at 0, and the defender
                // the reverse. y steps down one cell height per row. These positions are set only
                // when the grid is first built, so they follow the isAttack of that first call.
                float yPos = -(i % lineCount) * itemHeight;
                uTeam.transform.localPosition = new Vector3(xPos, yPos, 0);

                //把堆叠中的index 对应到这个item, index => uindex 
                int key = i;

                //assign to dic , 将队列中物理位置对应到可以引用map中的位置，如因为豁口等原因留出的位置
                var temp = uTeam.GetComponent<BattleReportUnitTeamItem>();
                teamIndexDic.Add(key, i);
                unitTeams.Add(temp);

                //检查解锁状态
                if (lockTeams.Contains(key))
                {
                    // Hidden at creation, but the loop below reactivates every cell before
                    // deciding between lock and data.
                    uTeam.SetActive(false);
                }
            }
        }
        //--------------------修改战斗报告中标识攻守参战部队位置判断-------------------------

        for (int i = 0; i < teamCount; i++)
        {
            int index = teamIndexDic[i];
            // Each cell is activated first, so a squad that has been unlocked since the last call
            // becomes visible again, and a still-locked one shows the placeholder through SetLock.
            unitTeams[index].gameObject.SetActive(true);
            if (lockTeams.Contains(i))
            {
                unitTeams[index].SetLock(isAttack);
                continue;
            }
            else
            {
                // Squads are matched by pos, not by list index. A position with no origin info
                // gets a null origin, which SetData draws as an empty slot.
                var tempOrg = msideInfo.orgInfos.Find(u => u.pos == i);
                var hurtInfo = msideInfo.hurtInfos.Find(u => u.pos == i);

                if (msideInfo.isAllianceBoss)
                {
                    unitTeams[i].allianceBossId = msideInfo.allianceBossId;
                }

                unitTeams[index].SetData(tempOrg, hurtInfo, isAttack);
            }
        }
    }

    public void RefreshDetailInfo()
    {
        // Shows exactly one of the two views according to isShowDetail.
        detailInfo.SetActive(isShowDetail);
        teamInfo.SetActive(!isShowDetail);
    }

    public void HideTeamAndGroupInfo()
    {
        // Hides both the detail rows and the team grid, for example when neither view should be
        // visible.
        detailInfo.SetActive(false);
        teamInfo.SetActive(false);
    }

    void OnPlayerClicked(GameObject obj)
    {
        if (hdlPlayerClicked != null)
        {
            hdlPlayerClicked(mPlayerId);
        }
    }

    /// <summary>
    /// Holding a column title fades in a tip with its translated text; releasing fades it out.
    /// Tweens on the panel are killed first, so a quick press and release never leaves two alpha
    /// tweens competing.
    /// </summary>
    private void OnPressTip(GameObject obj, bool isPressed)
    {
        if (isPressed)
        {
            var widgetListener = UIEventListener.Get(obj);
            if (widgetListener == null)
            {
                return;
            }
            
            string title = (string) widgetListener.parameter;
            if(title == null)
            {
                return;
            }
            
            Go.killAllTweensWithTarget(tiltlTipKeyPnl);
            SetTipText(DI18n.T(title));

            var offsetY = 100;

            // The tip is placed 100 units above and 250 units left of the pressed title's local
            // position.
            var posY = obj.transform.localPosition.y + offsetY;
            var posX = obj.transform.localPosition.x - 250;

            titlTipTran.localPosition = new Vector3(posX, posY, 0);
            Go.to(tiltlTipKeyPnl, 0.4f, new GoTweenConfig().floatProp("alpha", 1));
        }
        else
        {
            Go.killAllTweensWithTarget(tiltlTipKeyPnl);
            Go.to(tiltlTipKeyPnl, 0.4f, new GoTweenConfig().floatProp("alpha", 0));
        }
    }

    private void SetTipText(string text)
    {
        if (lbTitleTip != null)
        {
            lbTitleTip.text = text;
            if (sprTitleTipBg != null)
            {
                // The background grows with the text, keeping 40 pixels of padding beyond the
                // label height.
                sprTitleTipBg.height = lbTitleTip.height + 40;
            }
        }
    }
}

public class BattleReportUnitTeamItem : MonoBehaviour
{
    public TroopItem troopItem;
    public GeneralItem attackGeneralItem;
    public GeneralItem defendGeneralItem;
    //兵种数量
    public UILabel lbTroopNum;
    public UILabel lbRedeuceTroopNum;
    public GameObject objLock;

    public UISprite sprBgFrame;
    public UISprite sprLock;
    public GUIAnchor troopAnchor;
    public GUIAnchor lbAnchor;
    public Vector2 troopAnchorAttackPos;
    public Vector2 troopAnchorDefenderPos;
    public Vector2 lbAnchorAttackPos;
    public Vector2 lbAnchorDefendPos;


    public Color emptyAttackBgColor;
    public Color attackBgColor;
    public Color emptyDefendBgColor;
    public Color defendBgColor;

    //战斗报告内个意军队背景细节修改添加属性
    public Color colAttackTroopBg;
    public Color colDefenceTroopBg;

    private proto_structs.UnitGroupInfo mOriginInfo;
    public string allianceBossId = string.Empty;

    public void SetData(proto_structs.UnitGroupInfo originInfo, proto_structs.UnitGroupInfo hurtInfo, bool isAttack = false)
    {
        // The origin info is kept for the portrait click handlers, which read it at click time and
        // so always use the latest data.
        mOriginInfo = originInfo;
        sprBgFrame.gameObject.SetActive(true);
        objLock.SetActive(false);

        // A null origin means an empty squad: content is hidden and the frame takes the side's
        // empty color.
        if (null == originInfo)
        {
            troopItem.gameObject.SetActive(false);
            attackGeneralItem.gameObject.SetActive(false);
            defendGeneralItem.gameObject.SetActive(false);
            lbAnchor.gameObject.SetActive(false);
            sprBgFrame.color = isAttack ? emptyAttackBgColor : emptyDefendBgColor;
            return ;
        }
        sprBgFrame.color = isAttack ? attackBgColor : defendBgColor;

        // Only one portrait is active, depending on side; both carry the same click behavior.
        attackGeneralItem.gameObject.SetActive(isAttack);
        defendGeneralItem.gameObject.SetActive(!isAttack);
        SetEventListener();

        troopItem.gameObject.SetActive(true);
        lbAnchor.gameObject.SetActive(true);

        //troopItem 锚点设置
        GUIAnchor.AnchorType aType = (isAttack ? GUIAnchor.AnchorType.Right : GUIAnchor.AnchorType.Left);
        lbAnchor.anchorType = aType;
        lbAnchor.attachmentAnchorType = aType;
        lbAnchor.Position = isAttack ? lbAnchorAttackPos : lbAnchorDefendPos;
        lbAnchor.SetDirty();
        SetLablePivot(isAttack);

        GUIAnchor.AnchorType laType = (isAttack ? GUIAnchor.AnchorType.Right : GUIAnchor.AnchorType.Left);
        troopAnchor.anchorType = laType;
        troopAnchor.attachmentAnchorType = laType;
        troopAnchor.Position = isAttack ? troopAnchorAttackPos : troopAnchorDefenderPos;
        troopAnchor.SetDirty();



        if (null != originInfo)
        {
            int quality = GDSKit.general_stats.GetInstance(originInfo.hero_name).general_quality;
            var generalItemTemp = isAttack ? attackGeneralItem : defendGeneralItem;
            // General quality comes from the game data table by hero name rather than from the
            // report itself.
            generalItemTemp.SetData(originInfo.hero_name, originInfo.hero_level, quality, (int)originInfo.hero_evolve,false);

            //首先使用site返回库名查找，没找到则尝试解析其他体系的名字
            string key = null;

            // For a "pve_" name, both the prefix and the final character are dropped. For example,
            // "pve_abc1" has length 8, so Substring(4, 3) gives "abc".
            if (originInfo.unit_name.StartsWith("pve_"))
            {
                key = originInfo.unit_name.Substring(4, originInfo.unit_name.Length-5);   //因为pve_库中有trooplist中不存在的名字和level，所以只取名字部分查询
            }
            else if (originInfo.unit_name.Contains("_"))
            {
                //陷阱与障碍属性是单独创建的，前端于处理上做此类处理

                string[] split = originInfo.unit_name.Split('_');
                // For a two-part name, the digits are removed from the second part to form the
                // key, and the rest is parsed as the level. For example, "x_ab12" gives key "ab"
                // and unit_level 12; the parsed level is written back into originInfo.
                if (split.Length == 2)
                {
                    string typeFix = split[1];
                    key = System.Text.RegularExpressions.Regex.Replace(typeFix, @"\d", string.Empty);
                    originInfo.unit_level = Convert.ToInt32(split[1].Substring(key.Length));
                }
            }
            else
            {
                key = originInfo.unit_name;
            }
            
            troopItem.SetData( key, originInfo.unit_level );
            troopItem.SetBgColor(isAttack ? colAttackTroopBg : colDefenceTroopBg);
            lbTroopNum.text = originInfo.unit_qty.ToString();
            // A positive loss is shown negated, so 30 becomes "-30"; zero or negative values are
            // shown unchanged.
            lbRedeuceTroopNum.text = hurtInfo.unit_qty > 0 ? (-hurtInfo.unit_qty).ToString() : hurtInfo.unit_qty.ToString();
        }
    }

    /// <summary>
    /// A locked squad hides all content and the frame and shows only the side's placeholder icon.
    /// SetData undoes this by re-showing the frame and hiding the lock.
    /// </summary>
    public void SetLock( bool isAttack )
    {
        objLock.SetActive(true);
        attackGeneralItem.gameObject.SetActive(false);
        defendGeneralItem.gameObject.SetActive(false);
        lbAnchor.gameObject.SetActive(false);
        troopItem.gameObject.SetActive(false);
        sprBgFrame.gameObject.SetActive(false);
        sprLock.spriteName = isAttack ? "icon_placeholder_attacker" : "icon_placeholder_defender";
    }

    /// <summary>
    /// Makes sure the portrait click handlers are assigned only on the first SetData that has data.
    /// </summary>
    bool hasSetEventListener = false;
    //在这里绑定通用部件的点击
    private void SetEventListener() 
    {
        if (hasSetEventListener)
            return;
        UIEventListener.Get(attackGeneralItem.gameObject).onClick = (go) =>
        {

            var general = GeneralProxy.CreateGeneralByUnitGroupInfo(mOriginInfo);
            if (string.IsNullOrEmpty(allianceBossId))
            {
                // Without a boss id the dialog gets the general alone; with one it gets an array
                // of the general and the boss id.
                App.GUIMgr.OpenDialog(GUIDialogId.GeneralDetail, general, null, null, GUIMgr.GUIDialogWaitOption.Inherited);
            }
            else
            {
                object[] data = { general, allianceBossId };
                App.GUIMgr.OpenDialog(GUIDialogId.GeneralDetail, data, null, null, GUIMgr.GUIDialogWaitOption.Inherited);
            }
        };

        UIEventListener.Get(defendGeneralItem.gameObject).onClick = (go) =>
        {
            var general = GeneralProxy.CreateGeneralByUnitGroupInfo(mOriginInfo);
            if (string.IsNullOrEmpty(allianceBossId))
            {
                App.GUIMgr.OpenDialog(GUIDialogId.GeneralDetail, general, null, null, GUIMgr.GUIDialogWaitOption.Inherited);
            }
            else
            {
                object[] data = { general, allianceBossId };
                App.GUIMgr.OpenDialog(GUIDialogId.GeneralDetail, data, null, null, GUIMgr.GUIDialogWaitOption.Inherited);
            }
        };

        hasSetEventListener = true;
    }

    /// <summary>
    /// 设置两个label分别位置与锚点
    /// </summary>
    /// <param name="isAttack"></param>
    private void SetLablePivot(bool isAttack)
    {
        // Both labels get the TopRight pivot and a local x of 0 on either side; the side-specific
        // placement comes from lbAnchor.
        lbTroopNum.pivot = UIWidget.Pivot.TopRight;
        lbRedeuceTroopNum.pivot = UIWidget.Pivot.TopRight;

        lbTroopNum.transform.SetLocalX(0);
        lbRedeuceTroopNum.transform.SetLocalX(0);
    }
    

}

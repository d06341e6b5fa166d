/*
 * Shows one alliance raid (an attack by our alliance, or on it) as a list row: our side on the
 * left and the other side on the right. SetData stores the raid and fills every widget. It picks
 * which RaidPlayerInfo goes on each side by comparing the attacker's alliance with the local
 * player's. When the raid targets an alliance building or a super resource, the non-player side
 * shows that target instead of a player. The four click handlers redo the same side choice on the
 * stored raid, so SetData must run before any of them.
 */
using UnityEngine;
using proto_structs;

public class AllianceBattleReportPvpItem : MonoBehaviour
{
    public UISprite texRightHeadIcon;
    public UILabel lblRightLevel;
    public UILabel lblRightPlayerName;
    public UILabel lblRightPosition;
    public UIButton btnRightPosition;
    public GameObject objRightLevel;
    public LoadTexture texRightAllianceBuilding;
    public UISprite texLeftHeadIcon;
    public UILabel lblLeftLevel;
    public UILabel lblLeftPlayerName;
    public UILabel lblLeftPosition;
    public UIButton btnLeftPosition;
    public GameObject objLeftLevel;
    public LoadTexture texLeftAllianceBuilding;
    public UILabel reportType;
    public UILabel marchingTime;
    public UISprite sprRedBack;
    public UISprite sprBlueBack;
    public UISprite sprLeftCamp;
    public UISprite sprRightCamp;

    /// <summary>
    /// Set only by SetData. Every click handler reads its attacker and defender without a null
    /// check.
    /// </summary>
    public AllianceRaid itemRaidInfo { get; private set; }

    /// <summary>
    /// Centres the map on the left-hand side, which is the attacker when our alliance attacked and
    /// the defender otherwise. The event menu is closed first, then the raid's x and y are
    /// truncated to int for the Coord.
    /// </summary>
    public void onClickLeftPosition(GameObject go)
    {
        App.GUIMgr.MainChrome.CloseEventMenu(null);

        RaidPlayerInfo raidPlayerInfo = null;
        if (this.itemRaidInfo.attacker.allianceId == App.ProxyMgr.PlayerProxy.player.allianceId)
        {
            raidPlayerInfo = this.itemRaidInfo.attacker;
        }
        else
        {
            raidPlayerInfo = this.itemRaidInfo.defender;
        }

        Coord coord = new Coord((int)raidPlayerInfo.x, (int)raidPlayerInfo.y);
        App.ProxyMgr.MapProxy.MoveTo(coord, null);
    }
    /// <summary>
    /// Mirror of onClickLeftPosition: it centres the map on whichever side is not our alliance's.
    /// </summary>
    public void onClickRightPosition(GameObject go)
    {
        App.GUIMgr.MainChrome.CloseEventMenu(null);

        RaidPlayerInfo raidPlayerInfo = null;
        if (this.itemRaidInfo.attacker.allianceId == App.ProxyMgr.PlayerProxy.player.allianceId)
        {
            raidPlayerInfo = this.itemRaidInfo.defender;
        }
        else
        {
            raidPlayerInfo = this.itemRaidInfo.attacker;
        }

        Coord coord = new Coord((int)raidPlayerInfo.x, (int)raidPlayerInfo.y);
        App.ProxyMgr.MapProxy.MoveTo(coord, null);
    }

    /// <summary>
    /// Opens a dialog for the left-hand player. The dialog is PlayerInfo when that player is the
    /// local player, and PlayerOperate with the other player's id otherwise.
    /// </summary>
    public void onClickLeftPlayer(GameObject go)
    {
        RaidPlayerInfo raidPlayerInfo = null;
        if (this.itemRaidInfo.attacker.allianceId == App.ProxyMgr.PlayerProxy.player.allianceId)
        {
            raidPlayerInfo = this.itemRaidInfo.attacker;
        }
        else
        {
            raidPlayerInfo = this.itemRaidInfo.defender;
        }

        if (raidPlayerInfo.playerId == App.ProxyMgr.PlayerProxy.playerId)
        {
            App.GUIMgr.OpenDialog(GUIDialogId.PlayerInfo, App.ProxyMgr.PlayerProxy.playerId, null, null, GUIMgr.GUIDialogWaitOption.Inherited);
        }
        else
        {
            App.GUIMgr.OpenDialog(GUIDialogId.PlayerOperate, raidPlayerInfo.playerId, null, null, GUIMgr.GUIDialogWaitOption.Inherited);
        }
    }

    /// <summary>
    /// Mirror of onClickLeftPlayer for the right-hand side, which is the non-allied participant.
    /// </summary>
    public void onClickRightPlayer(GameObject go)
    {
        RaidPlayerInfo raidPlayerInfo = null;
        if (this.itemRaidInfo.attacker.allianceId == App.ProxyMgr.PlayerProxy.player.allianceId)
        {
            raidPlayerInfo = this.itemRaidInfo.defender;
        }
        else
        {
            raidPlayerInfo = this.itemRaidInfo.attacker;
        }

        if (raidPlayerInfo.playerId == App.ProxyMgr.PlayerProxy.playerId)
        {
            App.GUIMgr.OpenDialog(GUIDialogId.PlayerInfo, App.ProxyMgr.PlayerProxy.playerId, null, null, GUIMgr.GUIDialogWaitOption.Inherited);
        }
        else
        {
            App.GUIMgr.OpenDialog(GUIDialogId.PlayerOperate, raidPlayerInfo.playerId, null, null, GUIMgr.GUIDialogWaitOption.Inherited);
        }
    }

    /// <summary>
    /// Returns true for raids on the three alliance territory location types or on a super
    /// resource, and false when no raid is stored. SetData uses it to decide whether one side shows
    /// a building instead of a player.
    /// </summary>
    private bool IsAllianceBuildingBattle()
    {
        return this.itemRaidInfo != null && (this.itemRaidInfo.location.locationType == BattleLocationType.LOCATION_ALLIANCE_TERRITORY_FLAG
                                             || this.itemRaidInfo.location.locationType == BattleLocationType.LOCATION_SUPERRESOURCE
                                             || this.itemRaidInfo.location.locationType == BattleLocationType.LOCATION_ALLIANCE_TERRITORY_FORTRESS
                                             || this.itemRaidInfo.location.locationType == BattleLocationType.LOCATION_ALLIANCE_TERRITORY_STRONGHOLD);
    }

    /// <summary>
    /// Builds the sprite name for the target building. Fortress and flag append the location's
    /// terrType, stronghold has a fixed name, and a super resource appends its resource word. Any
    /// other location, or no stored raid, gives an empty string.
    /// </summary>
    private string GetBuildSpriteName()
    {
        if (this.itemRaidInfo == null)
        {
            return string.Empty;
        }
        BattleLocationType locationType = this.itemRaidInfo.location.locationType;
        string res = string.Empty;
        switch (locationType)
        {
            case BattleLocationType.LOCATION_ALLIANCE_TERRITORY_FORTRESS:
            case BattleLocationType.LOCATION_ALLIANCE_TERRITORY_FLAG:
                {
                    var tmpItem = this.itemRaidInfo.location;
                    res = "icon_alliance_report_" + tmpItem.terrType;
                    break;
                }

            case BattleLocationType.LOCATION_ALLIANCE_TERRITORY_STRONGHOLD:
                {
                    res = "icon_alliance_report_" + "stronghold";
                    break;
                }

            case BattleLocationType.LOCATION_SUPERRESOURCE:
                {
                    var tmpItem = this.itemRaidInfo.location;
                    // For example, a RES_FOOD super resource gives "super_resource_icon_food". A
                    // resource type outside the three mapped ones leaves the name ending in
                    // "super_resource_icon_".
                    res = "super_resource_icon_" + GetResourceTyStr(tmpItem.resourceType);
                    break;
                }
        }

        return res;
    }

    /// <summary>
    /// Maps only food, silver and wood to their lowercase words. Every other ResourceType returns
    /// an empty string.
    /// </summary>
    private string GetResourceTyStr(ResourceType ty)
    {
        string res = string.Empty;
        switch (ty)
        {
            case ResourceType.RES_FOOD:
                res = "food";
                break;
            case ResourceType.RES_SILVER:
                res = "silver";
                break;
            case ResourceType.RES_WOOD:
                res = "wood";
                break;
        }

        return res;
    }

    /// <summary>
    /// Display name for the target. The three territory types look it up by terrType, and a super
    /// resource translates a key built from its resource type and level. Any other location, or no
    /// stored raid, gives an empty string.
    /// </summary>
    private string GetBuildName()
    {
        string res = string.Empty;
        if (this.itemRaidInfo == null)
        {
            return res;
        }
        switch (this.itemRaidInfo.location.locationType)
        {
            case BattleLocationType.LOCATION_ALLIANCE_TERRITORY_FORTRESS:
            case BattleLocationType.LOCATION_ALLIANCE_TERRITORY_FLAG:
            case BattleLocationType.LOCATION_ALLIANCE_TERRITORY_STRONGHOLD:
                res = AllianceTerritoryProxy.GetAllianceBuildingName(this.itemRaidInfo.location.terrType);
                break;

            case BattleLocationType.LOCATION_SUPERRESOURCE:
                res = DI18n.T(MapProxy.GetMapSuperResourceNameKey(this.itemRaidInfo.location.resourceType, this.itemRaidInfo.location.resourceLevel));
                break;
        }

        return res;
    }

    /// <summary>
    /// Fills the whole row from the raid. It is called for every row update, including on reused
    /// pooled items, so each branch sets the visibility of all the widgets it touches rather than
    /// relying on earlier state.
    /// </summary>
    public void SetData(proto_structs.AllianceRaid raidInfo)
    {
        // Must be stored before IsAllianceBuildingBattle, GetBuildSpriteName and GetBuildName run,
        // because they all read this property.
        this.itemRaidInfo = raidInfo;
        RaidPlayerInfo leftPlayerInfo = null;
        RaidPlayerInfo rightPlayerInfo = null;
        bool isBuilding = IsAllianceBuildingBattle();
        bool isMyAttack = false;

        // A red background with the attack label marks raids started by our alliance. A blue
        // background with the defense label marks raids against us.
        if (raidInfo.attacker.allianceId == App.ProxyMgr.PlayerProxy.player.allianceId)
        {
            this.sprRedBack.gameObject.SetActive(true);
            this.sprBlueBack.gameObject.SetActive(false);
            this.reportType.text = DI18n.T("alliance.pvp_attack");
        }
        else
        {
            this.sprRedBack.gameObject.SetActive(false);
            this.sprBlueBack.gameObject.SetActive(true);
            this.reportType.text = DI18n.T("alliance.pvp_defense");
        }

        //Left for myself; Right for enemy
        if (raidInfo.attacker.allianceId == App.ProxyMgr.PlayerProxy.player.allianceId)
        {
            isMyAttack = true;
            leftPlayerInfo = raidInfo.attacker;
            rightPlayerInfo = raidInfo.defender;
        }
        else
        {
            isMyAttack = false;
            leftPlayerInfo = raidInfo.defender;
            rightPlayerInfo = raidInfo.attacker;
        }

        string strMassDes = null;
        // Any of the three mass raid states adds a translated "mass" tag in brackets after a name.
        if (raidInfo.type == RaidType.RAID_TYPE_MASS_BATTLE || raidInfo.type == RaidType.RAID_TYPE_MASS_MARCHING || raidInfo.type == RaidType.RAID_TYPE_MASS_WAITING)
        {
            strMassDes = DI18n.T("common.mass");
        }
        // In a building raid, one side is the building. When we attack, the right side shows the
        // enemy building. When we defend, the left side shows our own building.
        if (isBuilding)
        {
            if (isMyAttack)
            {
                Utils.SetActive(this.texLeftHeadIcon.gameObject, true);
                Utils.SetActive(this.texLeftAllianceBuilding.gameObject, false);
                this.texLeftHeadIcon.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Head, leftPlayerInfo.playerIcon);
                this.lblLeftLevel.text = leftPlayerInfo.playerLevel.ToString();
                string strPlayerName = leftPlayerInfo.playerName;
                if (!string.IsNullOrEmpty(leftPlayerInfo.allianceTag))
                {
                    strPlayerName = "[" + leftPlayerInfo.allianceTag + "] " + strPlayerName;
                }

                // Inside this branch isMyAttack is already true, so the mass tag is appended
                // whenever strMassDes is set.
                if (isMyAttack && !string.IsNullOrEmpty(strMassDes))
                {
                    strPlayerName = strPlayerName + " [" + strMassDes + "]";
                }

                this.lblLeftPlayerName.text = strPlayerName;
                this.objLeftLevel.SetActive(true);
                Utils.SetActive(this.sprLeftCamp.gameObject, true);
                this.sprLeftCamp.spriteName = PlayerInfoProxy.GetCampSmallIcon(leftPlayerInfo.camp);
                this.lblLeftPosition.text = string.Format("X:{0}, Y:{1}", leftPlayerInfo.x, leftPlayerInfo.y);

                // The raid time and the server time are both ulong. The difference is only shown
                // when raidAt is not earlier than now. For example, raidAt = now + 125 gives 125
                // seconds for the formatter, while an earlier raidAt shows the battling text
                // instead.
                ulong leftTime = raidInfo.raidAt - App.ProxyMgr.ApplicationProxy.CurrentServerTime;
                if (raidInfo.raidAt < App.ProxyMgr.ApplicationProxy.CurrentServerTime)
                {
                    this.marchingTime.text = DI18n.T("dialog.march.battling");
                }
                else
                {
                    this.marchingTime.text = string.Format("{0} {1}", DI18n.T("dialog.march.arrive_in"), TimeFormatter.FormatH2M2S2Trim((int)leftTime, -1));
                }
                Utils.SetActive(this.texRightHeadIcon.gameObject, false);
                Utils.SetActive(this.texRightAllianceBuilding.gameObject, true);
                Utils.SetActive(this.sprRightCamp.gameObject, false);
                // The building has no camp or player icon, so the camp sprite is hidden and the
                // building texture is shown in place of the head icon.
                this.texRightAllianceBuilding.spriteName = this.GetBuildSpriteName();
                // The level label shows the location's resourceLevel. The level widget is made
                // visible only for super resources, and is hidden for territory buildings.
                this.lblRightLevel.text = ((int)(this.itemRaidInfo.location.resourceLevel)).ToString();
                string strPlayerName2 = this.GetBuildName();
                if (!string.IsNullOrEmpty(rightPlayerInfo.allianceTag))
                {
                    // The building name still gets the owning alliance's tag from the defender
                    // record.
                    strPlayerName2 = "[" + rightPlayerInfo.allianceTag + "] " + strPlayerName2;
                }

                if (!isMyAttack && !string.IsNullOrEmpty(strMassDes))
                {
                    strPlayerName2 = strPlayerName2 + " [" + strMassDes + "]";
                }

                this.lblRightPlayerName.text = strPlayerName2;

                this.objRightLevel.SetActive(this.itemRaidInfo.location.locationType == BattleLocationType.LOCATION_SUPERRESOURCE);
                this.lblRightPosition.text = string.Format("X:{0}, Y:{1}", rightPlayerInfo.x, rightPlayerInfo.y);

            }
            else
            {
                // Defending a building: the left side turns into our building, and the attacking
                // player is shown on the right.
                Utils.SetActive(this.texLeftHeadIcon.gameObject, false);
                Utils.SetActive(this.texLeftAllianceBuilding.gameObject, true);
                Utils.SetActive(this.sprLeftCamp.gameObject, false);
                this.texLeftAllianceBuilding.spriteName = this.GetBuildSpriteName();
                this.lblLeftLevel.text = ((int)(this.itemRaidInfo.location.resourceLevel)).ToString();
                string strPlayerName = this.GetBuildName();
                if (!string.IsNullOrEmpty(leftPlayerInfo.allianceTag))
                {
                    strPlayerName = "[" + leftPlayerInfo.allianceTag + "] " + strPlayerName;
                }

                // In this branch isMyAttack is false, so this condition holds whenever a mass type
                // is set, and the tag is appended to the building's name.
                if (!isMyAttack && !string.IsNullOrEmpty(strMassDes))
                {
                    strPlayerName = strPlayerName + " [" + strMassDes + "]";
                }

                this.lblLeftPlayerName.text = strPlayerName;
                this.objLeftLevel.SetActive(this.itemRaidInfo.location.locationType == BattleLocationType.LOCATION_SUPERRESOURCE);
                this.lblLeftPosition.text = string.Format("X:{0}, Y:{1}", leftPlayerInfo.x, leftPlayerInfo.y);
                Utils.SetActive(this.texRightHeadIcon.gameObject, true);
                Utils.SetActive(this.texRightAllianceBuilding.gameObject, false);
                this.texRightHeadIcon.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Head, rightPlayerInfo.playerIcon);
                this.lblRightLevel.text = rightPlayerInfo.playerLevel.ToString();
                string strPlayer = rightPlayerInfo.playerName;
                if (!string.IsNullOrEmpty(rightPlayerInfo.allianceTag))
                {
                    strPlayer = "[" + rightPlayerInfo.allianceTag + "] " + strPlayer;
                }

                // The right-hand attacker's name gets an alliance tag but no mass tag in this
                // branch.
                this.lblRightPlayerName.text = strPlayer;
                this.objRightLevel.SetActive(true);
                Utils.SetActive(this.sprRightCamp.gameObject, true);
                this.sprRightCamp.spriteName = PlayerInfoProxy.GetCampSmallIcon(rightPlayerInfo.camp);
                this.lblRightPosition.text = string.Format("X:{0}, Y:{1}", rightPlayerInfo.x, rightPlayerInfo.y);

                ulong leftTime = raidInfo.raidAt - App.ProxyMgr.ApplicationProxy.CurrentServerTime;
                if (raidInfo.raidAt < App.ProxyMgr.ApplicationProxy.CurrentServerTime)
                {
                    this.marchingTime.text = DI18n.T("dialog.march.battling");
                }
                else
                {
                    this.marchingTime.text = string.Format("{0} {1}", DI18n.T("dialog.march.arrive_in"), TimeFormatter.FormatH2M2S2Trim((int)leftTime, -1));
                }
            }

        }
        else
        {
            // Player-versus-player raid: both sides show a head icon, level, camp icon and
            // position. The mass tag goes only on the attacker's side, which is the left when
            // isMyAttack and the right otherwise.
            Utils.SetActive(this.texLeftHeadIcon.gameObject, true);
            Utils.SetActive(this.texLeftAllianceBuilding.gameObject, false);
            this.lblLeftLevel.text = leftPlayerInfo.playerLevel.ToString();
            this.texLeftHeadIcon.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Head, leftPlayerInfo.playerIcon);
            string strPlayerName = leftPlayerInfo.playerName;
            if (!string.IsNullOrEmpty(leftPlayerInfo.allianceTag))
            {
                strPlayerName = "[" + leftPlayerInfo.allianceTag + "] " + strPlayerName;
            }

            if (isMyAttack && !string.IsNullOrEmpty(strMassDes))
            {
                strPlayerName = strPlayerName + " [" + strMassDes + "]";
            }

            this.lblLeftPlayerName.text = strPlayerName;
            this.lblLeftPosition.text = string.Format("X:{0}, Y:{1}", leftPlayerInfo.x, leftPlayerInfo.y);
            this.objLeftLevel.SetActive(true);
            Utils.SetActive(this.sprLeftCamp.gameObject, true);
            this.sprLeftCamp.spriteName = PlayerInfoProxy.GetCampSmallIcon(leftPlayerInfo.camp);

            Utils.SetActive(this.texRightHeadIcon.gameObject, true);
            Utils.SetActive(this.texRightAllianceBuilding.gameObject, false);
            Utils.SetActive(this.sprRightCamp.gameObject, true);
            this.sprRightCamp.spriteName = PlayerInfoProxy.GetCampSmallIcon(rightPlayerInfo.camp);
            this.lblRightLevel.text = rightPlayerInfo.playerLevel.ToString();
            this.texRightHeadIcon.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Head, rightPlayerInfo.playerIcon);
            strPlayerName = rightPlayerInfo.playerName;
            if (!string.IsNullOrEmpty(rightPlayerInfo.allianceTag))
            {
                strPlayerName = "[" + rightPlayerInfo.allianceTag + "] " + strPlayerName;
            }

            if (!isMyAttack && !string.IsNullOrEmpty(strMassDes))
            {
                strPlayerName = strPlayerName + " [" + strMassDes + "]";
            }

            this.lblRightPlayerName.text = strPlayerName;
            this.objRightLevel.SetActive(true);
            this.lblRightPosition.text = string.Format("X:{0}, Y:{1}", rightPlayerInfo.x, rightPlayerInfo.y);
            // Same countdown rule as the building branches: battling once raidAt has passed,
            // otherwise "arrive in" plus the remaining seconds.
            ulong time = raidInfo.raidAt - App.ProxyMgr.ApplicationProxy.CurrentServerTime;
            if (raidInfo.raidAt < App.ProxyMgr.ApplicationProxy.CurrentServerTime)
            {
                this.marchingTime.text = DI18n.T("dialog.march.battling");
            }
            else
            {
                this.marchingTime.text = string.Format("{0} {1}", DI18n.T("dialog.march.arrive_in"), TimeFormatter.FormatH2M2S2Trim((int)time, -1));
            }
        }

    }

}

/*
 * Fills one alliance battle report row from an AllianceRaidHistory: a location name, a sentence
 * naming attacker and defender, a victory or defeat icon, and elapsed time. The sentence key and
 * the icon are chosen from two facts: whether the attacker's alliance is the player's, and whether
 * the attacker won. The report therefore always reads from the player's alliance's side.
 */
using System.Collections.Generic;
using UnityEngine;

public class AllianceBattleReportItem : MonoBehaviour
{
    public UISprite     sprWinOrLose;               // 胜利 失败 图标
    public UILabel      lblInfoText;                // 报告文字 xxx 进攻 xxx
    public UILabel      lblTimeText;                // 时间

    public void SetData(proto_structs.AllianceRaidHistory raidHistory)
    {
        bool bWin = false;                          // 胜利还是失败
        Dictionary<string, object> dict = new Dictionary<string, object>();
        // Every branch sets "battletileName", and unknown location types fall back to the city
        // name, so the localized text always has that value.
        switch (raidHistory.location.locationType)  // 地块名字
        {
            case proto_structs.BattleLocationType.LOCATION_CITY:
                dict.Add("battletileName", DI18n.T("common.city"));
                break;
            case proto_structs.BattleLocationType.LOCATION_RESOURCE:
                dict.Add("battletileName", DI18n.T(MapProxy.GetMapResourceNameKey(raidHistory.location.resourceType, raidHistory.location.resourceLevel)));
                break;
            case proto_structs.BattleLocationType.LOCATION_SUPERRESOURCE:
                dict.Add("battletileName", DI18n.T(MapProxy.GetMapSuperResourceNameKey(raidHistory.location.resourceType, raidHistory.location.resourceLevel)));
                break;
            case proto_structs.BattleLocationType.LOCATION_ALLIANCE_TERRITORY_STRONGHOLD:
            case proto_structs.BattleLocationType.LOCATION_ALLIANCE_TERRITORY_FLAG:
            case proto_structs.BattleLocationType.LOCATION_ALLIANCE_TERRITORY_FORTRESS:
                // Alliance buildings show as the tag in brackets followed directly by the building
                // name, with no space. For example, tag ABC gives "[ABC]" plus the name.
                string strAllianceTag = raidHistory.defender.allianceTag;
                string buildingName = raidHistory.location.terrType;
                string name = "[";
                name += strAllianceTag;
                name += "]";
                name += AllianceTerritoryProxy.GetAllianceBuildingName(buildingName);
                dict.Add("battletileName", name);
                break;
            default: 
                dict.Add("battletileName", DI18n.T("common.city")); 
                break;                
        }

        // An attacker with a tag becomes "[tag] name". A mass march then appends " [" plus the
        // localized mass word plus "]".
        string attacker = raidHistory.attacker.playerName;      // 进攻者
        if (!string.IsNullOrEmpty(raidHistory.attacker.allianceTag))
            attacker = "[" + raidHistory.attacker.allianceTag + "] " + attacker;
        if (raidHistory.type == proto_structs.MarchType.MASS_MARCH)     // 集结
            attacker += " [" + DI18n.T("common.mass") + "]";

        // When the defender's tag is empty, the formatted string is replaced by the bare name, so
        // no "[] " prefix appears.
        string defender = string.Format("[{0}] {1}", raidHistory.defender.allianceTag, raidHistory.defender.playerName);   // 防守者
        if (string.IsNullOrEmpty(raidHistory.defender.allianceTag))
            defender = raidHistory.defender.playerName;

        // 战报结果对于进攻者 大部分判断还可根据进攻者防守者名字对比
        if(raidHistory.result == proto_structs.BattleResult.BATTLE_RESULT_ATTACKER_WIN)
        {
            // Attacker in the player's alliance means the player's side attacked. self_name is
            // then the attacker and the other party goes in defenderName; otherwise the roles
            // swap.
            if(raidHistory.attacker.allianceId == App.ProxyMgr.PlayerProxy.player.allianceId)
            {
                dict.Add("self_name", attacker);
                dict.Add("defenderName", defender);
                lblInfoText.text = DI18n.T("report.attack_win", dict);
                bWin = true;
            }
            else
            {
                dict.Add("attackerName", attacker);
                dict.Add("self_name", defender);
                lblInfoText.text = DI18n.T("report.defense_lose", dict);
                bWin = false;
            }
        }
        else
        {
            // On any result other than attacker win, the same alliance test chooses between an
            // attack loss and a defense win.
            if (raidHistory.attacker.allianceId == App.ProxyMgr.PlayerProxy.player.allianceId)
            {
                dict.Add("self_name", attacker);
                dict.Add("defenderName", defender);
                lblInfoText.text = DI18n.T("report.attack_lose", dict);
                bWin = false;
            }
            else
            {
                dict.Add("attackerName", attacker);
                dict.Add("self_name", defender);
                lblInfoText.text = DI18n.T("report.defense_win", dict);
                bWin = true;
            }
        }

        // bWin is true for an attack win or a defense win, so the icon reflects the outcome for
        // the player's alliance.
        if (bWin)
            sprWinOrLose.spriteName = "icon_alliance_report_victory";
        else
            sprWinOrLose.spriteName = "icon_alliance_report_defeat";

        // The time shown is the seconds elapsed since createdAt, formatted by the mail display
        // formatter.
        lblTimeText.text = TimeFormatter.FormatForMailDisplay(App.ProxyMgr.ApplicationProxy.SecondsSince(raidHistory.createdAt));
    }
}

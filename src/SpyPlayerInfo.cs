using UnityEngine;
using System;
using proto_structs;

/// <summary>
/// The player row of a scout report or an attack warning: side title, icon, level, name, camp and
/// team power. What the scout or warning level does not reveal shows as "?".
/// </summary>
public class SpyPlayerInfo : MonoBehaviour
{
    private const string UNKNOWN = "?";

    public UILabel lblTitle;
    public UISprite sprIcon;
    public UILabel lblPlayerLv;
    public UILabel lblPlayerName;
    public UILabel lblFixPower;
    public UILabel lblPower;
    public Color propNameColor;
    public Color propValueColor;
    public GameObject playerIco;
    public UISprite sprCamp;
    public GameObject powerInfo;

    private string mPlayerId = string.Empty;

    public Action<string> hdlOnPlayerIconClicked;

    private string GetPlayerTypeTitle(MarchProxy.SpyType spyType)
    {
        string sLanguageID = null;

        switch (spyType)
        {
            case MarchProxy.SpyType.Attacker:
                sLanguageID = "warning.detail.attacker";
                break;
            case MarchProxy.SpyType.Defender:
                sLanguageID = "report.spy.defend_squad";
                break;
            case MarchProxy.SpyType.Coattack:
                sLanguageID = "warning.detail.gather_squad";
                break;
            case MarchProxy.SpyType.Reinforce:
                sLanguageID = "dialog.report.reinforce_player";
                break;
            default:
                sLanguageID = string.Empty;
                break;
        }
        return DI18n.T(sLanguageID);
    }

    public void Init()
    {
        if (lblFixPower != null)
        {
            lblFixPower.text = DI18n.T("common.team_power");
        }
    }

    private void SetCampIcon(CampType camp)
    {
        string _sprCamp = PlayerInfoProxy.GetCampSmallIcon(camp);
        // An empty sprite name hides the camp icon instead of showing a blank sprite.
        if (_sprCamp != string.Empty)
        {
            sprCamp.gameObject.SetActive(true);
            sprCamp.spriteName = _sprCamp;
        }
        else
        {
            sprCamp.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A hidden or missing player shows "?" for level and name, no camp, and a click on the icon
    /// opens nothing.
    /// </summary>
    private void SetPlayer(RpPlayerInfo player, bool showPlayer)
    {
        if (player == null || !showPlayer)
        {
            mPlayerId = string.Empty;
            lblPlayerName.text = UNKNOWN;
            lblPlayerLv.text = UNKNOWN;
            sprIcon.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Head, string.Empty);
            sprCamp.gameObject.SetActive(false);
            return;
        }
        mPlayerId = player.playerId;
        string name = player.playerName;
        if (AllianceProxy.HasAlliance(player.allianceId))
        {
            name = "[" + player.allianceTag + "]" + name;
        }
        lblPlayerName.text = name;
        lblPlayerLv.text = player.playerLevel.ToString();
        sprIcon.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Head, player.playerIcon);
        SetCampIcon(player.camp);
    }

    private void SetPower(ulong power, bool showPower)
    {
        lblPower.text = Utils.ToHtmlColor(propValueColor) +
                        (showPower ? UILabel.FormateNumberText(power.ToString(), UILabel.NumShowType.Full) : UNKNOWN);
    }

    private void SetTitle(MarchProxy.SpyType spyType)
    {
        lblTitle.text = Utils.ToHtmlColor(propNameColor) + GetPlayerTypeTitle(spyType);
    }

    /// <summary>
    /// An attack warning: the march's owner and the team power, as far as the warning level shows.
    /// </summary>
    public void SetData(MarchProxy.SpyType spyType, MarchInfo march, MarchDetailInfo detail, MarchProxy.AttackersAlarmLevelInfo levelInfo)
    {
        playerIco.SetActive(true);
        Utils.SetActive(powerInfo, true);
        SetTitle(spyType);
        SetPlayer(march.playerInfo != null ? march.playerInfo.rpPlayerInfo : null, levelInfo.showPlayer);
        SetPower(detail != null ? detail.power : 0, levelInfo.showPower && detail != null);
    }

    /// <summary>
    /// A scout report: the defender is always named and its power needs showPower; a reinforcement
    /// at index needs showReinforcePlayer for the player and showReinforcePower for its power.
    /// </summary>
    public void SetData(MarchProxy.SpyType spyType, SpyReportContent content, MarchProxy.SpyLevelInfo levelInfo, int index = 0)
    {
        playerIco.SetActive(true);
        Utils.SetActive(powerInfo, true);
        SetTitle(spyType);
        if (spyType == MarchProxy.SpyType.Reinforce)
        {
            SpyReinforceTeam team = content.reinforceTeams[index];
            SetPlayer(team.player_info, levelInfo.showReinforcePlayer);
            SetPower(team.power, levelInfo.showReinforcePower);
        }
        else
        {
            SetPlayer(content.player_info, true);
            SetPower(content.def_power, levelInfo.showPower);
        }
    }

    /// <summary>
    /// A report that the player was scouted: who scouted, without power.
    /// </summary>
    public void SetData(SpyedReportContent content)
    {
        playerIco.SetActive(true);
        Utils.SetActive(powerInfo, false);
        lblTitle.text = string.Empty;
        SetPlayer(content.spy_player_info, true);
    }

    public void OnPlayerIconClicked()
    {
        // Fires only after SetData has stored a non-empty player id.
        if (hdlOnPlayerIconClicked != null && !string.IsNullOrEmpty(mPlayerId))
        {
            hdlOnPlayerIconClicked(mPlayerId);
        }
    }
}

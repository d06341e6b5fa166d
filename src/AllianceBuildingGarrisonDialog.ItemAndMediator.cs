/*
 * Fills one row of a garrison list with a reinforcing team's player icon, name, level, alliance
 * title icon and power, and shows either an info button or an "out" status label depending on the
 * team's march state. The mediator subscribes to reinforce-team update events and initialises the
 * view on register. When opened with a territory, it either asks the proxy for the team list or
 * clears the view at once. The requested list arrives later through the event handler, which hands
 * it to View.SetData.
 */
using UnityEngine;
using proto_structs;
using System.Collections.Generic;

public class AllianceBuildingGarrisonItem : MonoBehaviour {

    public UISprite player_icon;
    public UILabel player_name;
    public UILabel player_level;
    public UISprite post_icon;
    public UILabel power_label;
    public UILabel lbstatus;
    public GameObject btnInfo;

    private AllianceTerritoryReinforceTeam team;

    public void UpdateItem(AllianceTerritoryReinforceTeam _team) {
        team = _team;

        player_icon.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Head, team.rpPlayerInfo.playerIcon);
        player_name.text = team.rpPlayerInfo.playerName;
        player_level.text = team.rpPlayerInfo.playerLevel.ToString();
        post_icon.spriteName = AllianceProxy.getTitleIcon(team.rpPlayerInfo.allianceTitle);
        power_label.text = team.power.ToString();

        lbstatus.text = DI18n.T("dialog.spec_garrison.out");

        // True when the team is encamped at the territory or has no march state; those teams get
        // the info button, every other state gets the status label.
        var inout = _team.st == AllianceTerritoryMarchStatus.TERRITORY_MARCH_ENCAMP || _team.st == AllianceTerritoryMarchStatus.TERRITORY_MARCH_NONE;
        Utils.SetActive(lbstatus.gameObject, !inout);
        Utils.SetActive(btnInfo, inout);
    }

    public void OnBtnInfoClicked() {
        Tupple<List<proto_structs.General>, bool> param = new Tupple<List<proto_structs.General>, bool>();
        param.Item1 = team.generalList;
        param.Item2 = true;
        App.GUIMgr.OpenDialog(GUIDialogId.MassSquadInfo, param);
    }
}

public class AllianceBuildingGarrisonMediator : Mediator<AllianceBuildingGarrisonDialog> {

    public override void OnRegister() {
        base.OnRegister();

        AddListener(EventId.AllianceTerritoryReinforceTeamUpdate, OnAllianceTerritoryReinforceTeamUpdate);

        View.InitView();
    }

    public override void OnOpen(object param) {
        base.OnOpen(param);
        // param is expected to be an AllianceTerritory; any other object makes territory null and
        // the reinCount read throws.
        AllianceTerritory territory = param as AllianceTerritory;

        if (territory.reinCount > 0) {
            App.ProxyMgr.AllianceTerritoryProxy.RequestAllianceTerritoryReinforceTeam(territory.id);
        } else {
            // With no reinforcements no request is sent and no update event will come, so the view
            // is given null straight away.
            View.SetData(null);
        }
    }

    public void OnAllianceTerritoryReinforceTeamUpdate(object param) {
        RpAllianceTerritoryReinforceTeamList data = param as RpAllianceTerritoryReinforceTeamList;
        View.SetData(data);
    }
}

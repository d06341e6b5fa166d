/*
 * Displays one reinforcing team row: the sending player's icon, name and level, and the team's
 * power, state and units. SetData fills the row and stores the player and march team ids, which
 * the click handlers later pass to whichever callbacks the owner assigned. AddListener must be
 * called once, after the handlers are set, so that icon clicks reach OnPlayerClicked.
 */
using System;
using proto_structs;
using UnityEngine;

public class ReinforceHallListItem : MonoBehaviour
{
    /// <summary>
    /// These ids come from the last SetData, so clicks report the team currently shown even when
    /// the row is reused.
    /// </summary>
    private string mMarchTeamId;
    private string mPlayerId;
    private ReinforceUnitGroup mReinforceUnitGroup;

    public UISprite sprBg;
    public LoadTexture texPlayerIcon;
    public UILabel lblPlayerName;
    
    public UILabel lblFixPower;   
    public UILabel lblPower;
    
    public UILabel lblPlayerLevel;
    public UILabel lblRepatriate;
    public UIButton btnRepatriate;
    public GameObject objBattle;
    public GameObject objGarrison;
    public UILabel lblState;
    public GameObject unitGroupTarget;

    public Color colorBgBattle;
    public Color colorBgGarrison;
    public ReinforceUnitGroup unitGroupTemplate;

    public Action<string> hdlRepatriateBtnClicked;
    public Action<string> hdlPlayerClicked;

    public void AddListener()
    {
        UIEventListener.Get(texPlayerIcon.gameObject).onClick = OnPlayerClicked;
    }

    public void SetData(RpReinforceTeam reinforceTeam)
    {
        UpdatePlayerInfo(reinforceTeam.player);
        UpdateMarchTeam(reinforceTeam.team);
    }

    private void UpdatePlayerInfo(RpPlayerInfo playerInfo)
    {
        mPlayerId = playerInfo.playerId;
        texPlayerIcon.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Middle, playerInfo.playerIcon);
        lblPlayerName.text = playerInfo.playerName;
        lblPlayerName.GetComponent<GUIAnchor>().SetDirty();
        lblPlayerLevel.text = playerInfo.playerLevel.ToString();

        lblRepatriate.text = DI18n.T("button.repatriate");
        lblRepatriate.GetComponent<GUIAnchor>().SetDirty();
    }

    private void UpdateMarchTeam(MarchTeam marchTeam)
    {
        mMarchTeamId = marchTeam.marchTeamId;
        lblFixPower.text = DI18n.T("common.team_power");
        lblFixPower.GetComponent<GUIAnchor>().SetDirty();
        
        lblPower.text = marchTeam.power.ToString();
        lblPower.GetComponent<GUIAnchor>().SetDirty();

        // A team in battle shows the battle marker, battle background and state, and cannot be
        // repatriated; otherwise it shows as garrisoned with the button enabled.
        bool isBatllle = MarchTeamProxy.IsTeamInBattle(marchTeam.status);
        Utils.SetActive(objBattle, isBatllle);
        Utils.SetActive(objGarrison, !isBatllle);

        btnRepatriate.isEnabled = !isBatllle;

        lblState.text = DI18n.T(isBatllle ? "dialog.march.battling" : "dialog.march.reinforcing");
        sprBg.color = isBatllle ? colorBgBattle : colorBgGarrison;

        // The unit group is created once per row and reused on later SetData calls, since pooled
        // rows are refilled with other teams.
        if (mReinforceUnitGroup == null)
        {
            mReinforceUnitGroup = Instantiate(unitGroupTemplate.gameObject).GetComponent<ReinforceUnitGroup>();
            Utils.AddChildAndReset(unitGroupTarget, mReinforceUnitGroup.gameObject);
            Utils.SetActive(mReinforceUnitGroup.gameObject, true);
        }

        mReinforceUnitGroup.SetData(marchTeam);
    }

    public void OnRepatriateBtnClicked()
    {
        // Null when no handler was assigned, in which case the click does nothing.
        if (hdlRepatriateBtnClicked != null)
        {
            hdlRepatriateBtnClicked(mMarchTeamId);
        }
    }

    private void OnPlayerClicked(GameObject obj)
    {
        if (hdlPlayerClicked != null)
        {
            hdlPlayerClicked(mPlayerId);
        }
    }
}

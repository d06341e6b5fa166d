using proto_structs;

/// <summary>
/// Reinforcement hall: lists the alliance teams reinforcing the city (asked for on open and
/// shown when MarchProxy has them), opens a reinforcing player's profile, and sends a team back.
/// </summary>
public class ReinforceHallMediator : Mediator<ReinforceHallDialog>
{
    public override void OnRegister()
    {
        base.OnRegister();
        AddListener(EventId.AllianceReinforceReceived, OnReinforceReceived);
    }

    public override void OnOpen(object param)
    {
        View.listView.hdlRepatriateBtnClicked = OnRepatriate;
        View.listView.hdlPlayerClicked = OnPlayerClicked;
        if (App.ProxyMgr.MarchProxy.ReinforceTeams != null)
        {
            View.SetData(App.ProxyMgr.MarchProxy.ReinforceTeams);
        }
        App.ProxyMgr.MarchProxy.GetReinforceMarches();
    }

    void OnReinforceReceived(object param)
    {
        View.SetData(App.ProxyMgr.MarchProxy.ReinforceTeams);
    }

    void OnRepatriate(string marchTeamId)
    {
        App.ProxyMgr.MarchTeamProxy.RecallMarchTeam(marchTeamId, delegate()
        {
            App.ProxyMgr.MarchProxy.GetReinforceMarches();
        });
    }

    void OnPlayerClicked(string playerId)
    {
        App.GUIMgr.OpenDialog(GUIDialogId.PlayerOperate, playerId);
    }
}

/*
 * Handles the alliance guide dialog: OnOpen fills its title, five description lines and button
 * labels, and the create and join buttons each open the alliance view on the matching function
 * menu, then close this dialog.
 */
using UnityEngine;

public class AllianceGuideMediator : Mediator<AllianceGuideView>
{
    public AllianceGuideMediator()
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();

        UIEventListener.Get(View.btnCreate.gameObject).onClick += onClickCreate;
        UIEventListener.Get(View.btnJoin.gameObject).onClick += onClickJoin;
    }

    public override void OnOpen(object param)
    {
        View.Init();

        View.lblTitle.text = DI18n.T("alliance.guide_to_join_alliance");
        View.lblDesc1.text = DI18n.T("alliance.guide_to_join_alliance_1");
        View.lblDesc2.text = DI18n.T("alliance.guide_to_join_alliance_2");
        View.lblDesc3.text = DI18n.T("alliance.guide_to_join_alliance_3");
        View.lblDesc4.text = DI18n.T("alliance.guide_to_join_alliance_4");
        View.lblDesc5.text = DI18n.T("alliance.guide_to_join_alliance_5");
        View.lblCreate.text = DI18n.T("button.create_alliance");
        View.lblJoin.text = DI18n.T("button.join_alliance");
    }

    /// <summary>
    /// Leaves a battle scene for the map scene first, then opens the alliance view on the Create
    /// menu; the object array carries the view id, null, false and the menu id.
    /// </summary>
    private void onClickCreate(GameObject go)
    {
        if (App.SceneMgr.IsInBattleScene)
        {
            GameUtils.SwitchToMapScene(null, null, null, null, null);
        }
        App.GUIMgr.MainChrome.OpenEventMenu(new object[] { GUIViewId.AllianceView, null, false, AllianceFuncMenuId.Create });
        View.CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore);
    }

    /// <summary>
    /// Follows the same path as onClickCreate but opens the Join menu.
    /// </summary>
    private void onClickJoin(GameObject go)
    {
        if (App.SceneMgr.IsInBattleScene)
        {
            GameUtils.SwitchToMapScene(null, null, null, null, null);
        }
        App.GUIMgr.MainChrome.OpenEventMenu(new object[] { GUIViewId.AllianceView, null, false, AllianceFuncMenuId.Join });
        View.CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore);
    }
}

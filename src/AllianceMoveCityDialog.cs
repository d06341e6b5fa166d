using System;
using UnityEngine;

/// <summary>
/// Picks the alliance member to move the city next to: the member list (rows are
/// AllianceMoveCityMemberItem, driven through ListViewWrapper) and the move button, whose handler
/// the mediator sets.
/// </summary>
public class AllianceMoveCityDialog : GUIDialog
{
    public ListView listView;
    public GameObject itemTemplate;
    public int itemHeight = 120;
    public UIButton MoveCityBtn;
    public UILabel lblMoveCityBtn;

    public ListViewWrapper ListViewWrapper;
    public Action MoveCityBtnClk;

    public void Init()
    {
        ListViewWrapper = new ListViewWrapper(listView, itemTemplate, itemHeight);
        lblMoveCityBtn.text = DI18n.T("button.confirm");
        UIEventListener.Get(MoveCityBtn.gameObject).onClick = go =>
        {
            if (MoveCityBtnClk != null)
                MoveCityBtnClk();
        };
    }
}

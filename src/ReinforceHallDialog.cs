/*
 * Sets the localized title, then hands the reinforce team list to the list view for display.
 */
using System.Collections.Generic;
using proto_structs;

public class ReinforceHallDialog : GUIDialog
{
    public ReinforceHallListView listView;
    public UILabel lblTitle;

    public void SetData(List<RpReinforceTeam> reinforceTeams)
    {
        lblTitle.text = DI18n.T("reinforce.detail.title");
        lblTitle.GetComponent<GUIAnchor>().SetDirty();

        listView.SetData(reinforceTeams);
    }
}

using System;
using UnityEngine;

/// <summary>
/// Alliance members page: the member list; ShowMembersView brings it up and tells the mediator,
/// which then loads the list from the top.
/// </summary>
public class AllianceMembersView : GUIView
{
    public AllianceMemberListView memberListView;

    public Action<bool> hdlOnMembersShowChange;

    public void ShowMembersView()
    {
        Utils.SetActive(memberListView.gameObject, true);
        if (hdlOnMembersShowChange != null)
        {
            hdlOnMembersShowChange(true);
        }
    }
}

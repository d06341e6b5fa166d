using UnityEngine;

/// <summary>
/// Tells a player who left an alliance how long until joining another is allowed; the mediator
/// refreshes the text every heartbeat and closes the dialog when the wait is over.
/// </summary>
public class AllianceSanctionDialog : GUIDialog
{
    public UILabel lblDesc;

    public void SetData(string desc)
    {
        lblDesc.text = desc;
    }
}

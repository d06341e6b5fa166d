/*
 * One tip row for the building detail dialog: title, detail, icon.
 */
using UnityEngine;
using GDSKit;

public class UnlockTipVO
{
    public UnlockTipVO()
    {

    }

    public string Title { get; set; }
    public string Detail { get; set; }
    public string Icon { get; set; }
}

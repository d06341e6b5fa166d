/*
 * Shows the localized rebuild prompt with a camp-specific animated character. It forwards the
 * rebuild button press to whatever handler the mediator assigned.
 */
using UnityEngine;
using proto_structs;
using common;

public class ReBuildCityDialog : GUIDialog
{
    public UILabel title_label;
    public GameObject spine_root;
    public UILabel desc_label;
    public UILabel rebuild_label;
    public delegate void hdlBtnReBuildClicked();
    public hdlBtnReBuildClicked reBuildClicked;

    public void InitView()
    {
        title_label.text = DI18n.T("dialog.exile");
        desc_label.text = DI18n.T("dialog.exile.hint");
        rebuild_label.text = DI18n.T("button.exile");
        int campId = (int)App.ProxyMgr.PlayerProxy.player.campType;
        // The prefab name is built by appending the player's camp type number to a fixed prefix,
        // so each camp loads its own character.
        string spine_path = "npc_fte_1_" + campId.ToString();

        Utils.AddPrefab(this, spine_path, spine_root, new Vector3(0, 0, 0), (spine) => { return; });
    }

    public void OnBtnReBuildClicked()
    {
        if (reBuildClicked != null)
        {
            reBuildClicked();
        }
        // The dialog closes right after forwarding the press, without waiting for the request's
        // result.
        CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore);
    }
}

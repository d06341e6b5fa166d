/*
 * Feedback dialog that asks whether the player enjoys the game. InitView fills in the localized
 * texts and loads a character prefab chosen by the player's camp under spine_root. Each button
 * runs the callback its owner assigned, if any, and then closes the dialog.
 */
using UnityEngine;

public class CommentDialog : GUIDialog
{

    public UILabel title_label;
    public GameObject spine_root;
    public UILabel desc_label;
    public UILabel positive_label;
    public UILabel negative_label;

	public hdlBtnPositiveClicked positiveClicked;
    public hdlBtnNegativeClicked negativeClicked;

	
	#region Event
	public delegate void hdlBtnPositiveClicked();
    public delegate void hdlBtnNegativeClicked();
	#endregion

    public void InitView()
    {
        title_label.text = DI18n.T("dialog.comment.player_feedback");
        desc_label.text = DI18n.T("dialog.comment.is_enjoy");
        positive_label.text = DI18n.T("button.comment.positive");
        negative_label.text = DI18n.T("button.comment.negtive");

        int type = (int)App.ProxyMgr.PlayerProxy.player.campType;
        // The prefab name ends with the camp type number; for example, camp type 2 gives
        // "npc_fte_1_2".
        string prefab = "npc_fte_1_" + type;
        Utils.AddPrefab(this,prefab, spine_root, new Vector3(0f,0f,0f), (GameObject spine) => {
           
		},true);
    }
   #region UI event
	public void OnBtnPositiveClicked(){
		if (positiveClicked != null){
			positiveClicked();
        }
        // The dialog closes even when no callback is set.
        CloseSelf();
    }
    public void OnBtnNegativeClicked()
    {
		if (negativeClicked != null){
			negativeClicked();
		}
        CloseSelf();
    }
	#endregion

}

/*
 * Reward thank-you dialog. InitView shows the localized texts, the raw comment_reward parameter as
 * the gold amount, and the camp-specific character prefab.
 */
using UnityEngine;

public class GoToCommentDialog : GUIDialog
{

    public UILabel title_label;
    public UILabel gift_label;
    public UILabel gold_num;
    public GameObject spine_root;
    public UILabel desc_label;
    public UILabel gotocomment_label;

    public hdlBtnGoToCommentClicked gotoCommentClicked;

    #region Event
    public delegate void hdlBtnGoToCommentClicked();
    #endregion

    public void InitView()
    {
        title_label.text = DI18n.T("dialog.comment.thanks");
        gift_label.text = DI18n.T("dialog.comment.gain");
        desc_label.text = DI18n.T("dialog.comment.rate");
        // Shows the parameter string as it is stored, with no number formatting.
        gold_num.text = GDSKit.parameter.GetInstance("comment_reward").parameter_value;


        int type = (int)App.ProxyMgr.PlayerProxy.player.campType;
        string prefab = "npc_fte_1_" + type;
        Utils.AddPrefab(this,prefab, spine_root, new Vector3(0f, 0f, 0f), (GameObject spine) =>
        {

        },true);

        gotocomment_label.text = DI18n.T("button.comment.hero");
    }

    #region UI event
    /// <summary>
    /// Runs gotoCommentClicked if one was assigned, then always closes the dialog.
    /// </summary>
    public void OnBtnGoToCommentClicked()
    {
        if (gotoCommentClicked != null)
        {
            gotoCommentClicked();
        }
        
        CloseSelf();
    }
    #endregion

}

/*
 * Lets the player type a new name, validates it, and reports the result. A committed edit is
 * cleaned and trimmed to length, then checked by CheckPlayerName. Names under 3 characters are
 * rejected on the spot. Longer names go out through hdlCheckName, and the reply comes back through
 * SetCheckResult. The rename button is enabled only after a check passes, and any new check
 * disables it again. The rename and return buttons only forward to their handlers, which the
 * mediator sets.
 */
using UnityEngine;
using System;
using GDSKit;
using proto_structs;

public class PlayerRenameDialog : GUIDialog
{
    public UIInput inputPlayerName;
    public UILabel lblPlayerName;
    public UILabel lblNoInput;
    public UILabel lblExplanation;
    public UILabel lblCheckResult;
    public UISprite sprCost;
    public UILabel lblCost;
    public UISprite sprNotMeet;
    public UISprite sprMeet;
    public UIButton btnRename;
    public UILabel lblRename;
    public UILabel lblReturn;
    public Color colCheckOk;
    public Color colCheckWrong;
    public Action<string> hdlRenameBtnClicked;
    public Action<string> hdlCheckName;
    public Action hdlReturnBtnClicked;
    /// <summary>
    /// Holds the input's configured character limit. Init clears the input's own limit, so this
    /// stored value is applied when the edit is committed.
    /// </summary>
    private int mCharacterLimit;

    //初始化
    public void Init()
    {
        // Resets the dialog to the empty state: the tip and the rules are shown, the check result
        // is hidden and renaming is disabled until a name passes a check.
        Utils.SetActive(lblNoInput.gameObject, true);
        Utils.SetActive(lblCheckResult.gameObject, false);
        Utils.SetActive(lblExplanation.gameObject, true);
        btnRename.isEnabled = false;
        lblNoInput.text = DI18n.T("dialog.rename.inputtip");
        lblNoInput.color = new Color(1f, 248f / 255f, 202f / 255f, 1f);
        lblExplanation.text = DI18n.T("dialog.rename.rule");
        lblPlayerName.text = string.Empty;
        lblReturn.text = DI18n.T("button.cancel");
        lblRename.text = DI18n.T("button.confirm");

        // The cost sprite is shown only when HasRename() is true, the same condition the mediator
        // uses before comparing the player's gold with ReanmeCostGold.
        Utils.SetActive(sprCost.gameObject, App.ProxyMgr.PlayerProxy.HasRename());
        lblCost.text = PlayerInfoProxy.ReanmeCostGold.ToString();
        // Store the limit before clearing it; OnNewNameCommit uses the stored value to trim the
        // committed text.
        mCharacterLimit = inputPlayerName.characterLimit;
        inputPlayerName.characterLimit = 0;

        UIEventListener.Get(inputPlayerName.gameObject).onClick = OnNameEditClicked;
        inputPlayerName.activeTextColor = new Color(1f, 248f / 255f, 202f / 255f, 1f);
        inputPlayerName.caretColor = new Color(1f, 248f / 255f, 202f / 255f, 1f);
    }

    /// <summary>
    /// 设置名字更正结果
    /// </summary>
    /// <param name="checkResult"></param>
    public void SetCheckResult(RpCheckPlayerName checkResult)
    {
        Utils.SetActive(lblCheckResult.gameObject, true);
        Utils.SetActive(lblExplanation.gameObject, false);
        // Exactly one of the two result sprites is shown, chosen by isOk.
        Utils.SetActive(sprNotMeet.gameObject, !checkResult.isOk);
        Utils.SetActive(sprMeet.gameObject, checkResult.isOk);
        if (checkResult.isOk)
        {
            lblCheckResult.text = DI18n.T("dialog.rename.ok");
            lblCheckResult.color = colCheckOk;
            btnRename.isEnabled = true;
        }
        else
        {
            // A failed check shows the error text from the reply, not a localized key.
            lblCheckResult.text = checkResult.errorMessage;
            lblCheckResult.color = colCheckWrong;
            btnRename.isEnabled = false;
        }
        // The label's text and size have just changed, so any GUIAnchor on it is realigned.
        var anchor = lblCheckResult.GetComponent<GUIAnchor>();
        if (anchor != null) anchor.UpdateToAnchor();
    }
    /// <summary>
    /// 检测玩家名字
    /// </summary>
    public void CheckPlayerName()
    {
        // Disabled first, so that every path below leaves renaming off until SetCheckResult
        // reports a passing name.
        btnRename.isEnabled = false;
        //若玩家名字为空，则显示tips
        if (string.IsNullOrEmpty(lblPlayerName.text))
        {
            Utils.SetActive(lblNoInput.gameObject, true);
            Utils.SetActive(lblExplanation.gameObject, true);
        }
        else
        {
            //若字数小于3，则给出提示
            if (lblPlayerName.text.Length < 3)
            {
                Utils.SetActive(lblCheckResult.gameObject, true);
                Utils.SetActive(lblExplanation.gameObject, false);
                lblCheckResult.text = DI18n.T("dialog.rename.length");
                lblCheckResult.color = colCheckWrong;
                Utils.SetActive(sprNotMeet.gameObject, true);
                Utils.SetActive(sprMeet.gameObject, false);
                
                //调整anchor
                var anchor = lblCheckResult.GetComponent<GUIAnchor>();
                if (anchor != null) anchor.UpdateToAnchor();
            }
            else
            {
                Utils.SetActive(lblCheckResult.gameObject, false);
                Utils.SetActive(lblExplanation.gameObject, false);
                // The mediator sets this handler; the reply comes back as a PlayerNameCheck event
                // and reaches SetCheckResult.
                if (hdlCheckName != null) hdlCheckName(lblPlayerName.text);
            }
        }
    }

    public void OnRenameBtnClicked()
    {
        // Sends lblPlayerName's text, the same text that was checked.
        if (hdlRenameBtnClicked != null) hdlRenameBtnClicked(lblPlayerName.text);
    }

    public void OnReturnBtnClicked()
    {
        if (hdlReturnBtnClicked != null) hdlReturnBtnClicked();
    }

    public void OnNewNameCommit()
    {
        inputPlayerName.isSelected = false;
        // The text is formatted first and then cut to mCharacterLimit. It is written back to the
        // input before the check reads it.
        string name = Utils.FormatInputFinalString(inputPlayerName.value);
        name = UIInput.InterceptionByLength(name, mCharacterLimit);
        inputPlayerName.value = name;
        CheckPlayerName();
    }

    public void OnNameEditClicked(GameObject obj)
    {
        // Runs only when the click has focused the input. It hides the tip and any old result and
        // shows the rules again.
        if (inputPlayerName.isSelected)
        {
            Utils.SetActive(lblNoInput.gameObject, false);
            Utils.SetActive(lblCheckResult.gameObject, false);
            Utils.SetActive(lblExplanation.gameObject, true);
        }
    }
}

/*
 * Player summary panel for a tile occupant. SetData fills the name, head icon, level and team
 * power, and relayouts the power label. It sets the camp icon from the local player's camp type,
 * and stores the occupant's id. UpdateProgress shows gathered/total as text and fills the bar with
 * the fraction still remaining. A click on the icon raises hdlOnPlayerIconClicked with the stored
 * id. Init only sets the fixed power caption.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using proto_structs;

public class SuperResourcePlayerInfo : MonoBehaviour
{
    #region variables
    public LoadTexture texIcon;

    public UISprite sprIcon;
    public UILabel lblPlayerLv;
    public UILabel lblPlayerName;
    public UILabel lblFixPower;
    
    public UILabel lblPower;
    public Color propNameColor;
    public Color propValueColor;
    public GameObject playerIco;

    public UISprite sprCamp;
    public GUIAnchor fixPowerAnchor;
    public GUIAnchor powerAnchor;

    public UIProgressBar progress;
    public UILabel lbProgress;
    private bool mProgressActive = false;
    private string mPlayerId = string.Empty;

    public Action<string> hdlOnPlayerIconClicked;

    #endregion

    #region temporary
    /// <summary>
    /// Each known spy type maps to a localization key. Any other type passes an empty key to
    /// DI18n.T.
    /// </summary>
    private string GetPlayerTypeTitle(MarchProxy.SpyType spyType)
    {
        string sLanguageID = null;

        switch (spyType)
        {
            case MarchProxy.SpyType.Attacker:
                sLanguageID = "warning.detail.attacker";//"战报.进攻方";
                break;
            case MarchProxy.SpyType.Defender:
                sLanguageID = "report.spy.defend_squad";//"领土.防御部队";
                break;
            case MarchProxy.SpyType.Coattack:
                sLanguageID = "warning.detail.gather_squad";//"奇袭.集结部队";
                break;
            case MarchProxy.SpyType.Reinforce:
                sLanguageID = "dialog.report.reinforce_player";//"战报.增援方";
                break;
            default:
                sLanguageID = string.Empty;
                break;
        }
        return DI18n.T(sLanguageID);
    }

    /// <summary>
    /// lblFixPower is optional. When present, its anchor is relaid out after the caption text
    /// changes.
    /// </summary>
    public void Init()
    {
        if (lblFixPower != null)
        {
            lblFixPower.text = DI18n.T("common.team_power");
            lblFixPower.GetComponent<GUIAnchor>().ForceUpdateLayouts(true);
        }
    }

    /// <summary>
    /// The camp sprite is hidden when the proxy returns no icon name for the camp.
    /// </summary>
    private void SetCampIcon(CampType camp)
    {
        string _sprCamp = PlayerInfoProxy.GetCampSmallIcon(camp);
        if (_sprCamp != string.Empty)
        {
            sprCamp.gameObject.SetActive(true);
            sprCamp.spriteName = _sprCamp;
        }
        else
        {
            sprCamp.gameObject.SetActive(false);
        }
    }

    public void SetData(SuperResourceTileOwner owner)
    {
        string SUBCOLORCAMPTITLE = Utils.ToHtmlColor(propNameColor);
        string SUBCOLORVALUES = Utils.ToHtmlColor(propValueColor);

        playerIco.SetActive(true);
        mPlayerId = owner.playerId;
        lblPlayerName.text = owner.playerName;
        sprIcon.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Head, owner.playerIcon);
        lblPlayerLv.text = owner.playerLevel.ToString();
        lblPower.text = UILabel.FormateNumberText(owner.marchTeamPower.ToString(), UILabel.NumShowType.Full);
        // The camp comes from the local player in PlayerProxy, not from the owner passed in.
        SetCampIcon(App.ProxyMgr.PlayerProxy.player.campType);

        // The power text has just changed, so its anchor is marked dirty and updated to keep the
        // anchored layout in line with the new text.
        var anchorPos = lblPower.GetComponent<GUIAnchor>();
        anchorPos.SetDirty();
        anchorPos.ForceUpdateLayouts(false);
        anchorPos.UpdateToAnchor();
    }

    /// <summary>
    /// The flag records the last visibility set through this method.
    /// </summary>
    public void SetProgressActive(bool active)
    {
        Utils.SetActive(progress.gameObject, active);
        mProgressActive = active;
    }

    /// <summary>
    /// A total of zero returns early, which avoids dividing by zero and leaves the previous text
    /// and bar untouched.
    /// </summary>
    public void UpdateProgress(int curr_mine, int total)
    {
        if (total == 0)
        {
            return;
        }

        lbProgress.text = curr_mine.ToString() + "/" + total.ToString();
        // The bar shows the share still to gather: 250 of 1000 gives 0.75.
        progress.value = 1 - (float)curr_mine / (float)total;
    }

    /// <summary>
    /// Nothing is raised until SetData has stored a non-empty player id and a handler is set.
    /// </summary>
    public void OnPlayerIconClicked()
    {
        if (hdlOnPlayerIconClicked != null && !string.IsNullOrEmpty(mPlayerId))
        {
            hdlOnPlayerIconClicked(mPlayerId);
        }
    }
    #endregion



}

/*
 * Fills the action panel for another player in two steps. The empty SetData clears the texts and
 * buttons while the player's data is awaited. The full SetData then shows the icon, name, level
 * and alliance, and rebuilds one button for each entry the mediator passes. The alliance banner is
 * made once by initBanner. Buttons copied from the template are kept in _buttons so the next fill
 * can destroy them.
 */
using System.Collections.Generic;
using proto_structs;
using UnityEngine;

/// <summary>
/// Actions on another player: their head icon, name, level and alliance (with its banner), and one
/// button per action the mediator offers (label key, icon, handler). Before the player's data
/// arrives only the empty frame shows.
/// </summary>
public class PlayerOperateDialog : GUIDialog
{
    public UISprite sprIcon;
    public UILabel lblName;
    public UILabel lblLevel;
    public UILabel lblAlliance;
    public GameObject bannerRoot;
    public GameObject allianceBannerTemplate;
    public UIGrid btnGrid;
    public GameObject btnTemplate;

    AllianceBanner _banner;
    readonly List<GameObject> _buttons = new List<GameObject>();

    /// <summary>
    /// This must run before the full SetData for a banner to show. Later calls reuse the one banner
    /// and only hide it until the data says there is an alliance.
    /// </summary>
    public void initBanner()
    {
        if (_banner == null)
        {
            GameObject go = Instantiate(allianceBannerTemplate) as GameObject;
            _banner = go.GetComponent<AllianceBanner>();
            Utils.AddChildAndReset(bannerRoot, _banner.gameObject);
        }
        Utils.SetActive(_banner.gameObject, false);
    }

    /// <summary>
    /// The frame without data, while the player's info is requested.
    /// </summary>
    public void SetData()
    {
        sprIcon.spriteName = string.Empty;
        lblName.text = string.Empty;
        lblLevel.text = string.Empty;
        lblAlliance.text = string.Empty;
        ClearButtons();
    }

    public void SetData(List<PlayerOperateMediator.PlayerOperateFuncBtnInfo> btnInfos, RpPlayerInfo playerInfo)
    {
        sprIcon.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Head, playerInfo.playerIcon);
        lblName.text = playerInfo.playerName;
        lblLevel.text = playerInfo.playerLevel.ToString();
        bool hasAlliance = !string.IsNullOrEmpty(playerInfo.allianceId);
        lblAlliance.text = hasAlliance ? App.ProxyMgr.RankListProxy.GetAllianceText(playerInfo.allianceTag, playerInfo.allianceName) : string.Empty;
        // Without an earlier initBanner, the banner is skipped and only the alliance text shows.
        if (_banner != null)
        {
            Utils.SetActive(_banner.gameObject, hasAlliance);
            if (hasAlliance)
            {
                _banner.SetFlagStr(playerInfo.allianceFlag);
            }
        }

        ClearButtons();
        foreach (var info in btnInfos)
        {
            // Each loop pass gets its own copy, so each click handler keeps the entry it was built
            // from.
            var btnInfo = info;
            GameObject go = Instantiate(btnTemplate) as GameObject;
            go.SetActive(true);
            // Template copies start hidden in their template, so each copy is made active before
            // it is parented to the grid.
            Utils.AddChildAndReset(btnGrid.gameObject, go, true, true);
            UILabel label = go.GetComponentInChildren<UILabel>();
            if (label != null)
            {
                label.text = DI18n.T(btnInfo.btnNameKey);
            }
            UISprite sprite = go.GetComponentInChildren<UISprite>();
            if (sprite != null)
            {
                sprite.spriteName = btnInfo.btnSpriteName;
            }
            UIEventListener.Get(go).onClick = obj =>
            {
                if (btnInfo.hdlOnBtnClicked != null)
                    btnInfo.hdlOnBtnClicked();
            };
            _buttons.Add(go);
        }
        // Lays out all the new buttons at once after the loop has added them.
        btnGrid.Reposition();
    }

    /// <summary>
    /// Destroys the buttons from the previous fill so that repeated SetData calls don't stack them,
    /// then empties the list.
    /// </summary>
    void ClearButtons()
    {
        foreach (var go in _buttons)
        {
            NGUITools.Destroy(go);
        }
        _buttons.Clear();
    }
}

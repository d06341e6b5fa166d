/*
 * Shows a map city's owner, alliance, power, levels and coordinate in labels and sprites, and
 * forwards icon, share and bookmark button presses to handlers the mediator assigns. SetInfo
 * stores the MapCity and self flag, fills the labels, updates the flag panel through
 * UpdateCapturedInfo and hands the menu list to the main chrome's city menu. UpdateCapturedInfo
 * reads the stored city, so it needs SetInfo to have run first; the mediator also calls it on each
 * heartbeat to keep the countdown current.
 */
using System.Collections;
using System.Collections.Generic;
using proto_structs;
using UnityEngine;

public class MapCityInfoView : GUIView, ICityInfoView
{
    [HideInInspector]
    public WillShowWatchBattle willShowWatchDele;
    public UILabel lblCoord;
    public CityInfoMenuItem menuItemTemplate;
    public GameObject menuGo;

    public UILabel lblPlayerName;
    public UISprite sprPlayerIcon;
    public UISprite sprCamp;
    public UILabel lblCityName;
    public UILabel lblPower;
    public UILabel lblVip;
    public UILabel lblAlliance;
    public UILabel lblLvl;
    public UILabel lblCityLv;
    public UILabel attackTime;

    public GameObject tooltipRoot;
    public TooltipBtn btnTooltip;
    public UILabel lblCapturedInfo1;
    public UILabel lblCapturedInfo2;
    public UILabel lblCapturedInfo3;

    /// <summary>
    /// Both are set by SetInfo; _mapCityInfo is what UpdateCapturedInfo reads on each refresh.
    /// </summary>
    private bool _isSelfCity;
    private MapCity _mapCityInfo;

    public bool IsSelfCity
    {
        get { return _isSelfCity; }
    }

    public delegate bool WillShowWatchBattle();

    public System.Action hdlOnPlyerIconClicked;
    public System.Action hdlOnShareCoordClicked;
    public System.Action hdlBookMarkClicked;

    /// <summary>
    /// Blanks the text and icon fields except the coordinate and camp sprite; used when the popup
    /// opens without city data.
    /// </summary>
    public void ClearData()
    {
        lblPlayerName.text = string.Empty;
        sprPlayerIcon.spriteName = string.Empty;
        lblCityName.text = string.Empty;
        lblPower.text = string.Empty;
        lblVip.text = string.Empty;
        lblAlliance.text = string.Empty;
        lblLvl.text = string.Empty;
        lblCityLv.text = string.Empty;
        lblCapturedInfo1.text = string.Empty;
        lblCapturedInfo2.text = string.Empty;
        lblCapturedInfo3.text = string.Empty;
    }
    
    public void SetStaticData(string coord)
    {
        lblCoord.text = coord;
    }

    /// <summary>
    /// lv is shown as the city level while mapCity supplies the rest; the anchors of the changed
    /// labels are marked dirty so their layout is redone.
    /// </summary>
    public void SetInfo(string coord, uint lv, MapCity mapCity, bool isSelf, List<CityInfoMenu.CityInfoMenuItemInfo> menus)
    {
        _isSelfCity = isSelf;
        _mapCityInfo = mapCity;
        lblCoord.text = coord;
        lblPlayerName.text = mapCity.playerName;
        sprPlayerIcon.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Head, mapCity.playerIcon);
        sprCamp.spriteName = PlayerInfoProxy.GetCampSmallIcon(mapCity.camp);
        lblCityName.text = DI18n.T("common.players-city-name", new Dictionary<string, object> { { "playerName", mapCity.playerName } });
        lblPower.text = DI18n.T("common.power") + ": " + mapCity.playerPower;
        lblVip.text = "VIP 1";
        lblAlliance.text = "[" + mapCity.allianceTag  + "]" + mapCity.allianceName;
        lblLvl.text = mapCity.playerLevel.ToString();
        lblCityLv.text = lv.ToString();
        lblCoord.GetComponent<GUIAnchor>().SetDirty();
        lblPlayerName.GetComponent<GUIAnchor>().SetDirty();
        lblCityName.GetComponent<GUIAnchor>().SetDirty();
        lblPower.GetComponent<GUIAnchor>().SetDirty();
        lblAlliance.GetComponent<GUIAnchor>().SetDirty();
        lblCityLv.GetComponent<GUIAnchor>().SetDirty();
        UpdateCapturedInfo();
        App.GUIMgr.MainChrome.cityInfoMenu.SetAllMenuItemInfos(menus);
        
    }

    public void UpdateCapturedInfo()
    {
        // The flag panel is visible only while some alliance has placed a flag on the city.
        tooltipRoot.gameObject.SetActive(_mapCityInfo.placedFlagAlliance != null);
        if (_mapCityInfo.placedFlagAlliance != null)
        {
            btnTooltip.msg = DI18n.T("hints.flag_placed");
            lblCapturedInfo1.text =
                "[db6900]" + DI18n.T("commom.flag.info", new Dictionary<string, object> { { "alliance_short_name", "[eabb64][" + _mapCityInfo.placedFlagAlliance.allianceTag + "]" }, { "attacker_alliance", _mapCityInfo.placedFlagAlliance.allianceName + "[db6900]" } });

            // Remaining time is clamped at zero because the unsigned subtraction would wrap after
            // the flag expires; e.g. until 5000 and now 4400 leave 600 seconds.
            ulong untilSeconds = (ulong)_mapCityInfo.placedFlagAlliance.placedUntil;
            ulong leftSeconds = 0;
            if (untilSeconds > App.ProxyMgr.ApplicationProxy.CurrentServerTime)
            {
                leftSeconds = untilSeconds - App.ProxyMgr.ApplicationProxy.CurrentServerTime;
            }
            lblCapturedInfo2.text = DI18n.T("common.flag.cd") + ": ";
            lblCapturedInfo3.text = TimeFormatter.FormatH2M2S2Trim((int)leftSeconds, 2);
            tooltipRoot.gameObject.GetComponent<GUIAnchor>().ForceUpdateLayouts(true);
        }
    }

    public void AfterOpening(GUIAnchor cityMenuAnchor, int menuCount)
    {
    }

    public Object GetMenuItemTemplate()
    {
        return menuItemTemplate;
    }

    public GameObject GetMenuGo()
    {
        return menuGo;
    }

    public IEnumerator LoadSubBuildingInfoViewCor()
    {
        yield break;
    }

    /// <summary>
    /// Each button handler calls the mediator's delegate only when one has been assigned.
    /// </summary>
    public void OnPlayerIconClicked()
    {
        if (hdlOnPlyerIconClicked != null)
        {
            hdlOnPlyerIconClicked();
        }
    }

    public void OnBtnShareCoordClicked()
    {
        if (hdlOnShareCoordClicked != null)
        {
            hdlOnShareCoordClicked();
        }
    }

    public void OnBookMarkClcik()
    {
        if (hdlBookMarkClicked != null)
        {
            hdlBookMarkClicked();
        }
    }
}

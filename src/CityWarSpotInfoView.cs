/*
 * Shows a city war spot's details and builds its action menu. The mediator calls initBanner,
 * SetPosition and SetTileData, optionally SetMarchTeamInfo, and then SetMenuItems, which depends
 * on the capital info stored by SetTileData. An unowned spot shows a random NPC general's icon,
 * its power and its scores. An owned spot shows the alliance banner, the alliance name and the
 * stationed-squad count. In both cases the view lists the icons of the player's marches heading to
 * the spot, and the menu actions read the stored team and coordinates at click time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CityWarSpotInfoView : GUIView,ICityInfoView {
    
    public CityInfoMenuItem menuItemTemplate;
    public GameObject menuGo;
    public UILabel lblCoord;

    //headIconRoot
    public GameObject headIconRoot;
    public CircleSprite sprHeadIcon;

    public UILabel lblSpotName;
    public GameObject npcInfoRoot;
    public UILabel lblSquadPower;
    public UILabel lblFirstCaptureScore;
    public UILabel lblScoresPerSecond1;

    //captured Info
    public GameObject captureInfoRoot;
    public UILabel lblDenfenceSquadsCount;
    public UILabel lblScoresPerSecond2;
    //my Squads info
    public CircleSprite[] mySquadsInfo;
    public UILabel lblStationedTitle;
    public GameObject[] mySquadsIconRoot;
    public GameObject mySquadsRoot;
    /// <summary>
    /// Created once by initBanner and null until then, so SetTileData checks it before each use.
    /// </summary>
    AllianceBanner objFlag;
    public GameObject allianceBannerTemplate;
    public GameObject bannerRoot;

    /// <summary>
    /// The team used by the attack and station actions. The click callbacks read this field when
    /// clicked, so a later SetMarchTeamInfo changes which team marches.
    /// </summary>
    proto_structs.MarchTeam team;
    /// <summary>
    /// Coordinates from SetPosition, used for the menu's tile lookup, march requests and the
    /// defenders dialog.
    /// </summary>
    uint x;
    uint y;
    /// <summary>
    /// The last record passed to SetTileData, or a default campsite record when that record was
    /// null.
    /// </summary>
    proto_structs.MapCityWarCapital capitalInfo;

	/// <summary>
	/// Instantiates the banner template under bannerRoot on the first call only; later calls reuse
	/// the same banner.
	/// </summary>
	public void initBanner(){
		if (objFlag == null) {
			GameObject goFlag = GameObject.Instantiate (allianceBannerTemplate) as GameObject;
			objFlag = goFlag.GetComponent<AllianceBanner>();
			Utils.AddChildAndReset (bannerRoot, objFlag.gameObject, true, true);
		}
	}
    public void SetPosition(uint xPos, uint yPos)
    {
        x = xPos;
        y = yPos;
        lblCoord.text = new Coord((int)x, (int)y).ToString();
    }

    /// <summary>
    /// Only stores the team and redraws nothing; the menu callbacks pick it up when clicked.
    /// </summary>
    public void SetMarchTeamInfo(proto_structs.MarchTeam marchTeam)
    {
        team = marchTeam;
    }

	public void SetTileData(proto_structs.MapCityWarCapital tileData)
	{
        capitalInfo = tileData;
        // A null record is replaced by a default unowned campsite, so the NPC branch below runs
        // with fixed power and reinforce values.
        if(capitalInfo == null)
        {
            capitalInfo = new proto_structs.MapCityWarCapital();
            capitalInfo.allianceFlag = string.Empty;
            capitalInfo.allianceId = string.Empty;
            capitalInfo.monsterPower = 999;
            capitalInfo.reinforceCount = 100;
            capitalInfo.tileId = "campsite_w1";
        }
        // Static config for the tile id supplies the squads, scores and squad capacity used by
        // both branches.
        var tile = GDSKit.citywar_tile.GetInstance(capitalInfo.tileId);

        if (string.IsNullOrEmpty(capitalInfo.allianceId)) //no alliance Id -> npc
        {
            // Picks a squad at random on each call, so the head icon can differ between openings
            // of the same spot.
            int randomIdx = UnityEngine.Random.Range(0, tile.squad.Length);
            var squadInfo = tile.squad[randomIdx];
            var gene = GDSKit.general_stats.GetInstance(squadInfo.general_name);
            sprHeadIcon.spriteName = "gnr_icon_" + gene.general_icon.ToLower();
            headIconRoot.gameObject.SetActive(true);
			if(objFlag != null){
				objFlag.gameObject.SetActive(false);
			}
            // The name is chosen by a substring of the tile id; an id that matches none of the
            // three keeps the label's previous text.
            if (capitalInfo.tileId.Contains("castle"))
            {
				lblSpotName.text = DI18n.T ("citywartile.castle.name");
            }
            else if (capitalInfo.tileId.Contains("stronghold"))
            {
				lblSpotName.text = DI18n.T ("citywartile.stronghold.name");
            }
            else if (capitalInfo.tileId.Contains("campsite"))
            {
				lblSpotName.text = DI18n.T ("citywartile.campsite.name");
            }
            npcInfoRoot.gameObject.SetActive(true);
            captureInfoRoot.gameObject.SetActive(false);
            lblSquadPower.text = DI18n.T ("citywartile.detail.power") + " : " + capitalInfo.monsterPower;
            lblFirstCaptureScore.text = DI18n.T ("citywartile.detail.first_capture_score") + " : " + tile.score_first_kill.ToString();
            lblScoresPerSecond1.text = DI18n.T ("citywartile.detail.score_per_minute") + " : " + tile.score_per_minute.ToString();
        }
        else  //captured
        {
			headIconRoot.gameObject.SetActive(false);
			if(objFlag != null){
				objFlag.gameObject.SetActive(true);
				objFlag.SetFlagStr(capitalInfo.allianceFlag);
			}
            Dictionary<string,object> dict = new Dictionary<string, object>();
            dict.Add("alliance_name",App.ProxyMgr.RankListProxy.GetAllianceText(capitalInfo.allianceTag, capitalInfo.allianceName));
			lblSpotName.text = DI18n.T("citywartile.occuping.name",dict);
            npcInfoRoot.gameObject.SetActive(false);
            captureInfoRoot.gameObject.SetActive(true);
            lblScoresPerSecond2.text = DI18n.T ("citywartile.detail.score_per_minute") + " : " + tile.score_per_minute.ToString();
            // Full capacity is shown in red through NGUI color markup: with 5 of 5 squads the
            // label ends in a red "5/5", while 3 of 5 shows a plain "3/5".
            if (capitalInfo.reinforceCount == tile.squad_count)
            {
                lblDenfenceSquadsCount.text = DI18n.T ("citywartile.detail.station_squads") + " : [FF0000]" + capitalInfo.reinforceCount.ToString() + "/" + tile.squad_count.ToString();
            }
            else
            {
                lblDenfenceSquadsCount.text = DI18n.T ("citywartile.detail.station_squads") + " : " + capitalInfo.reinforceCount.ToString() + "/" + tile.squad_count.ToString();
            }

            
			
		}
		// Both branches continue here to list the player's own squads at this spot.
		lblStationedTitle.text = DI18n.T("citywartile.detail.my_station_squads");
		int index = 0;
		// Every icon slot is hidden first, then slots are filled from 0 upward for each matching
		// march.
		foreach(GameObject go in mySquadsIconRoot){
			go.gameObject.SetActive(false);
		}
        foreach (var info in App.ProxyMgr.MarchTeamProxy.marchTeamList.marchTeam)
        {
            
			MarchVO march = App.ProxyMgr.MarchProxy.GetMarchByMarchTeamId(info.marchTeamId);
			// A team counts when it has a march whose destination equals the capital record's x
			// and y, not the x and y given to SetPosition.
			if(march != null && march.dst.x == (long)capitalInfo.x && march.dst.y == (long)capitalInfo.y)
            {
				mySquadsIconRoot[index].gameObject.SetActive(true);
				mySquadsInfo[index].spriteName = App.ProxyMgr.MarchTeamProxy.GetGeneralSprNameByMarchTeam(info);
				index++;
            }
        }

        // When no march matches, the whole stationed section is hidden.
        if (index == 0)
        {
            mySquadsRoot.gameObject.SetActive(false);
        }
        else
        {
            mySquadsRoot.gameObject.SetActive(true);
        }
	}

	/// <summary>
	/// NPC spots get Attack. Spots held by the player's alliance get Station, and spots held by
	/// other alliances get Attack. Any owned spot also gets Station Info.
	/// </summary>
	public void SetMenuItems() {
        List<CityInfoMenu.CityInfoMenuItemInfo> menuItemInfoList = new List<CityInfoMenu.CityInfoMenuItemInfo>();
        if (string.IsNullOrEmpty(capitalInfo.allianceId)) //npc
        {
            menuItemInfoList.Add(
                new CityInfoMenu.CityInfoMenuItemInfo("button.attack", "icon_btn_attack"
                                                                            , null, () =>
                                                                            {
                                                                                App.GUIMgr.MainChrome.CloseCityInfoView();
                                                                                // Attack on an NPC spot closes the info view, turns
                                                                                // off the NGUI event listener and opens the PVE
                                                                                // squad dialog with the spot type, the chosen team,
                                                                                // the spot's PVE team and the map tile.
                                                                                MapTileVO targetMapTile = App.ProxyMgr.MapProxy.GetTile(new Coord((int)x, (int)y));
                                                                                App.EventMgr.Post(EventId.OpenNGUIEventListener, false);
                                                                                object[] objs = new object[]{
				                                                                                SquadInfoType.CityWarSpot
				                                                                                ,team
                                                                                                , App.ProxyMgr.CityWarProxy.GetCapitalTilePveTeam(capitalInfo)
				                                                                                ,targetMapTile
			                                                                                };

                                                                                // Hides the main chrome except the city info menu;
                                                                                // ReturnToMenu, passed to OpenDialog below, turns
                                                                                // the listener back on and resumes the chrome.
                                                                                App.GUIMgr.MainChrome.HideInclude(new List<System.Type>() { typeof(CityInfoMenu) });
                                                                                App.GUIMgr.OpenDialog(GUIDialogId.PVESquadInfo, objs, null, ReturnToMenu(), GUIMgr.GUIDialogWaitOption.Inherited);
                                                                            }, null)
            );
        }
        else //held by an alliance
        {

            // The spot belongs to the player's own alliance when its allianceId equals the
            // player's alliance id.
            if (capitalInfo.allianceId == App.ProxyMgr.AllianceProxy.allianceInfo.id)
            {
                var tile = GDSKit.citywar_tile.GetInstance(capitalInfo.tileId);
                // When the stationed count equals the squad capacity, the Station item is added
                // with a null action.
                if (tile.squad_count == capitalInfo.reinforceCount)
                {
                    menuItemInfoList.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.station", "icon_btn_attack"
                                                                               , null, null, null, false, null));
                }
                else
                {
                    menuItemInfoList.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.station", "icon_btn_attack"
                                                                               , null, () =>
                                                                               {
                                                                                   App.GUIMgr.MainChrome.CloseCityInfoView();
                                                                                   // With no team chosen, the click only closes the
                                                                                   // view.
                                                                                   if (team != null)
                                                                                   {
                                                                                       App.ProxyMgr.CityWarProxy.RequestMarch(x, y, team.marchTeamId, null);
                                                                                   }
                                                                               }, null)
                    );
                }
            }
            else
            {
                menuItemInfoList.Add(
                            new CityInfoMenu.CityInfoMenuItemInfo("button.attack", "icon_btn_attack"
                                                                 , null, () =>
                                                                 {
                                                                     App.GUIMgr.MainChrome.CloseCityInfoView();
                                                                     if (team != null)
                                                                     {
                                                                         App.ProxyMgr.CityWarProxy.RequestMarch(x, y, team.marchTeamId, null);
                                                                     }
                                                                 }, null)
                    );
            }
            // Station Info opens the defenders dialog with the spot's Coord, which that mediator
            // uses for its tile detail request.
            menuItemInfoList.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.station_info", "icon_btn_attack"
                                                                       , null, () =>
                                                                       {
                                                                           App.GUIMgr.MainChrome.CloseCityInfoView();
                                                                           App.GUIMgr.OpenDialog(GUIDialogId.CityWarDefenderInfo,
                                                                                                 new Coord((int)x, (int)y));
                                                                       }, null)
                );
        }
        // Replaces every item of the shared city info menu with this list.
        App.GUIMgr.MainChrome.cityInfoMenu.SetAllMenuItemInfos(menuItemInfoList);
    }

    /// <summary>
    /// The body runs only when the iterator is advanced; it undoes the listener and chrome changes
    /// made by the NPC Attack action.
    /// </summary>
    public IEnumerator ReturnToMenu()
    {
        App.EventMgr.Post(EventId.OpenNGUIEventListener, true);
        App.GUIMgr.MainChrome.ResumeFromHide();
        yield break;
    }

    /// <summary>
    /// These four members return the menu template and the menu object, load nothing, and do
    /// nothing after opening.
    /// </summary>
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

    public void AfterOpening(GUIAnchor cityMenuAnchor, int menuCount)
    {
        
    }

}

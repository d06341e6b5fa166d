/*
 * Runs as a task that steers the player toward finishing a quest. Exec branches on the quest's
 * type and its GDS quest_type. Depending on the branch it opens the matching menu or dialog,
 * focuses and clicks a city building slot, moves the map to a PVE tile, or relocates the city to a
 * random tile. A null quest stops Exec right after it resets the flag; every other path ends by
 * posting QuestGuideDone. bGuideToCityInfoMenu is cleared at the start and is set only by the
 * building-click and PVE-search paths. For features locked by player level, a confirmation with
 * the unlock level is shown instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class QuestGuideTask : Task , EventKit.IEventListener
{
	/// <summary>
	/// The quest to guide; it can be replaced through the quest setter before Exec runs.
	/// </summary>
	private Quest mQ;

	private System.Action callback;

	public QuestGuideTask (Quest q)
	{
		mQ = q;
	}

	public Quest quest
	{
		set { mQ = value; }
	}

	public override IEnumerator Exec ()
	{
		// Cleared before the null check, so the flag from an earlier guide never carries over,
		// even when there is nothing to guide.
		App.ProxyMgr.QuestProxy.bGuideToCityInfoMenu = false;

		if (mQ == null) {yield break;}

		switch (mQ.type)
		{
		case Quest.QuestType.Construction:
			App.GUIMgr.MainChrome.CloseEventMenu(null);
			App.EventMgr.Post(EventId.QuestGuideInfoUpdate, 1);
			// secondary_build opens the outer-city building list instead of pointing at a single
			// building.
			if(mQ.questGDS.quest_type == "secondary_build")
			{
				App.GUIMgr.OpenDialog(GUIDialogId.BuildingList, BuildingListMenuStatus.OuterCity);
			}
			else if (IsMultiBuilding(mQ.questGDS.quest_target))
			{
				//find highest building
				int maxLevel = -1;
				int slot = -1;
				// Picks the highest-level matching building whose block is unlocked at the current
				// fortress level and that is still below the target level. Example: farms at
				// levels 3, 5 and 7 with a target of 6 give the level-5 farm.
				foreach (proto_structs.Building building in App.ProxyMgr.CityProxy.bdlist.Values)
				{

					if (GDSKit.city_block.GetInstance((int)building.slot).fortress_unlock_level <= App.ProxyMgr.CityProxy.GetFortressLevel()
						&&building.name == mQ.questGDS.quest_target
						&&building.level < mQ.questGDS.quest_target_param1
						&&building.level > maxLevel)
					{
						maxLevel = (int)building.level;
						slot = (int)building.slot;
					}
				}

				// A slot of -1 means no building qualified (all locked or already at the target),
				// so the only result is a log line.
				if (slot != -1)
				{
					ClickTheBuilding(slot);
				}
				else
				{
					Debug.Log("i don't k now how to guide...");
				}
			}
			else
			{
				ClickTheBuilding(mQ.questGDS.quest_target);
			}
			break;
		case Quest.QuestType.Military:
			if(mQ.questGDS.quest_type == "train")
			{
				BuildingInfoDisplayVO vo = new BuildingInfoDisplayVO();
				// The camp view name is the first underscore segment of quest_target plus "camp";
				// for a target "x_y" this gives "xcamp".
				vo.name = mQ.questGDS.quest_target.Split('_')[0] + "camp";
				object[] param = new object[2] {GUIViewId.TroopTrainingView,vo};
				App.GUIMgr.MainChrome.OpenEventMenu(param);
			}
			else if(mQ.questGDS.quest_type == "pve_level")
			{
				App.GUIMgr.MainChrome.CloseEventMenu(null);
				App.EventMgr.Post(EventId.QuestGuideInfoUpdate, 1);
				TrySearchNearestPVETileAndClick();
			}
			else if(mQ.questGDS.quest_type == "gather")
			{
				App.GUIMgr.MainChrome.CloseEventMenu(null);
				// Outside the map scene this only switches scenes; inside it, the map centers on
				// the player's own city.
				if (!App.SceneMgr.IsInMapScene)
				{
					GameUtils.SwitchToMapScene();
				}
				else
				{
					MapView.Current.GoTo(App.ProxyMgr.CityProxy.city.Coord());
				}
			}
			else if(mQ.questGDS.quest_type == "super_pve_level")
			{
				App.GUIMgr.MainChrome.CloseEventMenu(null);
				App.EventMgr.Post(EventId.QuestGuideInfoUpdate, 1);
				TrySearchNearestPVETileAndClick(MapTileType.SuperPVE);
			}
			else if(mQ.questGDS.quest_type == "game_level")
			{
				App.GUIMgr.MainChrome.CloseEventMenu(null);
				App.EventMgr.PostLuaEvent("showGameLevelLayout",null);
			}
			break;
		case Quest.QuestType.General:
			if(mQ.questGDS.quest_type == "general_enhance_level")
			{

				// The player level is compared with the function_unlock row; below it, the popup
				// shows the required level instead of opening the view.
				if ((long)App.ProxyMgr.PlayerProxy.player.level >= GDSKit.function_unlock.GetInstance("general_enhance").player_level)
				{
					Tupple<string,string,string> param = new Tupple<string,string,string>();
					param.Item1 = mQ.questGDS.quest_type;
					App.GUIMgr.MainChrome.OpenEventMenu(new object[2]{GUIViewId.GeneralView, param});
				}
				else
				{
					Dictionary<string, object> dic = new Dictionary<string, object>();
					dic.Add("player_level", App.GDSMgr.Getfunction_unlock("general_enhance").player_level);
					string str = DI18n.T("popup.general_enhance.unlock_level", dic);
					App.GUIMgr.OpenDialog(GUIDialogId.Confirmation, str);
				}
			}
			else if(mQ.questGDS.quest_type == "general_skill_level")
			{
				if ((long)App.ProxyMgr.PlayerProxy.player.level >= GDSKit.function_unlock.GetInstance("general_skill").player_level)
				{
					Tupple<string,string,string> param = new Tupple<string,string,string>();
					param.Item1 = mQ.questGDS.quest_type;
					App.GUIMgr.MainChrome.OpenEventMenu(new object[2]{GUIViewId.GeneralView, param});
				}
				else
				{
					Dictionary<string, object> dic = new Dictionary<string, object>();
					dic.Add("player_level", App.GDSMgr.Getfunction_unlock("general_skill").player_level);
					string str = DI18n.T("popup.general_skill.unlock_level", dic);
					App.GUIMgr.OpenDialog(GUIDialogId.Confirmation, str);
				}
			}
			else if(mQ.questGDS.quest_type == "equipment_level" || mQ.questGDS.quest_type == "equipment_evolve_level")
			{
				if ((long)App.ProxyMgr.PlayerProxy.player.level >= GDSKit.function_unlock.GetInstance("equipment").player_level)
				{
					App.GUIMgr.MainChrome.CloseEventMenu(null);
					Tupple<EquipmentDialog.SourceType ,string,string> dialogParam = new Tupple<EquipmentDialog.SourceType, string, string>();
					dialogParam.Item1 = EquipmentDialog.SourceType.FromSmith;
					App.GUIMgr.OpenDialog(GUIDialogId.Equipment, dialogParam);
				}
				else
				{
					Dictionary<string, object> dic = new Dictionary<string, object>();
					dic.Add("function_unlock_level", App.GDSMgr.Getfunction_unlock("equipment").player_level);
					string str = DI18n.T("toaster.guide_book.lock", dic);
					App.GUIMgr.OpenDialog(GUIDialogId.Confirmation, str);
				}
			}
			else if(mQ.questGDS.quest_type == "general_evolve_level")
			{
				if ((long)App.ProxyMgr.PlayerProxy.player.level >= GDSKit.function_unlock.GetInstance("general_enhance").player_level)
				{
					Tupple<string,string,string> param = new Tupple<string,string,string>();
					// Evolve quests open the general view with the enhance quest type and an extra
					// false argument.
					param.Item1 = "general_enhance_level";
					App.GUIMgr.MainChrome.OpenEventMenu(new object[3]{GUIViewId.GeneralView, param,false});
				}
				else
				{
					Dictionary<string, object> dic = new Dictionary<string, object>();
					dic.Add("function_unlock_level", App.GDSMgr.Getfunction_unlock("general_enhance").player_level);
					string str = DI18n.T("toaster.guide_book.lock", dic);
					App.GUIMgr.OpenDialog(GUIDialogId.Confirmation, str);
				}
			}
			else
			{
				App.GUIMgr.MainChrome.OpenEventMenu(new object[3]{GUIViewId.GeneralView, null,false});
			}
			break;
		case Quest.QuestType.Research:
			// The level-1 research row supplies research_sort, which is parsed as an int for the
			// research view; a non-integer value makes int.Parse throw.
			GDSKit.research research = GDSKit.research.GetInstance(mQ.questGDS.quest_target, 1);
			App.GUIMgr.MainChrome.OpenEventMenu(new object[2]{GUIViewId.ResearchView, int.Parse(research.research_sort)});
			break;
		case Quest.QuestType.Other:
			if(mQ.questGDS.quest_type == "move_city")
			{
				App.GUIMgr.MainChrome.CloseEventMenu(null);
				App.EventMgr.Post(EventId.QuestGuideInfoUpdate, 1);
				MoveCityTo();
			}
			else if(mQ.questGDS.quest_type == "luckydraw")
			{
				if(GameUtils.CheckLuckyDrawUnlockWithToaster())
				{
					App.GUIMgr.MainChrome.CloseEventMenu(null);
					GameUtils.ShowLuckDraw(true);
				}
			}
			break;
		default:
			break;
		}

		// Posted whichever branch ran, including the ones that only logged or did nothing.
		App.EventMgr.Post(EventId.QuestGuideDone, null);
	}

	bool IsMultiBuilding(string quest_target)
	{
		// These three targets are treated as buildings that can occupy several slots, so the
		// caller searches for the best instance instead of taking the first one.
		return quest_target == "farm" || quest_target == "home" || quest_target == "loggingcamp";
	}

	void ClickTheBuilding(string name)
	{
		// Takes the building whose name matches the quest target.
		proto_structs.Building building = App.ProxyMgr.CityProxy.GetBuilding(b => 
		                                                                      {
			return b.name == name; 
		});

		ClickTheBuilding((int)building.slot);
	}

	void ClickTheBuilding(int slot)
	{
		// Set before any scene switch, so it is already true when the focus and click events fire.
		App.ProxyMgr.QuestProxy.bGuideToCityInfoMenu = true;
		if (!App.SceneMgr.IsInCityScene)
		{
			// Outside the city scene, the focus and click events are deferred to the switch
			// callback. Focus is always posted before click, with the slot as uint for focus and
			// as int for click.
			GameUtils.SwitchToCityScene(null, () => 
			                            {
					App.EventMgr.Post(EventId.CityViewInteractiveFocusToSlot, (uint)slot);
					App.EventMgr.Post(EventId.CityViewInteractiveClickTheSlot, slot);
			});
		}
		else
		{
			App.EventMgr.Post(EventId.CityViewInteractiveFocusToSlot, (uint)slot);
			App.EventMgr.Post(EventId.CityViewInteractiveClickTheSlot, slot);
		}
	}

	void MoveCityTo()
	{
		// If no tile was found in the sampling, the city is not moved and nothing else happens.
		MapTileVO nearTile = FindTile();
		if (nearTile != null) {
			App.ProxyMgr.MapProxy.MoveTo (nearTile.coord, null);
		}
	}

	MapTileVO FindTile()
	{
		proto_structs.RpCity currentCity = App.ProxyMgr.CityProxy.city;
		MapTileVO tileVO = App.ProxyMgr.MapProxy.GetTile (currentCity.Coord());
		int campType = (int)proto_structs.CampType.CAMP_TYPE_NEUTRAL;
		// A requirement of 3 searches the neutral camp's region; any other value searches the
		// region of the camp of the tile the city stands on.
		int levelReq = mQ.questGDS.quest_target_param1;
		if (levelReq != 3)
		{
			campType = tileVO.camp;
		}
		
		Rect mapRegion = new Rect();
		App.ProxyMgr.MapProxy.GetRegionRect(campType, levelReq, out mapRegion);

		System.Random rand = new System.Random();
		MapTileVO fondTile = new MapTileVO();
		MapTileVO result = null;
		int X = 0;
		int Y = 0;
		// Takes up to 1001 random samples inside the region and returns the first valid tile, or
		// null if none qualifies.
		for (int i = 0; i <= 1000; i++) 
		{
			// rand.Next(width) gives an offset from 0 to width - 1, so samples stay within [x, x +
			// width).
			X =  rand.Next((int)mapRegion.width) + (int)mapRegion.x;
			Y =  rand.Next((int)mapRegion.height)+ (int)mapRegion.y;
			
			MapTileVO scanedTile = App.ProxyMgr.MapProxy.GetTile(new Coord(X, Y),fondTile);
			
			if (scanedTile != null && IsTileValid(tileVO, scanedTile, mQ.questGDS.quest_target_param1))
			{
				result = scanedTile;
				break;
			}
		}

		return result;
	}


	bool IsTileValid(MapTileVO current, MapTileVO tile, int p)
	{
		// For 3, any neutral tile qualifies whatever its level. Otherwise the tile must share the
		// current tile's camp and have a level exactly equal to p.
		if (p == 3)
			return tile.IsNeutral();
		else
			return current.IsSameCamp(tile) && tile.level == p;

	}

	void TrySearchNearestPVETileAndClick(MapTileType type = MapTileType.PVE)
	{
		App.ProxyMgr.QuestProxy.bGuideToCityInfoMenu = true;
		// quest_target_param1 is the level requirement for the search; when the move finishes, the
		// found tile's coord is passed to the map's click handler.
		MapTileVO tile = App.ProxyMgr.MapProxy.FindSatisfiedPVETile(mQ.questGDS.quest_target_param1, type);
		if (tile != null) {
			App.ProxyMgr.MapProxy.MoveTo(tile.coord, ()=> {
				MapView.Current.onClickHandler(tile.coord);
			});
		}
	}

	/// <summary>
	/// Runs the pending callback at most once and then clears it, so later events do not call it
	/// again.
	/// </summary>
	public virtual void OnEvent(EventId eventId, object param)
	{
		if (callback != null)
		{
			callback();
			callback = null;
		}
	}
}

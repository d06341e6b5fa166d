/*
 * Translates a named event from script code into calls on the C# game systems: opening dialogs and
 * menu views through App.GUIMgr, posting on App.EventMgr, writing alliance gift values into
 * AllianceProxy, and passing SLua tables to ActivityLuaManager. Each case reads eventParam by
 * position and casts it, so the caller must supply the count and types that case expects. An
 * unknown name reaches default and does nothing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using proto_structs;

public static class LuaEventManager
{
	private static Dictionary<string,int> dii;
	/// <summary>
	/// The switch matches names exactly and case-sensitively. Too few params makes the indexing
	/// throw.
	/// </summary>
	public static void PostCSEvent(string eventName, params object[] eventParam)
	{
		switch(eventName){
			case "opendialog":
				if(App.GUIMgr){
				    // The first param must be the exact name of a GUIDialogId member, or
				    // Enum.Parse throws. The second param is passed on unchanged as the dialog's
				    // data.
				    App.GUIMgr.OpenDialog((GUIDialogId)Enum.Parse(typeof(GUIDialogId), eventParam[0] as string), eventParam[1]);
				}
				break;
			case "collectResources":
				//Parms: resource name
				if(App.EventMgr != null)
				{
					// The resource name string is parsed into a CityProxy.ResType and sent as the
					// CollectResources payload.
					App.EventMgr.Post(EventId.CollectResources,(CityProxy.ResType)Enum.Parse(typeof(CityProxy.ResType), eventParam[0] as string));
				}
				break;
			case "openTrainView":
				BuildingInfoDisplayVO buildingInfo = new BuildingInfoDisplayVO();
				buildingInfo.name = (string)eventParam[0];
				// OpenEventMenu takes an object array with the view id first and that view's
				// arguments after it. Here the building info carries only a name.
				App.GUIMgr.MainChrome.OpenEventMenu(new object[]{GUIViewId.TroopTrainingView,buildingInfo,false});		
				break;
			case "openGeneralView":
				Tupple<string,string,string> dialogParams = new Tupple<string, string, string>();
				dialogParams.Item1 = (string)eventParam[0];
				dialogParams.Item2 = (string)eventParam[1];
				dialogParams.Item3 = (string)eventParam[2];
				App.GUIMgr.MainChrome.OpenEventMenu(new object[]{GUIViewId.GeneralView,dialogParams});
				break;
			case "switchToMap":
				// Switching is skipped when already in the map scene, so a repeated event does not
				// reload the map.
				if(!App.SceneMgr.IsInMapScene){
					GameUtils.SwitchToMapScene(null, null, null, null, null);
				}
				break;
			case "openResearch":
				App.GUIMgr.MainChrome.OpenEventMenu(new object[]{GUIViewId.ResearchView});
				break;
			case "openAllianceContribute":
				App.GUIMgr.MainChrome.OpenEventMenu(new object[]{GUIViewId.AllianceView,null, false, AllianceFuncMenuId.Contribute});
				break;
			case "openShopView":
				App.GUIMgr.MainChrome.OpenEventMenu(new object[]{GUIViewId.ItemShopView, (ItemFilterType)Enum.Parse(typeof(ItemFilterType),(string)eventParam[0])});	
				break;
			case "openEquipmentMelt":
				// Only Item1 is set. Item2 and Item3 keep their default values.
				Tupple<EquipmentDialog.SourceType,string,string>parma = new Tupple<EquipmentDialog.SourceType, string, string>();
				parma.Item1 = EquipmentDialog.SourceType.FromSmith;
				App.GUIMgr.OpenDialog(GUIDialogId.Equipment,parma);
				break;
			case "openTournamentView":
				App.GUIMgr.MainChrome.OpenEventMenu(new object[]{GUIViewId.TournamentView});
				break;
			case "openGoldNotEnoughDialog":
				App.GUIMgr.OpenGoldNotEnough();
				break;
			case "uptadeFortuneWheelStatus":
				// A direct unboxing cast, so the param must be a boxed bool or an
				// InvalidCastException is thrown.
				App.EventMgr.Post(EventId.FortuneWheelDataUpdate, (bool)eventParam[0]);
				break;
			case "uptadeLatestAllianceGift":
				// Convert.ToInt32 accepts a numeric value such as a script number arriving as 5.0,
				// giving 5. The event is posted after the store so listeners read the new value.
				App.ProxyMgr.AllianceProxy.LatestAllianceGift = Convert.ToInt32(eventParam[0]);
				App.EventMgr.Post(EventId.AllianceGiftOperationUpdate,null);
				break;
			case "uptadeReadLatestAllianceGift":
				App.ProxyMgr.AllianceProxy.SaveReadLatestAllianceGift(Convert.ToInt32(eventParam[0]));
				App.EventMgr.Post(EventId.AllianceGiftOperationUpdate,null);
				break;
			case "uptadeCanClaimAllianceGiftEndTime":
				// Unlike the two cases above, no update event is posted.
				App.ProxyMgr.AllianceProxy.allianceGiftCanClaimEndTime = Convert.ToInt32(eventParam[0]);
				break;
			case "initTglQuestPosition":
				// as GameObject yields null if the param is some other type.
				FTEMask.AddTrigger("DailyActivityLayoutBtnTglQuest",eventParam[0] as GameObject);		
				break;
			case "updateActivityOpen":
				ActivityLuaManager.GetInstance().UpdateOpen(eventParam[0] as SLua.LuaTable);
				break;
			case "updateActivityNotify":
				ActivityLuaManager.GetInstance().UpdateNotify(eventParam[0] as SLua.LuaTable);
				break;
			case "updateActivityStartTime":
				ActivityLuaManager.GetInstance().UpdateStartTime(eventParam[0] as SLua.LuaTable);
				break;
			case "updateActivityEndTime":
				ActivityLuaManager.GetInstance().UpdateEndTime(eventParam[0] as SLua.LuaTable);
				break;
			case "ChallengeGameLevel":
				int levelid = App.ProxyMgr.GameLevelProxy.GetCurrectMissionLevel ();
				GDSKit.game_level level = GDSKit.game_level.GetInstance (levelid);
				// The level uses its own NPC team only when it defines a non-empty NPC formation.
				// Otherwise any available player team is used.
				bool isNPCTeam = level.game_level_npc_unitformation != null && level.game_level_npc_unitformation.Length > 0;
				MarchTeam team = null;
				if (isNPCTeam) {
					team = App.ProxyMgr.MarchTeamProxy.GetGameLevelNPCTeam (levelid);
				} else {
					team = App.ProxyMgr.MarchTeamProxy.GetAvailableTeam();
				}
				App.GUIMgr.OpenDialog (GUIDialogId.PVESquadInfo, new object[] {
					SquadInfoType.GameLevel,
					team,
					Convert.ToInt32 (eventParam [0]), // id
					isNPCTeam
				});
				GDSKit.game_level.composed_game_level_fte[] conversations = level.game_level_fte;
				// The conversation tutorial starts only outside the FTE flow and only when the
				// level has conversation entries.
				if( !AppEnv.IsFTE && conversations!=null && conversations.Length>0)
				{
					FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.GameLevelConversation);
				}
			break;
			case "ClaimedOfflineReward":
				// The offline reward is marked as shown before other popups are checked.
				App.GUIMgr.SetShowedOffLineReward();
				App.GUIMgr.CheckPopupTipDialog();
			break;
			default:
				break;
			}
	}
} 

/// <summary>
/// Holds the battles to spectate and the counts of absent attackers and defenders.
/// </summary>
public class BattleSpectatorArg
{
    public List<Battle> BattleList;
    public int AbsentAttackerNum;
    public int AbsentDefenderNum;
    /// <summary>
    /// Defaults to true, so playback shows battle controls unless a caller sets it false.
    /// </summary>
    public bool showBattleCtrlWhenPlayBack = true;
}

/*
 * Leads the player from their city to a middle-area map coordinate that is picked at random. Menus
 * and dialogs close at once, and the map is loaded if the player is not already in the map scene.
 * The assistant then explains, the map view switches with SwithToLod1, and the camera jumps to a
 * fixed coordinate for the player's camp. A per-camp screen point is clicked, the camera glides to
 * the target, and the player must tap the target. The camp, the target coordinate and the screen
 * point are all fixed while the steps are built, not while they run.
 */
using System.Collections.Generic;
using proto_structs;
using UnityEngine;

public class FTETriggerMiddleArea : FTETriggerBaseTask {
    public override void LoadFTEGDS() {
        base.LoadFTEGDS();

		// These closes happen immediately during LoadFTEGDS, before any queued step runs, so the
		// sequence starts with no menu or dialog open.
		App.GUIMgr.MainChrome.CloseEventMenu();
		App.GUIMgr.MainChrome.CloseCityInfoView();
        App.GUIMgr.CloseAllDialogs();

		// The camp is read once here and used by both camp dictionaries below. A camp outside
		// their four keys makes the dictionary indexer throw KeyNotFoundException: at build time
		// for the screen point, or later when the GoTo step runs.
		var campInt = (int)App.ProxyMgr.PlayerProxy.player.campType;

        if (!App.SceneMgr.IsInMapScene)
        {
            // This step is queued only when the map scene is not active at build time. The city
            // coordinate is passed as a lambda, so it is read when the step runs.
            _steps.Add( new FTEStepLoadMap(() => App.ProxyMgr.CityProxy.city.Coord(), false ) );
		}

		_steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant));
		_steps.Add(new FTEStepNPCSpeak((FTEMask.Position)2, new List<string>() { DI18n.T("trigger_FTE.move_city.step_1") }));
		_steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
		_steps.Add(new FTEStepAction(() => {
			(MapView.Current as MapView).SwithToLod1();
		}));
		_steps.Add(new FTEStepWait(1.0f));
		_steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant));
		_steps.Add(new FTEStepNPCSpeak((FTEMask.Position)2, new List<string>() { DI18n.T("trigger_FTE.move_city.step_2") }));
		_steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
		_steps.Add(new FTEStepAction(() => {
			var campPositions = new Dictionary<CampType, Coord>() {
				{ global::proto_structs.CampType.CAMP_TYPE_N, new Coord(250, 350) },
				{ global::proto_structs.CampType.CAMP_TYPE_W, new Coord(125, 250) },
				{ global::proto_structs.CampType.CAMP_TYPE_E, new Coord(375, 250) },
				{ global::proto_structs.CampType.CAMP_TYPE_S, new Coord(250, 135) }
			};
			// Worked example: a CAMP_TYPE_W player has the camera sent to (125, 250), and a
			// CAMP_TYPE_S player to (250, 135).
			var coord = campPositions[(global::proto_structs.CampType)campInt];

			(MapView.Current as MapView).GoTo(coord);
		}));

		// The target is chosen once, here. Both the camera-move step and the final click step use
		// this same getter, so they always aim at the same coordinate.
		var targetCoord = OfflineDataHooker.GetRandomMiddleAreaCoord(App.ProxyMgr.CityProxy.city.Coord());
		var targetCoordGetter = new FTEStepLoadMap.EvtGetCoord(() => targetCoord );

		// Positions are fractions of the screen size at build time. On a 1920x1080 screen,
		// CAMP_TYPE_N gives (960, 496.8) and CAMP_TYPE_E gives (1228.8, 604.8).
		var campScreenPos = new Dictionary<CampType, Vector2>() {
			{ global::proto_structs.CampType.CAMP_TYPE_N, new Vector2(Screen.width * .50f, Screen.height * .46f ) },
			{ global::proto_structs.CampType.CAMP_TYPE_W, new Vector2(Screen.width * .37f, Screen.height * .42f) },
			{ global::proto_structs.CampType.CAMP_TYPE_S, new Vector2(Screen.width * .50f, Screen.height * .38f) },
			{ global::proto_structs.CampType.CAMP_TYPE_E, new Vector2(Screen.width * .64f, Screen.height * .56f) }
		};

		var campPoint = campScreenPos[(global::proto_structs.CampType)campInt];

		_steps.Add(new FTEStepScreenPointClick(campPoint));
		_steps.Add(new FTEStepMapCameraMove(targetCoordGetter, .7f));
		_steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant));
		_steps.Add(new FTEStepNPCSpeak((FTEMask.Position)2, new List<string>() { DI18n.T("trigger_FTE.move_city.step_3") }));
		_steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
		// The final step waits for a tap on the same target that the camera just moved to.
		_steps.Add(new FTEStepMapCoordClick(targetCoordGetter, true, true));
    }
}

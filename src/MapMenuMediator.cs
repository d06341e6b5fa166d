/*
 * Connects MapMenu to global events once the menu opens. Scene switches restyle it, scene loads
 * re-enable the switch button, heartbeats refresh the badges and the map button tint, and LOD
 * changes swap the top-map and base-map buttons. currentCoord keeps the map position seen when
 * going to LOD1, so the base-map button can return there.
 */
using UnityEngine;

public class MapMenuMediator : Mediator<MapMenu>
{
    private Coord currentCoord;
    
    public override void OnOpen(object param)
    {
        base.OnOpen(param);

        AddListener(EventId.SceneLoaded, OnSceneLoaded);
        AddListener(EventId.SceneSwitched, OnSceneSwitched);
        // The coordinate is saved when LOD1 is entered, so the return to LOD0 can focus on it.
        AddListener(EventId.SceneSwitchToLOD1, p =>
        {
            currentCoord = MapView.Current.At;

            View.btnTopMap.gameObject.SetActive(false);
            View.btnBaseMap.gameObject.SetActive(true);
        });
        AddListener(EventId.SceneSwitchToLOD0, p =>
        {
            View.btnTopMap.gameObject.SetActive(true);
            View.btnBaseMap.gameObject.SetActive(false);
        });

        AddListener(EventId.HeartBeat, OnHeartBeat);

        AddListener(EventId.FTEInited, (par) =>
        {
            FTEMask.AddTrigger("mainChromeMapScene", View.btnSwitchSceneMap.gameObject);
            FTEMask.AddTrigger("mainChromTopMapButton", View.btnTopMap.gameObject);
        });

        // The click is ignored when no MapView exists or while it is in the middle of a transition
        // in either direction.
        UIEventListener.Get(View.btnTopMap.gameObject).onClick = (go) =>
        {
            if (MapView.Current != null)
            {
                if (MapView.Current.State == MapView.LodState.Lod0to1 ||
                    MapView.Current.State == MapView.LodState.Lod1to0 ||
                    MapView.Current.State == MapView.LodState.GoingToLod0 ||
                    MapView.Current.State == MapView.LodState.GoingToLod1)
                {
                    return;
                }

                currentCoord = MapView.Current.At;
                MapView.Current.SwithToLod1();
            }
        };
        UIEventListener.Get(View.btnBaseMap.gameObject).onClick = (go) =>
        {
            if (MapView.Current != null)
            {
                if (MapView.Current.State == MapView.LodState.Lod1to0 ||
                    MapView.Current.State == MapView.LodState.Lod0to1 ||
                    MapView.Current.State == MapView.LodState.GoingToLod0 ||
                    MapView.Current.State == MapView.LodState.GoingToLod1)
                {
                    return;
                }

                // Returns to the coordinate saved when LOD1 was entered, whether by this menu's
                // button or by the LOD1 event.
                MapView.Current.SwithToLod0ByCoord(currentCoord);
            }
        };
    }
    
    private void OnSceneSwitched(object param)
    {
        // The event parameter is the same scene-ID tuple that SetState expects.
        var arg = param as Tupple<SceneId, object>;
        View.SetState(arg);

        App.UIAnimMgr.ResetFlags();
    }

    private void OnSceneLoaded(object param)
    {
        // Ends the block that a scene-switch click set.
        View.EnableSwitchSceneButton();
    }

    private void OnHeartBeat(object param)
    {
        View.UpdateNotifyFlag();
        View.UpdateEnterAllianceTip();
        View.UpdateMapButtonState();
    }
}

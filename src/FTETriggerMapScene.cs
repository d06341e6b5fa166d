/*
 * Queues the world map introduction: the assistant NPC announces the unlock level, the main chrome
 * map button is clicked while an unlock effect shows, the scene switches to the map, and a map
 * guide dialog is walked through. The top map button is then clicked twice, each click followed by
 * an action that switches the map's LOD, first to LOD1 and then back to LOD0. currentCoord links
 * those two actions: the first records where the view was, the second returns there.
 */
using System.Collections.Generic;
using UnityEngine;

public class FTETriggerMapScene : FTETriggerBaseTask
{
    /// <summary>
    /// Written by the LOD1 action and read by the LOD0 action; if the first action returned early,
    /// the second uses whatever value was here before.
    /// </summary>
    Coord currentCoord;
    /// <summary>
    /// LoadFTEGDS must run only once per instance, because a second Add of "unlock_level" into this
    /// field throws.
    /// </summary>
    private Dictionary<string, object> vo = new Dictionary<string, object>();
    public FTETriggerMapScene()
    {
    }

    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        // The unlock level is read when the steps are built, not when the line is shown, and
        // reaches DI18n.T through vo.
        vo.Add("unlock_level", App.ProxyMgr.MapProxy.unlock_level);

        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant, string.Empty));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.RightBottom, new List<string>{ DI18n.T("trigger_fte.world_map.step_1", vo) }, true));
        _steps.Add(new FTEStepAction(() => {
            // The unlock effect exists only between this action and the destroy action after the
            // map button click.
            App.GUIMgr.MainChrome.mapMenu.CreateMapUnlockEffect();
        }));
        _steps.Add(new FTEGuideMainChromeClick("mainChromeMapScene"));
        _steps.Add(new FTEStepAction(() =>
        {
            App.GUIMgr.MainChrome.mapMenu.DestroyMapUnlockEffect();
        }));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
        _steps.Add(new FTEStepAction(() =>
        {
            // Unlike the resource gather and rob guides, the switch here is a queued step,
            // followed by a 2 second wait.
            GameUtils.SwitchToMapScene();
        }));
        _steps.Add(new FTEStepWait(2.0f));
        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant, string.Empty));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.RightBottom, new List<string>{ DI18n.T("trigger_fte.world_map.step_2") }, true));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));

        _steps.Add(new FTEStepAction(() =>
        {
            // The guide dialog is opened by an action, and the 0.5 second wait follows before the
            // next NPC line.
            App.GUIMgr.OpenDialog(GUIDialogId.MapSceneGuide, null);
        }));

        _steps.Add(new FTEStepWait(0.5f));

        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant, string.Empty));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.RightBottom, new List<string>{ DI18n.T("trigger_fte.world_map.step_3") }, true));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));

        // The offset (90, 0, 0) shifts the highlight 90 units along x from the gather-resource
        // button.
        _steps.Add(new FTEGuideDialogClick("MapGuideViewGatherResourseButton", null, new Vector3(90f, 0f, 0f)));

        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant, string.Empty));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.RightBottom, new List<string>{ DI18n.T("trigger_fte.world_map.step_4") }, true));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));

        _steps.Add(new FTEGuideDialogClick("MapGuideSceneViewCloseButton"));

        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant, string.Empty));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.RightBottom, new List<string>{ DI18n.T("trigger_fte.world_map.step_5") }, true));
        // The top map button click sits between the speak and hide steps, so the NPC line stays up
        // until it is clicked.
        _steps.Add(new FTEGuideMainChromeClick("mainChromTopMapButton"));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
        _steps.Add(new FTEStepAction(() =>
        {
            if (MapView.Current != null)
            {
                // Skips the switch while the view is mid-transition or heading to either LOD,
                // leaving currentCoord unchanged.
                if (MapView.Current.State == MapView.LodState.Lod0to1 ||
                    MapView.Current.State == MapView.LodState.Lod1to0 ||
                    MapView.Current.State == MapView.LodState.GoingToLod0 ||
                    MapView.Current.State == MapView.LodState.GoingToLod1)
                {
                    return;
                }
                // Saved before switching so the later LOD0 action can return to the same spot.
                currentCoord = MapView.Current.At;
                MapView.Current.SwithToLod1();  // 这里切换到 lod1 是为了布局 ArrowPoint 箭头指引
            }
        }));
        _steps.Add(new FTEStepWait(1.5f));

        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant, string.Empty));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.RightBottom, new List<string>{ DI18n.T("trigger_fte.world_map.step_6") }, true));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));

        // Arrow at the guide menu with offset (25, -25, 0); it stays up through the next speak
        // step and is hidden by the action after it.
        _steps.Add(new ShowFTEArraw("mainChromeMapGuideMenu", new Vector3(25f, -25f, 0f)));
        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant, string.Empty));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.RightBottom, new List<string>{ DI18n.T("trigger_fte.world_map.step_7") }, true));
        _steps.Add(new FTEStepAction(() =>
        {
            SingleInstanceComponent<FTEMask>.Get().HideArrow();
        }));
        _steps.Add(new FTEGuideMainChromeClick("mainChromTopMapButton"));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));

        _steps.Add(new FTEStepAction(() =>
        {
            if (MapView.Current != null)
            {
                // Same four-state transition guard as the LOD1 action, in a different order; when
                // it returns, the view stays where it is.
                if (MapView.Current.State == MapView.LodState.Lod1to0 ||
                    MapView.Current.State == MapView.LodState.Lod0to1||
                    MapView.Current.State == MapView.LodState.GoingToLod0 ||
                    MapView.Current.State == MapView.LodState.GoingToLod1 )
                {
                    return;
                }
                // Returns to LOD0 at the position saved before the LOD1 switch.
                MapView.Current.SwithToLod0ByCoord(currentCoord);
            }
        }));

        // The 1.5 second wait follows the LOD0 switch before the last NPC line.
        _steps.Add(new FTEStepWait(1.5f));
        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant, string.Empty));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.RightBottom, new List<string>{ DI18n.T("trigger_fte.world_map.step_8") }, true));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
    }
}

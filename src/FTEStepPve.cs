/*
 * Holds the steps that move the tutorial between scenes and guide clicks on map tiles and city
 * slots, plus FTEStepPve, which chains them into the first PVE battle. FTEStepPve builds its
 * sub-step list in Exec. It loads the map at the PVE coordinate nearest the city, clicks
 * EnterCity, plays a camp-specific NPC line and loads the map again. It then presses the attack
 * button, swaps two squad units and presses the dialog attack button, with optional log entries at
 * offsets from step_logId. Sub-steps run in order, and OnEvent forwards events to the current one.
 * The scene and click steps end on SceneLoaded, on a timed wait, or on a click recorded by their
 * own OnEvent override.
 */
using System.Collections;
using System.Collections.Generic;
public class FTEStepPve : FTEStepBase
{
    /// <summary>
    /// Compared against the CampType values to choose the dialog key before the battle.
    /// </summary>
    private int _myCamp;
    private FTEStepBase _curStep;
    /// <summary>
    /// Passed as the last argument of every log call in this step.
    /// </summary>
    public bool saveLog;
    private List<FTEStepBase> _steps = new List<FTEStepBase>();
    /// <summary>
    /// Log ids run from step_logId to step_logId + 9; with the default -1, none of these log
    /// actions are added.
    /// </summary>
    public int step_logId = -1;
    public FTEStepPve(int camp)
    {
        _myCamp = camp;
    }
    public override IEnumerator Exec()
    {
        // The coordinate is computed when each map step runs, so both map loads use the city
        // coordinate current at that moment.
        FTEStepLoadMap.EvtGetCoord getCoord = () => OfflineDataHooker.NearestPVECoord(VOExtension.Coord(App.ProxyMgr.CityProxy.city), 1);

        // Only the first map load posts the loading log step for entering the PVE scene.
        _steps.Add(new FTEStepLoadMap(getCoord, false, LoadingLogProxy.LoginLogStep.ENTER_THE_NEW_FTE_PVE_SCENE));
        if (step_logId > 0)
        {
            _steps.Add(new FTEStepAction(() =>{ FTEModule.SendFteEventLog(step_logId, 0, saveLog); }));
        }
        _steps.Add(new FTEStepWait(.5f)); 
        _steps.Add(new FTEStepUIClick_Trigger("EnterCity", false));
        if (step_logId > 0)
        {
            _steps.Add(new FTEStepAction(() =>{ FTEModule.SendFteEventLog(step_logId + 1, 0, saveLog); }));
        }

        // Camps W and S both get the magic army line, and any other camp gets the minion line.
        // Each line is non-blocking, so the speak step ends once the line is spoken, without
        // waiting for a click.
        if (_myCamp == (int)proto_structs.CampType.CAMP_TYPE_W)
        {
            // 闯关前对话
            _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.Right, DI18n.Get("FTE_DIALOG_MAGICARMY"), false));

            // 闯关出发
            _steps.Add(new FTEStepLoadMap(getCoord, false));

        }
        else if (_myCamp == (int)proto_structs.CampType.CAMP_TYPE_S)
        {
            // 闯关前对话
            _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.Right, DI18n.Get("FTE_DIALOG_MAGICARMY"), false));

            // 闯关出发
            _steps.Add(new FTEStepLoadMap(getCoord, false));
        }
        else
        {
            // 闯关前对话
            _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.Right, DI18n.Get("FTE_DIALOG_MINION"), false));

            // 闯关出发
            _steps.Add(new FTEStepLoadMap(getCoord, false));
        }
        if (step_logId > 0)
        {
            _steps.Add(new FTEStepAction(() =>{ FTEModule.SendFteEventLog(step_logId + 2, 0, saveLog); }));
        }

        _steps.Add(new FTEStepWait(.5f));

        // The callback moves the trigger's arrow 250 pixels left and places the hole 75 right of
        // and 40 below the button's screen point.
        _steps.Add(new FTEStepUIClick_Trigger("MapPVESpaceInfoViewAttackButton", false, 
            _ =>
            {
                FTETrigger trigger = SingleInstanceComponent<FTEMask>.Get().GetTrigger("MapPVESpaceInfoViewAttackButton");
                trigger.arrow_offset = new UnityEngine.Vector3(-250f, 0f);
                UnityEngine.Vector2 triggerPos = App.GUIMgr.currentCamera.cachedCamera.WorldToScreenPoint(trigger.transform.position) + new UnityEngine.Vector3(75f,-40f);
                SingleInstanceComponent<FTEMask>.Get().SetHollowPos(triggerPos);

            }));
        if (step_logId > 0)
        {
            _steps.Add(new FTEStepAction(() =>{ FTEModule.SendFteEventLog(step_logId + 3, 0, saveLog); }));
        }
        _steps.Add(new FTEStepAction(() =>
        {
            SingleInstanceComponent<FTEMask>.Get().HideHollow();
        }));
        if (step_logId > 0)
        {
            _steps.Add(new FTEStepAction(() =>{ FTEModule.SendFteEventLog(step_logId + 4, 0, saveLog); }));
        }
        // Waits 3 seconds after the attack press before setting up the squad exchange.
        _steps.Add(new FTEStepWait(3));

        //交换上阵将领
        if (step_logId > 0)
        {
            _steps.Add(new FTEStepAction(() =>{ FTEModule.SendFteEventLog(step_logId + 5, 0, saveLog); }));
        }
        // Restricts input to squad units 3 and 4, then posts the highlight event with the pair (2,
        // 3).
        _steps.Add(new FTEStepAction(() =>
        {
            SingleInstanceComponent<FTEMask>.Get().SetMask(true);
            var responseUIArr = new List<string>();
            responseUIArr.Add("squadUnit" + 3);
            responseUIArr.Add("squadUnit" + 4);
            SingleInstanceComponent<FTEMask>.Get().SetResponsbleUIName(responseUIArr);
            App.EventMgr.Post(EventId.FTEPveSquadHighLightSquadList, new Tupple<int, int>(2, 3));
        }));

        if (step_logId > 0)
        {
            _steps.Add(new FTEStepAction(() =>{ FTEModule.SendFteEventLog(step_logId + 6, 0, saveLog); }));
        }

        _steps.Add(new FTEStepAction(() =>
        {
            // Returns early if the mask or either squad trigger is missing, so the exchange end
            // event is posted only when both triggers exist.
            if (SingleInstanceComponent<FTEMask>.Get() == null) { return; }

            var squadId = "squadUnit" + 3;
            var squadId2 = "squadUnit" + 4;

            FTETrigger trigger1 = SingleInstanceComponent<FTEMask>.Get().GetTrigger(squadId);
            FTETrigger trigger2 = SingleInstanceComponent<FTEMask>.Get().GetTrigger(squadId2);
            if (trigger1 == null || trigger2 == null) { return; }
            App.EventMgr.Post(EventId.FTEPveExchangeGeneralEnd, new Tupple<UnityEngine.GameObject, UnityEngine.GameObject>(trigger1.gameObject, trigger2.gameObject));
            SingleInstanceComponent<FTEMask>.Get().SetMask(true);
        }));

        if (step_logId > 0)
        {
            _steps.Add(new FTEStepAction(() =>{ FTEModule.SendFteEventLog(step_logId + 7, 0, saveLog); }));
        }
        // A 0.9 second pause after the exchange, before the dialog's attack button is guided.
        _steps.Add(new FTEStepWait(.9f));

        //战斗
        _steps.Add(new FTEStepUIClick_Trigger("PveSpaceInfoDialogAttackButton", false,
    _ =>
    {
        FTETrigger trigger = SingleInstanceComponent<FTEMask>.Get().GetTrigger("PveSpaceInfoDialogAttackButton");
        // The hole is 120 pixels right of and 20 below the dialog attack button's screen point.
        UnityEngine.Vector2 triggerPos = App.GUIMgr.currentCamera.cachedCamera.WorldToScreenPoint(trigger.transform.position) + new UnityEngine.Vector3(120f, -20f);
        SingleInstanceComponent<FTEMask>.Get().SetHollowPos(triggerPos);
    }));

        if (step_logId > 0)
        {
            _steps.Add(new FTEStepAction(() =>{ FTEModule.SendFteEventLog(step_logId + 8, 0, saveLog); }));
        }
        _steps.Add(new FTEStepAction(() =>
        {
            SingleInstanceComponent<FTEMask>.Get().HideHollow();
        }));
        _steps.Add(new FTEStepWait(.5f));

        if (step_logId > 0)
        {
            _steps.Add(new FTEStepAction(() =>{ FTEModule.SendFteEventLog(step_logId + 9, 0, saveLog); }));
        }
       
        foreach (var step in _steps)
        {
            _curStep = step;
            yield return _curStep.Exec();
        }
    }

    /// <summary>
    /// The event is first forwarded to the running sub-step; a restart dialog event also turns the
    /// mask off and hides the drag animation.
    /// </summary>
    public override void OnEvent(EventId eventId, object param)
    {
        if (_curStep != null)
        {
            _curStep.OnEvent(eventId, param);
        }
        if (eventId == EventId.OnShowRestartDialog)
        {
            SingleInstanceComponent<FTEMask>.Get().SetMask(false);
            SingleInstanceComponent<FTEMask>.Get().HideDragAnimation();
        }
    }
}
public class FTEStepLoadMap : FTEStepBase
{
    /// <summary>
    /// Supplies the coordinate lazily, when Exec runs rather than when the step is built.
    /// </summary>
    public delegate Coord EvtGetCoord();
    public EvtGetCoord coord;
    /// <summary>
    /// The initializer gives true, but the constructor's default of false overrides it whenever
    /// that argument is omitted.
    /// </summary>
    public bool needDeposit = true;

    LoadingLogProxy.LoginLogStep logStep = LoadingLogProxy.LoginLogStep.Null;
    public FTEStepLoadMap(EvtGetCoord coord, bool needDeposit = false, LoadingLogProxy.LoginLogStep logStep = LoadingLogProxy.LoginLogStep.Null)
    {
        this.needDeposit = needDeposit;
        this.logStep = logStep;
        this.coord = coord;
    }

    /// <summary>
    /// Sets SceneLoaded as the awaited event, switches to the map scene focused on the coordinate's
    /// tile, then waits for that event.
    /// </summary>
    public override IEnumerator Exec()
    {
        SetWaitEventId(EventId.SceneLoaded);
        SceneMap.EnterArg param = new SceneMap.EnterArg();
        param.action = SceneMap.EnterArg.Action.FocusOnTile;
        param.coord = coord.Invoke();

        // Posts the loading log only when a log step other than Null was given.
        System.Action onSwitchFinish = () => 
        {
            if (logStep != LoadingLogProxy.LoginLogStep.Null)
            {
                App.ProxyMgr.LoadingLogProxy.PostLoginLog(logStep, true);
            }
        };

        // With needDeposit, a DepositBattleGoTask coroutine is handed to the scene switch;
        // otherwise that argument is null.
        if(needDeposit)
        {
            var depositGoTask = new DepositBattleGoTask();
            GameUtils.SwitchToMapScene(param, null, null, depositGoTask.Exec(), onSwitchFinish);
        }
        else
        {
            GameUtils.SwitchToMapScene(param, null, null, null, onSwitchFinish);
        }
        yield return WaitEventId();
    }
}

/// <summary>
/// Calls SwithToLod0ByCoord with the coordinate, then waits duration seconds (0.2 by default)
/// instead of waiting for a completion event.
/// </summary>
public class FTEStepMapCameraMove : FTEStepBase
{
    public FTEStepLoadMap.EvtGetCoord coord;
    private float duration = 0.2f;
    public FTEStepMapCameraMove(FTEStepLoadMap.EvtGetCoord coord, float duration = 0.2f)
    {
        this.coord = coord;
        this.duration = duration;
    }
    public override System.Collections.IEnumerator Exec()
    {
        MapView.Current.SwithToLod0ByCoord(coord.Invoke());
        yield return Task.Wait(duration);
    }
}

public class FTEStepLoadCity : FTEStepBase
{
    System.Action beforeUncover;
    System.Action afterUncovered;
    private bool needCloud = true;
    public FTEStepLoadCity(bool needCloud = true, System.Action beforeUncover = null, System.Action afterUncovered = null)
    {
        this.needCloud = needCloud;
        this.beforeUncover = beforeUncover;
        this.afterUncovered = afterUncovered;
    }
    public override System.Collections.IEnumerator Exec()
    {
        // The HUD is suppressed before the city scene switch starts.
        AppEnv.SuppressHUD = true;
        SetWaitEventId(EventId.SceneLoaded);
        // With needCloud, the switch goes through GameUtils with the uncover callbacks; otherwise
        // the scene manager switches directly and the callbacks go unused.
        if (needCloud)
        {
            GameUtils.SwitchToCityScene(beforeUncover, afterUncovered);
        }
        else
        {
            App.SceneMgr.SwitchToScene(SceneId.scn_city);
        }
        yield return WaitEventId();
    }
}

public class FTEStepCityCameraMove : FTEStepBase
{
    private UnityEngine.Vector3 newPos = UnityEngine.Vector3.zero;
    private float duration = 0.2f;
    public FTEStepCityCameraMove(UnityEngine.Vector3 newPos, float duration = 0.2f)
    {
        this.newPos = newPos;
        this.duration = duration;
    }
    public override IEnumerator Exec()
    {
        Tupple<UnityEngine.Vector3, float> param = new Tupple<UnityEngine.Vector3, float>();
        param.Item1 = this.newPos;
        param.Item2 = this.duration;

        // Posts the target position and duration together, then waits the same duration, so the
        // step ends when the tween's time has elapsed.
        App.EventMgr.Post(EventId.CityViewInteractiveTweenCameraTo, param);

        yield return Task.Wait(this.duration);
    }
}
public class FTEStepCitySlotFocus : FTEStepBase
{
    private int slotId;
    public FTEStepCitySlotFocus(int slotId)
    {
        this.slotId = slotId;
    }
    public override IEnumerator Exec()
    {
        // The slot id is cast to uint for the event, then the step waits a fixed 0.2 seconds.
        App.EventMgr.Post(EventId.CityViewInteractiveFocusToSlot, (uint)slotId);

        yield return Task.Wait(.2f);
    }
}
public class FTEStepCitySlotClick : FTEStepBase
{
    private int slotId;
    private int recvSlotClicked = 0;//0未选择，1ok，-1 cancel
    private System.Action handler;
    /// <summary>
    /// Set in Exec and compared against clicks in OnEvent, so a click before Exec is measured
    /// against (0, 0).
    /// </summary>
    private UnityEngine.Vector2 slotScreenPos = UnityEngine.Vector2.zero;

    public FTEStepCitySlotClick(int slotId, System.Action interruptHandler = null)
    {
        this.slotId = slotId;
        handler = interruptHandler;
    }

    public override void OnEvent(EventId eventId, object param)
    {
        base.OnEvent(eventId, param);
        if (eventId == EventId.FTEClick)
        {
            var clickedPos = (UnityEngine.Vector2)param;
            // A click within 100 pixels counts as a hit. For example, with the slot at (400, 300),
            // a click at (460, 380) is exactly 100 away, which is not less than 100, so it counts
            // as a miss.
            if ((clickedPos - this.slotScreenPos).magnitude < 100)
            {
                this.recvSlotClicked = 1;
            }
            else
            {
                this.recvSlotClicked = -1;
            }
        }
    }

    public override IEnumerator Exec()
    {
        CityView cityView = CityView.Current;
        CityBuildingSlot slotView = cityView.GetSlot(this.slotId);
        // The screen position is taken from the city camera once, so it does not follow the camera
        // if it moves during the wait.
        this.slotScreenPos = VectorExtension.xy(cityView.CityCamera.WorldToScreenPoint(slotView.transform.position));
        SingleInstanceComponent<FTEMask>.Get().SetArrowScreenPosition(this.slotScreenPos + new UnityEngine.Vector2(0, 50));
        SingleInstanceComponent<FTEMask>.Get().SetHollowPos(this.slotScreenPos, 0.15f);
        
        // Without an interrupt handler, misses are ignored and the loop waits for a hit. With a
        // handler, the first click decides: a miss calls the handler and a hit clicks the slot.
        if(handler == null)
        {
            while(this.recvSlotClicked <= 0)
            {
                yield return null;
            }
            App.EventMgr.Post(EventId.CityViewInteractiveClickTheSlot, this.slotId);
        }
        else
        {
            while (this.recvSlotClicked == 0)
            {
                yield return null;
            }
            if(this.recvSlotClicked < 0)
            {
                handler();
            }
            else 
            {
                App.EventMgr.Post(EventId.CityViewInteractiveClickTheSlot, this.slotId);
            }
        }

        // Whichever path ran, input is then blocked and the arrow and hole are removed.
        SingleInstanceComponent<FTEMask>.Get().BlockAll();
        SingleInstanceComponent<FTEMask>.Get().HideArrow();
        SingleInstanceComponent<FTEMask>.Get().HideHollow();
    }
}
public class FTEStepMapCoordClick : FTEStepBase
{
    public FTEStepLoadMap.EvtGetCoord coord;
    private bool recvTileClicked = false;
    private UnityEngine.Vector2 tileScreenPos = UnityEngine.Vector2.zero;
    private bool isBlock = true;
    private bool isClick = true;
    public FTEStepMapCoordClick(FTEStepLoadMap.EvtGetCoord coord, bool isBlock = true, bool isClick = true)
    {
        this.coord = coord;
        this.isBlock = isBlock;
        this.isClick = isClick;
    }

    public override void OnEvent(EventId eventId, object param)
    {
        base.OnEvent(eventId, param);
        if (eventId == EventId.FTEClick)
        {
            var clickedPos = (UnityEngine.Vector2)param;
            // With isBlock false, any click counts; otherwise the click must land within 100
            // pixels of the tile's screen position.
            if ((clickedPos - this.tileScreenPos).magnitude < 100 || !isBlock)
            {
                this.recvTileClicked = true;
            }
        }
    }

    public override IEnumerator Exec()
    {
        // Waits for a map view to exist before converting the coordinate to a screen position.
        while (MapView.Current == null) { yield return null; }

        Coord coord = this.coord();
        this.tileScreenPos = MapView.Current.Layout.Coord2ScreenPos(MapView.Current.MapCamera, coord);
        SingleInstanceComponent<FTEMask>.Get().SetArrowScreenPosition(this.tileScreenPos + new UnityEngine.Vector2(0, 50));
        SingleInstanceComponent<FTEMask>.Get().SetHollowPos(this.tileScreenPos, 0.15f);

        while (!this.recvTileClicked)
        {
            yield return null;
        }

        SingleInstanceComponent<FTEMask>.Get().HideArrow();
        SingleInstanceComponent<FTEMask>.Get().HideHollow();
        // With isClick, the tile is clicked on the player's behalf and input is blocked afterward.
        if (isClick)
        {
            MapView.Current.DoClickOnTile(coord);
            SingleInstanceComponent<FTEMask>.Get().BlockAll();
        }
    }

}

/*
 * Drives the squad editing screen: the player drags generals from a grid into a squad's slots,
 * swaps or removes them, and sets each general's troop type and count with a picker, a slider and
 * +/- buttons. The results are sent to MarchTeamProxy, and the view is redrawn when the
 * MarchTeamsReceived, GeneralsReceived and UnitListReceived events arrive. Most gestures are
 * deferred. The handler stores the edit in saveCallback and calls ConfirmConfigAuto. When no slot
 * is expanded, or the expanded slot has no troop chosen, ConfirmConfigAuto runs the callback at
 * once. Otherwise it first submits the expanded slot's troop configuration and leaves the callback
 * for OnUnitListReceived to run. The fields curSquad, curSquadUnit, curGeneral, curTroopUnit and
 * curState are shared by every handler, and gestureLock rejects new drops and taps until the
 * pending edit has been handled.
 */
using GDSKit;
using proto_structs;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Mediator for SquadCenterView. It holds the editing state for one squad at a time, selected by
/// curSquadIndex.
/// </summary>
public class SquadCenterMediator : Mediator<SquadCenterView>
{
    // max squad generals
    private const int MAX_SQUAD_GENERALS = 5;

    // debug
    private bool mIsDebug = false;
    /// <summary>
    /// Null when no march team exists at curSquadIndex yet. In that case ConfirmConfig creates a
    /// team instead of updating one.
    /// </summary>
    private MarchTeam curSquad = null;
    /// <summary>
    /// Zero-based squad tab index. It comes from the OnOpen parameter or from the clicked squad
    /// button's name.
    /// </summary>
    private uint curSquadIndex = 0;
    /// <summary>
    /// Local copy of the city's defense team id. IsDefense compares against it, and it is reloaded
    /// in OnOpen and OnMarchteamsReceived.
    /// </summary>
    private String mDefenseTeamId = String.Empty;
    private bool isDefense = false;
    /// <summary>
    /// EDIT_TROOPS_OUT shows the whole squad with no slot expanded. EDIT_TROOPS_IN means one slot
    /// (curSquadUnit) is expanded for troop configuration.
    /// </summary>
    private SquadViewState curState = SquadViewState.EDIT_TROOPS_OUT;
    /// <summary>
    /// Leadership of curGeneral. It caps the troop count set by the slider and the +/- buttons.
    /// </summary>
    private UInt64 maxTroopCount = 0;
    /// <summary>
    /// May hold a general that was dropped into a slot but is not yet saved in
    /// curSquad.generalList. For that reason, many methods fall back to curGeneral when
    /// GetGeneralAtPosition returns null.
    /// </summary>
    private General curGeneral = null;
    private SquadUnit curSquadUnit = null;
    private TroopUnit curTroopUnit = null;
    /// <summary>
    /// One entry per general in curSquad.generalList, at the same index. RefillAll reads infos[i]
    /// as the leadership of generalList[i].
    /// </summary>
    private GeneralLeadershipInfo[] infos = null;
    /// <summary>
    /// When set, the next OnMarchteamsReceived in EDIT_TROOPS_IN redraws every slot instead of
    /// every slot except the expanded one, and then clears the flag.
    /// </summary>
    private bool isRefresh = false;
    /// <summary>
    /// Pending gesture to apply once the current slot's configuration has been handled. It is run
    /// and cleared by ConfirmConfigAuto or OnUnitListReceived.
    /// </summary>
    private Action saveCallback = null;
    /// <summary>
    /// Set when a gesture starts. It is cleared by ConfirmConfigAuto's early paths, by
    /// DeleteSquadUnit when nothing was saved, and by OnUnitListReceived.
    /// </summary>
    private bool gestureLock = false;
    /// <summary>
    /// Mirrors whether the Generals drag controller is unlocked. It starts true, so the first
    /// SetEditEnabled(false) is what locks dragging.
    /// </summary>
    private bool mEditEnabled = true;

    // combo
    private bool needRefreshCombo = true;

    private void TTDebug(object msg)
    {
        if (true == mIsDebug)
        {
        }
    }

    #region implement abstract methods

    /// <summary>
    /// Subscribes to the proxy data events and the FTE drag events. It also hooks the grid's data
    /// change so the get-general button tracks whether the grid is empty.
    /// </summary>
    public override void OnRegister()
    {
        base.OnRegister();
        
        AddListener(EventId.GeneralsReceived, this.OnGeneralsReceived);
        AddListener(EventId.MarchTeamsReceived, this.OnMarchteamsReceived);
        AddListener(EventId.UnitListReceived, this.OnUnitListReceived);

        // FTE
        AddListener(EventId.FTESquadCenterHighLightSquad, OnFTELockSquadCenter);
        AddListener(EventId.FTEDragGeneralStart, OnDragGeneralAnimStart);
        AddListener(EventId.FTEDragGeneralEnd, OnDragGneralAimEnd);

        View.generalGrid.hdlOnGeneralDataChanged = OnGeneralGridChanged;
    }

	/// <summary>
	/// Hides the squad slots, the troop area and the particle effect on the centred troop choice
	/// before the view is removed.
	/// </summary>
	public override void OnBeforeRemove()
	{
        base.OnBeforeRemove();

        View.squadUnits.gameObject.SetActive(false);
        View.troopsArea.gameObject.SetActive(false);

        // centeredObject is null when no troop choice is centred, so the particle lookup is
        // skipped.
        GameObject go = View.troopSelect.GetComponent<UICenterOnChild>().centeredObject;
        if (go != null)
        {
            ParticleSystem particleSystem = go
                                            .GetComponentInChildren<ParticleSystem>();
            if (particleSystem != null)
            {
                particleSystem.gameObject.SetActive(false);
            }
        }
	}

	/// <summary>
	/// Commits any in-progress slot edit or pending gesture before teardown. It then detaches the
	/// drag, drop and lock listeners registered in AddButtonListener.
	/// </summary>
	public override void OnRemove()
	{
        // Confirm config automatically.
        ConfirmConfigAuto();
        base.OnRemove();

        App.GUIMgr.RmvDropListener(DragDropController.DragType.Generals, ChangeGeneral);
        App.GUIMgr.RmvDragListener(DragDropController.DragType.Generals, ShowDropArea);
        App.GUIMgr.RmvLockListener(DragDropController.DragType.Generals, ShowEditDisabledTips);
        App.GUIMgr.ClearDragController(DragDropController.DragType.Generals);

        // Stops the blinking hint so its iteration callback cannot restart it after the screen
        // closes.
        Go.killAllTweensWithTarget(View.marchingHint);

        FTEUtils.hasSquadCenterFinish = true;
    }

    /// <summary>
    /// param must be a boxed uint (the squad index). Unboxing any other type with (UInt32) throws
    /// InvalidCastException.
    /// </summary>
    public override void OnOpen(object param)
    {
        // init state
        mDefenseTeamId = App.ProxyMgr.CityProxy.city.defenseTeamId;
        curSquadIndex = (UInt32)param;
        int squadCount = App.ProxyMgr.MarchTeamProxy.ActiveSquadCount;
        curSquad = App.ProxyMgr.MarchTeamProxy.GetTeamAtPos(curSquadIndex, null);
        // Must run after curSquad is set, because it builds infos from that squad's general list.
        ResetGeneralLeadershipInfos();

        // Needs both mDefenseTeamId and curSquad, which were assigned above.
        isDefense = IsDefense();

        // init view
        View.hdlOnSquadUnitSetState = OnSquadUnitSetState;
        View.curSquad = curSquad;
        View.curSquadIndex = curSquadIndex;
        View.activeSquadCount = squadCount;
        View.setCurTroopUnit = SetCurTroopUnit;
        View.sliderValueChanged = SetTroopInfo;
        View.editSquadUnit = EditSquadUnit;
        View.isDefense = isDefense;
        View.clickGeneralHandler = ClickGeneralHandler;
        View.init();
        View.setCurState(curState, infos);

        // listeners
        AddButtonListener();

        // updates view
        OnGeneralsReceived(null);
        // Because mEditEnabled starts true, this changes something only when the squad exists and
        // is not idle. In that case dragging is locked.
        SetEditEnabled(IsEditEnabled());
        UpdateGeneralsComboInfo();
    }

    /// <summary>
    /// Does nothing when the value is unchanged, so lock and unlock calls on the drag controller
    /// stay paired.
    /// </summary>
    private void SetEditEnabled(bool value)
    {
        if (mEditEnabled == value)
        {
            return;
        }
        mEditEnabled = value;
        if (mEditEnabled)
        {
            App.GUIMgr.UnlockDragController(DragDropController.DragType.Generals);
        }
        else
        {  
            App.GUIMgr.LockDragController(DragDropController.DragType.Generals);
        }
    }

    /// <summary>
    /// Re-entry guard for ShowEditDisabledTips. It stays true from the start of the blink until the
    /// backward pass ends.
    /// </summary>
    private bool tweening = false;
    private AbstractGoTween goTween = null;

    /// <summary>
    /// Blinks marchingHint. The hint fades from alpha 0 to 1 over 0.2, pauses, then RestartTween
    /// resumes it and the PingPong loop fades it back to 0. With iterations = 2, the forward
    /// iteration ends with isLoopingBackOnPingPong false, which triggers the pause and the delayed
    /// restart. The backward iteration ends with it true, which releases the guard.
    /// </summary>
    private void ShowEditDisabledTips()
    {
        // #25393 防止下面动画多次被触发，导致透明度异常；其他地方有这种情况就加锁
        if (tweening)
        {
            return;
        }
        tweening = true;

        View.marchingHint.alpha = 0f;
        GoTweenConfig goTweenConfig = new GoTweenConfig();
        goTweenConfig.floatProp("alpha", 1f);
        goTweenConfig.onIterationEnd(
            delegate(AbstractGoTween g) 
            {   
                // 最后一次对应着反方向播放，这时不再执行暂停后重新播放的逻辑
                if(!g.isLoopingBackOnPingPong)
                {
                    g.pause();
                    goTween = g;
                    // The tween is stored before the task is scheduled because RestartTween
                    // resumes it through goTween after the 2f delay.
                    App.TaskMgr.Exec(new DelayTask(RestartTween(), 2f));
                }
                else
                {
                    goTween = null;
                    tweening = false;
                }
            });
        goTweenConfig.loopType = GoLoopType.PingPong;
        goTweenConfig.iterations = 2;
        Go.to(View.marchingHint, 0.2f, goTweenConfig);
    }

    /// <summary>
    /// Coroutine run by the delay task. It resumes the paused hint tween and finishes immediately.
    /// </summary>
    private IEnumerator RestartTween()
    {
        goTween.play();
        yield break;
    }

    /// <summary>
    /// Squad buttons are identified by the last character of their GameObject name, which
    /// ChangeSquadHandler parses. The bool overloads of AddOneTroop and RemoveOneTroop serve the
    /// long-press buttons.
    /// </summary>
    private void AddButtonListener()
    {
        foreach (Transform tr in View.squadBtns)
        {
            UIEventListener.Get(tr.gameObject).onClick += ChangeSquadHandler;
        }
        UIEventListener.Get(View.btnDefence.gameObject).onClick += Set2Defense;
        UIEventListener.Get(View.btnAuto.gameObject).onClick += Set2AutoRefill;
        UIEventListener.Get(View.btnRefill.gameObject).onClick += RefillAll;
        UIEventListener.Get(View.btnConfirm.gameObject).onClick += ConfirmConfig;
        UIEventListener.Get(View.btnCancel.gameObject).onClick += CancelConfig;
        UIEventListener.Get(View.btnGetGeneral.gameObject).onClick += GetGeneral;
        UIEventListener.Get(View.btnAdd.gameObject).onClick += AddOneTroop;
        UIEventListener.Get(View.btnSubstract.gameObject).onClick += RemoveOneTroop;
        UIEventListener.Get(View.bgCollider).onClick += GoBackToEditOut;
        App.GUIMgr.AddDropListener(DragDropController.DragType.Generals, ChangeGeneral);
        App.GUIMgr.AddDragListener(DragDropController.DragType.Generals, ShowDropArea);
        App.GUIMgr.AddLockListener(DragDropController.DragType.Generals, ShowEditDisabledTips);
        View.btnAdd.GetComponent<UILongPressButton>().OnLongPress = AddOneTroop;
        View.btnSubstract.GetComponent<UILongPressButton>().OnLongPress = RemoveOneTroop;
    }
    #endregion
    /// <summary>
    /// Rebuilds infos for curSquad and leaves it null when there is no squad or general list. Only
    /// the name and leadership are filled; the troop fields stay null.
    /// </summary>
    private void ResetGeneralLeadershipInfos()
    {
        infos = null;
        if (curSquad != null && curSquad.generalList != null)
        {
            infos = new GeneralLeadershipInfo[curSquad.generalList.Count];
            List<General> sortList = new List<General>();
            sortList.AddRange(curSquad.generalList);
            // Orders by ascending teamPosition; equal positions compare as 0.
            sortList.Sort(delegate(General x, General y) 
            { 
                if (x.teamPosition > y.teamPosition) 
                { 
                    return 1; 
                } 
                else if (x.teamPosition < y.teamPosition) 
                { 
                    return -1; 
                } 
                else
                {
                    return 0;
                }
            });
            // The loop runs once per general, and entry i takes its data from
            // curSquad.generalList[i].
            for (int i = 0; i < sortList.Count; i++)
            {
                infos[i] = new GeneralLeadershipInfo();
                infos[i].name = curSquad.generalList[i].name;
                infos[i].leadership = curSquad.generalList[i].finalLeaderShip;
                infos[i].recommendedTroop = null;
                infos[i].showTroop = null;
                infos[i].availableTroops = null;
            }
        }
    }

    private bool IsDefense()
    {
        if (curSquad != null && curSquad.marchTeamId == mDefenseTeamId)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A squad slot with no team yet is editable. An existing team is editable only while
    /// MarchTeamProxy reports its status as idle.
    /// </summary>
    private bool IsEditEnabled()
    {
        return curSquad == null || MarchTeamProxy.IsTeamInIdle(curSquad.status);
    }

    /// <summary>
    /// View callback for when a slot's troop type changes. It plays the upgrade effect only when
    /// the troop type equals the slot general's recommend_troop from general_stats, and removes it
    /// otherwise or when the slot has no general.
    /// </summary>
    private void OnSquadUnitSetState(SquadUnit sq, string troopType)
    {
        if (sq.generalName != null)
        {
            general_stats genStats = general_stats.GetInstance(sq.generalName);
            if (genStats.recommend_troop == troopType)
            {
                sq.ShowEffect(GameObject.Instantiate(View.upgradEffectPrefab) as GameObject, 0f);
            }
            else
            {
                sq.RemoveEffect();
            }
        }
        else
        {
            sq.RemoveEffect();
        }

        View.UpdateNoSquadUnit();
    }

    /// <summary>
    /// Troop picker callback. It redraws the expanded slot with curGeneral and the chosen troop, so
    /// curSquadUnit must already be set (EDIT_TROOPS_IN).
    /// </summary>
    public void SetCurTroopUnit(TroopUnit tu)
    {
        curTroopUnit = tu;
        curSquadUnit.PutGeneralInSquadUnitWithTroop(curGeneral, curTroopUnit, isDefense, true);
    }

    /// <summary>
    /// Slider handler. capacity is the smaller of the owned troop count and leadership, and the
    /// slider fraction of it is truncated to a whole number. Example: leadership 1000, 400 owned,
    /// slider 0.5 gives capacity 400, a configured count of 200, and 200 shown as remaining.
    /// </summary>
    public void SetTroopInfo()
    {
        if (maxTroopCount <= 0 || curTroopUnit == null)
        {
            return;
        }
        UInt64 capacity = maxTroopCount;
        if (curTroopUnit.count <= maxTroopCount)
        {
            capacity = curTroopUnit.count;
        }
        else
        {
            capacity = maxTroopCount;
        }
        curTroopUnit.curConfigCount = (UInt64)((float)capacity * View.troopSlider.value);
        View.curTroopInfo.setData(null, curTroopUnit.curConfigCount, maxTroopCount);
        View.troopCount.text = (curTroopUnit.count - curTroopUnit.curConfigCount).ToString();
    }

    /// <summary>
    /// Tap on a slot to expand it. It is ignored for empty or locked slots, when editing is
    /// disabled, when the slot is already expanded, or during another gesture. The switch runs
    /// through saveCallback and ConfirmConfigAuto, so the previously expanded slot's troop
    /// configuration is submitted first.
    /// </summary>
    public void EditSquadUnit(SquadUnit su)
    {
        if (su.curState == SquadUnit.SquadUnitState.EMPTY || !mEditEnabled || su.isLock ||
            (curSquadUnit != null && curSquadUnit.position == su.position && curState == SquadViewState.EDIT_TROOPS_IN))
        {
            return;
        }

        if (gestureLock)
        {
            return;
        }
        gestureLock = true;

        // save edit first
        saveCallback = () =>
            {
                // The previous slot was expanded with no troop chosen and holds no saved general.
                // It is reverted to empty and its unsaved general goes back to the grid.
                if (curSquadUnit != null && curTroopUnit == null)
                {
                    General genUnpinging = GetGeneralAtPosition(curSquadUnit.position);
                    if (genUnpinging == null)
                    {
                        if (!curSquadUnit.isLock)
                        {
                            curSquadUnit.SetCurState(SquadUnit.SquadUnitState.EMPTY, null);
                            curGeneral.unitQty = 0;
                            curGeneral.unitType = String.Empty;
                           
                            View.generalGrid.AddGeneral(curGeneral, true); // #25315 （取消刚刚令部队归队的武将需要播放动画）
                            
                        }
                    }
                }
                
                SetCurSquadUnit(su);
                // The tapped slot is non-empty, so its general is looked up from the saved list.
                curGeneral = GetGeneralAtPosition(su.position);
                curState = SquadViewState.EDIT_TROOPS_IN;
                GeneralLeadershipInfo gInfo = GetGeneralInfo(curGeneral);
                maxTroopCount = gInfo.leadership;
                View.setCurState(curState, new GeneralLeadershipInfo[1] { gInfo });
            };
        ConfirmConfigAuto();
    }

    /// <summary>
    /// Maps a dragged object to its squad slot: either the slot itself or the slot that contains a
    /// dragged general head. Any other draggable, such as a grid entry, gives null, which
    /// ChangeGeneral reads as a general coming from the grid.
    /// </summary>
    private SquadUnit GetSquadUnit(Draggable obj)
    {
        if (obj == null)
        {
            return null;
        }

        SquadUnit unit = null;

        // 被拖动的是武将
        if (obj is SquadUnit)
        {
            unit = obj as SquadUnit;
        }
        // 被拖动的是槽上武将
        else if (obj is GeneralHeadInUI)
        {
            unit = (obj as GeneralHeadInUI).GetComponentInParent<SquadUnit>();
        }

        return unit;
    }

    /// <summary>
    /// Drop handler for general drags, with three cases. A grid general dropped on a slot is added.
    /// A general dragged from an occupied slot onto another slot is swapped. A slot general dropped
    /// somewhere that is not a slot is dismissed. Highlighting is cleared before any early return.
    /// </summary>
    private void ChangeGeneral(IDraggable sender, IDroppable receiver, object param)
    {
        View.ShowAllSquadGeneralHead();

        // 拖着玩（拖动后又扔到原处）
        if (sender == receiver)
        {
            View.CancelHighlightSquadArea(100);
            return;
        }

        // 如果是从战斗部署中拖出来的，马上取消选中
        if (curSquadUnit != null)
        {
            View.CancelHighlightSquadArea(curSquadUnit.position);
        }
        else
        {
            View.CancelHighlightSquadArea(100);
        }

        // A drop on nothing, or a drop during another gesture, ends here after the highlight has
        // been cleared.
        if (receiver == null || gestureLock)
        {
            return;
        }

        SquadUnit senderUnit = GetSquadUnit(sender as Draggable);
        SquadUnit receiverUnit = GetSquadUnit(receiver as Draggable);

#region Lock

        if (receiverUnit != null)
        {
            // 部队空槽锁定时，不接受武将。悲剧的FTE 53需求，加这么多if
            if (receiverUnit.isLock &&
                senderUnit != null && senderUnit.curState != SquadUnit.SquadUnitState.EMPTY)
            {
                App.GUIMgr.ShowTextToaster(DI18n.T("dialog.general.deploy.hint2"), -1f);
                return;
            }

            // change general
            if (senderUnit == null)
            {
                // 如果此槽被锁定，拒绝武将
                if (receiverUnit.isLock)
                {
                    App.GUIMgr.ShowTextToaster(DI18n.T("dialog.general.deploy.hint2"), -1f);
                    return;
                }

                // 如果已满5将则不接受新将领
                if (curSquad != null)
                {
                    // Either the saved general count or the view's count reaching
                    // MAX_SQUAD_GENERALS blocks the drop.
                    if (curSquad.generalList.Count >= MAX_SQUAD_GENERALS
                        || View.GetCurrSquadGeneralNum() >= MAX_SQUAD_GENERALS)
                    {
                        // 只对之前的空槽有提示
                        if (receiverUnit.curState == SquadUnit.SquadUnitState.EMPTY)
                        {
                            App.GUIMgr.ShowTextToaster(DI18n.T("dialog.general.deploy.hint1"), -1f);
                            return;
                        }
                    }
                }

                // 武将列表中的武将拖到武将槽上
                gestureLock = true;
                // The drop parameter of a grid drag must be a General. The add waits until the
                // expanded slot has been committed.
                this.saveCallback = () =>
                {
                    AddGeneralToSquadUnit((General)param, receiverUnit);
                };
                needRefreshCombo = true;

                ConfirmConfigAuto();
            }
            // swap generals
            else if (senderUnit.curState != SquadUnit.SquadUnitState.EMPTY)
            {
                // 如果此槽被锁定，拒绝替换
                if (receiverUnit.isLock)
                {
                    App.GUIMgr.ShowTextToaster(DI18n.T("dialog.general.deploy.hint2"), -1f);
                    return;
                }

                gestureLock = true;
                this.saveCallback = () =>
                {
                    ChangeGeneralsBetweenSquadUnits(senderUnit, receiverUnit);
                };
                needRefreshCombo = true;

                ConfirmConfigAuto();
            }
        }
        else if(senderUnit != null)
        {
            // Dragged out of the squad: the general is removed at once without saveCallback. The
            // gesture lock is released in DeleteSquadUnit when nothing was saved, and otherwise by
            // a later ConfirmConfigAuto or OnUnitListReceived.
            gestureLock = true;
            DeleteSquadUnit(senderUnit.position);
            needRefreshCombo = true;
            UpdateGeneralsComboInfo();
        }
#endregion
    }

    /// <summary>
    /// Moves a general between two slots. When the expanded slot takes part, the selection follows
    /// the general that was being edited, and its unsaved troop settings go into the move request.
    /// In the other case, it is a plain swap request.
    /// </summary>
    private void ChangeGeneralsBetweenSquadUnits(SquadUnit fromSu, SquadUnit toSu)
    {
        App.SoundMgr.Play("se_array_answer");

        uint fromPos = fromSu.position;
        uint toPos = toSu.position;

        if (curSquadUnit != null && fromPos == curSquadUnit.position)
        {
            SetCurSquadUnit(toSu);
            General genFrom = GetGeneralAtPosition(fromPos);
            // The general being edited was dropped but not saved, so GetGeneralAtPosition finds
            // nothing at fromPos.
            if (genFrom == null)
            {
                // if current squad unit is expanded and has config, configure the new squad unit
                if (curTroopUnit != null)
                {
                    isRefresh = true;
                    // A placeholder General with curGeneral's id and the pending troops is added
                    // to curSquad.generalList at fromPos. This lets ChangeGeneralPosition find it
                    // and send it to toPos, with any general at toPos going back to fromPos.
                    genFrom = new General();
                    genFrom.teamPosition = (int)fromPos;
                    genFrom.id = curGeneral.id;
                    curSquad.generalList.Add(genFrom);
                    genFrom.unitType = curTroopUnit.troopName;
                    genFrom.unitQty = curTroopUnit.curConfigCount;
                    genFrom.unitLevel = curTroopUnit.lv;
                    ChangeGeneralPosition(fromPos, toPos, false);
                }
                else // if current squad unit is expanded but has no config, exchange generals
                {
                    // 将领换位 -4 技能里锁定斥候
                    // 如果此槽被锁定，那么只允许交换、不允许改为空；仅解锁后生效
                    if (curSquadUnit.isLock)
                    {
                        return;
                    }

                    // curSquadUnit is now toSu, so the unsaved general is shown at the target. A
                    // saved general at the target is sent to fromPos (isToPosFirst makes it the
                    // primary entry). Otherwise the source slot just becomes empty.
                    curSquadUnit.PutGeneralInSquadUnit(curGeneral, isDefense, true);
                    General genTo = GetGeneralAtPosition(toPos);
                    if (genTo != null)
                    {
                        ChangeGeneralPosition(fromPos, toPos, true);
                    }
                    else
                    {
                        fromSu.SetCurState(SquadUnit.SquadUnitState.EMPTY, null);
                    }
                    
                }
            }
            else
            {
                // The edited general is saved, so its pending troop choice is copied onto it
                // before the move is sent.
                isRefresh = true;
                if (curTroopUnit != null)
                {
                    genFrom.unitType = curTroopUnit.troopName;
                    genFrom.unitQty = curTroopUnit.curConfigCount;
                    genFrom.unitLevel = curTroopUnit.lv;
                }
                ChangeGeneralPosition(fromPos, toPos, false);
            }
        }
        else if (curSquadUnit != null && toPos == curSquadUnit.position)
        {
            // The general being edited sits at toPos and ends up at fromPos, so fromSu becomes the
            // selected slot.
            SetCurSquadUnit(fromSu);
            General genTo = GetGeneralAtPosition(toPos);
            if (genTo == null)
            {
                // if current squad unit is expanded and has config, configure the new squad unit
                if (curTroopUnit != null)
                {
                    // As above: a placeholder carrying curGeneral's id and pending troops is
                    // recorded at toPos so it can be moved to fromPos.
                    isRefresh = true;
                    genTo = new General();
                    genTo.teamPosition = (int)toPos;
                    genTo.id = curGeneral.id;
                    curSquad.generalList.Add(genTo);
                    genTo.unitType = curTroopUnit.troopName;
                    genTo.unitQty = curTroopUnit.curConfigCount;
                    genTo.unitLevel = curTroopUnit.lv;
                }
                else // if current squad unit is expanded but has no config, exchange generals
                {
                    // 将领换位 -4 技能里锁定斥候
                    // 如果此槽被锁定，那么只允许交换、不允许改为空；仅解锁后生效
                    if (curSquadUnit.isLock)
                    {
                        App.GUIMgr.ShowTextToaster(DI18n.T("dialog.general.deploy.hint2"), -1f);
                        return;
                    }

                    // Shows the unsaved general in fromSu, which is now curSquadUnit.
                    curSquadUnit.PutGeneralInSquadUnit(curGeneral, isDefense, true);
                }
            }
            else
            {
                isRefresh = true;
                if (curTroopUnit != null)
                {
                    genTo.unitType = curTroopUnit.troopName;
                    genTo.unitQty = curTroopUnit.curConfigCount;
                    genTo.unitLevel = curTroopUnit.lv;
                }
            }
            // With isToPosFirst, a general at toPos (saved or placeholder) is the primary entry
            // and goes to fromPos. If there is none, the general at fromPos is sent to toPos.
            ChangeGeneralPosition(fromPos, toPos, true);
        }
        else
        {
            ChangeGeneralPosition(fromPos, toPos);
        }
    }

    /// <summary>
    /// Puts a grid general into a slot and expands it. The general's info is built first, so troops
    /// returned by a displaced general are added to the pool shown for the new one.
    /// </summary>
    private void AddGeneralToSquadUnit(General theGeneral, SquadUnit theSquadUnit)
    {
        GeneralLeadershipInfo info =  GetGeneralInfo(theGeneral);

        // if square unit is occupied, return troops first
        if (theSquadUnit.curState != SquadUnit.SquadUnitState.EMPTY)
        {
            // The displaced general is the saved one at that slot or, failing that, the unsaved
            // curGeneral.
            General genPing = GetGeneralAtPosition(theSquadUnit.position);
            bool isSavedGeneral = genPing != null;

            if (genPing == null)
            {
                genPing = curGeneral;
            }

            AddTroopTo(info, genPing);
            
            genPing.unitQty = 0;
            genPing.unitType = String.Empty;
            View.generalGrid.AddGeneral(genPing, true);

            // Only a general that exists in the saved team needs a dismiss request.
            if (isSavedGeneral)
            {
                MarchTeamVO mt = new MarchTeamVO();
                mt.cityId = App.ProxyMgr.CityProxy.city.id;
                mt.marchTeamId = curSquad.marchTeamId;
                mt.teamConfiguration = new List<MarchTeamVO.TeamConfiguration>(1);
                mt.teamConfiguration.Add(new MarchTeamVO.TeamConfiguration());
                mt.teamConfiguration[0].generalId = genPing.id;
                App.ProxyMgr.MarchTeamProxy.DismissGeneralInMarchTeam(mt);
            }
        }
        
        // If a different slot was expanded with an unsaved general, that slot is emptied and its
        // general returned to the grid.
        if (curSquadUnit != null && curSquadUnit.position != theSquadUnit.position)
        {
            General tmpG = GetGeneralAtPosition(curSquadUnit.position);
            if (tmpG == null)
            {
                tmpG = curGeneral;
                View.generalGrid.AddGeneral(tmpG, true);
                curSquadUnit.SetCurState(SquadUnit.SquadUnitState.EMPTY, null);
            }
        }

        curState = SquadViewState.EDIT_TROOPS_IN;
        SetCurSquadUnit(theSquadUnit);
        curGeneral = theGeneral;
        curSquadUnit.PutGeneralInSquadUnit(curGeneral, isDefense, true);
        View.generalGrid.RmvGeneral(curGeneral, true);
        maxTroopCount = info.leadership;
        View.setCurState(curState, new GeneralLeadershipInfo[] { info });
        // The sound name is built from the new general's recommended troop type.
        App.SoundMgr.Play("se_city_" + info.recommendedTroop + "_trainingcomplete");
        App.EventMgr.Post(EventId.GeneralDropInSquad, null);
        UpdateGeneralsComboInfo();
    }

    /// <summary>
    /// Squad buttons are numbered from 1 by the last character of their name, so a name ending in
    /// "3" selects index 2. An index beyond the active squads opens the unlock hint instead.
    /// </summary>
    private void ChangeSquadHandler(GameObject go)
    {
        uint clickTeamIndex = uint.Parse(go.name.Substring(go.name.Length - 1)) - 1;
        if (clickTeamIndex > View.activeSquadCount - 1)
        {
            LockedTeamClicked(clickTeamIndex);
            return;
        }

        if (clickTeamIndex == curSquadIndex)
        {
            return;
        }

        // 编辑部队中，退出部队编辑
        GoBackToEditOut(null);

        curSquadIndex = clickTeamIndex;
        curSquad = App.ProxyMgr.MarchTeamProxy.GetTeamAtPos(curSquadIndex, null);
       
        isDefense = IsDefense();
        View.curSquadIndex = curSquadIndex;
        // -1 passes no selected slot, the same value OnMarchteamsReceived uses when nothing is
        // selected.
        View.RefreshDefense(isDefense, -1);
        View.updateSquad(curSquad, curSquadIndex);
        ResetGeneralLeadershipInfos();
        View.setCurState(SquadViewState.EDIT_TROOPS_OUT, infos);
        SetEditEnabled(IsEditEnabled());
        needRefreshCombo = true;   // 不管下面的View.needShowComboAinim结果是什么，都强制刷新一下显示
        View.needShowComboAinim = false;
        UpdateGeneralsComboInfo();
        App.SoundMgr.Play("se_squad_slide");
    }

    /// <summary>
    /// 部队槽未解锁点击响应
    /// </summary>
    /// <param name="position"></param>
    private void LockedTeamClicked(uint position)
    {
        // The position is converted back to the 1-based squad number for the unlock level lookup.
        // The level is shown through the "hallofwar_level" parameter.
        int level = App.ProxyMgr.MarchTeamProxy.GetUnlockSquadBuildingLv((int)position + 1);
        Dictionary<String, object> parameters = new Dictionary<string, object>();
        parameters.Add("hallofwar_level", level);
        App.GUIMgr.OpenConfirmation(DI18n.T("popup.march-team-locked", parameters));
    }

    /// <summary>
    /// Cancel button. It reverts the expanded slot and collapses it. An unsaved general empties the
    /// slot and returns to the grid. A saved general is redrawn with its saved configuration, and
    /// curGeneral returns to the grid when it differs. Locked slots keep their display. Requires
    /// curSquadUnit to be set.
    /// </summary>
    private void CancelConfig(GameObject go)
    {
        General genOld = GetGeneralAtPosition(curSquadUnit.position);

        if (genOld == null)
        {
            if (!curSquadUnit.isLock)
            {
                // restore view state
                curSquadUnit.SetCurState(SquadUnit.SquadUnitState.EMPTY, null);
                View.generalGrid.AddGeneral(curGeneral, true);
            }
        }
        else
        {
            if (!curSquadUnit.isLock)
            {
                curSquadUnit.PutGeneralInSquadUnit(genOld, isDefense, true);
                if (genOld.id != curGeneral.id) //兼容后台给将领进城导致数据不同步
                    View.generalGrid.AddGeneral(curGeneral, true);
            }
        }

       
        SetCurSquadUnit(null);
        curState = SquadViewState.EDIT_TROOPS_OUT;
        View.setCurState(curState, infos);
    }

    private void GetGeneral(GameObject go)
    {
        // Publication builds skip this button. Otherwise all dialogs close first and the lucky
        // draw opens if it is unlocked.
        if (AppEnv.IsPublication)
        {
            return;
        }

        App.GUIMgr.CloseAllDialogs(() =>
        {
            if (GameUtils.CheckLuckyDrawUnlockWithToaster())
            {
                GameUtils.ShowLuckDraw(true);
            }
        });
    }

    /// <summary>
    /// Long-press overload: it acts only while the button reports pressed.
    /// </summary>
    private void AddOneTroop(bool isPressed)
    {
        if (isPressed)
        {
            AddOneTroop(null);
        }
    }

    /// <summary>
    /// Adds the one troop.
    /// ！！！注意 不添加此参数会导致长按功能失效
    /// </summary>
    /// <param name="go">Go.</param>
    private void AddOneTroop(GameObject go)
    {
        if (maxTroopCount <= 0 || curTroopUnit == null)
        {
            return;
        }
        UInt64 capacity = maxTroopCount;
        if (curTroopUnit.count <= maxTroopCount)
        {
            capacity = curTroopUnit.count;
        }
        else
        {
            capacity = maxTroopCount;
        }
        if (curTroopUnit.curConfigCount < capacity)
        {
            ++curTroopUnit.curConfigCount;
            View.curTroopInfo.setData(null, curTroopUnit.curConfigCount, maxTroopCount);
            View.troopCount.text = (curTroopUnit.count - curTroopUnit.curConfigCount).ToString();
            View.sliderValueChanged = null;
            View.troopSlider.value = (float)curTroopUnit.curConfigCount / (float)capacity;
            View.sliderValueChanged = SetTroopInfo;
        }
    }

    private void RemoveOneTroop(bool isPressed)
    {
        if (isPressed)
        {
            RemoveOneTroop(null);
        }
    }

    /// <summary>
    /// Removes the one troop.
    /// ！！！注意 不添加此参数会导致长按功能失效
    /// </summary>
    /// <param name="go">Go.</param>
    private void RemoveOneTroop(GameObject go)
    {
        if (maxTroopCount <= 0 || curTroopUnit == null || curTroopUnit.curConfigCount <= 0)
        {
            return;
        }
        UInt64 capacity = maxTroopCount;
        if (curTroopUnit.count <= maxTroopCount)
        {
            capacity = curTroopUnit.count;
        }
        else
        {
            capacity = maxTroopCount;
        }

        --curTroopUnit.curConfigCount;
        View.curTroopInfo.setData(null, curTroopUnit.curConfigCount, maxTroopCount);
        View.troopCount.text = (curTroopUnit.count - curTroopUnit.curConfigCount).ToString();
        View.sliderValueChanged = null;
        View.troopSlider.value = (float)curTroopUnit.curConfigCount / (float)capacity;
        View.sliderValueChanged = SetTroopInfo;
    }

    /// <summary>
    /// Builds the picker data for one general. The available troops are the pool plus the troops
    /// this general already holds, so they can be chosen again. Example: 300 level-2 troops in the
    /// pool and 200 held by the general show as 500. unitType is parsed case-insensitively as a
    /// TroopType name.
    /// </summary>
    private GeneralLeadershipInfo GetGeneralInfo(General ge)
    {
        GeneralLeadershipInfo info = new GeneralLeadershipInfo();
        info.name = ge.name;
        info.leadership = ge.finalLeaderShip;
        info.recommendedTroop = App.GDSMgr.Getgeneral_stats(ge.name).recommend_troop;
        info.showTroop = ge.unitType;
        info.showTroopLevel = ge.unitLevel;
        info.availableTroops = App.ProxyMgr.TroopProxy.AvailableTroops;
        if (ge.unitType != null && ge.unitType != String.Empty && ge.unitQty > 0)
        {
            // A new outer dictionary is created here. The inner per-level dictionaries are the
            // pool's own instances.
            Dictionary<TroopProxy.TroopType, Dictionary<int, UInt64>> troops = new Dictionary<TroopProxy.TroopType, Dictionary<int, UInt64>>(App.ProxyMgr.TroopProxy.AvailableTroops);
            TroopProxy.TroopType tp = (TroopProxy.TroopType)Enum.Parse(typeof(TroopProxy.TroopType), ge.unitType, true);
            if (troops.ContainsKey(tp))
            {
                if (troops[tp].ContainsKey(ge.unitLevel))
                {
                    troops[tp][ge.unitLevel] += ge.unitQty;
                }
                else
                {
                    troops[tp].Add(ge.unitLevel, ge.unitQty);
                }
            }
            else
            {
                troops.Add(tp, new Dictionary<int, ulong>(1));
                troops[tp].Add(ge.unitLevel, ge.unitQty);
            }
            info.availableTroops = troops;
        }
        else
        {
            info.availableTroops = App.ProxyMgr.TroopProxy.AvailableTroops;
        }
        return info;
    }

    /// <summary>
    /// Adds a general's held troops into gi.availableTroops under their type and level. A general
    /// holding no troops changes nothing, and otherwise unitType must parse as a TroopType.
    /// </summary>
    private void AddTroopTo(GeneralLeadershipInfo gi, General ge)
    {
        if (ge.unitQty <= 0)
        {
            return;
        }
        Dictionary<TroopProxy.TroopType, Dictionary<int, UInt64>> troops = gi.availableTroops;
        TroopProxy.TroopType tp = (TroopProxy.TroopType)Enum.Parse(typeof(TroopProxy.TroopType), ge.unitType, true);
        if (troops.ContainsKey(tp))
        {
            if (troops[tp].ContainsKey(ge.unitLevel))
            {
                troops[tp][ge.unitLevel] += ge.unitQty;
            }
            else
            {
                troops[tp].Add(ge.unitLevel, ge.unitQty);
            }
        }
        else
        {
            troops.Add(tp, new Dictionary<int, ulong>(1));
            troops[tp].Add(ge.unitLevel, ge.unitQty);
        }
    }

    /// <summary>
    /// Returns the first saved general whose teamPosition equals p. Returns null when there is no
    /// squad or list, or when the slot holds only an unsaved general.
    /// </summary>
    private General GetGeneralAtPosition(uint p)
    {
        if (curSquad == null || curSquad.generalList == null)
        {
            return null;
        }
        foreach (General g in curSquad.generalList)
        {
            if (g.teamPosition == p)
            { 
                return g; 
            }
        }
        return null;
    }

    /// <summary>
    /// Clears the slot highlight, then selects the new slot. Passing null only clears the
    /// selection.
    /// </summary>
    private void SetCurSquadUnit(SquadUnit su)
    {
        View.CancelHighlightSquadArea(100);
        curSquadUnit = su;
	    if (curSquadUnit != null) 
	    {
            TTDebug("Highlight");
            curSquadUnit.Select();
	    }
    }

    /// <summary>
    /// Drag callback: highlights the slots that can take a drop and hides the squad's general
    /// heads, passing the dragged object to the view.
    /// </summary>
    private void ShowDropArea(IDraggable sender, Vector2 delta, object param)
    {
        View.HighlightSquadArea();
        View.HideAllSquadGeneralHead(sender);
    }

    /// <summary>
    /// Background tap. Setting EDIT_TROOPS_OUT before committing makes the resulting
    /// OnMarchteamsReceived do a full redraw and clear the selection.
    /// </summary>
    private void GoBackToEditOut(GameObject go)
    {
        if (curSquadUnit == null)
        {
            return;
        }
        // 防止保存自动配置在此处覆盖。例如，在自动配置状态下，点击解锁按钮之前已经退出了编辑状态，点击会视作退出。
        curState = SquadViewState.EDIT_TROOPS_OUT;
        ConfirmConfigAuto();
        SetCurSquadUnit(null);
    }

    private void ClickGeneralHandler(General ge)
    {
        // General details are not opened during FTE.
        if (AppEnv.IsFTE)
        {
            return;
        }
        App.GUIMgr.OpenDialog(
            GUIDialogId.GeneralDetail,
            ge,
            null,
            null,
            GUIMgr.GUIDialogWaitOption.Inherited);

    }
    /// <summary>
    /// Commit entry point for every gesture. With no slot expanded, it runs the pending callback
    /// and refreshes the combo. With a slot expanded but no troop chosen, it runs the callback or
    /// reloads the team and grid. In both cases it releases gestureLock. Otherwise ConfirmConfig
    /// submits the slot and the callback waits for OnUnitListReceived.
    /// </summary>
    private void ConfirmConfigAuto()
    {
        // 务必保证在config前不处于EMPTY状态
        if (curSquadUnit == null)
        {
            if (saveCallback != null)
            {
                saveCallback();
                saveCallback = null;
            }
            UpdateGeneralsComboInfo();
            gestureLock = false;
            return;
        }
        if (curTroopUnit == null)
        {
            if (saveCallback != null)
            {
                saveCallback();
                saveCallback = null;
            }
            else
            {
                OnMarchteamsReceived(null);
                OnGeneralsReceived(null);
            }
            gestureLock = false;
            return;
        }

        TTDebug("ConfirmConfigAuto");

        ConfirmConfig(null);
    }

    /// <summary>
    /// Sends a single-entry configuration for curGeneral with the chosen troop type, level, count
    /// and slot position. It creates the team when the squad slot has none yet and updates it
    /// otherwise. It does nothing during FTE or when no general is being edited.
    /// </summary>
    private void ConfirmConfig(GameObject go)
    {
        if (curGeneral == null || AppEnv.IsFTE)
        {
            return;
        }

        // Confirm
        MarchTeamVO mt = new MarchTeamVO();
        mt.cityId = App.ProxyMgr.CityProxy.city.id;
        mt.position = curSquadIndex;
        mt.teamConfiguration = new List<MarchTeamVO.TeamConfiguration>(1);
        mt.teamConfiguration.Add(new MarchTeamVO.TeamConfiguration());
        mt.teamConfiguration[0].generalId = curGeneral.id;
        mt.teamConfiguration[0].unitType = curTroopUnit.troopName;
        mt.teamConfiguration[0].unitLevel = curTroopUnit.lv;
        mt.teamConfiguration[0].unitQty = curTroopUnit.curConfigCount;
        TTDebug(curSquadUnit.position);
        mt.teamConfiguration[0].teamPosition = curSquadUnit.position;
        if (curSquad == null)
        {
            App.ProxyMgr.MarchTeamProxy.CreateMarchTeam(mt);
        }
        else
        {
            mt.marchTeamId = curSquad.marchTeamId;
            App.ProxyMgr.MarchTeamProxy.UpdateMarchTeam(mt);
        }
    }

    /// <summary>
    /// remove general from squad unit permanently
    /// </summary>
    /// <param name="pos"></param>
    private void DeleteSquadUnit(UInt32 pos)
    {
        General genOld = GetGeneralAtPosition(pos);
        if (genOld == null)
        {
            if (curSquadUnit != null && pos == curSquadUnit.position)
            {
                curSquadUnit.SetCurState(SquadUnit.SquadUnitState.EMPTY, null);
                // 现在新将也会出现一个武将头
                View.generalGrid.AddGeneral(curGeneral, true);
                SetCurSquadUnit(null);
                curState = SquadViewState.EDIT_TROOPS_OUT;

                ResetGeneralLeadershipInfos();
                View.setCurState(curState, infos);
            }
            gestureLock = false;
            return;
        }

        genOld.unitQty = 0;
        genOld.unitType = String.Empty;
        View.generalGrid.AddGeneral(genOld, true);

        MarchTeamVO mt = new MarchTeamVO();
        mt.cityId = App.ProxyMgr.CityProxy.city.id;
        mt.marchTeamId = curSquad.marchTeamId;
        mt.teamConfiguration = new List<MarchTeamVO.TeamConfiguration>(1);
        mt.teamConfiguration.Add(new MarchTeamVO.TeamConfiguration());
        mt.teamConfiguration[0].generalId = genOld.id;
        if (curSquadUnit != null && pos == curSquadUnit.position)
        {
            // The expanded general is being dismissed, so the response should do a full
            // EDIT_TROOPS_OUT redraw.
            curState = SquadViewState.EDIT_TROOPS_OUT;
        }
        App.ProxyMgr.MarchTeamProxy.DismissGeneralInMarchTeam(mt);
    }

    /// <summary>
    /// change general's position with filp or exchange
    /// </summary>
    /// <param name="fromPos"></param>
    /// <param name="toPos"></param>
    private void ChangeGeneralPosition(UInt32 fromPos, UInt32 toPos, bool isToPosFirst = false)
    {
        if (curSquad == null)
        {
            return;
        }

        General genFrom = GetGeneralAtPosition(fromPos);
        General genTo = GetGeneralAtPosition(toPos);

        MarchTeamVO mt = new MarchTeamVO();
        mt.cityId = App.ProxyMgr.CityProxy.city.id;
        mt.position = curSquadIndex;
        mt.marchTeamId = curSquad.marchTeamId;
        mt.teamConfiguration = new List<MarchTeamVO.TeamConfiguration>();
        General changedTo = null;
        General changedFrom = null;
        UInt32 toChangePos = 0;
        UInt32 fromChangePos = 0;
        if (isToPosFirst && genTo != null)
        {
            changedTo = genTo;
            toChangePos = fromPos;
            changedFrom = genFrom;
            fromChangePos = toPos;
        }
        else
        {
            changedTo = genFrom;
            toChangePos = toPos;
            changedFrom = genTo;
            fromChangePos = fromPos;
        }
        if (changedTo == null)
        {
            return;
        }
        mt.teamConfiguration.Add(new MarchTeamVO.TeamConfiguration());
        mt.teamConfiguration[0].generalId = changedTo.id;
        mt.teamConfiguration[0].unitType = changedTo.unitType;
        mt.teamConfiguration[0].unitLevel = changedTo.unitLevel;
        mt.teamConfiguration[0].unitQty = changedTo.unitQty;
        mt.teamConfiguration[0].teamPosition = toChangePos;
        if (changedFrom != null)
        {
            mt.teamConfiguration.Add(new MarchTeamVO.TeamConfiguration());
            mt.teamConfiguration[1].generalId = changedFrom.id;
            mt.teamConfiguration[1].unitType = changedFrom.unitType;
            mt.teamConfiguration[1].unitLevel = changedFrom.unitLevel;
            mt.teamConfiguration[1].unitQty = changedFrom.unitQty;
            mt.teamConfiguration[1].teamPosition = fromChangePos;
        }
        
        // The response will then redraw the whole squad and clear the selection.
        curState = SquadViewState.EDIT_TROOPS_OUT;
        App.ProxyMgr.MarchTeamProxy.UpdateMarchTeam(mt);
    }

    /// <summary>
    /// Toggles whether this squad defends the city. It is blocked only when editing is disabled and
    /// the team's march target matches an alliance territory with a stronghold. The toggle runs
    /// through saveCallback after any pending edit is committed, and the local defenseTeamId is
    /// updated right away.
    /// </summary>
    private void Set2Defense(GameObject go)
    {
        if (curSquad != null)
        {
            bool hasOtherMarchToTerritory = false;
            MarchVO march = App.ProxyMgr.MarchProxy.GetMarchByMarchTeamId(curSquad.marchTeamId);
            if(march != null && App.ProxyMgr.AllianceTerritoryProxy.allianceTerritoryList.list != null)
            {
                List<AllianceTerritory> teriList = App.ProxyMgr.AllianceTerritoryProxy.allianceTerritoryList.list;
                for(int i = 0;i < teriList.Count;++i)
                {
                    if (teriList[i].stronghold != null &&
                        teriList[i].x == march.dst.x &&
                        teriList[i].y == march.dst.y)
                    {
                        hasOtherMarchToTerritory = true;
                        break;
                    }
                }
            }
            if(!mEditEnabled && hasOtherMarchToTerritory)
            {
                ShowEditDisabledTips();
                return;
            }
            
            saveCallback = () =>
            {
                MarchTeamVO mt = new MarchTeamVO();
                mt.cityId = App.ProxyMgr.CityProxy.city.id;
                mt.marchTeamId = curSquad.marchTeamId;
                MarchTeamOperation operation;
                if (isDefense)
                {
                    App.SoundMgr.Play("se_other_defenceoff");
                    operation = MarchTeamOperation.CANCLE_DEFENCE;
                    App.ProxyMgr.CityProxy.city.defenseTeamId = String.Empty;
                }
                else
                {
                    App.SoundMgr.Play("se_other_defenceon");
                    operation = MarchTeamOperation.SET_DEFENCE;
                    App.ProxyMgr.CityProxy.city.defenseTeamId = curSquad.marchTeamId;
                }
                // The defence change redraws every slot even while a slot is expanded.
                isRefresh = true;
                App.ProxyMgr.MarchTeamProxy.SetDefenceMarchTeam(mt, operation);
            };

            ConfirmConfigAuto();
        }
    }

    /// <summary>
    /// Tops up each general to its leadership from the pool of the same troop type and level. The
    /// running pool is reduced after each general, so later generals share what remains. Example:
    /// leadership 1000, 600 held and 700 in the pool gives 1000 and takes 400, leaving 300. Only
    /// changed generals are sent, and nothing is sent if none changed. Each general's unitType must
    /// parse as a TroopType.
    /// </summary>
    private void RefillAll(GameObject go)
    {
        if (!mEditEnabled)
        {
            ShowEditDisabledTips();
            return;
        }

        if (curSquad == null)
        {
            return;
        }
        Dictionary<TroopProxy.TroopType, Dictionary<int, UInt64>> availableTroopsLeft = App.ProxyMgr.TroopProxy.AvailableTroops;
        MarchTeamVO mt = new MarchTeamVO();
        mt.cityId = App.ProxyMgr.CityProxy.city.id;
        mt.position = curSquadIndex;
        mt.marchTeamId = curSquad.marchTeamId;
        mt.teamConfiguration = new List<MarchTeamVO.TeamConfiguration>();
        for (int i = 0; i < curSquad.generalList.Count; ++i)
        {
            TroopProxy.TroopType tp = (TroopProxy.TroopType)Enum.Parse(typeof(TroopProxy.TroopType), curSquad.generalList[i].unitType, true);
            // 如果没有该部队
            UInt64 availableTroops = 0;
            if (availableTroopsLeft.ContainsKey(tp) && availableTroopsLeft[tp].ContainsKey(curSquad.generalList[i].unitLevel))
            {
                availableTroops = availableTroopsLeft[tp][curSquad.generalList[i].unitLevel];
            }

            // 如果没满且有可派遣部队
            if (curSquad.generalList[i].unitQty < infos[i].leadership && availableTroops > 0)
            {
                MarchTeamVO.TeamConfiguration tc = new MarchTeamVO.TeamConfiguration();
                tc.generalId = curSquad.generalList[i].id;
                tc.unitType = curSquad.generalList[i].unitType;
                tc.unitLevel = curSquad.generalList[i].unitLevel;
                availableTroops += curSquad.generalList[i].unitQty;
                // The general's current troops are added back before the cap is applied, so the
                // request carries the new total, not the increment.
                tc.unitQty = availableTroops > infos[i].leadership ? infos[i].leadership : availableTroops;
                tc.teamPosition = (UInt32)curSquad.generalList[i].teamPosition;
                mt.teamConfiguration.Add(tc);
                // 加上去实现连续带兵
                if (availableTroopsLeft.ContainsKey(tp) && availableTroopsLeft[tp].ContainsKey(curSquad.generalList[i].unitLevel))
                {
                    availableTroopsLeft[tp][curSquad.generalList[i].unitLevel] -= tc.unitQty - curSquad.generalList[i].unitQty;
                }
            }
        }
        if (mt.teamConfiguration.Count > 0)
        {
            App.ProxyMgr.MarchTeamProxy.UpdateMarchTeam(mt);
        }
    }

    /// <summary>
    /// Flips the team's auto-refill flag from its current value. It is sent immediately, not
    /// deferred through saveCallback.
    /// </summary>
    private void Set2AutoRefill(GameObject go)
    {
        if (curSquad != null)
        {
            if (!mEditEnabled)
            {
                ShowEditDisabledTips();
                return;
            }
            MarchTeamVO mt = new MarchTeamVO();
            mt.cityId = App.ProxyMgr.CityProxy.city.id;
            mt.marchTeamId = curSquad.marchTeamId;
            MarchTeamOperation operation;
            if (curSquad.autoRefill == true)
            {
                operation = MarchTeamOperation.CANCLE_AUTO_REFILL;
            }
            else
            {
                operation = MarchTeamOperation.SET_AUTO_REFILL;
            }
            App.ProxyMgr.MarchTeamProxy.SetDefenceMarchTeam(mt, operation);
        }
    }

    /// <summary>
    /// Reloads the team after a server update. RefreshDefense returns the redrawn slot at the
    /// selected position, and curSquadUnit is pointed at that instance. In EDIT_TROOPS_IN the
    /// expanded slot is left alone unless isRefresh is set, so the troop editing in progress is
    /// kept.
    /// </summary>
    public void OnMarchteamsReceived(object param)
    {
        // 更新编辑禁用
        mDefenseTeamId = App.ProxyMgr.CityProxy.city.defenseTeamId;
        curSquad = App.ProxyMgr.MarchTeamProxy.GetTeamAtPos(curSquadIndex, null);
        
        isDefense = IsDefense();
        View.curSquadIndex = curSquadIndex;
        int selectedPos = -1;
        if (curSquadUnit != null)
        {
            selectedPos = (int)curSquadUnit.position;
        }
        SquadUnit refreshedUnit = View.RefreshDefense(isDefense, selectedPos);
        if (curSquadUnit != null && refreshedUnit != null)
        {
            curSquadUnit = refreshedUnit;
        }
        if (curState == SquadViewState.EDIT_TROOPS_OUT)
        {
            View.updateSquad(curSquad, curSquadIndex);
            ResetGeneralLeadershipInfos();
            curState = SquadViewState.EDIT_TROOPS_OUT;
            SetCurSquadUnit(null);
            View.setCurState(curState, infos);
            SetEditEnabled(IsEditEnabled());
        }
        else if (curState == SquadViewState.EDIT_TROOPS_IN)
        {
            if (isRefresh)
            {
                isRefresh = false;
                View.updateSquad(curSquad, curSquadIndex);
            }
            else
            {
                View.updateSquadExceptOne(curSquad, curSquadIndex, curSquadUnit.position);
            }
        }

        UpdateGeneralsComboInfo();
    }

    /// <summary>
    /// Refills the grid only in EDIT_TROOPS_OUT. While a slot is expanded, the grid keeps its local
    /// changes, such as the dropped general being removed.
    /// </summary>
    public void OnGeneralsReceived(object param)
    {
        // 列表中将领无变动，更新组件
        if (curState == SquadViewState.EDIT_TROOPS_OUT)
        {
            List<General> g = App.ProxyMgr.GeneralProxy.GetGeneralListForMarchteam();
            if (g != null)
            {
                View.generalGrid.needUpgradeFlag = false;
                View.generalGrid.SetData(g);
            }
        }
    }

    /// <summary>
    /// Shows the get-general button only when the grid is empty, and the grid only when it has
    /// generals.
    /// </summary>
    private void OnGeneralGridChanged()
    { 
        bool hasGeneral = View.generalGrid.GetGeneralCount() > 0;
        Utils.SetActive(View.btnGetGeneral.gameObject, !hasGeneral);
        Utils.SetActive(View.generalGrid.gameObject, hasGeneral);
    }

    /// <summary>
    /// Runs the gesture deferred by ConfirmConfigAuto, if any. Otherwise, while a slot is expanded,
    /// it refreshes curGeneral and the picker from the saved data so they show the new troop
    /// counts. gestureLock is released in every case.
    /// </summary>
    public void OnUnitListReceived(object param)
    {
        if (saveCallback != null)
        {
            saveCallback();
            saveCallback = null;
        }
        else if (curState == SquadViewState.EDIT_TROOPS_IN)
        {
            General ge = GetGeneralAtPosition(curSquadUnit.position);

            if (curGeneral != null && ge != null)
            {
                curGeneral = GetGeneralAtPosition(curSquadUnit.position);
                GeneralLeadershipInfo gInfo = GetGeneralInfo(curGeneral);
                maxTroopCount = gInfo.leadership;
                View.setCurState(curState, new GeneralLeadershipInfo[1] { gInfo });
            }
        }
        gestureLock = false;
    }

    private void OnFTELockSquadCenter(object param)
    {
        // param must be a boxed int. During FTE only that slot index may be highlighted.
        int pos = (int)param;
        View.hightLightableSquadAreaIndices = new List<int>() { pos };
    }

    /// <summary>
    /// Redraws the general combo display when needRefreshCombo is set.
    /// </summary>
    private void UpdateGeneralsComboInfo()
    {
        if (needRefreshCombo)
        {
            View.UpdateCombo();
        }
    }

    /// <summary>
    /// FTE：拖动开始时播放动画
    /// </summary>
    /// <param name="param"></param>
    private void OnDragGeneralAnimStart(object param)
    {
        // FTE: limits highlighting to the given slot, then shows it as a drop area.
        int pos = (int)param;
        View.hightLightableSquadAreaIndices = new List<int>() { pos };
        View.HighlightSquadArea();
    }

    /// <summary>
    /// FTE: 拖动结束时取消动画，相当于放上去了
    /// </summary>
    /// <param name="param"></param>
    private void OnDragGneralAimEnd(object param)
    {
        // param is expected to hold the dragged and target GameObjects. The drop is replayed
        // through ChangeGeneral using the dragged item's dropParam as the General.
        Tupple<GameObject, GameObject> go = param as Tupple<GameObject, GameObject>;
        if (param == null)
        {
            return;
        }
        Draggable sender = go.Item1.GetComponent<Draggable>();
        Draggable receiver = go.Item2.GetComponent<Draggable>();

        General gen = null;
        if (sender != null)
        {
            gen = (General)sender.dropParam;
        }

        ChangeGeneral(sender, receiver, gen);
		
    }
}

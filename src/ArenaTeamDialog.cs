/*
 * Drives the arena team editor: a grid of owned generals, ten squad slots and four team tabs, with
 * drag and drop moving generals between the grid and the slots. Init wires labels, team tabs, the
 * combo tip and the global drag and drop listeners; SetData then builds the grid and the ten slots
 * and selects team 0, while SetDataAfterSetting swaps in a whole new set of teams. squadInfos
 * holds one slot list per team and currentSquadInfoList is the one shown; drag edits write into it
 * through SetSquadState, and UpdateStat and UpdateCombo rebuild the power label, troop rows and
 * combo list from it. Dispose undoes the registrations made by Init and InitSquads.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using proto_structs;
using GDSKit;

public class ArenaTeamDialog : GUIDialog
{
    /// <summary>
    /// Shows only generals not placed in any of the four teams; UpdateGenerals removes placed ones
    /// and drag edits add or remove them.
    /// </summary>
    public GeneralItemGrid gridGenerals;
    public UIButton buttonGetGeneral;
    /// <summary>
    /// Init and SetData touch only the first four items, while Dispose walks the whole array.
    /// </summary>
    public ArenaTeamItem[] teamItemList;

    public Transform transSquadUnits;
    public SquadUnit squadUnitTemplate;

    public UILabel labelPower;
    /// <summary>
    /// One row per occupied slot, filled from index 0 by UpdateTroopInfo and hidden otherwise.
    /// </summary>
    public TroopInfo[] troopInfoList;
    public UILabel labelNoSquadUnitTips;

    public ArenaTeamComboItem comboItemTemplate;
    public UIGrid gridComboItem;

    public Transform transComboTipRoot;
    public GeneralComboTipItem comboTipItemTemplate;

    public UIButton btn_quick_setting;
    public UILabel lbl_quick_setting; 

    /// <summary>
    /// Created once from comboTipItemTemplate; the null check in Init keeps a second Init from
    /// cloning it again.
    /// </summary>
    private GeneralComboTipItem comboTipItem;
    /// <summary>
    /// Filled by InitSquads so that list index i equals unit.position; Dispose and UpdateSquads
    /// rely on that.
    /// </summary>
    private List<SquadUnit> squadUnitList;
    private UIItemPool comboItemPool;

    /// <summary>
    /// Index into squadInfos of the team being shown; SetDataAfterSetting keeps it so the same tab
    /// stays shown after quick setting.
    /// </summary>
    private int currentIndex;

    /// <summary>
    /// One list per team, each indexed by slot position with null for an empty slot; several loops
    /// read ten entries from every non-empty list.
    /// </summary>
    private List<List<ArenaSquadInfo>> squadInfos;
    private List<ArenaSquadInfo> currentSquadInfoList;
    private ArenaProxy proxy;

    List<int> hightLightableSquadAreaIndices;


    public ArenaTeamDialog()
    {
        squadUnitList = new List<SquadUnit>(10);
        comboItemPool = new UIItemPool();
        currentSquadInfoList = new List<ArenaSquadInfo>();
        // Positions 5 and 9 are absent, so those two slots get CancelSelect instead of Select
        // while a general is dragged.
        hightLightableSquadAreaIndices = new List<int>{0, 1, 2, 3, 4,
                                                       6, 7, 8};
    }


    /// <summary>
    /// Must run before SetData; the drag and drop listeners registered here are removed again in
    /// Dispose.
    /// </summary>
    public void Init()
    {
        proxy = App.ProxyMgr.ArenaProxy;
        UILocalizer.LocalizeByName(transform);

        // init labels
        labelPower.text = string.Empty;
        labelNoSquadUnitTips.text = DI18n.T("dialog.arena.squad_set.troop_unlocked");
        lbl_quick_setting.text = DI18n.T("button.auto_set_arena_squad");

        // Troop rows stay hidden until UpdateTroopInfo shows one per placed general.
        for (int i = 0; i < troopInfoList.Length; i++)
        {
            TroopInfo troopinfo = troopInfoList[i];
            troopinfo.gameObject.SetActive(false);
        }

        // init general, team
        for (int i = 0; i < 4; i++)
        {
            // Team items are numbered 1 to 4 while their indices run 0 to 3.
            teamItemList[i].Init(i + 1);
        }

        // init combo item
        comboItemPool.Init(comboItemTemplate.gameObject, gridComboItem.transform);
        if (comboTipItem == null)
        {
            comboTipItem = GameObject.Instantiate(comboTipItemTemplate.gameObject).GetComponent<GeneralComboTipItem>();
            Utils.AddChildAndReset(transComboTipRoot.gameObject, comboTipItem.gameObject);
            comboTipItem.canClick = false;
        }

        // add listener
        UIEventListener.Get(buttonGetGeneral.gameObject).onClick = OnButtonGetGeneralClicked;

        
        // These listeners live on the shared GUI manager, so they keep calling into this dialog
        // until Dispose removes them.
        App.GUIMgr.AddDragListener(DragDropController.DragType.Generals, OnDragGeneral);
        App.GUIMgr.AddDropListener(DragDropController.DragType.Generals, OnDropGeneral);
    }

    /// <summary>
    /// Expects at least four team lists, since UpdateGenerals reads squadInfos[0] to [3]. The order
    /// matters: squadInfos is set before UpdateGenerals reads it, and InitSquads creates the slot
    /// units before team selection fills them.
    /// </summary>
    public void SetData(List<List<ArenaSquadInfo>> squadInfos)
    {
        this.squadInfos = squadInfos;
        currentIndex = 0;
        currentSquadInfoList = squadInfos[0];

        // init squad, generals
        InitGenerals();
        UpdateGenerals();
        InitSquads();
        int squadUnlockedCount = App.ProxyMgr.MarchTeamProxy.ActiveSquadCount;
        for (int i = 0; i < 4; i++)
        {
            ArenaTeamItem item = teamItemList[i];
            // Items whose index is at or beyond ActiveSquadCount get true; with 2 active squads,
            // items 2 and 3 do.
            item.SetData(i >= squadUnlockedCount);
            item.CallbackSelect = OnTeamSelected;
        }
        // select first team
        teamItemList[0].OnTeamSelected(null); // force first team be selected. 
    }

    /// <summary>
    /// Reuses the slot units built by InitSquads, so SetData must have run first; only contents and
    /// views are refreshed.
    /// </summary>
    public void SetDataAfterSetting(List<List<ArenaSquadInfo>> infos)
    {
        squadInfos = infos;
        currentSquadInfoList = squadInfos[currentIndex];
        InitGenerals();
        UpdateGenerals();
        UpdateSquads();
        UpdateStat();
        UpdateCombo();

        App.GUIMgr.ShowTextToaster(DI18n.T("toaster.auto_set_arena_squad"));
    }

    public void Dispose()
    {
        for (int i = 0; i < teamItemList.Length; i++)
        {
            teamItemList[i].Dispose();
        }

        // remove listener
        UIEventListener.Get(buttonGetGeneral.gameObject).onClick = null;

        // Assumes the ten units created by InitSquads are present.
        for (int i = 0; i < 10; i++)
        {
            SquadUnit unit = squadUnitList[i];
            App.GUIMgr.RmvDraggable(DragDropController.DragType.Generals, unit);
            App.GUIMgr.RmvDropable(DragDropController.DragType.Generals, unit);
        }

        comboItemPool.Clear();

        App.GUIMgr.RmvDragListener(DragDropController.DragType.Generals, OnDragGeneral);
        App.GUIMgr.RmvDropListener(DragDropController.DragType.Generals, OnDropGeneral);

        App.GUIMgr.ClearDragController(DragDropController.DragType.Generals);
    }

    #region general list

    private void OnButtonGetGeneralClicked(GameObject go)
    {
        // The lucky draw opens only if the unlock check passes, and only after every dialog has
        // been closed.
        if (GameUtils.CheckLuckyDrawUnlockWithToaster())
        {
            App.GUIMgr.CloseAllDialogs(delegate
            {
                GameUtils.ShowLuckDraw(true);
            });
        }
    }

    #endregion

    /// <summary>
    /// Receives the index from a team item; the general grid needs no refresh because it already
    /// excludes the generals of all four teams.
    /// </summary>
    private void OnTeamSelected(int index)
    {
        currentIndex = index;
        currentSquadInfoList = squadInfos[index];

        // refresh squad, stat, combo
        UpdateSquads();
        UpdateStat();
        UpdateCombo();
    }

    void InitGenerals()
    {
        gridGenerals.isShowTeamPos = false;
        gridGenerals.InitGridView(null, true);
        // Registering the grid's container as a drop target is what lets a slot dragged back onto
        // the grid reach RemoveGeneral.
        App.GUIMgr.AddDropable(DragDropController.DragType.Generals, gridGenerals.GetComponentInParent<DraggableContainer>());
    }

    void UpdateGenerals()
    {
        // list
        List<General> list = proxy.GeneralListInOrder;
        // With no generals at all, the grid's collider is switched off and the get-general button
        // is shown in its place.
        if (list != null && list.Count > 0)
        {
            gridGenerals.needUpgradeFlag = false;
            gridGenerals.SetData(list);
            buttonGetGeneral.gameObject.SetActive(false);
        }
        else
        {
            gridGenerals.GetComponentInChildren<Collider>().enabled = false;
            buttonGetGeneral.gameObject.SetActive(true);
        }

        // remove squadInfo generals from generalList
        for (int i = 0; i < 4; i++)
        {
            List<ArenaSquadInfo> infoList = squadInfos[i];
            if (infoList != null && infoList.Count > 0)
            {
                // Each non-empty team list must hold ten entries, or this indexing throws.
                for (int squad_pos = 0; squad_pos < 10; squad_pos++)
                {
                    ArenaSquadInfo squadInfo = infoList[squad_pos];
                    if (squadInfo != null)
                    {
                        General general = proxy.GetGeneralByName(squadInfo.GeneralName);
                        gridGenerals.RmvGeneral(general, false);
                    }
                }
            }            
        }

        // Removals above pass false and are followed by this one Refresh.
        gridGenerals.Refresh();
    }

    /// <summary>
    /// Counts non-null slots; AddGeneral refuses to fill an empty slot once this reaches 5.
    /// </summary>
    public int GetCurrTeamGeneralCount()
    {
        if (currentSquadInfoList == null) return 0;

        int count = 0;
        for (int i = 0; i < currentSquadInfoList.Count; i++)
        {
            ArenaSquadInfo info = currentSquadInfoList[i];
            if (info != null) count++;
        }
        return count;
    }

    /// <summary>
    /// Read by ArenaTeamMediator on close to store and save the edited teams.
    /// </summary>
    public List<List<ArenaSquadInfo>> SquadInfos
    {
        get { return squadInfos; }
    }

    #region squad

    void InitSquads()
    {
        List<int> lockedSquadPosition = App.ProxyMgr.MarchTeamProxy.GetLockedSquadPosition();
        // i runs 1 to 10 to match the child names squadUnitPos1 to squadUnitPos10, while position
        // and the lock list are zero-based, hence i - 1.
        for (int i = 1; i <= 10; i++)
        {
            GameObject go = GameObject.Instantiate(squadUnitTemplate.gameObject);
            go.name = "squadUnit" + i;
            Utils.AddChildAndReset(transSquadUnits.FindChild("squadUnitPos" + i).gameObject, go);
            // Each slot is tilted 35 degrees about the z axis.
            go.transform.localRotation = Quaternion.Euler(0, 0, 35);

            SquadUnit unit = go.GetComponent<SquadUnit>();
            UIPanel pa = go.GetComponent<UIPanel>();
            // The cloned unit's own UIPanel is destroyed right away.
            GameObject.DestroyImmediate(pa);
            unit.SetHeadDragleable();
            unit.hdlOnSetState = null;

            squadUnitList.Add(unit);
            unit.position = (uint) (i - 1);

            bool lock_state = lockedSquadPosition.Contains(i - 1);
            unit.SetCurState(SquadUnit.SquadUnitState.EMPTY, null, lock_state);
        
            App.GUIMgr.AddDropable(DragDropController.DragType.Generals, unit);
            App.GUIMgr.AddDraggable(DragDropController.DragType.Generals, unit);
        }
    }

    void UpdateSquads()
    {
        List<int> lockedSquadPosition = App.ProxyMgr.MarchTeamProxy.GetLockedSquadPosition();
        // Every slot is first reset to empty so a slot left empty in the newly shown team does not
        // keep the previous team's general.
        for (int i = 0; i < squadUnitList.Count; i++)
        {
            bool lock_state = lockedSquadPosition.Contains(i);
            SquadUnit unit = squadUnitList[i];
            unit.SetCurState(SquadUnit.SquadUnitState.EMPTY, null, lock_state);
        }

        if (currentSquadInfoList != null)
        {
            for (int squad_pos = 0; squad_pos < currentSquadInfoList.Count; squad_pos++)
            {                
                ArenaSquadInfo squadInfo = currentSquadInfoList[squad_pos];
                if (squadInfo != null)
                {                    
                    General general = proxy.GetGeneralByName(squadInfo.GeneralName);
                    // The unit is chosen by squadInfo.pos, not by the entry's index in the list.
                    SquadUnit unit = squadUnitList[squadInfo.pos];
                    bool lock_state = lockedSquadPosition.Contains(squadInfo.pos);
                    unit.SetCurState(SquadUnit.SquadUnitState.ALL_IN, general, lock_state, general.unitType, general.unitLevel, false, general.unitQty, true);
                }
            }
        }
    }

    #endregion

    #region team

    private void OnDragGeneral(IDraggable sender, Vector2 delta, object param)
    {
        // Heads on every other slot are hidden and the slot area lit while the drag is in
        // progress.
        if (sender == null) return;
        this.HideAllSquadGeneralHead(sender);
        this.HighLightSquadArena();
    }


    private void OnDropGeneral(IDraggable sender, IDroppable receiver, object param)
    {
        // Heads and highlights are restored before the null checks, so a drop onto nothing still
        // resets the slots.
        this.ShowAllSquadGeneralHead();
        this.CancelHighlightSquadArea();
        if (sender == null || receiver == null)
            return;
        // A grid general onto a slot adds; a slot or its head onto the grid container or a grid
        // item removes; a slot or head onto another slot or head swaps. Any other pair is ignored.
        if (sender is GeneralItem && receiver is SquadUnit)
        {
            AddGeneral(sender as Draggable, receiver as Draggable);
        }
        else if ((sender is SquadUnit || sender is GeneralHeadInUI) && (receiver is DraggableContainer || receiver is GeneralItem))
        {
            RemoveGeneral(sender as Draggable, receiver as Draggable);
        }
        else if ((sender is SquadUnit || sender is GeneralHeadInUI) && (receiver is SquadUnit || receiver is GeneralHeadInUI))
        {
            SwapGeneral(sender as Draggable, receiver as Draggable);
        }
    }

    void AddGeneral(Draggable sender, Draggable receiver)
    {
        GeneralItem generalItem = sender.GetComponent<GeneralItem>();
        SquadUnit squadUnit = receiver.GetComponent<SquadUnit>();
        // A locked slot refuses the drop with a toaster.
        if (squadUnit.isLock)
        {
            App.GUIMgr.ShowTextToaster(DI18n.T("dialog.general.deploy.hint2"));
            return;
        }
        //  check unit
        if (!CheckUnit(generalItem.general))
        {
            labelNoSquadUnitTips.GetComponent<TweenAlpha>().ResetToBeginning();
            labelNoSquadUnitTips.GetComponent<TweenAlpha>().PlayForward();
            return;
        }
        //  deal its squad if any
        if (squadUnit.generalName != null)
        {
            General orgeGeneral = proxy.GetGeneralByName(squadUnit.generalName);
            gridGenerals.AddGeneral(orgeGeneral, false);
        }
        else
        {
            // For example, with five slots already filled, dropping onto a sixth empty slot shows
            // a toaster and changes nothing.
            int currNum = GetCurrTeamGeneralCount();
            if (currNum >= 5)
            {
                App.GUIMgr.ShowTextToaster(DI18n.T("dialog.general.deploy.hint1"));
                return;
            }
        }

        // replace current squad at the receiver
        General currGeneral = generalItem.general;
        if (currGeneral != null)
        {
            // The slot and currentSquadInfoList are updated together, then the general leaves the
            // grid.
            this.SetSquadState(squadUnit, currGeneral);
            gridGenerals.RmvGeneral(generalItem.general, false);
            gridGenerals.Refresh();
            UpdateStat();
            UpdateCombo();
        }
    }

    void RemoveGeneral(Draggable sender, Draggable receiver)
    {

        // The sender is a slot or a head inside one; an empty slot yields a null general and
        // nothing happens.
        SquadUnit squadUnit = GetSquadUnit(sender);

        General orgeGeneral = proxy.GetGeneralByName(squadUnit.generalName);

        if (orgeGeneral != null)
        {
            this.SetSquadState(squadUnit, null);

            gridGenerals.AddGeneral(orgeGeneral, true);
            UpdateStat();
            UpdateCombo();
        }
    }

    void SwapGeneral(Draggable sender, Draggable receiver)
    {
        SquadUnit squadUnit0 = GetSquadUnit(sender);
        SquadUnit squadUnit1 = GetSquadUnit(receiver);

        General general0 = proxy.GetGeneralByName(squadUnit0.generalName);
        General general1 = proxy.GetGeneralByName(squadUnit1.generalName);

        // Two empty slots give nothing to swap.
        if (general0 == null && general1 == null) return;
        // 首先找到 两个位置都在已经解锁的情况下，才进行交换

        if (squadUnit0 == null || squadUnit0.isLock)
        {
            return;
        }

        if (squadUnit0 != null && squadUnit0.isLock)
        {
            return;
        }

        // A locked source is refused silently, a locked target with a toaster.
        if (squadUnit1 != null && squadUnit1.isLock)
        {
            App.GUIMgr.ShowTextToaster(DI18n.T("dialog.general.deploy.hint2"));
            return;
        }

        // Dropping onto an empty slot leaves the source slot empty, so this works as a move as
        // well as a swap.
        if (general1 != null)
        {
            this.SetSquadState(squadUnit0, general1);
        }
        else
        {
            this.SetSquadState(squadUnit0, null);
        }
        if (general0 != null)
        {
            this.SetSquadState(squadUnit1, general0);
        }
        else
        {
            this.SetSquadState(squadUnit1, null);
        }
        // Only the stat view is refreshed here; the combo list is not rebuilt after a swap.
        UpdateStat();
    }

    /// <summary>
    /// Returns null for any draggable that is neither a slot nor a head; a head is resolved to the
    /// slot it sits in.
    /// </summary>
    private SquadUnit GetSquadUnit(Draggable draggable)
    {
        SquadUnit squadUnit = null;
        if (draggable is SquadUnit)
        {
            squadUnit = draggable as SquadUnit;
        }
        else if (draggable is GeneralHeadInUI)
        {
            GeneralHeadInUI head = draggable as GeneralHeadInUI;
            squadUnit = head.GetComponentInParent<SquadUnit>();
        }
        return squadUnit;
    }

    /// <summary>
    /// Keeps the slot's visuals and currentSquadInfoList in step, both keyed by the slot's
    /// position, with the lock state looked up again each time.
    /// </summary>
    void SetSquadState(SquadUnit squadUnit, General general)
    {
        int index = (int)squadUnit.position;
        List<int> lockedSquadPosition = App.ProxyMgr.MarchTeamProxy.GetLockedSquadPosition();
        bool lockState = lockedSquadPosition.Contains(index);
        if (general != null)
        {
            squadUnit.SetCurState(SquadUnit.SquadUnitState.ALL_IN, general, lockState, general.unitType, general.unitLevel, false, general.unitQty, true);
            // The stored troop quantity is the general's unitQty cast to int.
            currentSquadInfoList[(int) squadUnit.position] = ArenaSquadInfo.Create(general.name, (int) squadUnit.position, general.unitType, general.unitLevel, (int) general.unitQty);
        }
        else
        {
            squadUnit.SetCurState(SquadUnit.SquadUnitState.EMPTY, null, lockState);
            currentSquadInfoList[(int) squadUnit.position] = null;
        }
    }

    #endregion

    /// <summary>
    /// Parses the general's recommend_troop name case-insensitively into a TroopType and returns
    /// true only if the highest level of that troop type is above 0; a name that matches no
    /// TroopType makes Enum.Parse throw.
    /// </summary>
    public bool CheckUnit(General general)
    {
        general_stats gStats = general_stats.GetInstance(general.name);
        TroopProxy.TroopType recommendType = (TroopProxy.TroopType)Enum.Parse(typeof(TroopProxy.TroopType), gStats.recommend_troop, true);
        int lastTroopLevel = App.ProxyMgr.TroopProxy.GetTroopHighestLevel(recommendType);
        return lastTroopLevel > 0;
    }

    #region stat view

    void UpdateStat()
    {
        UpdateTroopPower();
        UpdateTroopInfo();
    }


    private void UpdateTroopPower()
    {
        // A throwaway MarchTeam holding the placed generals is built only so MarchTeamProxy can
        // compute its power.
        MarchTeam team = new MarchTeam();
        if (currentSquadInfoList != null && currentSquadInfoList.Count > 0)
        {
            // Expects ten entries in a non-empty list; a null or empty list shows 0 power.
            for (int squad_pos = 0; squad_pos < 10; squad_pos++)
            {
                ArenaSquadInfo squadInfo = currentSquadInfoList[squad_pos];
                if (squadInfo != null)
                {
                    General general = proxy.GetGeneralByName(squadInfo.GeneralName);
                    team.generalList.Add(general);
                }
            }
            ulong pow = App.ProxyMgr.MarchTeamProxy.GetPowerByMarchTeam(team, false);
            labelPower.text = pow.ToString();
        }
        else
        {
            labelPower.text = "0";
        }        
    }

    void UpdateTroopInfo()
    {
        if (troopInfoList != null)
        {
            for (int i = 0; i < troopInfoList.Length; i++)
            {
                TroopInfo troopinfo = troopInfoList[i];
                troopinfo.gameObject.SetActive(false);
            }
        }
        // Rows are filled in slot order with no gaps: generals in slots 2 and 7 fill rows 0 and 1,
        // and the other rows stay hidden.
        if (currentSquadInfoList != null && currentSquadInfoList.Count > 0)
        {
            int index = 0;
            for (int squad_pos = 0; squad_pos < 10; squad_pos++)
            {
                ArenaSquadInfo squadInfo = currentSquadInfoList[squad_pos];
                if (squadInfo != null)
                {
                    TroopInfo troopinfo = troopInfoList[index];
                    // The troop quantity is passed for both count arguments.
                    troopinfo.setData(squadInfo.GeneralName, (ulong)squadInfo.TroopQuantity, (ulong)squadInfo.TroopQuantity);
                    troopinfo.gameObject.SetActive(true);
                    index++;
                }
            }
        }
    }

    #endregion

    #region combo

    void UpdateCombo()
    {
        // convert arena squadinfos to general list
        List<General> strList = new List<General>();
        // Placed generals are collected in slot order, and the combos for that set are fetched
        // from GeneralProxy.
        for (int squad_pos = 0; squad_pos < currentSquadInfoList.Count; squad_pos++)
        {
            ArenaSquadInfo squadInfo = currentSquadInfoList[squad_pos];
            if (squadInfo != null)
            {
                General general = proxy.GetGeneralByName(squadInfo.GeneralName);
                strList.Add(general);
            }
        }

        List<GeneralProxy.GeneralCombInfo> comboList = App.ProxyMgr.GeneralProxy.GetComboInfoBySquardGnerals(strList);

        bool hasCombo = comboList.Count > 0;
        gridComboItem.gameObject.SetActive(hasCombo);

        // The pool is cleared only when there are combos to show; with none, the old items stay
        // but their grid is hidden.
        if (hasCombo)
        {
            comboItemPool.Clear();

            for (int i = 0; i < comboList.Count; i++)
            {
                GeneralProxy.GeneralCombInfo info = comboList[i];
                ArenaTeamComboItem comboItem = comboItemPool.Spawn<ArenaTeamComboItem>();
                comboItem.Init();
                comboItem.SetData(info);

                comboItem.CallbackPress = OnComboPress;
            }
        }

        gridComboItem.Reposition();
    }

    /// <summary>
    /// The tip is filled on both press and release; a press fades the tip root in and shows its
    /// general root, while a release plays the fade backward and hides the general root in a
    /// coroutine.
    /// </summary>
    void OnComboPress(GeneralProxy.GeneralCombInfo comboInfo, bool isPressed)
    {
        TweenAlpha tweener = transComboTipRoot.GetComponent<TweenAlpha>();
        comboTipItem.SetData(comboInfo);
        if (isPressed)
        {
            tweener.PlayForward();
            comboTipItem.ShowGeneralRoot();
        }
        else
        {
            tweener.PlayReverse();
            StartCoroutine(comboTipItem.HideGeneralRoot());
        }
    }

    #endregion

    /// <summary>
    /// The slot being dragged keeps its head, resolved from a head to its parent slot the same way
    /// GetSquadUnit does.
    /// </summary>
    void HideAllSquadGeneralHead(IDraggable sender)
    {
        SquadUnit sourceSquadUnit = null;
        if (sender != null)
        {
            if (sender is SquadUnit)
            {
                sourceSquadUnit = sender as SquadUnit;
            }
            else if (sender is GeneralHeadInUI)
            {
                sourceSquadUnit = (sender as GeneralHeadInUI).GetComponentInParent<SquadUnit>();
            }
        }

        if (squadUnitList != null)
        {
            for (int i = 0; i < squadUnitList.Count; i++)
            {
                if (squadUnitList[i] != null && squadUnitList[i] != sourceSquadUnit)
                {
                    squadUnitList[i].HideHead();
                }
            }
        }
    }

    void ShowAllSquadGeneralHead()
    {
        if (squadUnitList != null)
        {
            for (int i = 0; i < squadUnitList.Count; i++)
            {
                squadUnitList[i].ShowHead();
            }
        }
    }

    void HighLightSquadArena()
    {
        if (squadUnitList != null)
        {
            for (int i = 0; i < squadUnitList.Count; i++)
            {
                // Positions in hightLightableSquadAreaIndices are lit; 5 and 9 are deselected.
                if (this.hightLightableSquadAreaIndices.Contains((int)squadUnitList[i].position))
                {
                    squadUnitList[i].Select();
                }
                else
                {
                    squadUnitList[i].CancelSelect();
                }
            }
        }
    }

    /// <summary>
    /// The default pos of 100 matches no slot position, which runs 0 to 9, so a call without an
    /// argument deselects every slot; passing a position keeps that slot as it is.
    /// </summary>
    void CancelHighlightSquadArea(uint pos = 100)
    {
        if (squadUnitList == null)
        {
            return;
        }

        for (int i = 0; i < squadUnitList.Count; i++)
        {            
            if (squadUnitList[i].position != pos)
            {
                squadUnitList[i].CancelSelect();
            }
        }
    }
}

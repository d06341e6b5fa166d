/*
 * Runs a squad-editing dialog with four squad buttons, ten general slots, a troop picker, a stats
 * panel and a row of general-combo icons. init must run first: it sets the labels, registers the
 * general grid, finds the squad buttons and creates the slots, filling squadUnitIndexDic, which
 * maps a slot's team position to its list index. updateSquad, updateSquadExceptOne,
 * HighlightSquadArea and RefreshDefense all rely on that map staying in step with each slot's
 * position. setCurState swaps between the troop picker and the stats panel, and troop items and
 * combo icons are reused through their own queues. The caller must assign the callback fields
 * before the events that use them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;
using proto_structs;

/// <summary>
/// Dialog view only: the squad data it shows comes in through updateSquad and the proxies, and
/// edits go back out through the Action callbacks.
/// </summary>
public class SquadCenterView : GUIDialog
{
    /// <summary>
    /// May be null; updateStats, UpdateAutoRefillStatus and the slot refreshes then treat the squad
    /// as empty.
    /// </summary>
    public MarchTeam curSquad;
    /// <summary>
    /// Zero-based index into _squadsBtnList; the matching button GameObject is named "squad" plus
    /// index + 1.
    /// </summary>
    public uint curSquadIndex;
    private const int SQUAD_COUNT = 4;
    /// <summary>
    /// Number of general slots created in initSquadArea; team positions run 0 to 9.
    /// </summary>
    private const int SQUAD_UNIT_COUNT = 10;
    /// <summary>
    /// Half of the slots; used as the offset that swaps the two halves of positions in the defense
    /// layout.
    /// </summary>
    private const int SQUAD_UNIT_MAX_GENERAL = 5;

    /// <summary>
    /// Read only once, inside initSquadArea, so it must be set before init. Buttons beyond this
    /// count show their lock. For example, 2 locks squad3 and squad4.
    /// </summary>
    public int activeSquadCount = 0;

    List<UIButton> _squadsBtnList;
    List<SquadUnit> _squadUnitList;
    /// <summary>
    /// Called with the picked troop item, or with null when no troops are available.
    /// </summary>
    public Action<TroopUnit> setCurTroopUnit;
    /// <summary>
    /// Invoked directly by troopSelectOnCenterHandler and initTroopSelect without a null check, so
    /// it must be set before the troop picker opens.
    /// </summary>
    public Action sliderValueChanged;
    /// <summary>
    /// Read when a slot is clicked, not when the listener is added, so it can be assigned after
    /// init.
    /// </summary>
    public Action<SquadUnit> editSquadUnit;
    /// <summary>
    /// Its value at init time is passed to the general grid. The troop rows call this field
    /// directly when they are clicked.
    /// </summary>
    public Action<General> clickGeneralHandler;
    
    // UI elements
    public GameObject squadUnitPrefab;
    public GameObject troopUnitPrefab;
    public GameObject upgradEffectPrefab;
    public Transform genaralsArea;
    public GeneralItemGrid generalGrid;
    public UIButton btnGetGeneral;
    public Transform squadsArea;
    public Transform squadBtns;
    public Transform squadUnits;
    public GameObject markAttack;
    public GameObject markDefence;
    public UIButton btnDefence;
    public UIPanel marchingHint;
    public UILabel lblMarchingHint;
    public GameObject bgCollider;
    public GameObject castle;
    public TooltipBtn toolTipBtn_defense;
    public Transform statsArea;
    public UIButton btnAuto;
    public UIButton btnRefill;
    public UILabel powerTxt;
    public UILabel speedTxt;
    public UILabel carryTxt;
    public Transform troopsInfo;
    public UILabel noSquadUnitTips;
    public Transform troopsArea;
    public GameObject troopSelect;
    public UILabel troopName;
    public UILabel troopTips;
    public UILabel troopCount;
    public TroopInfo curTroopInfo;
    public UISlider troopSlider;
    public UIButton btnConfirm;
    public UIButton btnCancel;
    public UIButton btnAdd;
    public UIButton btnSubstract;
    public UILabel noTroopsTips;
    public TooltipBtn toolTipBtn_autoRefill;

    #region internationalization strings
    public UILabel lblTitle;
    public UILabel lblGnrTitle;
    public UILabel lblTroopTitle;
    public UILabel lblTroopTitle2;
    public UILabel lblDefense;
    public UILabel lblRecommended;
    public UILabel lblLeftTroop;
    public UILabel lblStatsTitle;
    public UILabel lblPower;
    public UILabel lblSpeed;
    public UILabel lblCarry;
    public UILabel lblAutoRefill;
    public UILabel lblRefillAll;
    public UILabel lblConfirm;
    public UILabel lblCancel;
    #endregion

    public GameObject comboTip;
    public GameObject generalComboInfotipTemp;
    public GameObject comboIconTemp;
    public GameObject comboIconRoot;
    public GUIAnchor comboIconAnchor;
	public float generalComboIconWidth = 100;
    private GeneralComboTipItem comboTipItem;
    public UIPanel comboTipPnl;
    private List<GeneralProxy.GeneralCombInfo> currShowComboList = new List<GeneralProxy.GeneralCombInfo>();
    /// <summary>
    /// Team positions that HighlightSquadArea may light up while a general is dragged; positions
    /// missing from this list are never highlighted.
    /// </summary>
    public List<int> hightLightableSquadAreaIndices = new List<int>() { 0, 1, 2, 3, 4, 6, 7, 8 };

    /// <summary>
    /// Writing this field directly skips the toggle, flag and castle updates that the property
    /// setter makes.
    /// </summary>
    public bool _isDefense = false;
    /// <summary>
    /// The setter keeps the toggle button, the current squad button's defense flag and the castle
    /// object in step with the value.
    /// </summary>
    public bool isDefense
    {
        set
        {
            this._isDefense = value;
            btnDefence.GetComponent<ToggleButton>().curState = (isDefense ? ToggleButton.TOGGLE_STATE.ON : ToggleButton.TOGGLE_STATE.OFF);

            if (isDefense)
            {
                // Clears every flag and then sets only the current squad's flag, so at most one
                // button shows as the defense squad.
                foreach (Transform child in squadBtns)
                {
                    child.FindChild("defenseFlag").gameObject.SetActive(false);
                }
                squadBtns.FindChild(string.Format("squad{0}", curSquadIndex + 1)).FindChild("defenseFlag").gameObject.SetActive(true);
            }
            else
            {
                // Turning defense off hides only the current squad's flag; other buttons' flags
                // stay as they were.
                squadBtns.FindChild(string.Format("squad{0}", curSquadIndex + 1)).FindChild("defenseFlag").gameObject.SetActive(false);
            }

            castle.SetActive(isDefense);
        }
        get
        {
            return this._isDefense;
        }
    }

    /// <summary>
    /// The troop item most recently centered in the picker; changingItemUpdateHandler uses it to
    /// pick the recommended glow.
    /// </summary>
    TroopUnit currCenterUnit;
    /// <summary>
    /// Inactive troop items that closeTroopsArea puts back and SpawnGo reuses.
    /// </summary>
    Queue<GameObject> pool = new Queue<GameObject>();
    /// <summary>
    /// Copied into each slot when the slot is created, so assigning it after init does not reach
    /// slots that already exist.
    /// </summary>
    public System.Action<SquadUnit, string> hdlOnSquadUnitSetState;

    #region constructor and setup function
    /// <summary>
    /// Order matters: initSquadArea reads isDefense, activeSquadCount, curSquadIndex and curSquad
    /// as they stand at this point.
    /// </summary>
    public void init()
    {
        InitStrings();
        initGeneralArea();
        initSquadArea();
    }

    void InitStrings()
    {
        lblTitle.text = DI18n.T("building.hallofwar.name");
        lblGnrTitle.text = DI18n.T("common.generals");
        lblTroopTitle.text = DI18n.T("common.troops");
        lblTroopTitle2.text = DI18n.T("common.troops");
        lblDefense.text = DI18n.T("button.defense");
        lblRecommended.text = DI18n.T("common.recommend");
        lblLeftTroop.text = DI18n.T("common.troop_left");
        lblStatsTitle.text = DI18n.T("common.squad_stats");
        lblPower.text = DI18n.T("common.team_power");
        lblSpeed.text = DI18n.T("common.movespeed");
        lblCarry.text = DI18n.T("common.squad_load");
        lblAutoRefill.text = DI18n.T("button.auto_fill");
        lblRefillAll.text = DI18n.T("button.fill_all");
        lblConfirm.text = DI18n.T("button.confirm");
        lblCancel.text = DI18n.T("button.cancel");

        lblMarchingHint.text = DI18n.T("errors.marchteam_can_not_be_edited");
        toolTipBtn_defense.msg = DI18n.T("hints.defend_city");
        toolTipBtn_autoRefill.msg = DI18n.T("hints.auto_fill");

        noSquadUnitTips.text = DI18n.T("dialog.squad_empty_tips");

        noTroopsTips.text = DI18n.T("dialog.no_troops_for_generals");
    }

    /// <summary>
    /// Both branches first return the picker's items to the pool. Any other state value changes
    /// nothing.
    /// </summary>
    public void setCurState(SquadViewState state, GeneralLeadershipInfo[] generals)
    {
        switch (state)
        {
            case SquadViewState.EDIT_TROOPS_IN:
                this.closeTroopsArea();
                this.statsArea.gameObject.SetActive(false);
                this.troopsArea.gameObject.SetActive(true);
                this.updateStats();
                // initTroopSelect reads generals[0], so this state needs a non-empty array.
                this.initTroopSelect(generals);
                break;
            case SquadViewState.EDIT_TROOPS_OUT:
                this.closeTroopsArea();
                this.statsArea.gameObject.SetActive(true);
                this.troopsArea.gameObject.SetActive(false);
                this.updateStats();
                // updateTroopsInfo handles a null or empty array by showing the no-troops tip.
                this.updateTroopsInfo(generals);
                this.UpdateAutoRefillStatus();
                break;
        }
    }

    public void updateSquad(MarchTeam team, uint squadIndex)
    {
        this.curSquad = team;
        this.curSquadIndex = squadIndex;
        // Reuses the slots and index map built by init; it does not rebuild them.
        this.updateSquadArea();
    }

    /// <summary>
    /// 将SquadArea中其他位置的武将从武将列表中移除，只保留了某一个位置的武将
    /// </summary>
    /// <param name="team"></param>
    /// <param name="squadIndex"></param>
    public void updateSquadExceptOne(MarchTeam team, uint squadIndex, uint pos)
    {
        this.curSquad = team;
        this.curSquadIndex = squadIndex;
        this.selectSquadBtn((int)this.curSquadIndex);
        // Every slot except the one at pos is reset to empty, and the kept slot is left as it is.
        List<int> lockedPosArr = App.ProxyMgr.MarchTeamProxy.GetLockedSquadPosition();

        foreach (SquadUnit unit in this._squadUnitList)
        {
            if (unit.position == pos)
                continue;
            bool locked = lockedPosArr.Contains((int)unit.position);
            unit.SetCurState(SquadUnit.SquadUnitState.EMPTY, null, locked, null, 0, isDefense);
        }
        if (this.curSquad != null && this.curSquad.generalList != null)
        {
            foreach (General g in this.curSquad.generalList)
            {
                if (g.teamPosition == pos)//只保留当前位置的武将，移除武将队列里其他武将
                    continue;
                // Falls back to using the team position itself as the list index when the map has
                // no entry for it.
                int unitIndex = 0;
                if (squadUnitIndexDic.ContainsKey((int)g.teamPosition))
                {
                    unitIndex = squadUnitIndexDic[(int)g.teamPosition];
                }
                else
                {
                    unitIndex = (int)g.teamPosition;
                }
                // Only generals at other positions are placed here; the general at pos stays in
                // its untouched slot.
                _squadUnitList[unitIndex].PutGeneralInSquadUnit(g, isDefense );
            }
        }
    }

    private void initGeneralArea()
    {
        this.generalGrid.isShowTeamPos = false;
        this.generalGrid.InitGridView(this.clickGeneralHandler, true);

		// Makes the grid's parent container a drop target, so generals dragged out of slots can be
		// dropped back into the list.
		App.GUIMgr.AddDropable(DragDropController.DragType.Generals, this.generalGrid.GetComponentInParent<DraggableContainer>());

    }

    private void initSquadArea()
    {
        this._squadsBtnList = new List<UIButton>();

        // mark defense squad, and init squad button 
        int defensePos = App.ProxyMgr.MarchTeamProxy.GetDefenseTeamPosition();
        // The buttons are added in name order, so list index i - 1 matches squadIndex values 0 to
        // 3.
        for (int i  = 1; i <= SQUAD_COUNT; i++)
        {
            // find squad btn
            Transform squad = this.squadBtns.FindChild("squad" + i);
            this._squadsBtnList.Add(squad.GetComponent<UIButton>());

            // add defence flag for defence squad
            if (defensePos == i-1)
            {
                squad.FindChild("defenseFlag").gameObject.SetActive(true);
            }
        }

        // Both calls index _squadsBtnList, so they must come after the loop that fills it.
        this.setActiveSquads(activeSquadCount);
        this.selectSquadBtn((int)this.curSquadIndex);

        // init squad area
        this._squadUnitList = new List<SquadUnit>(SQUAD_UNIT_COUNT);

        // Dictionary.Add throws on a duplicate key, so the map must be empty before the slot loop
        // below adds to it.
        this.squadUnitIndexDic.Clear();   

        List<int> lockedPosArr = App.ProxyMgr.MarchTeamProxy.GetLockedSquadPosition();

        // Each slot is created from the prefab, named so FTEMask can find it, placed under the
        // matching "squadUnit" child and tilted 35 degrees.
        for (int i = 1; i <= SQUAD_UNIT_COUNT; i++)
        {
            GameObject squadUnit = (GameObject)GameObject.Instantiate(squadUnitPrefab);
            squadUnit.name = "squadUnit" + i;
            FTEMask.AddTrigger(squadUnit.name, squadUnit);
            this.squadUnits.FindChild("squadUnit" + i).gameObject.AddChildAndReset(squadUnit);
            squadUnit.transform.localRotation = Quaternion.Euler(0, 0, 35);

            SquadUnit unitComponent = squadUnit.GetComponent<SquadUnit>();
            unitComponent.SetHeadDragleable();
            unitComponent.hdlOnSetState = this.hdlOnSquadUnitSetState;
            this._squadUnitList.Add(unitComponent);

            // In the defense layout the two halves of positions are swapped. For example, i = 1
            // gets 1 + 5 - 1 = 5 and i = 6 gets 6 - 5 - 1 = 0. Otherwise the position is i - 1.
            uint pos = 0;
            if (isDefense)
            {
                if (i > SQUAD_UNIT_MAX_GENERAL)
                {
                    pos = (uint)(i - SQUAD_UNIT_MAX_GENERAL - 1);
                }
                else
                {
                    pos = (uint)(i + SQUAD_UNIT_MAX_GENERAL - 1);
                }
            }
            else
            {
                pos = (uint)(i - 1);
            }
            // Records position to list index, e.g. defense position 5 maps to index 0.
            this.squadUnitIndexDic.Add((int)pos, i-1);
            unitComponent.position = pos;
            // Locked positions come from the proxy and are passed to each slot as it is reset.
            bool locked = lockedPosArr.Contains((int)pos);
            unitComponent.SetCurState(SquadUnit.SquadUnitState.EMPTY, null, locked, null, 0, isDefense);

			App.GUIMgr.AddDropable(DragDropController.DragType.Generals, unitComponent);
			// Each slot is both a drop target and a drag source, so generals can move between
			// slots.
			App.GUIMgr.AddDraggable(DragDropController.DragType.Generals, unitComponent);

            UIEventListener.Get(squadUnit).onClick += (go) =>
            {
                this.editSquadUnit(go.GetComponent<SquadUnit>());
            };
        }

        if (this.curSquad != null && this.curSquad.generalList != null)
        {
            foreach (General g in this.curSquad.generalList)
            {
                // The lookup throws if a general's teamPosition is not a key of the map, so
                // positions must fall between 0 and 9.
                int unitIndex = squadUnitIndexDic[g.teamPosition];
                this._squadUnitList[unitIndex].PutGeneralInSquadUnit(g, isDefense);
            }
        }
    }

    /// <summary>
    /// Resets every slot to empty with its current lock state, then places each general of curSquad
    /// by position.
    /// </summary>
    private void updateSquadArea()
    {
        this.selectSquadBtn((int)this.curSquadIndex);

        List<int> lockedPosArr = App.ProxyMgr.MarchTeamProxy.GetLockedSquadPosition();

        foreach (SquadUnit unit in this._squadUnitList)
        {
            bool locked = lockedPosArr.Contains((int)unit.position);
            unit.SetCurState(SquadUnit.SquadUnitState.EMPTY, null, locked, null, 0, isDefense);
        }

        if (this.curSquad != null && this.curSquad.generalList != null)
        {
            foreach (General g in this.curSquad.generalList)
            {
                int unitIndex = squadUnitIndexDic[g.teamPosition];
                this._squadUnitList[unitIndex].PutGeneralInSquadUnit(g, isDefense);
            }
        }
    }

    /// <summary>
    /// Locks buttons from the last one backwards. For example, num = 1 runs i = 1 to 3 and locks
    /// indices 3, 2 and 1. num of 4 or more locks none.
    /// </summary>
    private void setActiveSquads(int num)
    {
        for (int i = 1; i <= SQUAD_COUNT - num; i++)
        {
            this._squadsBtnList[SQUAD_COUNT - i].transform.FindChild("seq").gameObject.SetActive(false);
            this._squadsBtnList[SQUAD_COUNT - i].transform.FindChild("lock").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Lowers every enabled button to y = 9, then lifts the chosen one to y = 19. index must be
    /// between 0 and 3.
    /// </summary>
    private void selectSquadBtn(int index)
    {
        foreach (UIButton btn in this._squadsBtnList)
        {
            if (btn.enabled)
            {
                btn.transform.FindChild("btn").localPosition = new Vector3(0, 9);
                btn.transform.FindChild("seq").localPosition = new Vector3(0, 9);
            }
        }
        this._squadsBtnList[index].transform.FindChild("btn").localPosition = new Vector3(0, 19);
        this._squadsBtnList[index].transform.FindChild("seq").localPosition = new Vector3(0, 19);
    }

    /// <summary>
    /// With no squad, every stat shows "0".
    /// </summary>
    private void updateStats()
    {
        if (this.curSquad != null)
        {
            this.powerTxt.text = this.curSquad.power.ToString();
            this.speedTxt.text = this.curSquad.speed.ToString();
            this.carryTxt.text = this.curSquad.load.ToString();
        }
        else
        {
            this.powerTxt.text = "0";
            this.speedTxt.text = "0";
            this.carryTxt.text = "0";
        }
    }

    /// <summary>
    /// Hides whichever panel is visible by setting its content alpha to 0, leaving the GameObject
    /// active; HideNoTroopTips restores both panels.
    /// </summary>
    private void ShowNoTroopTips()
    {
        if (this.statsArea.gameObject.activeSelf)
        {
            this.statsArea.FindChild("content").GetComponent<UIWidget>().alpha = 0;
        }
        else
        {
            this.troopsArea.FindChild("content").GetComponent<UIWidget>().alpha = 0;
        }
        this.noTroopsTips.gameObject.SetActive(true);
    }
    private void HideNoTroopTips()
    {
        this.troopsArea.FindChild("content").GetComponent<UIWidget>().alpha = 1;
        this.statsArea.FindChild("content").GetComponent<UIWidget>().alpha = 1;
        this.noTroopsTips.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the empty-squad tip only if every slot is EMPTY; an empty slot list also counts as all
    /// empty.
    /// </summary>
    public void UpdateNoSquadUnit()
    {
        bool allempty = true;
        foreach (SquadUnit unit in this._squadUnitList)
        {
            if (unit.curState == SquadUnit.SquadUnitState.EMPTY)
            {
                continue;
            }
            else
            {
                allempty = false;
                break;
            }
        }
        Utils.SetActive(this.noSquadUnitTips.gameObject, allempty);
    }

    /// <summary>
    /// Fills up to five rows, "troop1" to "troop5", after hiding all five. curSquad must be
    /// non-null when generals is non-empty.
    /// </summary>
    private void updateTroopsInfo(GeneralLeadershipInfo[] generals)
    {
        for (int i = 0; i < 5; i++)
        {
            this.troopsInfo.GetChild(i).gameObject.SetActive(false);
        }

        if (generals == null || generals.Length == 0)
        {
            this.ShowNoTroopTips();
            return;
        }
        this.HideNoTroopTips();

        List<General> tempArr = new List<General>();
        // Sorts a copy because curSquad.generalList must keep its order: the generals array is
        // looked up by index into that list.
        tempArr.AddRange(this.curSquad.generalList);

        //队西按照teamPos排序
        tempArr.Sort(delegate(General x, General y)
        {
            // Ascending by teamPosition, with equal positions compared as equal.
            if (x.teamPosition > y.teamPosition)
            {
                return 1;
            }
            else if (x.teamPosition < y.teamPosition)
            {
                return -1;
            }
            return 0;
        });

        // Rows follow teamPosition order; each general's info is generals at its index in the
        // squad's general list.
        for (int i = 0; i < tempArr.Count; i++)
        {
            General general = tempArr[i];
            // For example, if generalList holds positions [7, 2], the rows show position 2 then 7,
            // and row troop1 uses generals[1].
            GeneralLeadershipInfo info = generals[this.curSquad.generalList.IndexOf(general)];
            GameObject go = this.troopsInfo.FindChild("troop" + (i + 1)).gameObject;
            go.SetActive(true);

            go.GetComponent<TroopInfo>().setData(info.name, general.unitQty, info.leadership);
            go.GetComponent<TroopInfo>().teamPos = general.teamPosition;

            // The handler keeps teamPos and searches curSquad as it stands at click time, calling
            // clickGeneralHandler for each general at that position.
            go.GetComponent<TroopInfo>().hdlGeneralClicked = (int teamPos) =>
            {
                foreach (General g in curSquad.generalList)
                {
                    if (g.teamPosition == teamPos)
                    {
                        clickGeneralHandler(g);
                    }
                }
            };
        }
    }

    private void UpdateAutoRefillStatus()
    {
        if (this.curSquad != null)
        {
            // With no squad, the toggle is forced OFF.
            this.btnAuto.GetComponent<ToggleButton>().curState = (this.curSquad.autoRefill ? ToggleButton.TOGGLE_STATE.ON : ToggleButton.TOGGLE_STATE.OFF);
        }
        else
        {
            this.btnAuto.GetComponent<ToggleButton>().curState = ToggleButton.TOGGLE_STATE.OFF;
        }
    }

    /// <summary>
    /// factor runs from 0 to 1 as an item moves away from the center. Scale goes from 1 down to
    /// 0.75, so a factor of 0.5 gives 0.875.
    /// </summary>
    private void changingItemUpdateHandler(Transform trans, float factor)
    {
        Vector3 scale = new Vector3();
        scale.x = Mathf.Lerp(1f, 0.75f, factor);
        scale.y = Mathf.Lerp(1f, 0.75f, factor);
        scale.z = Mathf.Lerp(1f, 0.75f, factor);

        trans.localScale = scale;

        // Past 0.2 both glows are off. Nearer the center, only the centered item shows the
        // recommended glow if it is recommended; other items show the plain glow.
        if (factor > 0.2f)
        {
            trans.FindChild("bgLight").gameObject.SetActive(false);
            trans.FindChild("bgLight_tuijian").gameObject.SetActive(false);
        }
        else
        {
            if (currCenterUnit != null && trans == currCenterUnit.transform && currCenterUnit.isRecommended)
            {
                trans.FindChild("bgLight_tuijian").gameObject.SetActive(true);
                trans.FindChild("bgLight").gameObject.SetActive(false);
            }
            else
            {
                trans.FindChild("bgLight_tuijian").gameObject.SetActive(false);
                trans.FindChild("bgLight").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Runs when the picker centers an item: plays a sound, reports the item, shows its name, count
    /// and recommended tip, and remembers it for the glow logic.
    /// </summary>
    private void troopSelectOnCenterHandler(GameObject centeredObject)
    {
        App.SoundMgr.Play("se_squad_down");
        TroopUnit unit = centeredObject.GetComponent<TroopUnit>();
        this.setCurTroopUnit(unit);
        this.troopName.text = DI18n.T(this.GetTroopName(unit.troopName,unit.lv));
        this.troopCount.text = unit.count.ToString();

        if (unit.isRecommended)
        {
            this.troopTips.gameObject.SetActive(true);
        }
        else
        {
            this.troopTips.gameObject.SetActive(false);
        }
        this.currCenterUnit = unit;

        // Resets the slider to full before the callback reads it.
        this.troopSlider.value = 1f;
        this.sliderValueChanged();
    }

    /// <summary>
    /// Builds a localization key, e.g. name "abc" and lv 2 give "troop.abc_2.name".
    /// </summary>
    private string GetTroopName(string name, int lv)
    {
        StringBuilder sb = new StringBuilder("troop.");

        sb.Append(name);
        sb.Append("_");
        sb.Append(lv);
        sb.Append(".name");
        return sb.ToString();
    }

    /// <summary>
    /// Only generals[0]'s available troops are listed. Each troop type and level with a non-zero
    /// count becomes one picker item, and the type name is its enum text in lower case.
    /// </summary>
    private void initTroopSelect(GeneralLeadershipInfo[] generals)
    {
        TroopUnit curUnit = null;
        TroopUnit recommendedUnit = null;
        int recommendedLv = 0;
        ulong totalTroopNumber = 0ul;
        foreach (KeyValuePair<TroopProxy.TroopType, Dictionary<int, ulong>> troopPair in generals[0].availableTroops)
        {
            string troopName = troopPair.Key.ToString().ToLower();
            foreach (KeyValuePair<int, ulong> d in troopPair.Value)
            {
                // Zero counts are skipped and never reach the total.
                if (d.Value == 0ul) continue;
                totalTroopNumber += d.Value;
                TroopUnit troopSelectUnit = this.SpawnGo(troopUnitPrefab);
                this.troopSelect.GetComponent<UIGrid>().AddChild(troopSelectUnit.transform);
                Transform trans = troopSelectUnit.transform;
                trans.localScale = Vector3.one;
                trans.localPosition = new Vector3(trans.localPosition.x, trans.localPosition.y, 0);
                troopSelectUnit.SetData(troopName, d.Key, d.Value);

                // An explicit showTroop match becomes the current item.
                if (!string.IsNullOrEmpty(generals[0].showTroop) && generals[0].showTroop == troopName && generals[0].showTroopLevel == d.Key)
                {
                    curUnit = troopSelectUnit;
                    setCurTroopUnit(troopSelectUnit);
                }

                // Only a level above the best recommended level so far qualifies, and the previous
                // holder loses the mark. For example, levels 1, 3 and 2 in that order leave only
                // level 3 recommended.
                troopSelectUnit.isRecommended =
                    generals[0].recommendedTroop != null &&
                    generals[0].recommendedTroop == troopName &&
                    d.Key > recommendedLv;
                if (troopSelectUnit.isRecommended)
                {
                    if (recommendedUnit != null)
                    {
                        recommendedUnit.isRecommended = false;
                    }

                    recommendedLv = d.Key;
                    recommendedUnit = troopSelectUnit;

                    // The recommended item becomes current only when no showTroop is given. If
                    // showTroop is given but never matches, curUnit stays null and the picker
                    // recenters below.
                    if (string.IsNullOrEmpty(generals[0].showTroop))
                    {
                        curUnit = troopSelectUnit;
                        setCurTroopUnit(troopSelectUnit);
                    }
                }

                // Lets each item scale and glow as it scrolls, through changingItemUpdateHandler.
                troopSelectUnit.GetComponent<UIScorllChangingItem>().updateHandler = changingItemUpdateHandler;
            }
        }

        // The total is zero when every count is zero or the general has no available troops.
        if (totalTroopNumber == 0)
        {
            // no troops available
            ShowNoTroopTips();
            setCurTroopUnit(null);
        }
        else
        {
            HideNoTroopTips();

            // Centering is turned back on here because closeTroopsArea turns it off.
            UICenterOnChild centerOnChild = this.troopSelect.GetComponent<UICenterOnChild>();
            centerOnChild.enabled = true;
            this.troopSelect.GetComponent<UICenterOnChild>().onCenter = this.troopSelectOnCenterHandler;

            if (curUnit != null)
            {
                centerOnChild.CenterOn(curUnit.transform);
            }
            else
            {
                // With no preferred item, the component picks the item to center on, and that item
                // is reported if there is one.
                centerOnChild.Recenter();
                if (centerOnChild.centeredObject != null)
                {
                    setCurTroopUnit(centerOnChild.centeredObject.GetComponent<TroopUnit>());
                }
            }

            // Shows the first general's name with both counts set to zero.
            curTroopInfo.setData(generals[0].name, 0, 0);

            sliderValueChanged();
        }
    }


    public void OnSliderValueChanged()
    {
        // Unlike the internal calls, this entry point checks for null before invoking.
        if (this.sliderValueChanged != null)
            this.sliderValueChanged();
    }

    /// <summary>
    /// Turns off centering and returns every active picker item to the pool. Items stay under the
    /// grid while inactive.
    /// </summary>
    private void closeTroopsArea()
    {
        UICenterOnChild centerOnChild = this.troopSelect.GetComponent<UICenterOnChild>();
        centerOnChild.enabled = false;
        List<GameObject> tmp = new List<GameObject>();
        for (int i = 0; i < troopSelect.transform.childCount; i++)
        {
            // Inactive children are already in the pool, so skipping them avoids queueing the same
            // object twice.
            if (troopSelect.transform.GetChild(i).gameObject.activeSelf)
            {
                tmp.Add(troopSelect.transform.GetChild(i).gameObject);
            }
        }
        foreach (GameObject go in tmp)
        {
            go.SetActive(false);
            this.pool.Enqueue(go);
        }
    }
    #endregion

    #region interface methods
    /// <summary>
    /// highlight squad area when dragging a general card
    /// </summary>
    public void HighlightSquadArea()
    {
        // For each slot whose position is allowed, selects the slot that the map gives for that
        // position, or the slot itself if the map has no entry.
        int li = _squadUnitList.Count;
        for ( int i = 0; i < li; i++ )
        {
            SquadUnit su = _squadUnitList[ i ];
            if ( hightLightableSquadAreaIndices.Contains( ( int )su.position ) )
            {
                if ( squadUnitIndexDic.ContainsKey( ( int )su.position ) )
                {
                    int realIndex = squadUnitIndexDic[ ( int )su.position ];
                    _squadUnitList[ realIndex ].Select( );
                }
                else
                {
                    _squadUnitList[ i ].Select( );
                }
            }
        }
    }

    /// <summary>
    /// cancel the highlight of the squad area when stop dragging a general card
    /// </summary>
    public void CancelHighlightSquadArea(uint pos = 100)
    {
        foreach ( SquadUnit s in _squadUnitList )
        {
            if ( s.position != pos ) 
            {
                s.CancelSelect( );
            }
        }
    }
    #endregion

    #region helper method
    /// <summary>
    /// New instances get Init once. Pooled ones are only reactivated and keep their old data until
    /// SetData runs.
    /// </summary>
    private TroopUnit SpawnGo( GameObject prefab )
    {
        TroopUnit go = null;
        if ( pool.Count == 0 )
        {
            go = (GameObject.Instantiate( prefab ) as GameObject).GetComponent<TroopUnit>( );
            go.Init( );
        }
        else
        {
            go = pool.Dequeue( ).GetComponent<TroopUnit>( );
            go.gameObject.SetActive( true );
        }
        return go;
    }

    /// <summary>
    /// parameter is set to the combo info in SetComboIcon. Pressing shows the tip and releasing
    /// hides it.
    /// </summary>
    void OnComboTipPressed( GameObject go, bool ispressed )
    {
        UIEventListener lis = go.GetComponent<UIEventListener>( );
        if ( lis.parameter == null )
            return;
        if ( ispressed )
        {
            var comboInfo = ( GeneralProxy.GeneralCombInfo )lis.parameter;
            ShowComboTip( comboInfo );
        }
        else
        {
            HideComboTip( );
        }
    }

    private void ShowComboTip( GeneralProxy.GeneralCombInfo info )
    {
        // Stops any running fade on the panel first, so a fade-out from HideComboTip does not
        // carry on against this fade-in.
        Go.killAllTweensWithTarget( comboTipPnl );
        if ( comboTipItem == null )
        {
            GameObject go = GameObject.Instantiate( generalComboInfotipTemp ) as GameObject;
            comboTip.AddChildAndReset( go );
            comboTipItem = go.GetComponent<GeneralComboTipItem>( );
        }
        comboTipItem.SetData( info );
        comboTipItem.canClick = false;
        GUIAnchor anchor = comboTip.GetComponent<GUIAnchor>( );
        // Sizes the anchor to the tip's content height.
        anchor.height = comboTipItem.GetHeight();
        Go.to( comboTipPnl, 0.4f, new GoTweenConfig( ).floatProp( "alpha", 1.0f, false ) );
    }

    /// <summary>
    /// Fades the panel out over 0.4 seconds, then destroys the tip item, so the next ShowComboTip
    /// creates a fresh one.
    /// </summary>
    private void HideComboTip()
    {
        Go.killAllTweensWithTarget( comboTipPnl );
        var config = new GoTweenConfig( ).floatProp( "alpha", 0f, false );
        config.onCompleteHandler = ( obj ) =>
        {
            if ( comboTipItem != null )
            {
                GameObject.Destroy( comboTipItem.gameObject );
                comboTipItem = null;
            }
        };
        Go.to( comboTipPnl, 0.4f, config );
    }

    public void UpdateCombo()
    {
        // The flag is set only after this update, so combos added by this call are animated only
        // if the flag was already true.
        OnUpdateGeneralComboInfo( );
        needShowComboAinim = true;
    }

    /// <summary>
    /// comboicons holds the active icons in the same order as currShowComboList; combIconsPool
    /// holds inactive icons for reuse.
    /// </summary>
    List<UnityEngine.GameObject> comboicons = new List<GameObject>();
    Queue<UnityEngine.GameObject> combIconsPool = new Queue<GameObject>();
    public bool needShowComboAinim;
    /// <summary>
    /// Collects the generals named in the slots, asks the proxy for their combos, and compares the
    /// result with currShowComboList by general_combo_id.
    /// </summary>
    public void OnUpdateGeneralComboInfo()
    {
        List<proto_structs.General> gs = new List<General>( );
        for ( int i = 0; i < this._squadUnitList.Count; i++ )
        {
            string gname = this._squadUnitList[ i ].generalName;
            if ( !string.IsNullOrEmpty( gname ) )
            {
                var g = App.ProxyMgr.GeneralProxy.GetGeneralByName( gname );
                if ( g != null )
                    gs.Add( g );
            }
        }
        var needUpdateList = App.ProxyMgr.GeneralProxy.GetComboInfoBySquardGnerals( gs );
		
        // A null result leaves the shown combos and icons unchanged.
        if (needUpdateList == null)
            return;
        List<GeneralProxy.GeneralCombInfo> addList = new List<GeneralProxy.GeneralCombInfo>( );
        List<GeneralProxy.GeneralCombInfo> removeList = new List<GeneralProxy.GeneralCombInfo>( );
        if ( currShowComboList.Count == 0 && needUpdateList.Count > 0 )
        {
            addList.AddRange( needUpdateList );
        }
        //如果当Combo列表有多项，now列表也有多项
        else if ( currShowComboList.Count > 0 && needUpdateList.Count > 0 )
        {
            // Any shown combo whose id is absent from the new list is marked for removal. For
            // example, shown [A, B] and needed [B, C] removes A.
            for ( int i = 0; i < currShowComboList.Count; i++ )
            {
                GeneralProxy.GeneralCombInfo info = currShowComboList[ i ];
                for ( int n = 0; n < needUpdateList.Count; n++ )
                {
                    GeneralProxy.GeneralCombInfo needInfo = needUpdateList[ n ];

                    //如果当前的Comboinfo在now列表里，则不用移除，跳出当前内循环
                    if ( needInfo.gds.general_combo_id == info.gds.general_combo_id )
                    {
                        break;
                    }
                    //如果到了now列表最后也没有匹配，则需要移除
                    if ( n == needUpdateList.Count - 1 )
                    {
                        removeList.Add( info );
                    }
                }
            }
            //移除不在now列表里的info
            for ( int i = 0; i < removeList.Count; i++ )
            {
                this.currShowComboList.Remove( removeList[ i ] );
            }

            //需要更新列表时，需要处理添加
            if ( currShowComboList.Count > 0 )
            {
                for ( int i = 0; i < needUpdateList.Count; i++ )
                {
                    GeneralProxy.GeneralCombInfo needInfo = needUpdateList[ i ];
                    for ( int n = 0; n < currShowComboList.Count; n++ )
                    {
                        GeneralProxy.GeneralCombInfo info = currShowComboList[ n ];
                        //如果当前的Comboinfo在now列表里，则不用添加，跳出当前内循环
                        if ( needInfo.gds.general_combo_id == info.gds.general_combo_id )
                        {
                            break;
                        }
                        //如果到了currShowComboList列表最后也没有匹配，则需要添加
                        if ( n == currShowComboList.Count - 1 )
                        {
                            addList.Add( needInfo );
                        }
                    }
                }
            }
            else
            {
                addList.AddRange(needUpdateList);
            }
        }
        else if ( currShowComboList.Count > 0 && needUpdateList.Count == 0 )
        {
            // No combos are needed any more; addList stays empty, and ShowComboIcons then hides
            // every icon.
            currShowComboList.Clear( );
        }
        else
        {
            // Both lists are empty, so there is nothing to do.
            return;
        }
        // New combos go to the end of the list, so they take the highest icon indices.
        this.currShowComboList.AddRange( addList );

        if ( !needShowComboAinim )
        {
            // The list above is already updated; clearing addList only skips the animation.
            addList.Clear( );
        }
        ShowComboIcons( addList );
    }


	void ShowComboIcons(List<GeneralProxy.GeneralCombInfo> addList)
	{
		// Surplus icons are taken from the end, deactivated and put in the pool until the counts
		// match.
		if (currShowComboList.Count < comboicons.Count)
		{
			for (int i = comboicons.Count - currShowComboList.Count; i > 0; i--)
			{
				int index = comboicons.Count - 1;
				GameObject go = comboicons[index];
				go.SetActive(false);
				combIconsPool.Enqueue(go);
				comboicons.RemoveAt(index);
			}
		}
		int currlen = comboicons.Count;
		for(int i = 0; i < currShowComboList.Count; i++)
		{
			GameObject item = null;

			// Existing icons are reused in order, and extra ones come from the pool or are
			// instantiated.
			if ( i < currlen )//如果在列表的范围内
			{
				item = comboicons[i];
			}
			else
			{
				if ( combIconsPool.Count > 0 )
				{
					item = combIconsPool.Dequeue( );
				}
				else
				{
					item = GameObject.Instantiate( comboIconTemp ) as GameObject;
				}
				comboicons.Add( item );
			}
			item.SetActive( true );

			//设置icon
			SetComboIcon( i, item );
		}
		//如果是新增加的，播动画
        if ( addList.Count == 0 )
        {
            return;
        }

        // Plays the effect on the new icons after a 0.3-second delay.
        App.TaskMgr.Exec( new DelayTask( ShowComboIconEffect( addList ), 0.3f ) );
	}

	/// <summary>
	/// Lays icons out from right to left: x = width - (index + 1) * generalComboIconWidth. For
	/// example, a width of 400 and an icon width of 100 give x = 300 for index 0 and x = 200 for
	/// index 1.
	/// </summary>
	void SetComboIcon( int index, GameObject iconItem )
	{
        int totalCombo = currShowComboList.Count;
        GeneralProxy.GeneralCombInfo info = currShowComboList[index];
		UISprite icon = iconItem.transform.FindChild( "icon" ).GetComponent<UISprite>( );
        var effect = iconItem.transform.FindChild( "ef_jiangjunzuhe_buff" ).gameObject;
		// The effect is switched off on every refresh, so only ShowComboIconEffect turns it on.
		effect.SetActive( false );

        icon.spriteName = "combo_" + info.gds.general_composition_icon;
		UIEventListener lis = UIEventListener.Get( iconItem );
		lis.parameter = info;
		lis.onPress = OnComboTipPressed;

		// Pooled icons were only deactivated, so each one is parented again under the root here.
		comboIconRoot.AddChildAndReset( iconItem, false );
		float width = this.comboIconAnchor.width;
        iconItem.transform.localPosition = new Vector3( width - ( index + 1 ) * generalComboIconWidth, 0f, 0f );
	}

    /// <summary>
    /// Switches the effect off and then on again for each shown combo contained in addList, so its
    /// animation starts over.
    /// </summary>
    IEnumerator ShowComboIconEffect( List<GeneralProxy.GeneralCombInfo> addList )
    {
        if ( addList == null || addList.Count <= 0 )
        {
            yield break;
        }
        for ( int i = 0; i < currShowComboList.Count; i++ )
        {
            if ( addList.Contains( currShowComboList[ i ] ) )
            {
                var item = comboicons[ i ];
                if ( item != null )
                {
                    var effect = item.transform.FindChild( "ef_jiangjunzuhe_buff" ).gameObject;
                    effect.SetActive( false );
                    effect.SetActive( true );
                }
            }
        }
    }

    /// <summary>
    /// Maps a slot's team position to its index in _squadUnitList. Rebuilt by initSquadArea and
    /// RefreshDefense.
    /// </summary>
    Dictionary<int, int> squadUnitIndexDic = new Dictionary<int, int>();

    /// <summary>
    /// Returns null without changes when the mode is already set or the slots do not exist yet.
    /// Otherwise it changes each slot's position and rebuilds the map.
    /// </summary>
    public SquadUnit RefreshDefense(bool isdefense, int currSquadUnitPos = -1)
    {
        if (isDefense == isdefense || _squadUnitList == null)
        {
            return null;
        }
        // The property setter also updates the toggle, the defense flag and the castle.
        isDefense = isdefense;
        SquadUnit currsu = null;
        squadUnitIndexDic.Clear();
        for (int i = 0; i < _squadUnitList.Count;i++ )
        {
            SquadUnit su = _squadUnitList[i];
            if (isDefense)
            {
                // Swaps the halves, e.g. position 2 becomes 7 and 7 becomes 2, which matches the
                // defense layout built in initSquadArea.
                uint tePos = su.position;
                if (tePos < 5)
                {
                    tePos += 5;
                }
                else
                {
                    tePos -= 5;
                }
                su.position = tePos;
                squadUnitIndexDic.Add((int)tePos, i);
            }
            else
            {
                // Leaving defense resets positions to list order, the same layout initSquadArea
                // builds outside defense.
                su.position = (uint)i;
                squadUnitIndexDic.Add((int)i, i );
            }

            // Picks the slot whose new position equals currSquadUnitPos. The default of -1 matches
            // none, so null is returned.
            if ((int)su.position == currSquadUnitPos)
            {
                currsu = su;
            }
        }

        //方阵交换的时候，清掉之前的选中态
        CancelHighlightSquadArea(100);
        // Returns the slot now at currSquadUnitPos, or null when none matches.
        return currsu;
    }
    public void ShowAllSquadGeneralHead( )
    {
        if ( _squadUnitList != null )
        {
            for ( int i = 0; i < _squadUnitList.Count; i++ )
            {
                if ( _squadUnitList[ i ] != null )
                {
                    _squadUnitList[ i ].ShowHead( );
                }
            }
        }
    }

    /// <summary>
    /// Works out which slot the dragged item belongs to, either the slot itself or the slot holding
    /// the dragged head, and hides the head of every other slot. A null sender hides them all.
    /// </summary>
    public void HideAllSquadGeneralHead( IDraggable sender )
    {
        SquadUnit currsu = null;
        if ( sender != null )
        {
            if ( sender is SquadUnit )
            {
                currsu = sender as SquadUnit;
            }
            else if ( sender is GeneralHeadInUI )
            {
                currsu = ( sender as GeneralHeadInUI ).GetComponentInParent<SquadUnit>( );
            }
        }
        if ( _squadUnitList != null )
        {
            for ( int i = 0; i < _squadUnitList.Count; i++ )
            {
                if ( _squadUnitList[ i ] != currsu && _squadUnitList[ i ] != null )
                {
                    _squadUnitList[ i ].HideHead( );
                }
            }
        }
        
    }

    /// <summary>
    /// Counts the slots whose state is not EMPTY; null entries are skipped.
    /// </summary>
    public int GetCurrSquadGeneralNum( )
    {
        int count = 0;
        if ( _squadUnitList != null )
        {
            for ( int i = 0; i < _squadUnitList.Count; i++ )
            {
                SquadUnit su = _squadUnitList[ i ];
                if ( su != null )
                {
                    if ( su.curState != SquadUnit.SquadUnitState.EMPTY )
                    {
                        count++;
                    }
                }
            }
        }
        return count;
    }
    #endregion
}

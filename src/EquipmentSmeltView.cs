/*
 * Runs a panel where one target equipment is smelted, using other equipment as material plus
 * optional lucky stones. SetData loads the target and builds the quality filter toggles once per
 * enable. It also fetches candidate materials and resets the selection, while the grid delegates
 * recycle item views from a pool. Every change to the selection, the quality filter or the stone
 * count ends in UpdateSmeltState. That method recomputes exp, silver cost and star-up chance and
 * refreshes the labels; when the exp bar animation ends, OnProgressAnimEnds reports the predicted
 * level. Init must run before SetData, and IsSmelting blocks repeat smelt requests until SetData
 * clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using proto_structs;
using UnityEngine;

/// <summary>
/// Component whose per-session state is reset in OnDisable, so the next SetData rebuilds the
/// quality toggles and starts with an empty selection.
/// </summary>
public class EquipmentSmeltView : MonoBehaviour
{
    /// <summary>
    /// Invoked at the end of every exp bar animation with the target, the level it would reach, and
    /// whether the star-up chance has reached 100%.
    /// </summary>
    public Action<Equipment, int, bool> CallbackSelectMaterial;
    /// <summary>
    /// Invoked on each long-press state change of a material, with that material's equipment and
    /// the state reported by the long-press button.
    /// </summary>
    public Action<Equipment, bool> CallbackCompare;

    public UIGrid gridQuality;
    public UIToggle toggleQuality;

    public GridView gridEquipments;
    public UILabel labelNoEquipment;
    public UIToggle toggleAll;
    /// <summary>
    /// Assigned by the load callback in Init, and cloned by the grid whenever the view pool is
    /// empty.
    /// </summary>
    private EquipmentItem equipItemTemplate;

    public EquipmentSpecialItem specialItem;
    public UISprite spriteSelectedStone;
    public Transform transStoneRoot;
    public UIButton buttonClearStone;
    public UILabel labelStar;
    public UILabel labelPossibility;
    public UISprite sprite100Percent;
    public UILabel labelExp;
    public UIExpProgressBarAcc progressExp;
    /// <summary>
    /// Created on the first call to UpdateLuckyStoneCount and parented under transStoneRoot.
    /// </summary>
    private DropItem dropItem;
    public UIButton buttonSmelt;
    public UILabel labelCost;
    public UISprite spriteHint;

    public Transform transLevelUp;
    public UILabel labelLevelNow;
    public UILabel labelLevelNext;
    public GameObject effectLevelUp;

    /// <summary>
    /// The equipment being smelted; null after OnDisable, and re-read from the proxy at the start
    /// of UpdateSmeltState.
    /// </summary>
    private Equipment currentEquipment;
    /// <summary>
    /// Item last pressed down; OnItemClicked toggles this item rather than the clicked object,
    /// relying on the press arriving before the click.
    /// </summary>
    private EquipmentItem currentMaterial;

    /// <summary>
    /// Totals rebuilt from the selection by UpdateSmeltState: exp gained, silver needed, and the
    /// chance percentages from same-quality materials and from stones.
    /// </summary>
    private int deltaExp;
    private int silverCost;
    private float equipPercent;
    private float stonePercent;
    /// <summary>
    /// Number of lucky stones to consume, clamped to zero or more by UpdateLuckyStoneCount and sent
    /// with the smelt request.
    /// </summary>
    private int stoneCount;

    private UIItemPool qualityPool = new UIItemPool();
    /// <summary>
    /// Qualities that pass the material filter; an empty list makes SetData build the toggles, and
    /// OnDisable empties it.
    /// </summary>
    private List<int> qualityList = new List<int>();

    /// <summary>
    /// Hidden views handed back by the grid, reused before any new view is instantiated.
    /// </summary>
    private Queue<EquipmentItem> materialItemPool = new Queue<EquipmentItem>();
    private List<EquipmentItem> materialItemList = new List<EquipmentItem>();
    /// <summary>
    /// Candidate materials for the current filter; the grid reads its count and rows from here, so
    /// ReloadData must follow each reassignment.
    /// </summary>
    private List<Equipment> materialList = new List<Equipment>();
    /// <summary>
    /// Materials chosen for the smelt, matched by reference through Contains and Remove.
    /// </summary>
    private List<Equipment> selectedEquipmentList = new List<Equipment>();

    private EquipmentProxy proxy;

    /// <summary>
    /// Warning text rebuilt by CheckSmeltConditions and shown in the double-confirm dialog.
    /// </summary>
    private StringBuilder failTips = new StringBuilder();
    /// <summary>
    /// Set by a long press so the click fired on release does not also toggle the selection; the
    /// next click consumes it.
    /// </summary>
    private bool preventClick;

    /// <summary>
    /// Labels and icons indexed by quality minus one; SetData reads only the first four entries.
    /// </summary>
    private readonly string[] KEY_LIST = { "common.common", "common.rare", "common.epic", "common.legendary", "common.kingdom" };
    private readonly string[] ICON_LIST = { "icon_general_ordinary", "icon_general_rare", "icon_general_legend", "icon_general_epic", "icon_general_godclasses" };

    /// <summary>
    /// Wires the button handlers, loads the item prefab and installs the grid's count, create,
    /// return and update delegates.
    /// </summary>
    public void Init()
    {
        proxy = App.ProxyMgr.EquipmentProxy;

        UIEventListener.Get(buttonSmelt.gameObject).onClick = OnButtonSmeltClicked;
        UIEventListener.Get(toggleAll.gameObject).onClick = OnToggleAllClicked;
        UIEventListener.Get(spriteSelectedStone.gameObject).onClick = OnStoneClicked;
        UIEventListener.Get(buttonClearStone.gameObject).onClick = OnClearStoneClicked;
        UIEventListener.Get(spriteHint.gameObject).onClick = OnHintClicked;

        qualityPool.Init(toggleQuality.gameObject, gridQuality.transform);
        // The grid cannot create views until this callback has set equipItemTemplate; a load error
        // is rethrown as an exception.
        App.ResMgr.Load("EquipmentItem",
            (GameObject prefab) =>
            {
                equipItemTemplate = prefab.GetComponent<EquipmentItem>();
            },
            (string error) =>
            {
                throw new UnityException(error);
            });

        gridEquipments.getItemCountHandler = delegate
        {
            return materialList.Count;
        };

        // New views get their press, click and long-press handlers wired once; pooled views keep
        // the handlers they already have.
        gridEquipments.getItemHandler = delegate(int row, int col)
        {
            EquipmentItem item;

            if (materialItemPool.Count > 0)
            {
                item = materialItemPool.Dequeue();
            }
            else
            {
                GameObject go = (GameObject)Instantiate(equipItemTemplate.gameObject);
                item = go.GetComponent<EquipmentItem>();
                item.Init(false);
                UIEventListener.Get(item.gameObject).onPress = OnItemPressed;
                UIEventListener.Get(item.gameObject).onClick = OnItemClicked;
                item.GetComponent<UILongPressButton>().OnLongPress = OnItemLongPressed;
                materialItemList.Add(item);
            }

            item.gameObject.SetActive(true);
            return item.gameObject;
        };

        // Clearing IsSelected keeps a reused view from showing a stale tick; the update delegate
        // sets the real state again.
        gridEquipments.returnItemHandler = delegate(GameObject go, int row, int col)
        {
            go.SetActive(false);

            EquipmentItem item = go.GetComponent<EquipmentItem>();
            item.IsSelected = false;

            materialItemPool.Enqueue(item);
        };

        gridEquipments.updateItemDataHandler = delegate(GameObject go, int row, int col)
        {
            // Maps the grid cell to a materialList index and restores its tick from
            // selectedEquipmentList, so selections survive scrolling and reloads.
            int index = gridEquipments.RowColToIndex(row, col);

            EquipmentItem item = go.GetComponent<EquipmentItem>();
            Equipment equip = materialList[index];
            item.SetData(equip, false);
            item.IsSelected = selectedEquipmentList.Contains(equip);

            // Registers the first material cell as a tutorial trigger target.
            if (index == 0 && AppEnv.IsTriggerFTE)
            {
                FTEMask.AddTrigger("EquipmentSmeltMaterial", go);
            }
        };

        // The clear button appears only while one or more stones are chosen.
        buttonClearStone.gameObject.SetActive(false);

        if (AppEnv.IsTriggerFTE)
        {
            FTEMask.AddTrigger("EquipmentSmeltButton", buttonSmelt.gameObject);
        }
    }

    /// <summary>
    /// Loads the target by id and refreshes everything; it is also the refresh step that follows a
    /// smelt, through StopSmeltEffect.
    /// </summary>
    public void SetData(string id)
    {
        // The previous target is kept so that a star or level change caused by the smelt can be
        // animated below.
        Equipment lastEquipment = currentEquipment;

        currentEquipment = proxy.GetEquipment(id);
        if (currentEquipment == null)
        {
            DebugLogger.LogError("No equipment to smelt! id: " + id);
            return;
        }

        specialItem.SetData(currentEquipment);

        // Spawns toggles for qualities 1 to 4, all on; each toggle's name holds its quality
        // number, which OnQualityClicked parses back.
        if (qualityList.Count == 0)
        {
            qualityPool.Clear();
            for (int i = 1; i < 5; i++)
            {
                UIToggle toggle = qualityPool.Spawn<UIToggle>();
                toggle.name = i.ToString();
                toggle.value = true;
                toggle.transform.FindChild("spriteIcon").GetComponent<UISprite>().spriteName = ICON_LIST[i - 1];
                toggle.GetComponentInChildren<UILabel>().text = DI18n.T(KEY_LIST[i - 1]);

                UIEventListener.Get(toggle.gameObject).onClick = OnQualityClicked;
                qualityList.Add(i);
            }
            gridQuality.Reposition();
        }

        // A reload drops the old selection and the select-all state, so the totals restart from
        // zero.
        toggleAll.value = false;
        materialList = proxy.GetMaterialList(currentEquipment, qualityList);
        selectedEquipmentList.Clear();
        gridEquipments.ReloadData();
        gridEquipments.ResetPosition();

        int limitedLevel = proxy.GetLimitedLevel();
        // The exp bar gets the accumulated exp table for the target's quality, capped at the
        // current limited level.
        List<int> accExpList = proxy.GetAccExpList(currentEquipment.quality, limitedLevel);
        progressExp.Init(currentEquipment.level, currentEquipment.curExp, accExpList);
        progressExp.CallbackAnimEnds = OnProgressAnimEnds;
        // Passing zero clears the stones and also runs UpdateSmeltState(false), refreshing the
        // labels without animation.
        UpdateLuckyStoneCount(0);

        labelNoEquipment.gameObject.SetActive(materialList.Count == 0);

        // A star change takes precedence over a level change; only the level-change and no-change
        // branches clear IsSmelting.
        if (lastEquipment != null && lastEquipment.star != currentEquipment.star)
        {
            specialItem.PlayUpgradeStar(currentEquipment.star);
            App.SoundMgr.Play("se_equipment_upstar");
        }
        else if (lastEquipment != null && lastEquipment.level != currentEquipment.level)
        {
            IsSmelting = false;
            PlayLevelUpEffect();
            App.SoundMgr.Play("se_equipment_upgrade");
        }
        else
        {
            IsSmelting = false;
        }
    }

    /// <summary>
    /// Resets the session so that re-enabling starts clean; clearing qualityList forces the toggles
    /// to be rebuilt, and star animators 1 to 10 are stopped.
    /// </summary>
    private void OnDisable()
    {
        progressExp.Reset();
        currentEquipment = null;
        preventClick = false;
        deltaExp = 0;
        silverCost = 0;
        equipPercent = 0;
        stonePercent = 0;
        stoneCount = 0;
        selectedEquipmentList.Clear();
        qualityList.Clear();

        for (int i = 1; i <= 10; i++)
        {
            specialItem.GetStar(i).GetComponent<Animator>().enabled = false;
        }
    }

    /// <summary>
    /// Empties the pools and lists; the views they referenced are not destroyed here.
    /// </summary>
    public void Dispose()
    {
        qualityPool.Clear();
        qualityList.Clear();
        materialItemPool.Clear();
        materialItemList.Clear();
        materialList.Clear();
        selectedEquipmentList.Clear();
    }

    #region UI Event Handler

    /// <summary>
    /// Set by DoSmelt and cleared by SetData; while true, DoSmelt ignores further requests.
    /// </summary>
    public bool IsSmelting
    {
        get;
        set;
    }

    /// <summary>
    /// Flips membership of the clicked quality, e.g. {1,2,3,4} becomes {1,3,4} after clicking
    /// quality 2, and selected materials of quality 2 are then dropped.
    /// </summary>
    private void OnQualityClicked(GameObject go)
    {
        int quality = int.Parse(go.name);
        int index = qualityList.IndexOf(quality);
        if (index != -1)
        {
            qualityList.RemoveAt(index);
        }
        else
        {
            qualityList.Add(quality);
        }

        materialList = proxy.GetMaterialList(currentEquipment, qualityList);
        toggleAll.value = false;

        List<Equipment> newSelectEquipmentList = new List<Equipment>();
        foreach (Equipment e in selectedEquipmentList)
        {
            if (qualityList.Contains(e.quality))
            {
                newSelectEquipmentList.Add(e);
            }
        }
        selectedEquipmentList = newSelectEquipmentList;
        // The totals are recomputed from the pruned selection before the grid reloads with the new
        // candidate list.
        UpdateSmeltState(true);

        gridEquipments.ReloadData();
        gridEquipments.ResetPosition();

        labelNoEquipment.gameObject.SetActive(materialList.Count == 0);
    }

    /// <summary>
    /// Checks run in order: no material, then not enough silver, then soft warnings, which go to a
    /// double-confirm dialog that calls DoSmelt on accept.
    /// </summary>
    private void OnButtonSmeltClicked(GameObject go)
    {
        if (selectedEquipmentList.Count == 0)
        {
            App.GUIMgr.OpenConfirmation(DI18n.T("popup.melting.no_material"));
        }
        else if (LackOfSilver())
        {
            App.GUIMgr.OpenConfirmation(DI18n.T("popup.generalskill.silver.notenough"));
        }
        else if (CheckSmeltConditions())
        {
            DoSmelt();
        }
        else
        {
            App.GUIMgr.OpenDialog(GUIDialogId.DoubleConfirm, new Tupple<string, Action>(failTips.ToString(), DoSmelt));
        }
    }

    /// <summary>
    /// Select-all copies the whole candidate list, and unselect empties it; ReloadData then
    /// repaints every tick.
    /// </summary>
    private void OnToggleAllClicked(GameObject go)
    {
        bool value = go.GetComponent<UIToggle>().value;

        selectedEquipmentList.Clear();
        if (value)
        {
            selectedEquipmentList.AddRange(materialList);
        }

        gridEquipments.ReloadData();
        gridEquipments.ResetPosition();
        UpdateSmeltState(true);
    }

    private void OnItemPressed(GameObject go, bool state)
    {
        if (state)
        {
            currentMaterial = go.GetComponent<EquipmentItem>();
        }
    }

    /// <summary>
    /// A click that follows a long press is swallowed once, so releasing a compare hold does not
    /// toggle the item.
    /// </summary>
    private void OnItemClicked(GameObject go)
    {
        if (preventClick)
        {
            preventClick = false;
            return;
        }

        currentMaterial.IsSelected = !currentMaterial.IsSelected;
        if (currentMaterial.IsSelected)
        {
            selectedEquipmentList.Add(currentMaterial.Equipment);
        }
        else
        {
            selectedEquipmentList.Remove(currentMaterial.Equipment);
        }
        UpdateSmeltState(true);
    }

    /// <summary>
    /// A long press sets preventClick; the compare callback fires for both the press and release
    /// states.
    /// </summary>
    private void OnItemLongPressed(bool state)
    {
        if (state)
        {
            preventClick = true;
        }
        if (currentMaterial != null)
        {
            CallbackCompare(currentMaterial.Equipment, state);
        }
    }

    /// <summary>
    /// Refuses stones when none are owned, the star is at the cap of 10, or the chance is already
    /// full; otherwise it opens the quantity dialog with a suggested count.
    /// </summary>
    private void OnStoneClicked(GameObject go)
    {
        ItemVO itemVo = proxy.GetStoneItemVO(currentEquipment.quality);
        if (itemVo.ownCnt <= 0)
        {
            Dictionary<string, object> args = new Dictionary<string, object>();
            string luckyStoneName = Utils.GetItemI18NName(itemVo.item.item_name);
            args.Add("item", DI18n.T(luckyStoneName));
            App.GUIMgr.ShowTextToaster(DI18n.T("popup.melting.no_item", args), hasBubble: false);
            return;
        }

        if (currentEquipment.star >= 10)
        {
            App.GUIMgr.ShowTextToaster(DI18n.T("popup.melting.star_max.use_stone"), hasBubble: false);
            return;
        }

        // Uses the same 0.001 tolerance as UpdateSmeltState, so a float sum like 99.9995 counts as
        // full.
        if (proxy.IsFullSmelt(currentEquipment) || equipPercent + 0.001f > 100f)
        {
            App.GUIMgr.ShowTextToaster(DI18n.T("popup.melting.melting_max.use_stone"), hasBubble: false);
            return;
        }

        ItemOperationVO itemOperationVo = new ItemOperationVO();
        itemOperationVo.opType = ItemOperationType.Use;
        itemOperationVo.Item = itemVo;
        itemOperationVo.NeedCount = GetStoneNeedCount();
        itemOperationVo.UseTipHandler = GetUseTip;
        itemOperationVo.OperationHandler = ItemOperationHandler;
        App.GUIMgr.OpenDialog(GUIDialogId.ItemOperation, itemOperationVo);
    }

    private void OnClearStoneClicked(GameObject go)
    {
        UpdateLuckyStoneCount(0);
    }

    private void OnHintClicked(GameObject go)
    {
        string hint = DI18n.T("hints.melting");
        App.GUIMgr.OpenDialog(GUIDialogId.CommonInfoTip, hint);
    }
    #endregion

    /// <summary>
    /// Sends the target id, the selected material ids and the stone count, and sets IsSmelting to
    /// block repeat requests.
    /// </summary>
    private void DoSmelt()
    {
        if (IsSmelting)
        {
            return;
        }
        IsSmelting = true;

        List<string> materialIDList = new List<string>();
        foreach (Equipment e in selectedEquipmentList)
        {
            materialIDList.Add(e.id);
        }

        proxy.RqSmelt(currentEquipment.id, materialIDList, stoneCount);
        App.SoundMgr.Play("se_equipment_smelt");
    }

    /// <summary>
    /// Chances apply to the next star; e.g. two same-quality materials at 30 each plus two stones
    /// at 20 each give 60 + 40, which shows the 100% sprite.
    /// </summary>
    public void UpdateSmeltState(bool animEnabled)
    {
        if (currentEquipment != null)
        {
            // Re-reads the target so the star, level and smelt count reflect the proxy's latest
            // data.
            currentEquipment = proxy.GetEquipment(currentEquipment.id);
        }

        deltaExp = 0;
        silverCost = 0;
        equipPercent = 0;
        stonePercent = 0;
        int nextStar = proxy.GetNextStar(currentEquipment.star);
        for (int i = 0; i < selectedEquipmentList.Count; i++)
        {
            Equipment material = selectedEquipmentList[i];
            GDSKit.equipment_stats smeltInfo = GDSKit.equipment_stats.GetInstance(material.quality);
            int exp = proxy.GetEquipmentExp(material);
            // Each material gives its quality's base exp plus the exp it already holds; materials
            // of any quality add exp and silver.
            deltaExp += smeltInfo.equipment_provider_exp + exp;
            silverCost += smeltInfo.equipment_smelt_need_silver;
            // Only materials of the target's own quality add star-up chance.
            if (currentEquipment.quality == material.quality)
            {
                equipPercent += proxy.GetEquipmentPercent(nextStar, currentEquipment.quality, currentEquipment.position);
            }
        }
        stonePercent = stoneCount * proxy.GetStonePercent(nextStar, currentEquipment.quality, currentEquipment.position);

        int nextLevel = proxy.GetNextLevel(currentEquipment.level);
        int nextLevelExp = proxy.GetEquipmentExp(currentEquipment.quality, nextLevel);

        // Once the target's smelt count reaches this threshold, the star-up is shown as certain
        // whatever is selected.
        int maxSmelt = proxy.GetMaxSmelt(nextStar, currentEquipment.quality, (int)currentEquipment.position);
        bool isMaxStar = currentEquipment.star == 10;
        bool isMaxLevel = currentEquipment.level == proxy.GetMaxLevel();

        specialItem.SetData(currentEquipment);
        if (isMaxStar)
        {
            labelStar.text = DI18n.T("dialog.melting.star_max");
            labelPossibility.text = string.Empty;

            ShowNextShinningStar(false);
        }
        else if (currentEquipment.smelt >= maxSmelt)
        {
            labelStar.text = DI18n.T("dialog.melting.chance");
            labelPossibility.gameObject.SetActive(false);
            sprite100Percent.gameObject.SetActive(true);

            ShowNextShinningStar(true);
        }
        else
        {
            labelStar.text = DI18n.T("dialog.melting.chance");

            if (stonePercent > 0 || equipPercent > 0)
            {
                //由于浮点数误差，超出既算100%
                if (stonePercent + equipPercent + 0.001f >= 100f)
                {
                    labelPossibility.gameObject.SetActive(false);
                    sprite100Percent.gameObject.SetActive(true);
                    ShowNextShinningStar(true);
                }
                else
                {
                    labelPossibility.gameObject.SetActive(true);
                    labelPossibility.text = FormatPercent(equipPercent) + " + " + FormatPercent(stonePercent);
                    sprite100Percent.gameObject.SetActive(false);
                    ShowNextShinningStar(false);
                }
            }
            else
            {
                labelPossibility.gameObject.SetActive(true);
                labelPossibility.text = DI18n.T("dialog.melting.chance_0");
                sprite100Percent.gameObject.SetActive(false);
                ShowNextShinningStar(false);
            }
        }
        // Feeds the gained exp to the bar; when its animation ends, OnProgressAnimEnds updates the
        // level labels.
        progressExp.SetExp(deltaExp, animEnabled);

        // The smelt button is disabled only when both the star and the level are at their maximum.
        if (isMaxStar && isMaxLevel)
        {
            buttonSmelt.title.text = DI18n.T("dialog.melting.all_max");
            buttonSmelt.isEnabled = false;
            labelCost.text = "--";
            labelCost.color = Utils.ParseColorStr("FFF8CAFF");
        }
        else
        {
            buttonSmelt.title.text = DI18n.T("button.melting");
            buttonSmelt.isEnabled = true;
            labelCost.text = silverCost.ToString();
            // The cost turns red when owned silver is below silverCost.
            labelCost.color = LackOfSilver() ? Color.red : Utils.ParseColorStr("FFF8CAFF");
        }
    }

    /// <summary>
    /// With curExp 40, deltaExp 25 and MaxExp 100, the label reads "40 + 25 / 100"; at level 5 with
    /// DeltaLevel 2, both the next-level label and the callback get 7.
    /// </summary>
    private void OnProgressAnimEnds()
    {
        bool isMaxStar = currentEquipment.star == 10;
        bool isMaxLevel = currentEquipment.level == proxy.GetMaxLevel();

        labelLevelNow.text = "Lv. " + currentEquipment.level;
        if (isMaxLevel)
        {
            labelExp.text = "0/0";
            transLevelUp.gameObject.SetActive(false);
        }
        else
        {
            if ((deltaExp) > 0)
            {
                labelExp.text = string.Format("{0} + {1} / {2}", currentEquipment.curExp, deltaExp, progressExp.MaxExp);
            }
            else
            {
                labelExp.text = string.Format("{0} / {1}", currentEquipment.curExp, progressExp.MaxExp);
            }

            bool levelUp = progressExp.DeltaLevel > 0;
            transLevelUp.gameObject.SetActive(levelUp);
            if (levelUp)
            {
                labelLevelNext.text = (currentEquipment.level + progressExp.DeltaLevel).ToString();
            }
        }

        // Repeats UpdateSmeltState's 100% test, so the callback flag matches the sprite shown.
        if (!isMaxStar && (stonePercent > 0 || equipPercent > 0) && (stonePercent + equipPercent + 0.001f >= 100f))
        {
            CallbackSelectMaterial(currentEquipment, progressExp.DeltaLevel + currentEquipment.level, true);
        }
        else
        {
            CallbackSelectMaterial(currentEquipment, progressExp.DeltaLevel + currentEquipment.level, false);
        }
    }

    /// <summary>
    /// Sets the stone count, shows a stone icon built from the target's quality with the count
    /// drawn on it, then refreshes the totals without animation.
    /// </summary>
    public void UpdateLuckyStoneCount(int count)
    {
        if (dropItem == null)
        {
            App.ResMgr.Load("DropItem",
                (GameObject prefab) =>
                {
                    GameObject go = (GameObject)Instantiate(prefab);
                    dropItem = go.GetComponent<DropItem>();
                    Utils.AddChildAndReset(transStoneRoot.gameObject, dropItem.gameObject);
                },
                (string error) =>
                {
                    throw new UnityException(error);
                });
        }

        // Negative counts are stored as zero, but the branch below tests the raw count.
        stoneCount = Mathf.Max(count, 0);
        if (count > 0)
        {
            dropItem.gameObject.SetActive(true);
            DropItemVO vo = DropItemVO.CreatDropItemVO(ItemType.ITEM_NORMAL, "lucky_stone_" + currentEquipment.quality, count, DropItemVO.DropStyle.CountRightBottom);
            dropItem.SetData(vo);
            buttonClearStone.gameObject.SetActive(true);
        }
        else
        {
            dropItem.gameObject.SetActive(false);
            buttonClearStone.gameObject.SetActive(false);
        }

        UpdateSmeltState(false);
    }

    /// <summary>
    /// Stones needed to reach 100%, e.g. 40% from materials and 25% per stone give ceil(60 / 25) =
    /// 3; results below zero become 0.
    /// </summary>
    private int GetStoneNeedCount()
    {
        float equipPercentWithoutStone = 0;
        int nextStar = proxy.GetNextStar(currentEquipment.star);
        for (int i = 0; i < selectedEquipmentList.Count; i++)
        {
            Equipment material = selectedEquipmentList[i];
            if (currentEquipment.quality == material.quality)
            {
                equipPercentWithoutStone += proxy.GetEquipmentPercent(nextStar, currentEquipment.quality, currentEquipment.position);
            }
        }
        float formOneStone = proxy.GetStonePercent(nextStar, currentEquipment.quality, currentEquipment.position);
        int count = Mathf.Max(Mathf.CeilToInt((100f - equipPercentWithoutStone) / formOneStone), 0);
        return count;
    }

    /// <summary>
    /// With 2 stones at 25% each and a need of 3, the tip shows 50%; when more stones are chosen
    /// than needed, it shows the 100% text instead.
    /// </summary>
    private string GetUseTip(string itemName, int itemCount, int needCount)
    {
        string tip = string.Empty;
        if (itemCount <= needCount)
        {
            float percent = 0;
            int nextStar = proxy.GetNextStar(currentEquipment.star);

            percent += itemCount * proxy.GetStonePercent(nextStar, currentEquipment.quality, currentEquipment.position);

            Dictionary<string, object> args = new Dictionary<string, object>();
            // The bracketed hex codes are inline colour markup read by the label; "[-]" ends the
            // colour.
            args.Add("number", "[00FF00]" + FormatPercent(percent));
            tip = "[F0C067]" + DI18n.T("dialog.melting.item_chance", args) + "[-]";
        }
        else
        {
            tip = "[FF6000]" + DI18n.T("dialog.melting.item_chance_100") + "[-]";
        }

        return tip;
    }

    /// <summary>
    /// Broadcasts the chosen count as an event instead of applying it here, then closes the
    /// quantity dialog.
    /// </summary>
    private void ItemOperationHandler(ItemOperationType opType, GDSKit.item item, int itemCount, int needCount = -1)
    {
        App.EventMgr.Post(EventId.EquipmentLuckyStoneCountUpdated, itemCount);
        GUIMgr.GUIDialogCloseRequest request = new GUIMgr.GUIDialogCloseRequest();
        request.dialogId = GUIDialogId.ItemOperation;
        request.waitOption = GUIMgr.GUIDialogWaitOption.IfFailIgnore;
        App.GUIMgr.CloseDialog(request);
    }

    /// <summary>
    /// Returns false when any warning applies and collects every warning in failTips; the level
    /// checks produce one message at most, max level before the temporary limit.
    /// </summary>
    private bool CheckSmeltConditions()
    {
        bool result = true;
        failTips = new StringBuilder();
        failTips.Append(DI18n.T("popup.melting.group_tips"));
        failTips.Append("\n");

        int limitedLevel = proxy.GetLimitedLevel();
        if (progressExp.DeltaLevel + currentEquipment.level >= proxy.GetMaxLevel())
        {
            failTips.Append(DI18n.T("popup.melting.level_max"));
            failTips.Append("\n");
            result = false;
        }
        else if (progressExp.DeltaLevel + currentEquipment.level >= limitedLevel)
        {
            failTips.Append(DI18n.T("popup.melting.temporary_level_max"));
            failTips.Append("\n");
            result = false;
        }

        foreach (Equipment e in selectedEquipmentList)
        {
            // A single material of quality 3 or above adds the warning once; the loop then stops.
            if (e.quality >= 3)
            {
                failTips.Append(DI18n.T("popup.melting.high_quality"));
                failTips.Append("\n");
                result = false;
                break;
            }
        }

        // A sum above 101 rather than 100 allows for float error.
        if ((equipPercent + stonePercent > 101) || proxy.IsFullSmelt(currentEquipment))
        {
            failTips.Append(DI18n.T("popup.melting.probability_max"));
            failTips.Append("\n");
            result = false;
        }

        return result;
    }

    /// <summary>
    /// Caps the value at 100 and rounds to two decimals, e.g. 33.3333 gives "33.33%".
    /// </summary>
    private string FormatPercent(float percent)
    {
        return Math.Round(Math.Min(percent, 100), 2) + "%";
    }

    private bool LackOfSilver()
    {
        // Compares owned silver as ulong against the cost cast to ulong.
        return (App.ProxyMgr.CityProxy.GetResource(CityProxy.ResType.SILVER) < (ulong)silverCost);
    }

    #region 播放升星特效
    /// <summary>
    /// Shows the smelt effect, and one second later SetData reloads the target, which then plays a
    /// star or level change if one occurred.
    /// </summary>
    public void PlaySmeltEffect(string equipmentID)
    {
        specialItem.ShowSmeltEffect(true);
        StartCoroutine(StopSmeltEffect(equipmentID));
    }

    private IEnumerator StopSmeltEffect(string equipmentID)
    {
        yield return new WaitForSeconds(1f);

        specialItem.ShowSmeltEffect(false);
        SetData(equipmentID);
    }

    /// <summary>
    /// Only the next star's sprite changes; stars up to 5 use one sprite name and higher stars
    /// another, and hiding just stops its animator.
    /// </summary>
    private void ShowNextShinningStar(bool show)
    {
        UISprite s;
        for (int i = 1; i <= 10; i++)
        {
            s = specialItem.GetStar(i).GetComponent<UISprite>();
        }
        int nextStar = proxy.GetNextStar(currentEquipment.star);
        s = specialItem.GetStar(nextStar).GetComponent<UISprite>();
        if (show)
        {
            s.spriteName = (nextStar <= 5) ? "icon_equipmentstar_L_silver" : "icon_equipmentstar_L";
            s.gameObject.SetActive(true);

            s.GetComponent<Animator>().enabled = true;
            s.GetComponent<Animator>().Play("duanzao_xingxingshan");
        }
        else
        {
            s.GetComponent<Animator>().enabled = false;
        }
    }
    #endregion

    #region 播放升级特效
    /// <summary>
    /// The level-up effect stays visible for one second.
    /// </summary>
    private void PlayLevelUpEffect()
    {
        effectLevelUp.SetActive(true);
        StartCoroutine(StopLevelUpEffect());
    }

    private IEnumerator StopLevelUpEffect()
    {
        yield return new WaitForSeconds(1f);

        effectLevelUp.SetActive(false);
    }
    #endregion
}

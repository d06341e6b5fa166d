/*
 * Drives the troop training screen: category buttons, a centred carousel of troop levels, a count
 * slider with cost and time readouts, a job progress panel, a stats text list and a pooled list of
 * owned troops. Choosing a level in the carousel sets curTroopStat, and UpdateSelectAll then
 * refreshes every dependent panel from the proxies under App.ProxyMgr. The count fields
 * _trainingCount, _maxCount and _defaultCount are shared by the slider, the add/subtract buttons
 * and the train buttons. Train, instant-train, category, toggle and speed-up actions are passed
 * out through the public handler delegates.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using System.Collections;
using GDSKit;

public class TroopTrainingView : GUIView
{
    /// <summary>
    /// Fixed row height that GetItemHeight returns for every row of the owned-troop list.
    /// </summary>
    public int statItemHeight = 112;

    public GameObject gridTroops;
    public GameObject troopCategories;
    public GameObject trainingSubpage;
    public GameObject statsSubpage;
    public GameObject swapButtons;
    public UIToggle tglTrain;
    public UIToggle tglStats;
    public GameObject goTextPropList;
    public GameObject textPropItemTemp;
    public Color yesColor;
    public Color noColor;

    public float troopCategoryInterval = 30f;
    public float textInterval = 10f;

    /// <summary>
    /// One category button per troop type, filled by InitTroopCategoryLayout and used to show
    /// selection and training markers.
    /// </summary>
    private Dictionary<TroopProxy.TroopType, CategoryItem> _categoryItems = new Dictionary<TroopProxy.TroopType, CategoryItem>();
    /// <summary>
    /// Text property rows created by InitTextField, matched by position to the "txt_" fields in
    /// UpdateTextAndGraphFields.
    /// </summary>
    private List<GameObject> textFieldGameObject = new List<GameObject>();

    // train / instant train
    public UIButton btnTrain;
    public UIButton btnInstant;

    public UILabel lblTrainingCount;
    public UISlider sldTrainingCount;

    public UILabel lblOwnedCount;
    public UILabel lblCost;
    public UILabel lblRuby;
    public UILabel lblTime;
    public UILabel lblTroopName;

    public UILabel lblBtnTrain;
    public UILabel lblBtnInstant;
    public UISprite sprMark;

    public UIButton btnAdd;
    public UIButton btnSubstract;

    /// <summary>
    /// Largest count the slider and add button allow, from the resource-based limit that ignores
    /// food.
    /// </summary>
    private int _maxCount;
    private int _trainingCount;
    /// <summary>
    /// Largest count that can actually be trained: the smaller of the available count and
    /// _maxCount. Counts above it keep the train button disabled and show the "false" mark.
    /// </summary>
    private int _defaultCount;

    public GameObject trainingInfo;
    public GameObject jobInfo;
    public GameObject reqInfo;
    public TroopTrainingRequirementItem reqItem0;
    public TroopTrainingRequirementItem reqItem1;
    public GameObject btnInstantFinish;
    public UILabel lblInstantFinish;

    public Color lblOwnedColor;
    public Color lblOwnedValueColor;
    public UIProgressBar pbJob;
    public UILabel lblTimeRemain;

    // ownstats
    public UILabel lblTotal;
    public UILabel lblInTeam;
    public UILabel lblInTeamCol;
    public UILabel lblOwnCol;

    public ListView troopList;
    public UILabel lblTotalTroopCount;
    public UILabel lblInTeamTroopCount;
    public GameObject troopOverviewItemTemp;
    public GameObject troopCatItemTemp;

    public Color ownColor;
    public Color ownLimitColor;

    private ulong _ownedRuby;

    public GameObject troopUnitTemplate;

    public Action onToggleChangedHandler;

    public GDSKit.troop_stats curTroopStat;

    private bool _troopFull;
    private List<GDSKit.troop_stats> _troopStats;
    private Dictionary<int, RequirementProxy.CheckResult> _checkResults;
    private Dictionary<int, ulong> _levelDict;

    public Action<string> onCategorySelectHandler;
    public OnLevelSelectHandler onLevelSelectHandler;
    public TrainingHandler trainingHdl;
    public TrainingHandler instantTrainingHdl;
    public Action onSpeedUpHandler;

    private void Start()
    {
        // Labels are localised before the list view callbacks are wired, so both are ready before
        // any data arrives.
        InitString();
        InitTroopStatsListView();
    }

    private void InitString()
    {
        lblBtnTrain.text = DI18n.T("button.training");
        lblBtnInstant.text = DI18n.T("button.instant_train");

        if (tglTrain)
        {
            string tToken = DI18n.T("button.train");

            // Passing true includes inactive children, so the labels for both toggle states get
            // the same text.
            UILabel[] tLables = tglTrain.gameObject.GetComponentsInChildren<UILabel>(true);
            foreach (UILabel tLabel in tLables)
            {
                tLabel.text = tToken;
            }
        }

        if (tglStats)
        {
            string tToken = DI18n.T("button.own_troops");

            UILabel[] tLables = tglStats.gameObject.GetComponentsInChildren<UILabel>(true);
            foreach (UILabel tLabel in tLables)
            {
                tLabel.text = tToken;
            }
        }

        lblTotal.text = DI18n.T("dialog.troop_stats.total");
        lblInTeam.text = DI18n.T("dialog.troop_stats.in_legion");
        lblInTeamCol.text = DI18n.T("dialog.troop_stats.in_legion");
        lblOwnCol.text = DI18n.T("dialog.troop_own");

        lblInstantFinish.text = DI18n.T("button.speedup");
    }

    public void OnToggleChanged()
    {
        if (onToggleChangedHandler != null)
        {
            onToggleChangedHandler();
        }
    }

    public void OnRemove()
    {
        DestroyAllTroopUnits();
    }

    /// <summary>
    /// Builds one category button for each building_relatetroop row that has at least one
    /// troop_stats entry, using that troop's first entry for icon and description. A second row
    /// that maps to the same troop type makes Dictionary.Add throw.
    /// </summary>
    public void InitTroopCategoryLayout()
    {
        float tStartY = 0;

        _categoryItems.Clear();

        List<building_relatetroop> tRelatedTroops = building_relatetroop.Find(r => true);

        foreach (building_relatetroop relation in tRelatedTroops)
        {
            string tTroopName = relation.troop_name;

            List<GDSKit.troop_stats> tObjList = troop_stats.Find(t => (t.troop_name == relation.troop_name));

            if (tObjList.Count == 0)
            {
                continue;
            }

            GDSKit.troop_stats tTroopObj = tObjList[0];

            GameObject tTroopCatItem = (GameObject)GameObject.Instantiate(troopCatItemTemp);

            GUIAnchor tGUIAnchor = tTroopCatItem.GetComponent<GUIAnchor>();
            CategoryItem tCatItem = tTroopCatItem.GetComponent<CategoryItem>();
            tCatItem.catSelHandler = OnCategorySelected;

            TroopProxy.TroopType tType = TroopProxy.TroopNameToType(tTroopObj.troop_name);
            _categoryItems.Add(tType, tCatItem);

            tCatItem.SetData(GetBuildingMenuIco(tTroopObj), GetBuildingMenuDesc(tTroopObj), tType);

            tGUIAnchor.Position = new Vector2(0, tStartY);
            // Each button is placed below the last one by its own height plus
            // troopCategoryInterval.
            tStartY -= tGUIAnchor.Height + troopCategoryInterval;

            Utils.AddChildAndReset(troopCategories, tTroopCatItem, true, true);
            tTroopCatItem.transform.localPosition = new Vector3(0, -4000, 0);
            tTroopCatItem.SetActive(true);
        }
    }

    /**
     * call this function when troop level changed
     */

    public void SetTroopInfoData(bool troopFull, List<GDSKit.troop_stats> troopStats,
        Dictionary<int, RequirementProxy.CheckResult> checkresults, Dictionary<int, ulong> lvlDic = null)
    {
        // Stored so later refreshes can use the same data; lvlDic must hold a value for every
        // troop_level in troopStats, because it is indexed directly.
        _troopStats = troopStats;
        _troopFull = troopFull;
        _checkResults = checkresults;
        _levelDict = lvlDic;

        // Clears the old carousel so repeated calls do not stack units.
        DestroyAllTroopUnits();

        GameObject firstItem = null;

        foreach (GDSKit.troop_stats ts in troopStats)
        {
            GameObject item = (GameObject)GameObject.Instantiate(troopUnitTemplate);
            // firstItem starts as the first unit created and is then replaced by each unit whose
            // requirements pass. The carousel therefore centres on the last unlocked level, or on
            // the first level if none is unlocked.
            if (firstItem == null)
            {
                firstItem = item;
            }

            // The carousel reports each unit's distance from centre to ChangingItemUpdateHandler,
            // which scales the unit and switches its effects.
            item.GetComponent<UIScorllChangingItem>().updateHandler = ChangingItemUpdateHandler;
            TroopUnit tu = item.GetComponent<TroopUnit>();

            tu.Init();

            tu.SetData(ts.troop_name, ts.troop_level, lvlDic[ts.troop_level]);

            RequirementProxy.CheckResult result = checkresults[ts.troop_level];

            // Only resource shortages are ignored here. Any other unmet requirement shows the unit
            // as locked.
            if (!result.isOkExceptResource)
            {
                tu.SetLocked();
            }
            else
            {
                firstItem = item;
            }

            Utils.AddChildAndReset(gridTroops, item, true, true);

            UIPanel rt = item.GetComponentInParent<UIPanel>();

            Renderer[] renderers = item.GetComponentsInChildren<Renderer>(true);
            foreach (Renderer renderer in renderers)
            {
                // The renderer with this exact name draws one order above the parent panel. All
                // other renderers draw one order below it.
                if (renderer.gameObject.name.Equals("ef_lingqu_putong"))
                {
                    renderer.sortingOrder = rt.sortingOrder + 1;
                }
                else
                {
                    renderer.sortingOrder = rt.sortingOrder - 1;
                }
            }
        }

        gridTroops.GetComponent<UIGrid>().Reposition();
        // Centring a child calls LevelSelectHandler, so the CenterOn call below also selects a
        // level and triggers a full refresh.
        gridTroops.GetComponent<UICenterOnChild>().onCenter = LevelSelectHandler;
        gridTroops.GetComponent<UICenterOnChild>().CenterOn(firstItem.transform);
    }

    private void DestroyAllTroopUnits()
    {
        Utils.DestroyAllChildren(gridTroops);
    }

    /// <summary>
    /// Checks the button whose para equals selType and unchecks the rest. selType must match one
    /// button, because the matched item is checked after the loop.
    /// </summary>
    public void OnUpdateCategoryButton(TroopProxy.TroopType selType)
    {
        CategoryItem curActiveItem = null;
        foreach (var category in _categoryItems.Values)
        {
            if ((TroopProxy.TroopType)category.para == selType)
            {
                curActiveItem = category;
            }
            else
            {
                category.Check(false);
            }
        }

        curActiveItem.Check(true);
    }

    public void OnCategorySelected(object param)
    {
        TroopProxy.TroopType tType = (TroopProxy.TroopType)param;
        OnUpdateCategoryButton(tType);

        // Outer handler receives the type name in lower case, e.g. Infantry becomes "infantry".
        onCategorySelectHandler(tType.ToString().ToLower());
    }

    /// <summary>
    /// factor 0 (centred) gives scale 1 and factor 1 gives 0.75; e.g. factor 0.5 gives 0.875 on
    /// each axis.
    /// </summary>
    private void ChangingItemUpdateHandler(Transform trans, float factor)
    {
        Vector3 scale = new Vector3();
        scale.x = Mathf.Lerp(1f, 0.75f, factor);
        scale.y = Mathf.Lerp(1f, 0.75f, factor);
        scale.z = Mathf.Lerp(1f, 0.75f, factor);

        trans.localScale = scale;

        TroopUnit unit = trans.GetComponent<TroopUnit>();

        // The large effect shows only on an unlocked unit close to the centre (factor below 0.2).
        // The normal effect is switched off in both branches.
        if (factor < 0.2f && !unit.isLocked)
        {
            unit.ShowBigEffect(true);
            unit.ShowNoralEffect(false);
        }
        else
        {
            unit.ShowBigEffect(false);
            unit.ShowNoralEffect(false);
        }
    }

    /// <summary>
    /// Reads the first troop_stats row only to find which public fields start with "txt_", then
    /// creates one text row per such field. Rows are stacked downward by each row's height plus
    /// textInterval.
    /// </summary>
    public void InitTextField()
    {
        List<GDSKit.troop_stats> stat = troop_stats.Find(obj => true);
        GDSKit.troop_stats t = stat[0];

        Type sType = t.GetType();
        FieldInfo[] fields = sType.GetFields();

        List<FieldInfo> fds = new List<FieldInfo>();
        foreach (FieldInfo fi in fields)
        {
            if (fi.Name.StartsWith("txt_"))
            {
                fds.Add(fi);
            }
        }

        float startY = 0;
        Utils.DestroyAllChildren(goTextPropList);
        foreach (FieldInfo fi in fds)
        {
            GameObject go = (GameObject)GameObject.Instantiate(textPropItemTemp);
            textFieldGameObject.Add(go);

            TroopTextPropertyItem comp = go.GetComponent<TroopTextPropertyItem>();

            GUIAnchor anchor = comp.GetComponent<GUIAnchor>();
            anchor.Position = new Vector2(anchor.Position.x, startY);
            Utils.AddChildAndReset(goTextPropList, go, true, true);
            go.SetActive(true);

            // Forces a layout pass so anchor.Height is current before it is used for the next
            // row's offset.
            goTextPropList.GetComponent<GUIAnchor>().ForceUpdateLayouts(true);

            startY -= (int)anchor.Height + textInterval;
        }
    }

    /// <summary>
    /// Fills the rows made by InitTextField from curTroopStat. Values are read by reflection, and
    /// the i-th "txt_" field goes to the i-th row, so the number of rows must match the number of
    /// fields.
    /// </summary>
    public void UpdateTextAndGraphFields()
    {
        if (textFieldGameObject.Count == 0 || curTroopStat == null)
        {
            return;
        }

        Type sType = curTroopStat.GetType();
        FieldInfo[] fields = sType.GetFields();

        List<FieldInfo> fds = new List<FieldInfo>();
        foreach (FieldInfo fi in fields)
        {
            if (fi.Name.StartsWith("txt_"))
            {
                fds.Add(fi);
            }
        }

        Dictionary<string, object> dic = new Dictionary<string, object>();
        foreach (FieldInfo fi in fds)
        {
            dic.Add(fi.Name, fi.GetValue(curTroopStat));
        }

        int i = 0;

        float startY = 0;

        foreach (KeyValuePair<string, object> kp in dic)
        {
            GameObject go = textFieldGameObject[i];

            TroopTextPropertyItem comp = go.GetComponent<TroopTextPropertyItem>();

            string fName = kp.Key.Substring("txt_".Length);
            // Label key is "common." plus the field name without its prefix, e.g. txt_attackspeed
            // becomes "common.attackspeed".
            string tName = "common." + fName;

            if (fName.ToLower() == "attackspeed")
            {
                //attack speed
                int originalValue = (int)kp.Value;

                // Stored value is divided by 1000 and shown with only as many decimals as it
                // needs: 2000 shows "2", 1500 shows "1.5", 1250 shows "1.25", 1234 shows "1.234".
                if (originalValue % 1000 == 0)
                {
                    comp.SetData(DI18n.T(tName), string.Format("{0:F0}", originalValue / 1000f));
                }
                else if (originalValue % 100 == 0)
                {
                    comp.SetData(DI18n.T(tName), string.Format("{0:F1}", originalValue / 1000f));
                }
                else if (originalValue % 10 == 0)
                {
                    comp.SetData(DI18n.T(tName), string.Format("{0:F2}", originalValue / 1000f));
                }
                else
                {
                    comp.SetData(DI18n.T(tName), string.Format("{0:F3}", originalValue / 1000f));
                }
            }
            else
            {
                //others
                string value = string.Empty;
                // int values are shown as they are. float values are shown as percentages, e.g.
                // 0.15 becomes "15%". Values of any other type show an empty string.
                if (kp.Value.GetType() == typeof(int))
                {
                    value = kp.Value.ToString();
                }
                else if (kp.Value.GetType() == typeof(float))
                {
                    value = (((float)kp.Value) * 100).ToString() + "%";
                }

                comp.SetData(DI18n.T(tName), value);
            }

            i++;
        }
    }

    /// <summary>
    /// Returns the first training job whose troop name and level match curTroopStat, or null if
    /// there is none or nothing is selected.
    /// </summary>
    public JobVO IsCurTroopTraining()
    {
        JobVO tTraining = null;

        var jobs = App.ProxyMgr.JobProxy.Jobs;
        foreach (KeyValuePair<string, JobVO> pair in jobs)
        {
            JobVO job = pair.Value;

            if (curTroopStat != null
                && job.Type == JobVO.JobType.Training
                && job.TrainingArgs.type == curTroopStat.troop_name
                && job.TrainingArgs.level == curTroopStat.troop_level)
            {
                tTraining = job;
                break;
            }
        }

        return tTraining;
    }

    public void UpdateLabelButton()
    {
        // Count owned for the selected name and level, shown after the coloured "own" caption.
        ulong owned = App.ProxyMgr.TroopProxy.GetOwnedTroopCount(TroopProxy.TroopNameToType(curTroopStat.troop_name), curTroopStat.troop_level);

        lblTroopName.text = DI18n.T("troop." + curTroopStat.troop_name + "_" + curTroopStat.troop_level + ".name");
        lblOwnedCount.text = Utils.ToHtmlColor(lblOwnedColor) + DI18n.T("dialog.troop_own")
            + " " + Utils.ToHtmlColor(lblOwnedValueColor) + owned;
    }

    /// <summary>
    /// Shows one of three panels. jobInfo appears when the troop is trainable and already has a
    /// job. reqInfo appears when requirements fail or the capacity limit is zero. trainingInfo
    /// appears otherwise. The check asks about a count of 1.
    /// </summary>
    public void UpdateTrainingAndJobInfo()
    {
        RequirementProxy.CheckResult chkResult = App.ProxyMgr.RequirementProxy.CheckTrainingReq(curTroopStat.troop_name, curTroopStat.troop_level, 1);

        bool requirementMet = chkResult.isOkExceptResource;

        JobVO curTroopTrainingJob = IsCurTroopTraining();

        if (requirementMet)
        {
            if (curTroopTrainingJob != null)
            {
                //training is already in the job list, show the job info
                reqInfo.SetActive(false);
                trainingInfo.SetActive(false);
                jobInfo.SetActive(true);

                string trainTroopName = curTroopTrainingJob.TrainingArgs.type;
                int trainTroopLevel = curTroopTrainingJob.TrainingArgs.level;

                // Remaining time is the job's end time minus the current server time.
                ulong leftTime = curTroopTrainingJob.EndTime - App.ProxyMgr.ApplicationProxy.CurrentServerTime;

                StartJob(trainTroopName, trainTroopLevel);
                UpdateJob(trainTroopName, trainTroopLevel, App.ProxyMgr.JobProxy.GetInstantFinishRuby(curTroopTrainingJob.JobID),
                    (long)leftTime, curTroopTrainingJob.Duration);
            }
            else
            {
                // A zero limit means not even one unit fits, so only the capacity hint is shown.
                if (App.ProxyMgr.TroopProxy.GetMaxCanTrainingTroopIgnoreFood(curTroopStat) == 0)
                {
                    reqInfo.SetActive(true);
                    trainingInfo.SetActive(false);
                    jobInfo.SetActive(false);

                    reqItem0.gameObject.SetActive(true);
                    reqItem0.SetData(DI18n.T("dialog.train.capacity_limit_hint"), false);
                    reqItem1.gameObject.SetActive(false);
                    reqItem1.SetData(string.Empty, false);
                }
                else
                {
                    reqInfo.SetActive(false);
                    trainingInfo.SetActive(true);
                    jobInfo.SetActive(false);
                }
            }
        }
        else
        {
            //troop can't be trained, show the requirements
            reqInfo.SetActive(true);
            trainingInfo.SetActive(false);
            jobInfo.SetActive(false);

            // Requirement rows fill in order: a building dependency takes reqItem0, and a research
            // dependency takes whichever row is still free.
            TroopTrainingRequirementItem requirementItem = reqItem0;
            reqItem0.gameObject.SetActive(false);
            reqItem1.gameObject.SetActive(false);

            RequirementProxy.CheckResult.DependencyStatus bDepData = chkResult.GetDependency(RequirementProxy.Dependency.DepType.BUILDING);
            RequirementProxy.CheckResult.DependencyStatus rDepData = chkResult.GetDependency(RequirementProxy.Dependency.DepType.RESEARCH);

            if (bDepData != null)
            {
                requirementItem.gameObject.SetActive(true);
                requirementItem.SetData(GetBuildingDepDesc(bDepData), bDepData.isOk);

                requirementItem = reqItem1;
            }

            if (rDepData != null)
            {
                requirementItem.gameObject.SetActive(true);
                requirementItem.SetData(GetResearchDepDesc(rDepData), rDepData.isOk);
            }

            lblOwnedCount.text = Utils.ToHtmlColor(lblOwnedColor) + DI18n.T("common.locked");
        }
    }

    private string GetBuildingDepDesc(RequirementProxy.CheckResult.DependencyStatus dep)
    {
        // e.g. a level-5 dependency produces the localised building name followed by " Lv.5".
        return DI18n.T(("building." + dep.dependency.name + ".name")) + " Lv." + dep.dependency.value;
    }

    private string GetResearchDepDesc(RequirementProxy.CheckResult.DependencyStatus dep)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("research_name", DI18n.T("research." + dep.dependency.name + ".name"));
        data.Add("research.lv", dep.dependency.value.ToString());
        return DI18n.T("common.require_research", data);
    }

    /// <summary>
    /// Recomputes the count limits for the current troop. When the user picked the level, the count
    /// resets to the trainable maximum, or to 1 when nothing can be trained. Otherwise the current
    /// count is kept and only re-displayed.
    /// </summary>
    public void UdpdateScrollBarInfo(bool userClickTrigger)
    {
        TroopProxy.TroopType troopType = TroopProxy.TroopNameToType(curTroopStat.troop_name);

        Dictionary<int, ulong> tTroopProduction = App.ProxyMgr.TroopProxy.LevelDic(troopType);

        ulong production = tTroopProduction[curTroopStat.troop_level];

        int maxCanTrainingTroopWithRes = App.ProxyMgr.TroopProxy.GetMaxCanTrainingTroopIgnoreFood(curTroopStat);
         
        int maxCanTrainingTroop = (int)Mathf.Min(App.ProxyMgr.TroopProxy.
            GetAvailableTroopTrainingCount(curTroopStat), maxCanTrainingTroopWithRes);

        _maxCount = maxCanTrainingTroopWithRes;

        _defaultCount = maxCanTrainingTroop;

        if (userClickTrigger)
        {
            _trainingCount = maxCanTrainingTroop > 0 ? maxCanTrainingTroop : 1;
        }

        _ownedRuby = App.ProxyMgr.PlayerProxy.player.gold;

        RefreshTrainingCount();
    }

    /// <summary>
    /// Hides every category's training marker, then shows it again for each troop type that has a
    /// training job. Job types are parsed case-insensitively.
    /// </summary>
    public void UpdateCategory()
    {
        foreach (KeyValuePair<TroopProxy.TroopType, CategoryItem> kp in _categoryItems)
        {
            kp.Value.sprTraining.gameObject.SetActive(false);
        }

        foreach (KeyValuePair<string, JobVO> pair in App.ProxyMgr.JobProxy.Jobs)
        {
            JobVO job = pair.Value;

            if (job.Type == JobVO.JobType.Training)
            {
                TroopProxy.TroopType tType = (TroopProxy.TroopType)Enum.Parse(typeof(TroopProxy.TroopType), job.TrainingArgs.type, true);
                _categoryItems[tType].sprTraining.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Refreshes every panel for curTroopStat, which must already be set. Each step reads state
    /// written by selection, and the count limits are set before RefreshTrainingCount runs.
    /// </summary>
    public void UpdateSelectAll(bool userClickTrigger = true)
    {
        UpdateTextAndGraphFields();
        UpdateTrainingAndJobInfo();
        UpdateLabelButton();
        UdpdateScrollBarInfo(userClickTrigger);
        UpdateCategory();
    }

    private void LevelSelectHandler(GameObject centeredObject)
    {
        TroopUnit tu = centeredObject.GetComponent<TroopUnit>();
        // The centred unit's name and level select the matching stats row. The first match becomes
        // the current selection.
        List<GDSKit.troop_stats> tlist = troop_stats.Find(ts => ts.troop_name == tu.troopName && ts.troop_level == tu.lv);
        curTroopStat = tlist[0];
        Utils.Assert(curTroopStat != null, string.Empty);

        UpdateSelectAll(true);
    }

    public delegate void OnLevelSelectHandler(string troopName, int level);

    private void SetTrainingCount()
    {
        // The slider's 0..1 range is mapped onto 1.._maxCount and truncated; e.g. _maxCount 11 at
        // value 0.55 gives 1 + 10 × 0.55 = 6.5, so 6.
        _trainingCount = (int)(1 + (_maxCount - 1) * sldTrainingCount.value);

        RefreshUIDependOnTrainingCount(_trainingCount <= _defaultCount);
    }

    /// <summary>
    /// True while code sets the slider, so OnSliderValueChanged does not recompute the count from
    /// the slider position.
    /// </summary>
    private bool _valueChangedInCode = false;

    private void RefreshUIDependOnTrainingCount(bool isOK = true)
    {
        // During AppEnv.IsFTE with infantry selected, the count is fixed at 6 and the slider at
        // its midpoint.
        if (AppEnv.IsFTE && curTroopStat != null && TroopProxy.TroopNameToType(curTroopStat.troop_name) == TroopProxy.TroopType.Infantry)
        {
            _trainingCount = 6;
            sldTrainingCount.value = 0.5f;
        }

        lblTrainingCount.text = _trainingCount.ToString();

        int rubyRequired = 0;

        if (curTroopStat != null)
        {
            sprMark.spriteName = "com_icon_" + (isOK ? "true" : "false");
            sprMark.color = isOK ? yesColor : noColor;

            // Food cost and time scale linearly with the count.
            lblCost.text = (curTroopStat.need_food * _trainingCount).ToString();

            int tTime = curTroopStat.need_time * _trainingCount;
            double buff = App.ProxyMgr.BuffDataProxy.GetBuff("train_troop");

            // Time is reduced by the "train_troop" buff, divided by 1000 and rounded up, never
            // below 1. E.g. need_time 3000 × 4 units = 12000; with buff 0.5 that is 8000 / 1000 =
            // 8.
            lblTime.text = TimeFormatter.FormatH2M2S2Trim(Mathf.Max((int)Math.Ceiling(tTime / (1 + buff) / 1000), 1));
            rubyRequired = App.ProxyMgr.TroopProxy.GetInstantTrainRuby(curTroopStat, (ulong)_trainingCount);
            lblRuby.text = rubyRequired.ToString();
        }

        // Counts above _defaultCount can be shown on the slider but cannot be trained.
        btnTrain.isEnabled = _trainingCount <= _defaultCount;
    }

    public void OnSliderValueChanged()
    {
        if (!_valueChangedInCode)
        {
            SetTrainingCount();
        }
    }

    public delegate void TrainingHandler(GDSKit.troop_stats troopStat, int count);

    public void OnTrainClick()
    {
        // The count passed on is read back from the label that RefreshUIDependOnTrainingCount
        // wrote.
        _trainingCount = Convert.ToInt32(lblTrainingCount.text);

        if (trainingHdl != null)
        {
            trainingHdl(curTroopStat, _trainingCount);
        }
    }

    public void OnInstantTrainClick()
    {
        // Nothing happens when the player lacks the gold for the ruby cost of the current count.
        int cost = App.ProxyMgr.TroopProxy.GetInstantTrainRuby(curTroopStat, (ulong)_trainingCount);

        if (!App.ProxyMgr.PlayerProxy.IsEnoughGold(cost))
        {
            return;
        }

        _trainingCount = Convert.ToInt32(lblTrainingCount.text);

        if (instantTrainingHdl != null)
        {
            instantTrainingHdl(curTroopStat, _trainingCount);
        }
    }

    public void OnSubstractClick()
    {
        // Count never goes below 1.
        if (_trainingCount > 1)
        {
            _trainingCount--;
            RefreshTrainingCount();
        }
    }

    public void OnAddClick()
    {
        // Count never goes above _maxCount.
        if (_trainingCount < _maxCount)
        {
            _trainingCount++;
            RefreshTrainingCount();
        }
    }

    private void RefreshTrainingCount()
    {
        // The slider is set to count / _maxCount; e.g. 6 of 11 gives about 0.545. The guard stops
        // that value from being mapped back through SetTrainingCount.
        _valueChangedInCode = true;
        sldTrainingCount.value = (float)_trainingCount / _maxCount;
        _valueChangedInCode = false;

        RefreshUIDependOnTrainingCount(_trainingCount <= _defaultCount);
    }

    //jobs start or finish
    public void EnableTrainButton(bool val)
    {
        btnTrain.isEnabled = val;
        btnInstant.isEnabled = val;
    }

    /// <summary>
    /// Job progress and the training controls are never shown together.
    /// </summary>
    private void EnableJobInfo(bool val)
    {
        jobInfo.SetActive(val);
        trainingInfo.SetActive(!val);
    }

    public void StartJob(string troopName, int level)
    {
        // The category marker is always set. The panel switches only when the job belongs to the
        // selected name and level.
        TroopProxy.TroopType tType = (TroopProxy.TroopType)Enum.Parse(typeof(TroopProxy.TroopType), troopName, true);

        _categoryItems[tType].sprTraining.gameObject.SetActive(true);

        if (curTroopStat != null && curTroopStat.troop_name == troopName && curTroopStat.troop_level == level)
        {
            EnableJobInfo(true);
        }
    }

    public void UpdateJob(string troopName, int level, int gold,
        long leftTime, long dur)
    {
        // Updates only when the job matches the selection. A negative remaining time shows an
        // empty bar and "--".
        if (curTroopStat != null && curTroopStat.troop_name == troopName && curTroopStat.troop_level == level)
        {
            if (leftTime < 0)
            {
                pbJob.value = 0;
                lblTimeRemain.text = "--";
            }
            else
            {
                // Equals leftTime / dur, so the bar empties as the job runs; e.g. dur 100 with 25
                // left gives 0.25.
                pbJob.value = 1 - (dur - leftTime) / (float)dur;
                lblTimeRemain.text = TimeFormatter.FormatH2M2S2Trim((int)leftTime);
            }
        }
    }

    public void RmvJob(string troopName, int level)
    {
        // Clears the category marker. The training controls come back only when the finished job
        // matches the selection.
        TroopProxy.TroopType tType = (TroopProxy.TroopType)Enum.Parse(typeof(TroopProxy.TroopType), troopName, true);

        _categoryItems[tType].sprTraining.gameObject.SetActive(false);

        if (curTroopStat != null && curTroopStat.troop_name == troopName && curTroopStat.troop_level == level)
        {
            EnableJobInfo(false);
        }
    }

    public void OnSpeedUpClick()
    {
        onSpeedUpHandler();
    }

    // troop owned list

    public void SetStatsData(List<TroopVO> list, int ownCount, int limit, int inTeamTroop)
    {
        // The list is copied into _troops, which the list view callbacks read.
        _troops.Clear();
        _troops.AddRange(list);

        troopList.ReloadData();

        // Shows "owned / limit" with separate colours for each part.
        lblTotalTroopCount.text = Utils.ToHtmlColor(ownColor)
            + UILabel.FormateNumberText(ownCount.ToString(), UILabel.NumShowType.Full)
            + Utils.ToHtmlColor(ownLimitColor) + " / " + UILabel.FormateNumberText(limit.ToString(), UILabel.NumShowType.Full);

        lblInTeamTroopCount.text = UILabel.FormateNumberText(inTeamTroop.ToString(), UILabel.NumShowType.Full);
    }

    /// <summary>
    /// Connects the owned-troop ListView to the pool and the _troops data below.
    /// </summary>
    private void InitTroopStatsListView()
    {
        troopList.getItemHandler = GetItem;
        troopList.returnItemHandler = ReturnItem;
        troopList.getItemCountHandler = GetItemCount;
        troopList.getItemHeightHandler = GetItemHeight;
        troopList.updateItemDataHandler = UpdateItemData;
    }

    private string GetBuildingMenuIco(troop_stats troop)
    {
        return "icon_" + troop.troop_name;
    }

    private string GetBuildingMenuDesc(troop_stats troop)
    {
        return DI18n.T("common." + troop.troop_name);
    }

    public override IEnumerator BeforeRemove()
    {
        yield return base.BeforeRemove();

        // After the base removal step, any running animations of the TroopTrainingContent kind are
        // interrupted.
        yield return App.UIAnimMgr.InterruptAllOfKind(UIAnimTask.UIAnimType.TroopTrainingContent);
    }

    // pool
    private Queue<GameObject> _pool = new Queue<GameObject>();
    private List<TroopVO> _troops = new List<TroopVO>();

    /// <summary>
    /// Reuses a pooled item when one is available, otherwise instantiates a new one. Either way the
    /// item is returned active.
    /// </summary>
    private GameObject GetItem(int index)
    {
        GameObject item = null;
        if (_pool.Count > 0)
        {
            item = _pool.Dequeue();
        }
        else
        {
            item = GameObject.Instantiate(troopOverviewItemTemp);
        }
        item.SetActive(true);
        return item;
    }

    private void ReturnItem(GameObject item, int index)
    {
        // Returned rows are deactivated and queued for GetItem to reuse.
        item.SetActive(false);
        _pool.Enqueue(item);

        TroopOverviewItem tItem = item.GetComponent<TroopOverviewItem>();
    }

    private int GetItemCount()
    {
        if (_troops != null)
        {
            return _troops.Count;
        }
        return 0;
    }

    private float GetItemHeight(int index)
    {
        return statItemHeight;
    }

    private void UpdateItemData(GameObject item, int index)
    {
        TroopOverviewItem tItem = item.GetComponent<TroopOverviewItem>();
        tItem.SetData(_troops[index]);
    }
}

/*
 * Hosts a tabbed equipment dialog with three panels (equipment list, fragments, smelting) plus two
 * detail panels, a main one and a comparison one, built from the same prefab. SwitchState decides
 * which panels are visible and records currentState. The public refresh methods read currentState
 * to route new data to the visible panel. SourceType picks the starting panel and decides what
 * closing does from the smelt panel. Update polls the smelt and compose animation flags to drive a
 * hit mask and a one-shot end-of-animation callback. Init must run before every other member,
 * because it wires all callbacks and creates the detail views.
 */
using UnityEngine;
using proto_structs;

public class EquipmentDialog : GUIDialog 
{
    /// <summary>
    /// Identifies the visible panel; SwitchState is the only place that assigns currentState.
    /// </summary>
    public enum State
    {
        Equipment = 0,
        Fragment = 1,
        Smelt = 2,
    }

    /// <summary>
    /// Records where the dialog was opened from; SetSource uses it to pick the first panel, and
    /// OnClose uses it to choose between returning to the list and reopening the general view.
    /// </summary>
    public enum SourceType
    {
        FromSmith = 0,
        FromGeneral = 1,
    }

    /// <summary>
    /// One-shot hook: Update invokes it when the hit mask turns off, then sets it to null so it
    /// never fires twice.
    /// </summary>
    public System.Action CallbackAnimEnds;

    public GameObject hitMask;
    /// <summary>
    /// Last value pushed to hitMask, so Update only touches the mask when the combined animation
    /// state changes.
    /// </summary>
    bool showHitMask = false;

    public UILabel labelTitle;

    public UIButton buttonClose;

    public Transform transToggles;
    public UIToggle toggleEquipment;
    public UIToggle toggleFragment;

    public EquipmentListView listView;
    public EquipmentSmeltView smeltView;
    public EquipmentFragmentView fragmentView;

    public Transform transDetailParent;
    /// <summary>
    /// Created in Init's load callback and shown next to the list or smelt panel; it is the only
    /// detail view whose smelt button opens the smelt panel.
    /// </summary>
    EquipmentDetail detailView;
    public Transform transDetailCompareParent;
    EquipmentDetail detailCompareView;

    public UISprite spriteFragmentNotify;

    public GameObject goNPC;

    /// <summary>
    /// Id of the equipment being smelted; set by OnOpenSmelt or by SetEquipmentListData when an id
    /// is passed.
    /// </summary>
    string currentID;
    State currentState;
    SourceType sourceType;
    string sourceGeneralId;
    bool isSmelting = false;

    EquipmentProxy proxy;

    /// <summary>
    /// Wires button handlers and sub-view callbacks, initialises each sub-view, then instantiates
    /// the EquipmentDetail prefab twice; a load failure is rethrown as a UnityException.
    /// </summary>
    public void Init()
    {
        UILocalizer.LocalizeByName(transform);
        proxy = App.ProxyMgr.EquipmentProxy;
        //装备弹窗
        UIEventListener.Get(buttonClose.gameObject).onClick = OnClose;
        UIEventListener.Get(toggleEquipment.gameObject).onClick = OnEquipment;
        UIEventListener.Get(toggleFragment.gameObject).onClick = OnFragment;
        // Colours the equipment toggle as active to match the list panel that opens by default.
        Utils.SetToggleColor("toggleEquipment",new UIToggle[]{ toggleEquipment ,toggleFragment});
        goNPC.SetActive(true);

        //装备列表页
        listView.CallbackSelect = OnSelectEquipment;
        listView.Init();

        //淬炼页
        smeltView.CallbackSelectMaterial = OnSelectMaterial;
        smeltView.CallbackCompare = OnShowCompareEquipment;
        smeltView.Init();

        //装备碎片
        fragmentView.Init();

        //装备详情
        App.ResMgr.Load<GameObject>("EquipmentDetail", 
            (prefab) =>
        {
            var go = GameObject.Instantiate(prefab) as GameObject;
            detailView = go.GetComponent<EquipmentDetail>();
            Utils.AddChildAndReset(transDetailParent.gameObject,detailView.gameObject,true,true);
            detailView.CallbackSmelt = OnOpenSmelt;
            detailView.Init();
            detailView.gameObject.SetActive(false);

            // The second instance becomes the comparison view; it gets no CallbackSmelt, so only
            // the main detail view can open smelting.
            go = GameObject.Instantiate(prefab) as GameObject;
            detailCompareView = go.GetComponent<EquipmentDetail>();        
            Utils.AddChildAndReset(transDetailCompareParent.gameObject, detailCompareView.gameObject, true, true);      
            detailCompareView.Init();
            detailCompareView.gameObject.SetActive(false);
        },
            (error) =>
        {
            throw new UnityEngine.UnityException(error);
        }
        );
        if (AppEnv.IsTriggerFTE)
        {
            FTEMask.AddTrigger("EquipmentGotoSmelt", detailView.buttonSmelt.gameObject);
        }
    }

    /// <summary>
    /// Refreshes the visible panel after equipment data changes. A null equipID keeps the current
    /// smelt target. While a smelt animation is running, the effect is played instead of reloading
    /// the smelt panel, and the fragment badge is updated in every state.
    /// </summary>
    public void SetEquipmentListData(string equipID = null)
    {
        switch (currentState)
        {
            case State.Equipment:
                listView.SetData();
                break;
            case State.Fragment:
                fragmentView.SetData();
                break;
            case State.Smelt:
                if (equipID != null)
                {
                    currentID = equipID;
                }
                if (smeltView.IsSmelting)
                {
                    smeltView.PlaySmeltEffect(currentID);
                }
                else
                {
                    smeltView.SetData(currentID);
                }
                break;
        }
        UpdateNotify();
    }

    /// <summary>
    /// Only the fragment panel reacts: it plays the compose effect, and that effect reloads the
    /// panel after it finishes.
    /// </summary>
    public void SetFragmentListData()
    {
        switch (currentState)
        {
            case State.Fragment:
                fragmentView.PlayComposeEffect();
                break;
        }
        UpdateNotify();
    }

    /// <summary>
    /// In list state it reloads the list and shows the given equipment in the detail view; in smelt
    /// state it only calls UpdateSmeltState with false; in fragment state it does nothing.
    /// </summary>
    public void SetInfoData(Equipment equipment)
    {
        switch (currentState)
        {
            case State.Equipment:
                listView.SetData();
                detailView.SetData(equipment,
                                   EquipmentDetail.ShowType.NoEquipCtrl,
                                   EquipmentDetail.BackGroundType.Two,
                                   0,
                                   false);
                break;
            case State.Fragment:
                break;
            case State.Smelt:
                smeltView.UpdateSmeltState(false);
                break;
        }
    }

    /// <summary>
    /// Forwards disposal to every sub-view, including both detail views created in Init.
    /// </summary>
    public void Dispose()
    {
        listView.Dispose();
        smeltView.Dispose();
        fragmentView.Dispose();
        detailView.Dispose();
        detailCompareView.Dispose();
    }

    /// <summary>
    /// Polls every frame. The mask is on while either a smelt or a compose animation runs. For
    /// example, when smelting starts the mask turns on; when the flag clears, the mask turns off
    /// and CallbackAnimEnds runs once.
    /// </summary>
    void Update()
    {
        bool tempHit = smeltView.IsSmelting || fragmentView.IsComposing;
        if (tempHit != showHitMask)
        {
            hitMask.SetActive(tempHit);
            showHitMask = tempHit;
            if (!showHitMask && CallbackAnimEnds != null)
            {
                CallbackAnimEnds();
                CallbackAnimEnds = null;
            }
        }
    }

    /// <summary>
    /// From smelt opened via the smith, it returns to the list without closing. From smelt opened
    /// via a general, it closes and then reopens the general view for sourceGeneralId. In every
    /// other state it simply closes.
    /// </summary>
    void OnClose(GameObject go)
    {
        if(currentState == State.Smelt)
        {
            if(sourceType == SourceType.FromSmith)
            {
                SwitchState(State.Equipment);
                listView.SetData();
            }
            else
            {
                CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore, () =>
                {                    
                    // Builds the tuple handed to the general view: a fixed key, the stored general
                    // id, and a false flag in the argument array.
                    Tupple<string, string, string> tupple = new Tupple<string, string, string>();
                    tupple.Item1 = "general_equipment";
                    tupple.Item2 = sourceGeneralId;
                    App.GUIMgr.MainChrome.OpenEventMenu(new object[]{GUIViewId.GeneralView, tupple, false});
                });
            }
        }
        else
        {
            CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore, null);
        }        
        // Runs on every close path, including the one that only goes back to the list.
        proxy.SaveNewFlags();
    }

    void OnEquipment(GameObject go)
    {
        Utils.SetToggleColor("toggleEquipment",new UIToggle[]{ toggleEquipment ,toggleFragment});
        SwitchState(State.Equipment);
        listView.SetData();
    }

    void OnFragment(GameObject go)
    {
        Utils.SetToggleColor("toggleFragment",new UIToggle[]{ toggleEquipment ,toggleFragment});
        SwitchState(State.Fragment);
        fragmentView.SetData();
    }

    /// <summary>
    /// Only toggles visibility and the title; no panel data is loaded, so callers call the panel's
    /// SetData afterwards. In list and fragment states the detail view starts hidden until a
    /// selection is made; in smelt state the tab toggles are hidden and the title is empty. The
    /// comparison view is left untouched.
    /// </summary>
    public void SwitchState(State state)
    {
        switch (state)
        {
            case State.Equipment:
                transToggles.gameObject.SetActive(true);
                listView.gameObject.SetActive(true);
                detailView.gameObject.SetActive(false);
                fragmentView.gameObject.SetActive(false);
                smeltView.gameObject.SetActive(false);
                labelTitle.text = DI18n.T("button.equipment_library");//"装备库";
                break;
            case State.Fragment:
                transToggles.gameObject.SetActive(true);
                listView.gameObject.SetActive(false);
                detailView.gameObject.SetActive(false);
                fragmentView.gameObject.SetActive(true);
                smeltView.gameObject.SetActive(false);
                labelTitle.text = DI18n.T("button.equipment_pieces");//"装备碎片";
                break;
            case State.Smelt:
                transToggles.gameObject.SetActive(false);
                listView.gameObject.SetActive(false);
                detailView.gameObject.SetActive(true);
                fragmentView.gameObject.SetActive(false);
                smeltView.gameObject.SetActive(true);
                labelTitle.text = "";
                break;
        }
        // Set after the visibility changes, so routing in the refresh methods follows the panel
        // now shown.
        currentState = state;
    }

    /// <summary>
    /// Picks the starting panel: the smith opens the list, a general opens straight into smelting.
    /// </summary>
    public void SetSource(SourceType source)
    {
        sourceType = source;
        switch (sourceType)
        {
            case SourceType.FromSmith:
                SwitchState(State.Equipment);
                break;
            case SourceType.FromGeneral:
                SwitchState(State.Smelt);
                break;
        }
    }

    /// <summary>
    /// Stored only for OnClose, which passes it back when returning to the general view.
    /// </summary>
    public void SetSourceGeneralId(string generalId)
    {
        sourceGeneralId = generalId;
    }

    /// <summary>
    /// Selection callback from the list; a null selection hides the detail view.
    /// </summary>
    void OnSelectEquipment(Equipment equipment)
    {
        if (equipment != null)
        {
            detailView.SetData(equipment,
                               EquipmentDetail.ShowType.NoEquipCtrl,
                               EquipmentDetail.BackGroundType.Two,
                               0,
                               false);
            detailView.gameObject.SetActive(true);
        }
        else
        {
            detailView.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the material chosen in the smelt panel with lock-only controls, forwarding the target
    /// level and the rise-star flag to the detail view.
    /// </summary>
    void OnSelectMaterial(proto_structs.Equipment equipment, int aimLevel, bool mustRiseStar)
    {
        detailView.SetData(equipment,
                           EquipmentDetail.ShowType.OnlyLock,
                           EquipmentDetail.BackGroundType.Two,
                           aimLevel,
                           mustRiseStar);
        detailView.gameObject.SetActive(true);
    }

    /// <summary>
    /// Invoked by the detail view's smelt button; a null equipment is ignored, so the panel never
    /// switches without a target.
    /// </summary>
    void OnOpenSmelt(Equipment equipment)
    {
        if (equipment != null)
        {
            currentID = equipment.id;
            SwitchState(State.Smelt);
            smeltView.SetData(currentID);
        }
    }

    /// <summary>
    /// Visibility follows show; the data is only refreshed when the view is being shown.
    /// </summary>
    void OnShowCompareEquipment(Equipment equipment, bool show)
    {
        detailCompareView.gameObject.SetActive(show);
        if (show)
        {
            detailCompareView.SetData(equipment,
                                      EquipmentDetail.ShowType.OnlyLock,
                                      EquipmentDetail.BackGroundType.One,
                                      0,
                                      false);
        }
    }

    /// <summary>
    /// Counts that arrive outside the smelt state are dropped.
    /// </summary>
    public void SetLuckyStoneCount(int count)
    {
        if (currentState == State.Smelt)
        {
            smeltView.UpdateLuckyStoneCount(count);
        }
    }

    /// <summary>
    /// The badge on the fragment tab mirrors the proxy's fragment notify check.
    /// </summary>
    public void UpdateNotify()
    {
        spriteFragmentNotify.gameObject.SetActive(proxy.HasFragmentNotify());
    }
}

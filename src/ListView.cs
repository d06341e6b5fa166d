/*
 * Shows mass marches in one dialog with two modes: a list of marches, and a detail view of one
 * march with its members. MassListDialog feeds two ListView instances through handler delegates
 * and reuses row objects through queues. It also keeps every row it creates in a list so that rows
 * can be refreshed and disposed. Selecting a list row runs InitInfo then SetInfoData, and folding
 * runs InitList then SetListData. While a view has data, one coroutine refreshes the progress of
 * the visible rows every half second. MassInfoListItem draws one member row and masks identity
 * fields when the visibility flags say so.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One member row in the detail view. Init must run once before SetData, and SetData must run
/// before UpdateProgress has anything to draw.
/// </summary>
public class MassInfoListItem : MonoBehaviour
{
    // Callbacks
    public System.Action<proto_structs.MassMarchMember> CallbackCheck;
    public System.Action<proto_structs.MassMarchMember> CallbackDetail;

    // Components
    public UISprite spritePortrait;
    public UISprite spritePortraitUnknown;
    public UISprite spriteRealm;
    public UILabel labelLevel;
    public UILabel labelName;
    public UILabel labelPower;
    public UIButton buttonDetail;
    public UILabel labelArrived;
    public UIProgressBar progressRally;
    public UISprite progressForeground;
    public UILabel labelProgress;
    public UIButton buttonCheck;

	// DataModel
	private proto_structs.MassMarchMember memberInfo;
    private CityProxy cityProxy;
    /// <summary>
    /// Kept from SetData so the periodic UpdateProgress knows whether to show the real remaining
    /// time or a masked placeholder.
    /// </summary>
    private bool showNotMassSimpleInfo;

    /// <summary>
    /// Wires both buttons and clears the check button's label. SetData later fills that label, but
    /// only for the two member statuses that also make the button visible.
    /// </summary>
    public void Init()
    {
        cityProxy = App.ProxyMgr.CityProxy;

        labelArrived.text = DI18n.T("dialog.mass.arrived");
        buttonCheck.GetComponentInChildren<UILabel>().text = string.Empty;

        UIEventListener.Get(buttonCheck.gameObject).onClick = OnCheckClick;
        UIEventListener.Get(buttonDetail.gameObject).onClick = OnDetailClick;
    }

    public void SetData(proto_structs.MassMarchMember memberInfo, proto_structs.MarchInfo currentMarchInfo, bool showMassSimpleInfo, bool showNotMassSimpleInfo)
    {
        this.memberInfo = memberInfo;
        this.showNotMassSimpleInfo = showNotMassSimpleInfo;

        spriteRealm.spriteName = PlayerInfoProxy.GetCampSmallIcon(memberInfo.playerInfo.rpPlayerInfo.camp);
        // Only MARCH_STATUS_JOIN_MASS counts as still marching toward the mass. Every other status
        // is drawn as arrived.
        bool marching = memberInfo.marchStatus == proto_structs.MarchStatus.MARCH_STATUS_JOIN_MASS;
        bool waiting = memberInfo.marchStatus == proto_structs.MarchStatus.MARCH_STATUS_WAIT_MASS;

        // A member still on the way is shown according to showNotMassSimpleInfo. Any other member
        // is shown according to showMassSimpleInfo.
        if (marching)
        {
            SetInfoData(memberInfo, showNotMassSimpleInfo);
        }
        else
        {
            SetInfoData(memberInfo, showMassSimpleInfo);
        }

        // The progress bar and the arrived label are mutually exclusive; exactly one is active for
        // each row.
        progressRally.gameObject.SetActive(marching);
        labelArrived.gameObject.SetActive(!marching);
        
        MassStatus currentStatus = MassUtils.GetMassStatus(currentMarchInfo);
        // The check button appears only on the viewer's own row, and only while the march status
        // is Member_March or Member_Wait. It reads "enterjump" while marching and "recall" while
        // waiting.
        buttonCheck.gameObject.SetActive(MassUtils.MemberIsMe(memberInfo) && (currentStatus == MassStatus.Member_March || currentStatus == MassStatus.Member_Wait));
        UILabel labelCheck = buttonCheck.GetComponentInChildren<UILabel>();
        if (currentStatus == MassStatus.Member_March)
        {
            labelCheck.text = DI18n.T("button.enterjump");
        }
        else if (currentStatus == MassStatus.Member_Wait)
        {
            labelCheck.text = DI18n.T("button.recall");
        }

        // Runs at once so a fresh row shows its time before the next coroutine tick, which can be
        // up to half a second away.
        UpdateProgress();
    }

    /// <summary>
    /// When known is true, the real portrait, level, name and power are shown. Otherwise the
    /// unknown portrait and fixed question-mark placeholders replace them.
    /// </summary>
    private void SetInfoData(proto_structs.MassMarchMember memberInfo, bool known)
    {
        proto_structs.RpPlayerInfo playerInfo = memberInfo.playerInfo.rpPlayerInfo;
        if (known)
        {
            spritePortrait.gameObject.SetActive(true);
            spritePortraitUnknown.gameObject.SetActive(false);

            spritePortrait.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Head, playerInfo.playerIcon);
            labelLevel.text = playerInfo.playerLevel.ToString();
            labelName.text = playerInfo.playerName;
            // Power is taken from the member's march team, not from the player record.
            labelPower.text = memberInfo.marchTeam.power.ToString();
        }
        else
        {
            spritePortrait.gameObject.SetActive(false);
            spritePortraitUnknown.gameObject.SetActive(true);

            labelLevel.text = "??";
            labelName.text = "???";
            labelPower.text = "???";
        }
    }

    /// <summary>
    /// Clears the member and unhooks the buttons. After this, UpdateProgress does nothing until
    /// SetData runs again.
    /// </summary>
    public void Dispose()
    {
        memberInfo = null;

        UIEventListener.Get(buttonCheck.gameObject).onClick = null;
        UIEventListener.Get(buttonDetail.gameObject).onClick = null;
    }

    public void UpdateProgress()
    {
        if (memberInfo != null && memberInfo.marchStatus == proto_structs.MarchStatus.MARCH_STATUS_JOIN_MASS)
        {
            // Runs only for members still joining. Arrived members have no progress bar to update.
            ulong remainTime = MassUtils.GetMarchRemainingTime(memberInfo.jobParams);
            // The remaining time is cast to int for formatting. With showNotMassSimpleInfo false,
            // the text is masked while the bar below still moves.
            labelProgress.text = showNotMassSimpleInfo ? TimeFormatter.FormatH2M2S2Trim((int)remainTime) : "??/??";
            // The bar shows the fraction of time left. For example, 30 left of a 120 duration
            // gives 0.25, so the bar shrinks as the member nears arrival.
            progressRally.value = remainTime * 1f / memberInfo.jobParams.duration;
        }
    }

    private void OnCheckClick(GameObject go)
    {
        CallbackCheck(memberInfo);
    }

    private void OnDetailClick(GameObject go)
    {
        CallbackDetail(memberInfo);
    }
}

/// <summary>
/// Dialog with a list mode and an info mode, switched by InitList and InitInfo. The toggles choose
/// between attack and defense mass types.
/// </summary>
public class MassListDialog : GUIDialog
{
    // Callbacks
    public System.Action<proto_structs.MassMarchType> CallbackSwitchList;
    public System.Action CallbackMassFunction;
    /// <summary>
    /// These two are copied into each info row only when the row is instantiated. They must
    /// therefore be set before the first info rows are created; later reassignment does not reach
    /// existing rows.
    /// </summary>
    public System.Action<proto_structs.MassMarchMember> CallbackMassInfoCheck;
    public System.Action<proto_structs.MassMarchMember> CallbackMassInfoDetail;

    // Components
    [Header("Common")]
    public UILabel labelTitle;
    public UIToggle toggleAttack;
    public UIToggle toggleDefense;
    public UILabel labelNotice;
    public TooltipBtn buttonTooltip;

    public GameObject listPart;

    public ListView massItemListView;
    public MassListItem massItemTemplate;

    public GameObject infoPart;
    public MassListItem topMassItem;
    public UIButton buttonMass;
    public ListView infoItemListView;
    public MassInfoListItem infoItemTemplate;
    public UIButton buttonFold;

    [Header("List")]
    public float LIST_ITEM_HEIGHT = 240f;

    /// <summary>
    /// The queue holds rows the list view has returned, which are inactive and ready for reuse. The
    /// list holds every row ever instantiated and is what the coroutine and Dispose walk.
    /// </summary>
    private Queue<MassListItem> massItemPool = new Queue<MassListItem>();
    private List<MassListItem> massItemList = new List<MassListItem>();

    [Header("Info")]
    public float INFO_ITEM_HEIGHT = 170f;

    private Queue<MassInfoListItem> infoItemPool = new Queue<MassInfoListItem>();
    private List<MassInfoListItem> infoItemList = new List<MassInfoListItem>();
    
    // DataModel
    private bool showAttack;
    private MarchProxy marchProxy;
    /// <summary>
    /// True while the info mode is shown, as set by InitInfo and reset by InitList.
    /// </summary>
    private bool showInfo = false;
    public bool ShowInfo { get { return showInfo; } }
    private proto_structs.MarchInfo currentMarchInfo;
    public proto_structs.MarchInfo CurrentMarchInfo { get { return currentMarchInfo; } }

    /// <summary>
    /// A single cached half-second wait, shared by both refresh coroutines.
    /// </summary>
    private readonly WaitForSeconds UPDATE_DELAY = new WaitForSeconds(0.5f);

    private Coroutine listUpdateCoroutine;
    private Coroutine infoUpdateCoroutine;

    /// <summary>
    /// Call once. It caches the march proxy and hooks the two type toggles.
    /// </summary>
    public void Init()
    {
        marchProxy = App.ProxyMgr.MarchProxy;

        labelTitle.text = DI18n.T("dialog.mass.title");
        toggleAttack.GetComponentInChildren<UILabel>().text = DI18n.T("dialog.mass.lable.mass");
        toggleDefense.GetComponentInChildren<UILabel>().text = DI18n.T("dialog.mass.lable.reinforce");
		buttonTooltip.msg = DI18n.T("hints.mass");

        UIEventListener.Get(toggleAttack.gameObject).onClick = OnToggleAttackClick;
        UIEventListener.Get(toggleDefense.gameObject).onClick = OnToggleDefenseClick;
    }

    /// <summary>
    /// Switches to list mode and installs the list view handlers. The handlers read
    /// marchProxy.MassMarchList at call time, so ReloadData always reflects the proxy's current
    /// list.
    /// </summary>
    public void InitList()
    {
        showInfo = false;
        listPart.SetActive(true);
        infoPart.SetActive(false);

        // The template stays hidden; only its clones are shown as rows.
        massItemTemplate.gameObject.SetActive(false);
        massItemListView.getItemCountHandler = () =>
        {
            return marchProxy.MassMarchList.Count;
        };

        // Reuses a pooled row when one exists. Otherwise it clones the template, hooks OnSelect,
        // runs Init once, and records the clone for refresh and disposal.
        massItemListView.getItemHandler = (index) =>
        {
            MassListItem item = null;
            if (massItemPool.Count > 0)
            {
                item = massItemPool.Dequeue();
            }
            else
            {
                GameObject go = GameObject.Instantiate(massItemTemplate.gameObject) as GameObject;
                item = go.GetComponent<MassListItem>();
                item.CallbackSelect = OnSelect;

                item.Init();
                massItemList.Add(item);
            }
            item.gameObject.SetActive(true);
            return item.gameObject;
        };

        massItemListView.getItemHeightHandler = (index) =>
        {
            return LIST_ITEM_HEIGHT;
        };

        // A returned row is deactivated and pooled but stays in massItemList. Its inactive state
        // is what makes the coroutine skip it.
        massItemListView.returnItemHandler = (go, index) =>
        {
            go.SetActive(false);
            MassListItem item = go.GetComponent<MassListItem>();
            massItemPool.Enqueue(item);
        };

        massItemListView.updateItemDataHandler = (go, index) =>
        {
            MassListItem item = go.GetComponent<MassListItem>();

            // The index comes from the list view and ranges over the same list the count handler
            // reports.
            proto_structs.MarchInfo info = marchProxy.MassMarchList[index];
            item.SetData(info);
        };
    }

    /// <summary>
    /// With no marches, the view is hidden and a notice chosen by showAttack is shown. Otherwise
    /// the view is reloaded and the list refresh coroutine is started.
    /// </summary>
    public void SetListData()
    {
        if (marchProxy.MassMarchList.Count > 0)
        {
            labelNotice.gameObject.SetActive(false);
            massItemListView.gameObject.SetActive(true);
            massItemListView.ReloadData();

            // Stopping first keeps at most one refresh coroutine running at a time.
            StopSlowUpdates();
            listUpdateCoroutine = StartCoroutine(ListSlowUpdate());
        }
        else
        {
            massItemListView.gameObject.SetActive(false);
            labelNotice.gameObject.SetActive(true);
            labelNotice.text = showAttack ? DI18n.T("dialog.mass.lable.mass_nothing") : DI18n.T("dialog.mass.lable.reinforce_nothing");
        }
    }

    /// <summary>
    /// Switches to info mode and installs the member list handlers. The top row and the mass button
    /// stay hidden until SetInfoData has a march to show.
    /// </summary>
    public void InitInfo()
    {
        showInfo = true;
        listPart.SetActive(false);
        infoPart.SetActive(true);

        topMassItem.Init();
        topMassItem.gameObject.SetActive(false);

        buttonMass.gameObject.SetActive(false);
        UIEventListener.Get(buttonMass.gameObject).onClick = OnMassFunctionClick;
        UIEventListener.Get(buttonFold.gameObject).onClick = OnFoldClick;

        infoItemTemplate.gameObject.SetActive(false);
        // Counts the members of currentMarchInfo, so that field must be set before ReloadData.
        // SetInfoData does that.
        infoItemListView.getItemCountHandler = () =>
        {
            return currentMarchInfo.massMarchInfo.memberList.Count;
        };

        // Follows the same pooling pattern as the list rows, but hands the dialog's info callbacks
        // to each new row.
        infoItemListView.getItemHandler = (index) =>
        {
            MassInfoListItem item = null;
            if (infoItemPool.Count > 0)
            {
                item = infoItemPool.Dequeue();
            }
            else
            {
                GameObject go = GameObject.Instantiate(infoItemTemplate.gameObject) as GameObject;
                item = go.GetComponent<MassInfoListItem>();
                item.CallbackCheck = CallbackMassInfoCheck;
                item.CallbackDetail = CallbackMassInfoDetail;

                item.Init();
                infoItemList.Add(item);
            }
            item.gameObject.SetActive(true);
            return item.gameObject;
        };

        infoItemListView.getItemHeightHandler = (index) =>
        {
            return INFO_ITEM_HEIGHT;
        };

        infoItemListView.returnItemHandler = (go, index) =>
        {
            go.SetActive(false);
            MassInfoListItem item = go.GetComponent<MassInfoListItem>();
            infoItemPool.Enqueue(item);
        };

        infoItemListView.updateItemDataHandler = (go, index) =>
        {
            MassInfoListItem item = go.GetComponent<MassInfoListItem>();

            proto_structs.MassMarchMember info = currentMarchInfo.massMarchInfo.memberList[index];

            CityProxy cityProxy = App.ProxyMgr.CityProxy;
            // For a march that is not an opponent's, everything is shown. For an opponent's march,
            // each flag depends on CheckMassDisplayLevel with the target's sentry level and the
            // given display option.
            bool showMassSimpleInfo = !MassUtils.IsOpponentMarch(currentMarchInfo) || cityProxy.CheckMassDisplayLevel(currentMarchInfo.massMarchInfo.targetSentryLvl, CityProxy.MassDisplayOption.MASS_SIMPLE_INFO);
            bool showNotMassSimpleInfo = !MassUtils.IsOpponentMarch(currentMarchInfo) || cityProxy.CheckMassDisplayLevel(currentMarchInfo.massMarchInfo.targetSentryLvl, CityProxy.MassDisplayOption.NOT_MASS_SIMPLE_INFO);
            item.SetData(info, currentMarchInfo, showMassSimpleInfo, showNotMassSimpleInfo);
        };
    }

    /// <summary>
    /// A non-null argument becomes the current march. A null argument means refresh by re-fetching
    /// the current march by id, which requires a march to have been set before. If the march no
    /// longer exists, the dialog folds back to the list.
    /// </summary>
    public void SetInfoData(proto_structs.MarchInfo marchInfo)
    {
        if (marchInfo != null)
        {
            currentMarchInfo = marchInfo;
        }
        else
        {
            currentMarchInfo = marchProxy.GetMassMarchInfo(currentMarchInfo.id);
            if (currentMarchInfo == null)
            {
                OnFoldClick(null);
                return;
            }
        }
        
        buttonMass.gameObject.SetActive(true);
        topMassItem.gameObject.SetActive(true);
        topMassItem.SetData(currentMarchInfo);

        // Resets the button to enabled and white before the switch, because some statuses disable
        // and grey it. Without the reset, a grey state would carry over to the next march shown.
        buttonMass.isEnabled = true;
        buttonMass.title.color = Utils.ParseColorStr("FFFFFF");
        buttonMass.gameObject.SetActive(true);
        UILabel labelMass = buttonMass.GetComponentInChildren<UILabel>();
        MassStatus massStatus = MassUtils.GetMassStatus(currentMarchInfo);
        // Picks the button label from the viewer's role and phase. Statuses not listed keep
        // whatever label text was there before.
        switch (massStatus)
        {
			case MassStatus.Attacker_Wait: labelMass.text = DI18n.T("button.dismiss"); break;
			case MassStatus.Attacker_March: labelMass.text = DI18n.T("button.marching"); break;
			case MassStatus.Attacker_Battle: labelMass.text = DI18n.T("button.fighting"); break;
            case MassStatus.Member_March:
            case MassStatus.Member_Wait: labelMass.text = DI18n.T("button.joinmass"); buttonMass.isEnabled = false; buttonMass.title.color = Utils.ParseColorStr("979797FF"); break;
			case MassStatus.Member_MassMarch: labelMass.text = DI18n.T("button.marching"); break;
			case MassStatus.Member_Battle: labelMass.text = DI18n.T("button.fighting"); break;
			case MassStatus.Defender_Wait:
			case MassStatus.Defender_March:
			case MassStatus.Defender_Battle: labelMass.text = DI18n.T("button.reinforcement"); buttonMass.isEnabled = false; buttonMass.title.color = Utils.ParseColorStr("979797FF"); break;
            case MassStatus.Helper_Wait:
            case MassStatus.Helper_March:
            case MassStatus.Helper_Battle: labelMass.text = DI18n.T("button.reinforcement"); break;
			case MassStatus.Audience_CanJoin: labelMass.text = DI18n.T("button.joinmass"); break;
			case MassStatus.Audience_March: labelMass.text = DI18n.T("button.marching"); break;
			case MassStatus.Audience_Battle: labelMass.text = DI18n.T("button.fighting"); break;
			case MassStatus.Recall: labelMass.text = DI18n.T("button.marching"); break;
        }

        // Reloading rebuilds the rows from the new currentMarchInfo. Then the info refresh
        // coroutine takes over the periodic updates.
        infoItemListView.ReloadData();

        StopSlowUpdates();
        infoUpdateCoroutine = StartCoroutine(InfoSlowUpdate());
    }

    /// <summary>
    /// Sets the mode flag, both toggle states and their colors. It does not reload any data.
    /// </summary>
    public void SelectMassType(proto_structs.MassMarchType massType)
    {
        showAttack = massType == proto_structs.MassMarchType.MASS_MARCH_TYPE_ATTACK;
        toggleAttack.value = massType == proto_structs.MassMarchType.MASS_MARCH_TYPE_ATTACK;
        toggleDefense.value = massType == proto_structs.MassMarchType.MASS_MARCH_TYPE_DEFENSE;

        if (showAttack)
        {
            Utils.SetToggleColor("toggleAttack", toggleAttack, toggleDefense);
        }
        else
        {
            Utils.SetToggleColor("toggleDefense", toggleAttack, toggleDefense);
        }
    }

    /// <summary>
    /// Stops the coroutines, unhooks every button, and disposes every row ever created, pooled ones
    /// included.
    /// </summary>
    public void Dispose()
    {
        StopSlowUpdates();
        
        UIEventListener.Get(toggleAttack.gameObject).onClick = null;
        UIEventListener.Get(toggleDefense.gameObject).onClick = null;

        UIEventListener.Get(buttonMass.gameObject).onClick = null;
        UIEventListener.Get(buttonFold.gameObject).onClick = null;
        
        for (int i = 0; i < massItemList.Count; ++i)
        {
            MassListItem item = massItemList[i];
            item.Dispose();
        }
        massItemList.Clear();

        for (int i = 0; i < infoItemList.Count; ++i)
        {
            MassInfoListItem item = infoItemList[i];
            item.Dispose();
        }
        infoItemList.Clear();
    }

    private void StopSlowUpdates()
    {
        if (listUpdateCoroutine != null)
        {
            StopCoroutine(listUpdateCoroutine);
            listUpdateCoroutine = null;
        }
        if (infoUpdateCoroutine != null)
        {
            StopCoroutine(infoUpdateCoroutine);
            infoUpdateCoroutine = null;
        }
    }

    private void OnMassFunctionClick(GameObject go)
    {
        CallbackMassFunction();
    }

    /// <summary>
    /// InitInfo must come first so the info handlers exist before SetInfoData calls ReloadData.
    /// </summary>
    private void OnSelect(proto_structs.MarchInfo marchInfo)
    {
        InitInfo();
        SetInfoData(marchInfo);
    }

    /// <summary>
    /// Also called by SetInfoData with null when the shown march has disappeared.
    /// </summary>
    private void OnFoldClick(GameObject go)
    {
        InitList();
        SetListData();
    }

    /// <summary>
    /// Rebuilds the list handlers and recolors the toggles, then hands the type to
    /// CallbackSwitchList. SetListData is not called here.
    /// </summary>
    private void OnToggleAttackClick(GameObject go)
    {
        showAttack = true;
        InitList();
        Utils.SetToggleColor("toggleAttack", toggleAttack, toggleDefense);
        CallbackSwitchList(proto_structs.MassMarchType.MASS_MARCH_TYPE_ATTACK);
    }

    private void OnToggleDefenseClick(GameObject go)
    {
        showAttack = false;
        InitList();
        Utils.SetToggleColor("toggleDefense", toggleAttack, toggleDefense);
        CallbackSwitchList(proto_structs.MassMarchType.MASS_MARCH_TYPE_DEFENSE);
    }

    /// <summary>
    /// Runs until it is stopped. It walks every created row but updates only the active ones,
    /// because pooled rows are inactive.
    /// </summary>
    private IEnumerator ListSlowUpdate()
    {
        while (true)
        {
            for (int i = 0; i < massItemList.Count; ++i)
            {
                MassListItem item = massItemList[i];
                if (item.gameObject.activeSelf)
                {
                    item.UpdateProgress();
                }
            }
            yield return UPDATE_DELAY;
        }
    }

    /// <summary>
    /// Also refreshes the top march row each tick, then the active member rows.
    /// </summary>
    private IEnumerator InfoSlowUpdate()
    {
        while (true)
        {
            topMassItem.UpdateProgress();
            for (int i = 0; i < infoItemList.Count; ++i)
            {
                MassInfoListItem item = infoItemList[i];
                if (item.gameObject.activeSelf)
                {
                    item.UpdateProgress();
                }
            }
            yield return UPDATE_DELAY;
        }
    }
}

/*
 * Creates the GUI manager and fills it with the dialog templates, dialogs, views and drag
 * controller listed here, as one startup Task. InitGUIMgr loads the "GUIMgr" prefab
 * asynchronously, instantiates it, keeps it across scene loads and publishes its GUIMgr component
 * through App.GUIMgr, then shows a loading scene switcher and posts GuiMgrInitFinish. Exec reads
 * App.GUIMgr but never sets it, and within this class only InitGUIMgr assigns it, so InitGUIMgr
 * has to have finished first. Exec then registers templates, then dialogs that name those
 * templates by id, then views, then a drag controller for generals. It waits on InitHUD, sets a
 * click-rate limit and posts GuiMgrReInitFinish last.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Both public methods are iterators, so no statement in either runs until the enumerator it
/// returns is advanced by whatever drives it. Each yield hands control back to that driver, and the
/// statements after a yield run only when the enumerator is resumed. InitGUIMgr is not called from
/// Exec, so the two coroutines are started separately and in order.
/// </summary>
public class InitGUITask : Task
{
    /// <summary>
    /// Empty constructor: creating the task loads nothing and touches no global state, and
    /// App.GUIMgr is not read here. All setup is deferred until InitGUIMgr and Exec are iterated.
    /// </summary>
    public InitGUITask()
    {

    }

    /// <summary>
    /// Builds the single manager object that Exec and the rest of the UI code reach through
    /// App.GUIMgr. Because the only assignment to App.GUIMgr comes after the yield below, the
    /// global stays unchanged until the load finishes and the enumerator is resumed past it. If
    /// iteration stops at the yield, nothing after it runs: no instance is made, App.GUIMgr is not
    /// assigned and GuiMgrInitFinish is never posted.
    /// </summary>
    public IEnumerator InitGUIMgr()
    {
        // The loader is a local built with the asset name "GUIMgr". Its go field is read only
        // after Load has been yielded, so the instantiate step sees the loaded prefab rather than
        // a value read before the load was awaited. After this method ends, it keeps no reference
        // to the loader.
        GoLoader GUIMgrLoader = new GoLoader("GUIMgr");
        // load async, loaded -> instantiate
        yield return GUIMgrLoader.Load();
        // Instantiate makes a scene copy of the loaded prefab; the prefab in GUIMgrLoader.go is
        // not used again in this method. The "as GameObject" cast gives null rather than throwing
        // if the result is not a GameObject, and the lines below dereference GUIMgrGo directly.
        GameObject GUIMgrGo = UnityEngine.GameObject.Instantiate(GUIMgrLoader.go) as UnityEngine.GameObject;
        // DontDestroyOnLoad keeps the manager alive when Unity loads another scene. Without it,
        // the manager and every registration Exec makes on it would be destroyed by the first
        // scene change. The call applies to a root object, and GUIMgrGo is one because Instantiate
        // was given no parent.
        UnityEngine.Object.DontDestroyOnLoad(GUIMgrGo);
        // Sets the root to x = 0, y = 0, z = 100. The object has no parent, so this local position
        // is also its world position.
        GUIMgrGo.transform.localPosition = new Vector3(0f, 0f, 100f);
        // GetComponent returns the GUIMgr script on the instantiated root. If the prefab carries
        // no such component, guiMgr is null, so App.GUIMgr becomes null and the calls that follow
        // on it fail.
        GUIMgr guiMgr = GUIMgrGo.GetComponent<GUIMgr>();

        // Publishes the manager globally. This has to happen before Exec runs, because Exec's
        // first statement that touches the manager, RegisterDialogTemplate, goes through
        // App.GUIMgr. The scene-switcher call below uses the local guiMgr, but the log and event
        // steps after it run with the global already set.
        App.GUIMgr = guiMgr;        
       
        //First show a scene switcher
        guiMgr.ShowSceneSwitcher(SceneSwitcher.SceneSwitcherType.GameLoading, false);

		// Records the loading-log step GuiMgrPreInit with a true argument through
		// App.ProxyMgr.LoadingLogProxy. It comes after the manager exists and the scene switcher
		// has been requested, and before the finish event is posted, so the log entry precedes
		// anything that event's handlers do.
		App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.GuiMgrPreInit, true);
        // Posts GuiMgrInitFinish with a null payload as the last step of this coroutine. Listeners
        // therefore run after App.GUIMgr is assigned and the loading switcher is requested, but
        // before any template, dialog or view has been registered. Exec ends with a different
        // event, GuiMgrReInitFinish.
        App.EventMgr.Post(EventId.GuiMgrInitFinish, null);
    }

    /// <summary>
    /// Registers, in order, five dialog templates, the dialog table, the view table and a drag
    /// controller on App.GUIMgr, then awaits InitHUD. Each entry is built from literals and typeof
    /// expressions. The only yield in Exec is the InitHUD one, so all registrations run in the
    /// first advance of the enumerator, with nothing else interleaved. Each dialog registration
    /// builds a new info object and does not reuse it, except playerInfo, whose fields are also
    /// read by eight later registrations.
    /// </summary>
    public override IEnumerator Exec()
    {
        //register all dialog templates
        GUIMgr.GUIDialogTemplateInfo mainPageInfo = new GUIMgr.GUIDialogTemplateInfo();
        // Templates are registered before any dialog that names one of them through templateId.
        // Each template entry carries only an id and a prefab name; the dialog entries below refer
        // to FadeInAndOut, Empty and Blur by id value.
        mainPageInfo.templateId = GUIDialogTemplateId.MainPage;
        mainPageInfo.prefabName = "DialogTemplate_MainPage";
        // Each RegisterDialogTemplate call gets its own GUIDialogTemplateInfo instance, and the
        // local is not touched again after the call. The same pattern of building a fresh object,
        // filling it, then passing it applies to every template and dialog in this method.
        App.GUIMgr.RegisterDialogTemplate(mainPageInfo);

        GUIMgr.GUIDialogTemplateInfo popupInfo = new GUIMgr.GUIDialogTemplateInfo();
        popupInfo.templateId = GUIDialogTemplateId.PopUp;
        popupInfo.prefabName = "DialogTemplate_Popup";
        App.GUIMgr.RegisterDialogTemplate(popupInfo);

        GUIMgr.GUIDialogTemplateInfo fadeinAndOutInfo = new GUIMgr.GUIDialogTemplateInfo();
        fadeinAndOutInfo.templateId = GUIDialogTemplateId.FadeInAndOut;
        fadeinAndOutInfo.prefabName = "DialogTemplate_FadeInAndOut";
        App.GUIMgr.RegisterDialogTemplate(fadeinAndOutInfo);

        GUIMgr.GUIDialogTemplateInfo empty = new GUIMgr.GUIDialogTemplateInfo();
        empty.templateId = GUIDialogTemplateId.Empty;
        empty.prefabName = "DialogTemplate_Empty";
        App.GUIMgr.RegisterDialogTemplate(empty);

        // Blur is the template named by six dialogs below: GeneralDetail, ItemOperation,
        // FragmentDecompose, TroopDismiss, ResourceUse and AllianceStrongHoldTroopDismiss.
        // Removing this registration would leave those six pointing at an id no template was
        // registered under in this method.
        GUIMgr.GUIDialogTemplateInfo blur = new GUIMgr.GUIDialogTemplateInfo();
        blur.templateId = GUIDialogTemplateId.Blur;
        blur.prefabName = "DialogTemplate_Blur";
        App.GUIMgr.RegisterDialogTemplate(blur);

        //register all dialog mediators
        GUIMgr.GUIDialogInfo bookmarkEditDialogInfo = new GUIMgr.GUIDialogInfo();
        // Every dialog entry follows one shape. dialogId is the key the entry is registered under,
        // templateId picks one of the templates above, mediatorType is the Type handed to the
        // manager, prefabName is the prefab's name as a string, and flags such as topOfAll,
        // hasCloseButton, hasMask, waitOption or paramType follow. Fields an entry does not assign
        // keep whatever initial values GUIDialogInfo gives them, which is why entries differ in
        // which flags they set.
        bookmarkEditDialogInfo.dialogId = GUIDialogId.BookmarkEdit;
        bookmarkEditDialogInfo.templateId = GUIDialogTemplateId.FadeInAndOut;
        bookmarkEditDialogInfo.mediatorType = typeof(BookmarkEditMediator);
        bookmarkEditDialogInfo.prefabName = "BookmarkEditView";
        // BookmarkEdit registers System.Object as its parameter type. Other entries name a
        // specific type, assign null, or leave the field unassigned.
        bookmarkEditDialogInfo.paramType = typeof(object);
        App.GUIMgr.RegisterDialog(bookmarkEditDialogInfo);

        // This entry has the same shape as BookmarkEdit: the FadeInAndOut template and object as
        // parameter type. Only the id, mediator and prefab differ.
        GUIMgr.GUIDialogInfo trainingConfirmDialog = new		GUIMgr.GUIDialogInfo();
        trainingConfirmDialog.dialogId = GUIDialogId.TrainingConfirm;
        trainingConfirmDialog.templateId = GUIDialogTemplateId.FadeInAndOut;
        trainingConfirmDialog.mediatorType = typeof(TrainingConfirmMediator);
        trainingConfirmDialog.prefabName = "TrainingConfirmDialog";
        trainingConfirmDialog.paramType = typeof(object);
        App.GUIMgr.RegisterDialog(trainingConfirmDialog);

        GUIMgr.GUIDialogInfo buildingDetailDialog = new GUIMgr.GUIDialogInfo();
        buildingDetailDialog.dialogId = GUIDialogId.BuildingDetail;
        buildingDetailDialog.templateId = GUIDialogTemplateId.FadeInAndOut;
        buildingDetailDialog.mediatorType = typeof(BuildingDetailMediator);
        buildingDetailDialog.prefabName = "BuildingDetailDialog";
        //paramType is to specify the parameter type that the dialog need/accept
        //ShowDialog, HideDialog use this parameter
        buildingDetailDialog.paramType = typeof(Tupple<uint, bool>);
        // typeof on a closed generic yields one exact Type, so the Tupple<uint, bool> registered
        // for BuildingDetail is a different Type from, for example, Tupple<int, bool>. A parameter
        // built with other type arguments carries a Type that differs from this registration.
        App.GUIMgr.RegisterDialog(buildingDetailDialog);

        GUIMgr.GUIDialogInfo squadCenter = new GUIMgr.GUIDialogInfo();
        squadCenter.dialogId = GUIDialogId.SquadCenter;
        squadCenter.templateId = GUIDialogTemplateId.FadeInAndOut;
        squadCenter.mediatorType = typeof(SquadCenterMediator);
        squadCenter.prefabName = "SquadCenterView";
        // SquadCenter uses the same two-argument Tupple generic with both arguments uint, so its
        // Type differs from BuildingDetail's Tupple<uint, bool> even though both pair a uint
        // first.
        squadCenter.paramType = typeof(Tupple<uint, uint>);
        App.GUIMgr.RegisterDialog(squadCenter);


        GUIMgr.GUIDialogInfo instantFinishDialog = new GUIMgr.GUIDialogInfo();
        instantFinishDialog.dialogId = GUIDialogId.InstantFinish;
        instantFinishDialog.templateId = GUIDialogTemplateId.FadeInAndOut;
        instantFinishDialog.mediatorType = typeof(InstantFinishMediator);
        instantFinishDialog.prefabName = "InstantFinishDialog";
        instantFinishDialog.paramType = typeof(string);
		// InstantFinish is the first dialog here to set topOfAll and hasCloseButton, both true.
		// Its parameter type is string.
		instantFinishDialog.topOfAll = true;
		instantFinishDialog.hasCloseButton = true;
        App.GUIMgr.RegisterDialog(instantFinishDialog);


        GUIMgr.GUIDialogInfo confirmDialog = new GUIMgr.GUIDialogInfo();
        confirmDialog.dialogId = GUIDialogId.Confirmation;
		// Confirmation sets waitOption to WaitUntilAllClosed. The only other wait value used in
		// this method is WaitForAnimLockOnly, which only the four alliance boss and monster
		// entries use. Entries that set neither keep GUIDialogInfo's initial waitOption.
		confirmDialog.waitOption = GUIMgr.GUIDialogWaitOption.WaitUntilAllClosed;
        confirmDialog.templateId = GUIDialogTemplateId.FadeInAndOut;
        confirmDialog.mediatorType = typeof(ConfirmationMediator);
        confirmDialog.prefabName = "ConfirmationDialog";
        // paramType is assigned null here, so this entry registers no parameter Type. topOfAll is
        // true and hasCloseButton is false, the same pair of flags used by DoubleConfirm,
        // CommonSpendGold and PlayerOperate below.
        confirmDialog.paramType = null;
        confirmDialog.topOfAll = true;
        confirmDialog.hasCloseButton = false;
        App.GUIMgr.RegisterDialog(confirmDialog);




        GUIMgr.GUIDialogInfo doubleConfirm = new GUIMgr.GUIDialogInfo();
        doubleConfirm.dialogId = GUIDialogId.DoubleConfirm;
        doubleConfirm.templateId = GUIDialogTemplateId.FadeInAndOut;
        // DoubleConfirm pairs the mediator DoubleConfirmMediatorTemp with the prefab
        // DoubleConfirmDialogTemp. Its parameter is a Tupple of a string and a System.Action, so a
        // delegate travels with the dialog's data.
        doubleConfirm.mediatorType = typeof(DoubleConfirmMediatorTemp);
        doubleConfirm.prefabName = "DoubleConfirmDialogTemp";
        doubleConfirm.paramType = typeof(Tupple<string, Action>);
        doubleConfirm.topOfAll = true;
        doubleConfirm.hasCloseButton = false;
        App.GUIMgr.RegisterDialog(doubleConfirm);


        GUIMgr.GUIDialogInfo mailDialog = new GUIMgr.GUIDialogInfo();
        mailDialog.dialogId = GUIDialogId.Mail;
        mailDialog.templateId = GUIDialogTemplateId.FadeInAndOut;
        mailDialog.mediatorType = typeof(MailMediator);
        mailDialog.prefabName = "MailDialog";
        // Mail and the Report entry below both register MailVo as their parameter type but use
        // different mediators and prefabs, so an object of that one type fits either dialog's
        // registration.
        mailDialog.paramType = typeof(MailVo);
        App.GUIMgr.RegisterDialog(mailDialog);

        GUIMgr.GUIDialogInfo reportDialog = new GUIMgr.GUIDialogInfo();
        reportDialog.dialogId = GUIDialogId.Report;
        reportDialog.templateId = GUIDialogTemplateId.FadeInAndOut;
        reportDialog.mediatorType = typeof(ReportMediator);
        reportDialog.prefabName = "ReportDialog";
        reportDialog.paramType = typeof(MailVo);
        App.GUIMgr.RegisterDialog(reportDialog);


        GUIMgr.GUIDialogInfo marchInfo = new GUIMgr.GUIDialogInfo();
        marchInfo.dialogId = GUIDialogId.MarchInfo;
        marchInfo.templateId = GUIDialogTemplateId.FadeInAndOut;
        marchInfo.mediatorType = typeof(MarchInfoMediator);
        marchInfo.prefabName = "MarchInfoDialog";
        // MarchInfo sets both hasMask and closeWhenMaskClicked to false. Its parameter type is
        // MarchVO, which is not the same type as the proto_structs.MarchInfo used by
        // AttackersDetail further down.
        marchInfo.hasMask = false;
        marchInfo.closeWhenMaskClicked = false;
        marchInfo.paramType = typeof(MarchVO);
        App.GUIMgr.RegisterDialog(marchInfo);


        GUIMgr.GUIDialogInfo pveSquadInfo = new GUIMgr.GUIDialogInfo();
        pveSquadInfo.dialogId = GUIDialogId.PVESquadInfo;
        pveSquadInfo.templateId = GUIDialogTemplateId.FadeInAndOut;
        pveSquadInfo.mediatorType = typeof(PVESquadInfoMediator);
        pveSquadInfo.prefabName = "PVESquadInfoDialog";
        // Both slots of this Tupple are typed object at registration, so the Type records nothing
        // about what the two values are.
        pveSquadInfo.paramType = typeof(Tupple<object, object>);
        App.GUIMgr.RegisterDialog(pveSquadInfo);

        GUIMgr.GUIDialogInfo battleResult = new GUIMgr.GUIDialogInfo();
        battleResult.dialogId = GUIDialogId.BattleResult;
        // BattleResult uses the Empty template instead of FadeInAndOut. Its parameter pairs a
        // proto_structs.Battle with a bool, and topOfAll is set while hasCloseButton is left
        // unassigned.
        battleResult.templateId = GUIDialogTemplateId.Empty;
        battleResult.mediatorType = typeof(BattleResultMediator);
        battleResult.prefabName = "BattleResultDialog";
        battleResult.paramType = typeof(Tupple<proto_structs.Battle, bool>);
		battleResult.topOfAll = true;
        App.GUIMgr.RegisterDialog(battleResult);

        GUIMgr.GUIDialogInfo spendGold = new GUIMgr.GUIDialogInfo();
        spendGold.dialogId = GUIDialogId.CommonSpendGold;
        spendGold.topOfAll = true;
        spendGold.templateId = GUIDialogTemplateId.FadeInAndOut;
        spendGold.mediatorType = typeof(CommonSpendGoldMediator);
        spendGold.prefabName = "CommonSpendGoldDialog";
        // The parameter type is CommonSpendGoldInfo, nested inside CommonSpendGoldMediator, the
        // same class that is registered as this entry's mediator.
        spendGold.paramType = typeof(CommonSpendGoldMediator.CommonSpendGoldInfo);  
        spendGold.hasCloseButton = false;
        App.GUIMgr.RegisterDialog(spendGold);

        GUIMgr.GUIDialogInfo relocateCity = new GUIMgr.GUIDialogInfo();
        // The local is named relocateCity, but the entry registers GUIDialogId.ItemConsumeDialog
        // with ItemConsumeMediator and the ItemConsumeDialog prefab. Only the field values reach
        // RegisterDialog, not the variable's name. Its parameter type is Coord, the same type
        // MapLocate and AllianceTransportSoldier register.
        relocateCity.dialogId = GUIDialogId.ItemConsumeDialog;
        relocateCity.topOfAll = true;
        relocateCity.templateId = GUIDialogTemplateId.FadeInAndOut;
        relocateCity.mediatorType = typeof(ItemConsumeMediator);
        relocateCity.prefabName = "ItemConsumeDialog";
        relocateCity.paramType = typeof(Coord);
        relocateCity.hasCloseButton = false;
        App.GUIMgr.RegisterDialog(relocateCity);

        GUIMgr.GUIDialogInfo generalDetail = new GUIMgr.GUIDialogInfo();
        generalDetail.dialogId = GUIDialogId.GeneralDetail;
        generalDetail.templateId = GUIDialogTemplateId.Blur ;
        generalDetail.mediatorType = typeof(GeneralDetailMediator);
        generalDetail.prefabName = "GeneralDetailDialog";
        generalDetail.paramType = typeof(proto_structs.General);
        // GeneralDetail uses Blur and sets upperToaster to true. ItemInfo below is the only other
        // entry in this method that sets upperToaster. hasCloseButton is false here.
        generalDetail.upperToaster = true;
		generalDetail.hasCloseButton = false;
        App.GUIMgr.RegisterDialog(generalDetail);

        GUIMgr.GUIDialogInfo militaryOverview = new GUIMgr.GUIDialogInfo();
        militaryOverview.dialogId = GUIDialogId.MilitaryOverview;
        militaryOverview.templateId = GUIDialogTemplateId.FadeInAndOut;
        militaryOverview.mediatorType = typeof(MilitaryOverviewMediator);
        militaryOverview.prefabName = "MilitaryOverviewDialog";
        // MilitaryOverview assigns only the required fields plus a null paramType; every optional
        // flag keeps its initial value.
        militaryOverview.paramType = null;
        App.GUIMgr.RegisterDialog(militaryOverview);

        GUIMgr.GUIDialogInfo itemOpDialog = new GUIMgr.GUIDialogInfo();
        itemOpDialog.dialogId = GUIDialogId.ItemOperation;
        itemOpDialog.templateId = GUIDialogTemplateId.Blur;
        itemOpDialog.mediatorType = typeof(ItemOperationMediator);
        itemOpDialog.prefabName = "ItemOperationDialog";
		// ItemOperation combines the Blur template with topOfAll true and no close button, and
		// takes an ItemOperationVO.
		itemOpDialog.paramType = typeof(ItemOperationVO);
		itemOpDialog.topOfAll = true;
		itemOpDialog.hasCloseButton = false;
        App.GUIMgr.RegisterDialog(itemOpDialog);

        GUIMgr.GUIDialogInfo itemInfoDialog = new GUIMgr.GUIDialogInfo();
        itemInfoDialog.dialogId = GUIDialogId.ItemInfo;
        itemInfoDialog.templateId = GUIDialogTemplateId.Empty ;
        itemInfoDialog.mediatorType = typeof(ItemInfoMediator);
        itemInfoDialog.prefabName = "ItemInfoDialog";
        // ItemInfo takes a DropItemVO and uses the Empty template with upperToaster set, the
        // second of the two upperToaster entries.
        itemInfoDialog.paramType = typeof(DropItemVO);
        itemInfoDialog.upperToaster = true;
        App.GUIMgr.RegisterDialog(itemInfoDialog);



        GUIMgr.GUIDialogInfo chatSetting = new GUIMgr.GUIDialogInfo();
        chatSetting.dialogId = GUIDialogId.ChatSetting;
        chatSetting.templateId = GUIDialogTemplateId.FadeInAndOut;
        chatSetting.mediatorType = typeof(ChatSettingMediator);
        chatSetting.prefabName = "ChatSettingDialog";
        // ChatSetting, AllianceGuide and FragmentDecompose below all set a null paramType,
        // topOfAll true and hasCloseButton true. They differ in template: FragmentDecompose uses
        // Blur while the other two use FadeInAndOut.
        chatSetting.paramType = null;
        chatSetting.topOfAll = true;
        chatSetting.hasCloseButton = true;
        App.GUIMgr.RegisterDialog(chatSetting);      

        GUIMgr.GUIDialogInfo allianceGuide = new GUIMgr.GUIDialogInfo();
        allianceGuide.dialogId = GUIDialogId.AllianceGuide;
        allianceGuide.templateId = GUIDialogTemplateId.FadeInAndOut;
        allianceGuide.mediatorType = typeof(AllianceGuideMediator);
        allianceGuide.prefabName = "AllianceGuideView";
        allianceGuide.paramType = null;
        allianceGuide.topOfAll = true;
        allianceGuide.hasCloseButton = true;
        App.GUIMgr.RegisterDialog(allianceGuide);

        GUIMgr.GUIDialogInfo fragmentDecomposeInfo = new GUIMgr.GUIDialogInfo();
        fragmentDecomposeInfo.dialogId = GUIDialogId.FragmentDecompose;
        fragmentDecomposeInfo.templateId = GUIDialogTemplateId.Blur;
        fragmentDecomposeInfo.mediatorType = typeof(FragmentDecomposeMediator);
        fragmentDecomposeInfo.prefabName = "FragmentDecomposeDialog";
        fragmentDecomposeInfo.paramType = null;
        fragmentDecomposeInfo.topOfAll = true;
        fragmentDecomposeInfo.hasCloseButton = true;
        App.GUIMgr.RegisterDialog(fragmentDecomposeInfo);


        // PlayerOperate sets topOfAll true and hasCloseButton false with no parameter type. The
        // assignment order differs from its neighbours, but every field is set before
        // RegisterDialog, so the order of assignments has no effect.
        GUIMgr.GUIDialogInfo playerOperateInfo = new GUIMgr.GUIDialogInfo();
        playerOperateInfo.dialogId = GUIDialogId.PlayerOperate;
        playerOperateInfo.templateId = GUIDialogTemplateId.FadeInAndOut;
        playerOperateInfo.mediatorType = typeof(PlayerOperateMediator);
        playerOperateInfo.prefabName = "PlayerOperateDialog";
        playerOperateInfo.topOfAll = true;
        playerOperateInfo.paramType = null;
        playerOperateInfo.hasCloseButton = false;
        App.GUIMgr.RegisterDialog(playerOperateInfo);


        GUIMgr.GUIDialogInfo allianceTitleInfo = new GUIMgr.GUIDialogInfo();
        allianceTitleInfo.dialogId = GUIDialogId.AllianceChangeTitle;
        allianceTitleInfo.templateId = GUIDialogTemplateId.FadeInAndOut;
        allianceTitleInfo.mediatorType = typeof(AllianceChangeTitleMediator);
        allianceTitleInfo.prefabName = "AllianceChangeTitle";
        allianceTitleInfo.paramType = null;
        allianceTitleInfo.topOfAll = true;
        allianceTitleInfo.hasCloseButton = true;
        App.GUIMgr.RegisterDialog(allianceTitleInfo);
        // AllianceTransport registers a null parameter type, while AllianceTransportSoldier below
        // takes a Coord. The two are separate ids with separate mediators and prefabs.
        GUIMgr.GUIDialogInfo allianceTransport = new GUIMgr.GUIDialogInfo();
        allianceTransport.dialogId = GUIDialogId.AllianceTransport;
        allianceTransport.templateId = GUIDialogTemplateId.FadeInAndOut;
        allianceTransport.mediatorType = typeof(AllianceTransportMediator);
        allianceTransport.prefabName = "AllianceTransportDialog";
        allianceTransport.paramType = null;
        allianceTransport.topOfAll = true;
        allianceTransport.hasCloseButton = true;
        App.GUIMgr.RegisterDialog(allianceTransport);


		GUIMgr.GUIDialogInfo allianceTransportSoldier = new GUIMgr.GUIDialogInfo();
        allianceTransportSoldier.dialogId = GUIDialogId.AllianceTransportSoldier;
        allianceTransportSoldier.templateId = GUIDialogTemplateId.FadeInAndOut;
        allianceTransportSoldier.mediatorType = typeof(AllianceTransportSoldierMediator);
        allianceTransportSoldier.prefabName = "AllianceTransportSoldierDialog";
		allianceTransportSoldier.paramType = typeof(Coord);
        allianceTransportSoldier.topOfAll = true;
        allianceTransportSoldier.hasCloseButton = true;
        App.GUIMgr.RegisterDialog(allianceTransportSoldier);

        GUIMgr.GUIDialogInfo allianceReinforce = new GUIMgr.GUIDialogInfo();
        allianceReinforce.dialogId = GUIDialogId.AllianceReinforce;
        allianceReinforce.templateId = GUIDialogTemplateId.FadeInAndOut;
        allianceReinforce.mediatorType = typeof(ReinforceHallMediator);
        allianceReinforce.prefabName = "ReinforceHallDialog";
        allianceReinforce.paramType = null;
        // AllianceReinforce is the only entry in this method that assigns topOfAll = false
        // explicitly. Every other explicit topOfAll assignment here is true.
        allianceReinforce.topOfAll = false;
        allianceReinforce.hasCloseButton = true;
        App.GUIMgr.RegisterDialog(allianceReinforce);

        // playerInfo is the source entry for the eight extra registrations that follow. Its fields
        // are read again after it has been registered, so a change made here also reaches those
        // eight.
        GUIMgr.GUIDialogInfo playerInfo = new GUIMgr.GUIDialogInfo();
        playerInfo.dialogId = GUIDialogId.PlayerInfo;
        playerInfo.templateId = GUIDialogTemplateId.FadeInAndOut;
        playerInfo.mediatorType = typeof(PlayerInfoMediator);
        playerInfo.prefabName = "PlayerInfoDialog";
        playerInfo.paramType = null;
        playerInfo.topOfAll = true;
        playerInfo.hasCloseButton = true;
        App.GUIMgr.RegisterDialog(playerInfo);
        // Eight more ids—ChatPersonalInformation, MyInfoDialog, PlayerDetail, PlayerInfoDialog,
        // PlayerInfoSelf, PlayerProfile, Rival and RivalSelf—are registered by copying templateId,
        // mediatorType, prefabName and topOfAll from playerInfo. Each object initializer creates a
        // new GUIDialogInfo, so these are distinct entries that share the PlayerInfoDialog prefab
        // name and the PlayerInfoMediator Type. paramType and hasCloseButton are not copied, so
        // the eight keep GUIDialogInfo's initial values for those fields rather than playerInfo's.
        App.GUIMgr.RegisterDialog(new GUIMgr.GUIDialogInfo { dialogId = GUIDialogId.ChatPersonalInformation, templateId = playerInfo.templateId, mediatorType = playerInfo.mediatorType, prefabName = playerInfo.prefabName, topOfAll = playerInfo.topOfAll });
        App.GUIMgr.RegisterDialog(new GUIMgr.GUIDialogInfo { dialogId = GUIDialogId.MyInfoDialog, templateId = playerInfo.templateId, mediatorType = playerInfo.mediatorType, prefabName = playerInfo.prefabName, topOfAll = playerInfo.topOfAll });
        App.GUIMgr.RegisterDialog(new GUIMgr.GUIDialogInfo { dialogId = GUIDialogId.PlayerDetail, templateId = playerInfo.templateId, mediatorType = playerInfo.mediatorType, prefabName = playerInfo.prefabName, topOfAll = playerInfo.topOfAll });
        App.GUIMgr.RegisterDialog(new GUIMgr.GUIDialogInfo { dialogId = GUIDialogId.PlayerInfoDialog, templateId = playerInfo.templateId, mediatorType = playerInfo.mediatorType, prefabName = playerInfo.prefabName, topOfAll = playerInfo.topOfAll });
        App.GUIMgr.RegisterDialog(new GUIMgr.GUIDialogInfo { dialogId = GUIDialogId.PlayerInfoSelf, templateId = playerInfo.templateId, mediatorType = playerInfo.mediatorType, prefabName = playerInfo.prefabName, topOfAll = playerInfo.topOfAll });
        App.GUIMgr.RegisterDialog(new GUIMgr.GUIDialogInfo { dialogId = GUIDialogId.PlayerProfile, templateId = playerInfo.templateId, mediatorType = playerInfo.mediatorType, prefabName = playerInfo.prefabName, topOfAll = playerInfo.topOfAll });
        App.GUIMgr.RegisterDialog(new GUIMgr.GUIDialogInfo { dialogId = GUIDialogId.Rival, templateId = playerInfo.templateId, mediatorType = playerInfo.mediatorType, prefabName = playerInfo.prefabName, topOfAll = playerInfo.topOfAll });
        App.GUIMgr.RegisterDialog(new GUIMgr.GUIDialogInfo { dialogId = GUIDialogId.RivalSelf, templateId = playerInfo.templateId, mediatorType = playerInfo.mediatorType, prefabName = playerInfo.prefabName, topOfAll = playerInfo.topOfAll });

        GUIMgr.GUIDialogInfo playerRename = new GUIMgr.GUIDialogInfo();
        playerRename.dialogId = GUIDialogId.PlayerRename;
        playerRename.templateId = GUIDialogTemplateId.FadeInAndOut;
        playerRename.mediatorType = typeof(PlayerRenameMediator);
        playerRename.prefabName = "PlayerRenameDialog";
        playerRename.paramType = null;
        playerRename.topOfAll = true;
        playerRename.hasCloseButton = true;
        // PlayerRename, PlayerGlory, AllianceMoveCityDialog and PlayerChangeIcon below share the
        // same settings: FadeInAndOut, null paramType, topOfAll true and a close button. Only the
        // id, mediator and prefab differ among them.
        App.GUIMgr.RegisterDialog(playerRename);

        GUIMgr.GUIDialogInfo playerGlory = new GUIMgr.GUIDialogInfo();
        playerGlory.dialogId = GUIDialogId.PlayerGloryDialog;
        playerGlory.templateId = GUIDialogTemplateId.FadeInAndOut;
        playerGlory.mediatorType = typeof(PlayerGloryMediator);
        playerGlory.prefabName = "PlayerGloryDialog";
        playerGlory.paramType = null;
        playerGlory.topOfAll = true;
        playerGlory.hasCloseButton = true;
        App.GUIMgr.RegisterDialog(playerGlory);



        GUIMgr.GUIDialogInfo alliancemovecity_dlg = new GUIMgr.GUIDialogInfo();
        alliancemovecity_dlg.dialogId = GUIDialogId.AllianceMoveCityDialog;
        alliancemovecity_dlg.templateId = GUIDialogTemplateId.FadeInAndOut;
        alliancemovecity_dlg.mediatorType = typeof(AllianceMoveCityMediator);
        alliancemovecity_dlg.prefabName = "AllianceMoveCityDialog";
        alliancemovecity_dlg.paramType = null;
        alliancemovecity_dlg.topOfAll = true;
        alliancemovecity_dlg.hasCloseButton = true;
        App.GUIMgr.RegisterDialog(alliancemovecity_dlg);
        
        GUIMgr.GUIDialogInfo playerChangeIcon = new GUIMgr.GUIDialogInfo();
        playerChangeIcon.dialogId = GUIDialogId.PlayerChangeIcon;
        playerChangeIcon.templateId = GUIDialogTemplateId.FadeInAndOut;
        playerChangeIcon.mediatorType = typeof(PlayerChangeIconMediator);
        playerChangeIcon.prefabName = "PlayerChangeIconDialog";
        playerChangeIcon.paramType = null;
        playerChangeIcon.topOfAll = true;
        playerChangeIcon.hasCloseButton = true;
        App.GUIMgr.RegisterDialog(playerChangeIcon);


        GUIMgr.GUIDialogInfo attackersDetailInfo = new GUIMgr.GUIDialogInfo();
        attackersDetailInfo.dialogId = GUIDialogId.AttackersDetail;
        attackersDetailInfo.templateId = GUIDialogTemplateId.FadeInAndOut;
        attackersDetailInfo.mediatorType = typeof(AttackersDetailMediator);
        attackersDetailInfo.prefabName = "AttackersDetailDialog";
        // AttackersDetail takes a proto_structs.MarchInfo. That type shares its name with the
        // GUIDialogId.MarchInfo dialog registered above, which takes a MarchVO instead.
        attackersDetailInfo.paramType = typeof(proto_structs.MarchInfo);
        App.GUIMgr.RegisterDialog(attackersDetailInfo);

        GUIMgr.GUIDialogInfo dailyActivityDialogInfo = new GUIMgr.GUIDialogInfo();
        dailyActivityDialogInfo.dialogId = GUIDialogId.DailyActivity;
        dailyActivityDialogInfo.templateId = GUIDialogTemplateId.FadeInAndOut;
        dailyActivityDialogInfo.mediatorType = typeof(DailyActivityMediator);
        dailyActivityDialogInfo.prefabName = "DailyActivityDialog";
        // DailyActivity sets only the id, template, mediator and prefab, so every optional field,
        // paramType included, keeps its initial value.
        App.GUIMgr.RegisterDialog(dailyActivityDialogInfo);


        GUIMgr.GUIDialogInfo defaultRealmDialogInfo = new GUIMgr.GUIDialogInfo();
        defaultRealmDialogInfo.dialogId = GUIDialogId.DefaultRealm;
        defaultRealmDialogInfo.templateId = GUIDialogTemplateId.Empty;
        defaultRealmDialogInfo.topOfAll = true;
        defaultRealmDialogInfo.closeWhenMaskClicked = false;
        defaultRealmDialogInfo.hasMask = false;
        defaultRealmDialogInfo.mediatorType = typeof(DefaultRealmMediator);
        defaultRealmDialogInfo.prefabName = "DefaultRealmDialog";
        defaultRealmDialogInfo.closeOnAndroidEscape = false;
        // DefaultRealm combines the Empty template with no mask, no close on mask click and
        // closeOnAndroidEscape false. Only five entries here set closeOnAndroidEscape, and all
        // five set it to false: DefaultRealm, RealmList, Announcement, ChooseCamp and ReBuildCity.
        App.GUIMgr.RegisterDialog(defaultRealmDialogInfo);


        GUIMgr.GUIDialogInfo realmListDialogInfo = new GUIMgr.GUIDialogInfo();
        realmListDialogInfo.dialogId = GUIDialogId.RealmList;
        realmListDialogInfo.templateId = GUIDialogTemplateId.FadeInAndOut;
        realmListDialogInfo.topOfAll = true;
        realmListDialogInfo.closeWhenMaskClicked = false;
        realmListDialogInfo.hasCloseButton = false;
        realmListDialogInfo.hasMask = false;
        realmListDialogInfo.mediatorType = typeof(RealmListMediator);
        realmListDialogInfo.prefabName = "RealmListDialog";
        realmListDialogInfo.closeOnAndroidEscape = false;
        // RealmList and Announcement below set identical flags: FadeInAndOut, topOfAll true,
        // closeWhenMaskClicked false, hasCloseButton false, hasMask false and closeOnAndroidEscape
        // false. They differ only in id, mediator and prefab.
        App.GUIMgr.RegisterDialog(realmListDialogInfo);

        GUIMgr.GUIDialogInfo announcementDialogInfo = new GUIMgr.GUIDialogInfo();
        announcementDialogInfo.dialogId = GUIDialogId.Announcement;
        announcementDialogInfo.templateId = GUIDialogTemplateId.FadeInAndOut;
        announcementDialogInfo.topOfAll = true;
        announcementDialogInfo.closeWhenMaskClicked = false;
        announcementDialogInfo.hasCloseButton = false;
        announcementDialogInfo.hasMask = false;
        announcementDialogInfo.mediatorType = typeof(AnnouncementMediator);
        announcementDialogInfo.prefabName = "AnnouncementDialog";
        announcementDialogInfo.closeOnAndroidEscape = false;
        App.GUIMgr.RegisterDialog(announcementDialogInfo);


        GUIMgr.GUIDialogInfo chooseCampDialogInfo = new GUIMgr.GUIDialogInfo();
        chooseCampDialogInfo.dialogId = GUIDialogId.ChooseCamp;
        chooseCampDialogInfo.templateId = GUIDialogTemplateId.Empty;
        chooseCampDialogInfo.topOfAll = true;
        chooseCampDialogInfo.closeWhenMaskClicked = false;
        chooseCampDialogInfo.hasCloseButton = false;
        chooseCampDialogInfo.mediatorType = typeof(ChooseCampMediator);
        chooseCampDialogInfo.prefabName = "ChooseCampDialog";
        chooseCampDialogInfo.closeOnAndroidEscape = false;
        // ChooseCamp uses the Empty template and turns off the close button, mask-click closing
        // and Android-escape closing, but leaves hasMask at its initial value.
        App.GUIMgr.RegisterDialog(chooseCampDialogInfo);




        GUIMgr.GUIDialogInfo dailyActivityCollectDialogInfo = new GUIMgr.GUIDialogInfo();
        dailyActivityCollectDialogInfo.dialogId = GUIDialogId.DailyActivityCollect;
        dailyActivityCollectDialogInfo.templateId = GUIDialogTemplateId.FadeInAndOut;
        dailyActivityCollectDialogInfo.mediatorType = typeof(DailyActivityCollectMediator);
        dailyActivityCollectDialogInfo.prefabName = "DailyActivityCollectDialog";
        dailyActivityCollectDialogInfo.hasCloseButton = false;
        dailyActivityCollectDialogInfo.topOfAll = true;
        // DailyActivityCollect takes a string parameter, the same type as InstantFinish.
        // CommonCollect below has the same flags but leaves paramType unassigned.
        dailyActivityCollectDialogInfo.paramType = typeof(string);
        App.GUIMgr.RegisterDialog(dailyActivityCollectDialogInfo);


        GUIMgr.GUIDialogInfo CommonRewardCollectDialogInfo = new GUIMgr.GUIDialogInfo();
        CommonRewardCollectDialogInfo.dialogId = GUIDialogId.CommonCollect;
        CommonRewardCollectDialogInfo.templateId = GUIDialogTemplateId.FadeInAndOut;
        CommonRewardCollectDialogInfo.mediatorType = typeof(CommonRewardCollectMediator);
        CommonRewardCollectDialogInfo.prefabName = "CommonRewardCollectDialog";
        CommonRewardCollectDialogInfo.hasCloseButton = false;
        CommonRewardCollectDialogInfo.topOfAll = true;
        App.GUIMgr.RegisterDialog(CommonRewardCollectDialogInfo);

        GUIMgr.GUIDialogInfo mapLocateDialogInfo = new GUIMgr.GUIDialogInfo();
        mapLocateDialogInfo.dialogId = GUIDialogId.MapLocate;
        mapLocateDialogInfo.templateId = GUIDialogTemplateId.FadeInAndOut;
        mapLocateDialogInfo.mediatorType = typeof(MapLocateMediator);
        mapLocateDialogInfo.paramType = typeof(Coord);
        mapLocateDialogInfo.prefabName = "MapLocateDialog";
        mapLocateDialogInfo.hasCloseButton = false;
        // MapLocate takes a Coord, hides the close button and leaves topOfAll unassigned.
        App.GUIMgr.RegisterDialog(mapLocateDialogInfo);


        GUIMgr.GUIDialogInfo troopDismissDialogInfo = new GUIMgr.GUIDialogInfo();
        troopDismissDialogInfo.dialogId = GUIDialogId.TroopDismiss;
        troopDismissDialogInfo.templateId = GUIDialogTemplateId.Blur;
        troopDismissDialogInfo.mediatorType = typeof(TroopDismissMediator);
        // The parameter type is List<string>. Generic classes are invariant, so the List<object>
        // registered by AllianceStrongHoldTroopDismiss further down is a different Type, even
        // though both dialogs use the Blur template with topOfAll true, no close button and
        // WaitUntilAllClosed.
        troopDismissDialogInfo.paramType = typeof(System.Collections.Generic.List<string>);
        troopDismissDialogInfo.prefabName = "TroopDismissDialog";
        troopDismissDialogInfo.hasCloseButton = false;
        troopDismissDialogInfo.topOfAll = true;
		troopDismissDialogInfo.waitOption = GUIMgr.GUIDialogWaitOption.WaitUntilAllClosed;
        App.GUIMgr.RegisterDialog(troopDismissDialogInfo);

        GUIMgr.GUIDialogInfo newMailDialogInfo = new GUIMgr.GUIDialogInfo();
        newMailDialogInfo.dialogId = GUIDialogId.NewMail;
        newMailDialogInfo.templateId = GUIDialogTemplateId.FadeInAndOut;
        newMailDialogInfo.mediatorType = typeof(NewMailMediator);
        // NewMail takes a proto_structs.RpPlayerInfo and sets both the close button and topOfAll.
        newMailDialogInfo.paramType = typeof(proto_structs.RpPlayerInfo);
        newMailDialogInfo.prefabName = "NewMailDialog";
        newMailDialogInfo.hasCloseButton = true;
        newMailDialogInfo.topOfAll = true;
        App.GUIMgr.RegisterDialog(newMailDialogInfo);


        GUIMgr.GUIDialogInfo activityDialogInfo = new GUIMgr.GUIDialogInfo();
        activityDialogInfo.dialogId = GUIDialogId.ActivityDialog;
        activityDialogInfo.templateId = GUIDialogTemplateId.Empty;
        activityDialogInfo.mediatorType = typeof(ActivityMediator);
        activityDialogInfo.prefabName = "ActivityDialog";
        activityDialogInfo.hasCloseButton = true;
        // ActivityDialog uses the Empty template with a close button but assigns neither topOfAll
        // nor paramType. BuildingLevelInfo below does the same with FadeInAndOut.
        App.GUIMgr.RegisterDialog(activityDialogInfo);

        GUIMgr.GUIDialogInfo buildingLevelDialogInfo = new GUIMgr.GUIDialogInfo();
        buildingLevelDialogInfo.dialogId = GUIDialogId.BuildingLevelInfo;
        buildingLevelDialogInfo.templateId = GUIDialogTemplateId.FadeInAndOut;
        buildingLevelDialogInfo.mediatorType = typeof(BuildingLevelInfoMediator);
        buildingLevelDialogInfo.prefabName = "BuildingLevelInfoDialog";
        buildingLevelDialogInfo.hasCloseButton = true;
        App.GUIMgr.RegisterDialog(buildingLevelDialogInfo);


		#region	Tournament
		// All six tournament dialogs in this region use FadeInAndOut with topOfAll true. They
		// differ in hasCloseButton: ScoreReward and Rules set it to false, while Rewards,
		// PlayerRanks, AllianceRanks and MemberRanks set it to true.
		GUIMgr.GUIDialogInfo trdInfo = new GUIMgr.GUIDialogInfo();
		trdInfo.dialogId = GUIDialogId.TournamentRewards;
		trdInfo.templateId = GUIDialogTemplateId.FadeInAndOut;
		trdInfo.mediatorType = typeof(TournamentRankRewardMediator);
		trdInfo.prefabName = "TournamentRankRewardDialog";
		trdInfo.hasCloseButton = true;
		trdInfo.topOfAll = true;
		App.GUIMgr.RegisterDialog(trdInfo);

		GUIMgr.GUIDialogInfo tsrdInfo = new GUIMgr.GUIDialogInfo();
		tsrdInfo.dialogId = GUIDialogId.TournamentScoreReward;
		tsrdInfo.templateId = GUIDialogTemplateId.FadeInAndOut;
		tsrdInfo.mediatorType = typeof(TournamentScoreRewardMediator);
		tsrdInfo.prefabName = "TournamentScoreRewardDialog";
		tsrdInfo.hasCloseButton = false;
		tsrdInfo.topOfAll = true;
		App.GUIMgr.RegisterDialog(tsrdInfo);

		GUIMgr.GUIDialogInfo truleInfo = new GUIMgr.GUIDialogInfo();
		truleInfo.dialogId = GUIDialogId.TournamentRules;
		truleInfo.templateId = GUIDialogTemplateId.FadeInAndOut;
		truleInfo.mediatorType = typeof(TournamentRuleMediator);
		truleInfo.prefabName = "TournamentRuleDialog";
		truleInfo.hasCloseButton = false;
		truleInfo.topOfAll = true;
		App.GUIMgr.RegisterDialog(truleInfo);

		GUIMgr.GUIDialogInfo tprd = new GUIMgr.GUIDialogInfo();
		tprd.dialogId = GUIDialogId.TournamentPlayerRanks;
		tprd.templateId = GUIDialogTemplateId.FadeInAndOut;
		tprd.mediatorType = typeof(TournamentPlayerRankMediator);
		tprd.prefabName = "TournamentPlayerRankDialog";
		tprd.hasCloseButton = true;
		tprd.topOfAll = true;
		App.GUIMgr.RegisterDialog(tprd);


		GUIMgr.GUIDialogInfo tard = new GUIMgr.GUIDialogInfo();
		tard.dialogId = GUIDialogId.TournamentAllianceRanks;
		tard.templateId = GUIDialogTemplateId.FadeInAndOut;
		tard.mediatorType = typeof(TournamentAllianceRankMediator);
		tard.prefabName = "TournamentAllianceRankDialog";
		tard.hasCloseButton = true;
		tard.topOfAll = true;
		App.GUIMgr.RegisterDialog(tard);


		GUIMgr.GUIDialogInfo tmrd = new GUIMgr.GUIDialogInfo();
		tmrd.dialogId = GUIDialogId.TournamentMemberRanks;
		tmrd.templateId = GUIDialogTemplateId.FadeInAndOut;
		tmrd.mediatorType = typeof(TournamentMemberRankMediator);
		tmrd.prefabName = "TournamentMemberRankDialog";
		tmrd.hasCloseButton = true;
		tmrd.topOfAll = true;
		App.GUIMgr.RegisterDialog(tmrd);
		#endregion
        

        GUIMgr.GUIDialogInfo vipDetailInfoDialog = new GUIMgr.GUIDialogInfo();
        vipDetailInfoDialog.dialogId = GUIDialogId.VIPDetail;
        vipDetailInfoDialog.templateId = GUIDialogTemplateId.FadeInAndOut;
        vipDetailInfoDialog.mediatorType = typeof(VIPDetailMediator);
        vipDetailInfoDialog.prefabName = "VIPDetailDialog";
        vipDetailInfoDialog.hasCloseButton = true;
        vipDetailInfoDialog.topOfAll = true;
        // VIPDetail, ResearchInfo and EnergyBuy below share a close button and topOfAll true with
        // no paramType assigned. The order of their field assignments varies, but that has no
        // effect because RegisterDialog is called only after all fields are set.
        App.GUIMgr.RegisterDialog(vipDetailInfoDialog);

		
		GUIMgr.GUIDialogInfo researchInfoDialog = new GUIMgr.GUIDialogInfo();
		researchInfoDialog.dialogId = GUIDialogId.ResearchInfo;
		researchInfoDialog.hasCloseButton = true;
		researchInfoDialog.templateId = GUIDialogTemplateId.FadeInAndOut;
		researchInfoDialog.prefabName = "ResearchInfoDialog"; 
		researchInfoDialog.mediatorType = typeof(ResearchInfoDialogMediator);
		researchInfoDialog.topOfAll = true;
		App.GUIMgr.RegisterDialog(researchInfoDialog);

				
		GUIMgr.GUIDialogInfo EnergyDialog = new GUIMgr.GUIDialogInfo();
		EnergyDialog.dialogId = GUIDialogId.EnergyBuy;
		EnergyDialog.hasCloseButton = true;
		EnergyDialog.templateId = GUIDialogTemplateId.FadeInAndOut;
		EnergyDialog.prefabName = "EnergyDialog"; 
		EnergyDialog.mediatorType = typeof(EnergyMediator);
		EnergyDialog.topOfAll = true;
		App.GUIMgr.RegisterDialog(EnergyDialog);
		
		GUIMgr.GUIDialogInfo PromptErrorDialog = new GUIMgr.GUIDialogInfo();
		PromptErrorDialog.dialogId = GUIDialogId.PromptError;
		PromptErrorDialog.hasCloseButton = false;
		PromptErrorDialog.templateId = GUIDialogTemplateId.FadeInAndOut;
		PromptErrorDialog.prefabName = "PromptErrorDialog"; 
		PromptErrorDialog.mediatorType = typeof(PromptErrorMediator);
        PromptErrorDialog.paramType = null;
		PromptErrorDialog.topOfAll = true;
		// PromptError hides the close button and assigns a null paramType with topOfAll true, the
		// same settings AllianceUpgrade and AllianceSanction use below.
		App.GUIMgr.RegisterDialog(PromptErrorDialog);
		

GUIMgr.GUIDialogInfo AllianceUpgradeDialog = new GUIMgr.GUIDialogInfo();
AllianceUpgradeDialog.dialogId = GUIDialogId.AllianceUpgrade;
AllianceUpgradeDialog.hasCloseButton = false;
AllianceUpgradeDialog.templateId = GUIDialogTemplateId.FadeInAndOut;
AllianceUpgradeDialog.prefabName = "AllianceUpgradeDialog";
AllianceUpgradeDialog.mediatorType = typeof(AllianceUpgradeMediator);
AllianceUpgradeDialog.paramType = null;
AllianceUpgradeDialog.topOfAll = true;
// AllianceUpgrade and AllianceSanction differ only in id, prefab and mediator. Both hide the close
// button, sit topOfAll and register a null paramType.
App.GUIMgr.RegisterDialog(AllianceUpgradeDialog);


GUIMgr.GUIDialogInfo AllianceSanctionDialog = new GUIMgr.GUIDialogInfo();
AllianceSanctionDialog.dialogId = GUIDialogId.AllianceSanction;
AllianceSanctionDialog.hasCloseButton = false;
AllianceSanctionDialog.templateId = GUIDialogTemplateId.FadeInAndOut;
AllianceSanctionDialog .prefabName = "AllianceSanctionDialog";
AllianceSanctionDialog.mediatorType = typeof(AllianceSanctionMediator);
AllianceSanctionDialog.paramType = null;
AllianceSanctionDialog.topOfAll = true;
App.GUIMgr.RegisterDialog(AllianceSanctionDialog);


		GUIMgr.GUIDialogInfo SkillPointDialog = new GUIMgr.GUIDialogInfo();
		SkillPointDialog.dialogId = GUIDialogId.SkillPoint;
		SkillPointDialog.hasCloseButton = true;
		SkillPointDialog.templateId = GUIDialogTemplateId.FadeInAndOut;
		SkillPointDialog.prefabName = "SkillPointDialog"; 
		SkillPointDialog.mediatorType = typeof(SkillPointMediator);
		SkillPointDialog.topOfAll = true;
		// SkillPoint, CityWarDefenderInfo and Payment share FadeInAndOut, a close button and
		// topOfAll true. CityWarDefenderInfo is registered with the mediator
		// CityWarDefendersInfoMediator.
		App.GUIMgr.RegisterDialog(SkillPointDialog);
		
		GUIMgr.GUIDialogInfo CityWarDefenderInfoDialog = new GUIMgr.GUIDialogInfo();
		CityWarDefenderInfoDialog.dialogId = GUIDialogId.CityWarDefenderInfo;
		CityWarDefenderInfoDialog.hasCloseButton = true;
		CityWarDefenderInfoDialog.templateId = GUIDialogTemplateId.FadeInAndOut;
		CityWarDefenderInfoDialog.prefabName = "CityWarDefenderInfoDialog"; 
		CityWarDefenderInfoDialog.mediatorType = typeof(CityWarDefendersInfoMediator);
		CityWarDefenderInfoDialog.topOfAll = true;
		App.GUIMgr.RegisterDialog(CityWarDefenderInfoDialog);
		

		GUIMgr.GUIDialogInfo PaymentDialog = new GUIMgr.GUIDialogInfo();
		PaymentDialog.dialogId = GUIDialogId.Payment;
		PaymentDialog.hasCloseButton = true;
		PaymentDialog.templateId = GUIDialogTemplateId.FadeInAndOut;
		PaymentDialog.prefabName = "PaymentDialog"; 
		PaymentDialog.mediatorType = typeof(PaymentMediator);
        PaymentDialog.paramType = null;
		PaymentDialog.topOfAll = true;
		App.GUIMgr.RegisterDialog(PaymentDialog);

        GUIMgr.GUIDialogInfo firstPayDialogInfo = new GUIMgr.GUIDialogInfo();
        firstPayDialogInfo.dialogId = GUIDialogId.FirstPayDialog;
        firstPayDialogInfo.templateId = GUIDialogTemplateId.Empty;
        firstPayDialogInfo.topOfAll = true;
        firstPayDialogInfo.closeWhenMaskClicked = true;
        firstPayDialogInfo.hasCloseButton = false;
        firstPayDialogInfo.hasMask = true;
        firstPayDialogInfo.mediatorType = typeof(ActivityFirstPayDlgMediator);
        firstPayDialogInfo.prefabName = "ActivityFirstPayDlg";


        // FirstPayDialog uses the Empty template with a mask that closes the dialog when clicked
        // and no close button, paired with ActivityFirstPayDlgMediator and the ActivityFirstPayDlg
        // prefab. The ActivityFirstPayView registered later among the views uses a different
        // mediator, ActivityFirstPayMediator.
        App.GUIMgr.RegisterDialog(firstPayDialogInfo);

        GUIMgr.GUIDialogInfo outerCityDialogInfo = new GUIMgr.GUIDialogInfo();
        outerCityDialogInfo.dialogId = GUIDialogId.OuterCityCreate;
        outerCityDialogInfo.templateId = GUIDialogTemplateId.FadeInAndOut;
        outerCityDialogInfo.topOfAll = true;
        outerCityDialogInfo.closeWhenMaskClicked = true;
        outerCityDialogInfo.hasCloseButton = true;
        outerCityDialogInfo.mediatorType = typeof(OuterCityCreateMediator);
        outerCityDialogInfo.prefabName = "OuterCityCreateDialog";
        // OuterCityCreate enables topOfAll, mask-click closing and the close button.
        // OuterCityReset further down uses the same three flags with OutCityResetMediator and the
        // OuterResetDialog prefab.
        App.GUIMgr.RegisterDialog(outerCityDialogInfo);



        GUIMgr.GUIDialogInfo campWarDialogInfo = new GUIMgr.GUIDialogInfo();
        campWarDialogInfo.dialogId = GUIDialogId.CampWar;       
        campWarDialogInfo.templateId = GUIDialogTemplateId.FadeInAndOut;
        campWarDialogInfo.mediatorType = typeof(CampWarDialogMediator);
        campWarDialogInfo.prefabName = "CampWarDialog";       
        // CampWar and FortressBattle below set only the required four fields, so all of their
        // flags and paramType keep their initial values.
        App.GUIMgr.RegisterDialog(campWarDialogInfo);

        GUIMgr.GUIDialogInfo fortressBattleDialogInfo = new GUIMgr.GUIDialogInfo();
        fortressBattleDialogInfo.dialogId = GUIDialogId.FortressBattleDialog;
        fortressBattleDialogInfo.templateId = GUIDialogTemplateId.FadeInAndOut;
        fortressBattleDialogInfo.mediatorType = typeof(FortressBattleMediator);
        fortressBattleDialogInfo.prefabName = "FortressBattleDialog";

        App.GUIMgr.RegisterDialog(fortressBattleDialogInfo);

        GUIMgr.GUIDialogInfo crkinfo = new GUIMgr.GUIDialogInfo();
        crkinfo.dialogId = GUIDialogId.CampWarRankReward;
        crkinfo.templateId = GUIDialogTemplateId.FadeInAndOut;
        crkinfo.mediatorType = typeof(CampWarRankRewardMediator);
        crkinfo.prefabName = "CampWarRankRewardDialog";
        crkinfo.hasCloseButton = true;
        crkinfo.topOfAll = true;
        // CampWarRankReward uses the same flags as the tournament reward dialogs: FadeInAndOut, a
        // close button and topOfAll.
        App.GUIMgr.RegisterDialog(crkinfo);

        
		GUIMgr.GUIDialogInfo comtipInfo = new GUIMgr.GUIDialogInfo();
		comtipInfo.dialogId = GUIDialogId.CommonInfoTip;
		comtipInfo.waitOption = GUIMgr.GUIDialogWaitOption.WaitUntilAllClosed;
		comtipInfo.templateId = GUIDialogTemplateId.FadeInAndOut;
		comtipInfo.mediatorType = typeof(CommonTipInfoMediator);
		comtipInfo.prefabName = "CommonTipInfoDialog";
		comtipInfo.paramType = null;
		comtipInfo.topOfAll = true;
		comtipInfo.hasCloseButton = false;
		// CommonInfoTip combines WaitUntilAllClosed with topOfAll, no close button and a null
		// paramType, the same combination Confirmation uses.
		App.GUIMgr.RegisterDialog(comtipInfo);


		GUIMgr.GUIDialogInfo allianceBossCallInfo = new GUIMgr.GUIDialogInfo();
		allianceBossCallInfo.dialogId = GUIDialogId.AllianceBossCall;
		allianceBossCallInfo.waitOption = GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly;
		allianceBossCallInfo.templateId = GUIDialogTemplateId.FadeInAndOut;
		allianceBossCallInfo.mediatorType = typeof(AllianceCallMediator);
		allianceBossCallInfo.prefabName = "AllianceCallDialog";		
		allianceBossCallInfo.topOfAll = true;
		allianceBossCallInfo.hasMask = true;	
		// AllianceBossCall, AllianceBossRank, AllianceBossDropItem and AllianceMonsterList are the
		// only four entries in this method that use WaitForAnimLockOnly. The call dialog is
		// registered with AllianceCallMediator and the AllianceCallDialog prefab.
		App.GUIMgr.RegisterDialog(allianceBossCallInfo);

	
		GUIMgr.GUIDialogInfo allianceBossRankInfo = new GUIMgr.GUIDialogInfo();
		allianceBossRankInfo.dialogId = GUIDialogId.AllianceBossRank;
		allianceBossRankInfo.waitOption = GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly;
		allianceBossRankInfo.templateId = GUIDialogTemplateId.FadeInAndOut;
		allianceBossRankInfo.mediatorType = typeof(AllianceBossRankMediator);
		allianceBossRankInfo.prefabName = "AllianceBossRankDialog";		
		allianceBossRankInfo.topOfAll = true;
		allianceBossRankInfo.hasMask = true;	
		App.GUIMgr.RegisterDialog(allianceBossRankInfo);
		
	
		GUIMgr.GUIDialogInfo allianceBossDropItemInfo = new GUIMgr.GUIDialogInfo();
		allianceBossDropItemInfo.dialogId = GUIDialogId.AllianceBossDropItem;
		allianceBossDropItemInfo.waitOption = GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly;
		allianceBossDropItemInfo.templateId = GUIDialogTemplateId.FadeInAndOut;
		allianceBossDropItemInfo.mediatorType = typeof(AllianceDropItemMediator);
		allianceBossDropItemInfo.prefabName = "AllianceDropItemDialog";		
		allianceBossDropItemInfo.topOfAll = true;
		// AllianceBossDropItem does not assign hasMask, unlike the two boss entries above it.
		// AllianceMonsterList below sets a mask that closes the dialog when clicked but leaves
		// topOfAll unassigned.
		App.GUIMgr.RegisterDialog(allianceBossDropItemInfo);


		GUIMgr.GUIDialogInfo allianceMonstListInfo = new GUIMgr.GUIDialogInfo();
		allianceMonstListInfo.dialogId = GUIDialogId.AllianceMonsterList;
		allianceMonstListInfo.waitOption = GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly;
		allianceMonstListInfo.templateId = GUIDialogTemplateId.FadeInAndOut;
		allianceMonstListInfo.mediatorType = typeof(AllianceMonsterListMediator);
		allianceMonstListInfo.prefabName = "AllianceMonsterListDialog";		
		allianceMonstListInfo.hasMask = true;	
		allianceMonstListInfo.closeWhenMaskClicked = true;	
		App.GUIMgr.RegisterDialog(allianceMonstListInfo);


        GUIMgr.GUIDialogInfo squad_popup = new GUIMgr.GUIDialogInfo();
        squad_popup.dialogId = GUIDialogId.SquadPopup;
        squad_popup.waitOption  = GUIMgr.GUIDialogWaitOption.WaitUntilAllClosed;
        squad_popup.templateId = GUIDialogTemplateId.Empty;
        squad_popup.mediatorType = typeof(SquadPopupMediator);
        squad_popup.prefabName = "SquadPopup";
        squad_popup.paramType = typeof(System.Object[]);
        squad_popup.topOfAll = true;
        squad_popup.hasCloseButton = false;
        // SquadPopup takes an object array, typeof(System.Object[]). That is a single array Type,
        // not a Tupple, and it is paired with the Empty template and WaitUntilAllClosed.
        App.GUIMgr.RegisterDialog(squad_popup);


        GUIMgr.GUIDialogInfo UnlockDialog = new GUIMgr.GUIDialogInfo();
        UnlockDialog.dialogId = GUIDialogId.UnlockDialog;
        UnlockDialog.templateId = GUIDialogTemplateId.FadeInAndOut;
        UnlockDialog.mediatorType = typeof(UnlockMediator);
        UnlockDialog.prefabName = "UnlockDialog";
        UnlockDialog.paramType = null;
        UnlockDialog.topOfAll = true;
        UnlockDialog.hasCloseButton = true;
        // UnlockDialog registers a null paramType with topOfAll true and a close button.
        App.GUIMgr.RegisterDialog(UnlockDialog);



		GUIMgr.GUIDialogInfo buildingList = new GUIMgr.GUIDialogInfo();
		buildingList.dialogId = GUIDialogId.BuildingList;
		buildingList.hasCloseButton = true;
		buildingList.templateId = GUIDialogTemplateId.FadeInAndOut;
		buildingList.mediatorType = typeof(BuildingListMediator);
		buildingList.prefabName = "BuildingListDialog"; 
		buildingList.paramType = null;
		buildingList.topOfAll = true;
		// BuildingList and TransportList below share identical settings: a close button,
		// FadeInAndOut, a null paramType and topOfAll true.
		App.GUIMgr.RegisterDialog(buildingList);
		
		GUIMgr.GUIDialogInfo commentDialog = new GUIMgr.GUIDialogInfo();
		commentDialog.dialogId = GUIDialogId.CommentDialog;
		commentDialog.templateId = GUIDialogTemplateId.FadeInAndOut;
		commentDialog.mediatorType = typeof(CommentMediator);
		commentDialog.prefabName = "CommentDialog";
		commentDialog.topOfAll = true;
		commentDialog.hasCloseButton = true;
		commentDialog.waitOption = GUIMgr.GUIDialogWaitOption.WaitUntilAllClosed;
		commentDialog.closeWhenMaskClicked = true;
		// CommentDialog and GoToCommentDialog below set the same five flags: topOfAll, a close
		// button, WaitUntilAllClosed and mask-click closing. They differ only in id, mediator and
		// prefab.
		App.GUIMgr.RegisterDialog(commentDialog);
		
		GUIMgr.GUIDialogInfo gotoCommentDialog = new GUIMgr.GUIDialogInfo();
		gotoCommentDialog.dialogId = GUIDialogId.GoToCommentDialog;
		gotoCommentDialog.templateId = GUIDialogTemplateId.FadeInAndOut;
		gotoCommentDialog.mediatorType = typeof(GoToCommentMediator);
		gotoCommentDialog.prefabName = "GoToCommentDialog";
		gotoCommentDialog.topOfAll = true;
		gotoCommentDialog.hasCloseButton = true;
		gotoCommentDialog.waitOption = GUIMgr.GUIDialogWaitOption.WaitUntilAllClosed;
		gotoCommentDialog.closeWhenMaskClicked = true;
		App.GUIMgr.RegisterDialog(gotoCommentDialog);

		GUIMgr.GUIDialogInfo transportList = new GUIMgr.GUIDialogInfo();
		transportList.dialogId = GUIDialogId.TransportList;
		transportList.hasCloseButton = true;
		transportList.templateId = GUIDialogTemplateId.FadeInAndOut;
		transportList.mediatorType = typeof(TransportListMediator);
		transportList.prefabName = "TransportListDialog"; 
		transportList.paramType = null;
		transportList.topOfAll = true;
		App.GUIMgr.RegisterDialog(transportList);


        GUIMgr.GUIDialogInfo tradeStationDialog = new GUIMgr.GUIDialogInfo();
        tradeStationDialog.dialogId = GUIDialogId.TradeStationDialog;
        tradeStationDialog.templateId = GUIDialogTemplateId.FadeInAndOut;
        tradeStationDialog.mediatorType = typeof(TradeStationMediator);
        tradeStationDialog.prefabName = "TradeStationDialog";
        tradeStationDialog.paramType = null;
        tradeStationDialog.topOfAll = true;
        tradeStationDialog.hasCloseButton = true;
        // TradeStation registers a null paramType with topOfAll true and a close button.
        App.GUIMgr.RegisterDialog(tradeStationDialog);


		GUIMgr.GUIDialogInfo treasureItemDialog = new GUIMgr.GUIDialogInfo();
		treasureItemDialog.dialogId = GUIDialogId.TreasureItemDilog;
		treasureItemDialog.templateId = GUIDialogTemplateId.FadeInAndOut;
		treasureItemDialog.mediatorType = typeof(TreasureItemMediator);
		treasureItemDialog.prefabName = "TreasureItemDilog";		
		treasureItemDialog.hasMask = true;
		treasureItemDialog.closeWhenMaskClicked = true;
		treasureItemDialog.topOfAll = true;
		treasureItemDialog.hasCloseButton = true;
		// TreasureItem and TreasureList below set the same four flags—hasMask,
		// closeWhenMaskClicked, topOfAll and hasCloseButton—in different orders. Only the final
		// values reach RegisterDialog. The id and prefab of the item dialog are spelled
		// TreasureItemDilog.
		App.GUIMgr.RegisterDialog(treasureItemDialog);

		GUIMgr.GUIDialogInfo treasureList = new GUIMgr.GUIDialogInfo();
		treasureList.dialogId = GUIDialogId.TreasureListDialog;
		treasureList.templateId = GUIDialogTemplateId.FadeInAndOut;
		treasureList.mediatorType = typeof(TreasureListMediator);
		treasureList.prefabName = "TreasureListDialog";
		treasureList.topOfAll = true;
		treasureList.hasMask = true;
		treasureList.hasCloseButton = true;
		treasureList.closeWhenMaskClicked = true;
		App.GUIMgr.RegisterDialog(treasureList);



		GUIMgr.GUIDialogInfo massList = new GUIMgr.GUIDialogInfo();
		massList.dialogId = GUIDialogId.MassList;
		massList.hasCloseButton = true;
		massList.templateId = GUIDialogTemplateId.FadeInAndOut;
		massList.mediatorType = typeof(MassListMediator);
		massList.prefabName = "MassListDialog"; 
		massList.paramType = null;
		massList.topOfAll = true;
		App.GUIMgr.RegisterDialog(massList);

		GUIMgr.GUIDialogInfo massSquadInfo = new GUIMgr.GUIDialogInfo();
		massSquadInfo.dialogId = GUIDialogId.MassSquadInfo;
		massSquadInfo.hasCloseButton = true;
		massSquadInfo.templateId = GUIDialogTemplateId.FadeInAndOut;
		massSquadInfo.mediatorType = typeof(MassSquadInfoMediator);
		massSquadInfo.prefabName = "MassSquadInfoDialog"; 		
		massSquadInfo.paramType = typeof(Tupple<List<proto_structs.General>,object>);
		massSquadInfo.topOfAll = true;
		// MassSquadInfo's parameter is a Tupple whose first slot is a List<proto_structs.General>
		// and whose second is object. MassList and MassTimeSelect around it register null instead.
		App.GUIMgr.RegisterDialog(massSquadInfo);

		GUIMgr.GUIDialogInfo massTimeSelect = new GUIMgr.GUIDialogInfo();
		massTimeSelect.dialogId = GUIDialogId.MassTimeSelect;
		massTimeSelect.hasCloseButton = true;
		massTimeSelect.templateId = GUIDialogTemplateId.FadeInAndOut;
		massTimeSelect.mediatorType = typeof(MassTimeSelectMediator);
		massTimeSelect.prefabName = "MassTimeSelectDialog"; 
		massTimeSelect.paramType = null;
		massTimeSelect.topOfAll = true;
		App.GUIMgr.RegisterDialog(massTimeSelect);

        GUIMgr.GUIDialogInfo AllianceChangeLanguageDialog = new GUIMgr.GUIDialogInfo();
        AllianceChangeLanguageDialog.dialogId = GUIDialogId.AnnianceChangeLanguage;
        AllianceChangeLanguageDialog.templateId = GUIDialogTemplateId.FadeInAndOut;
        AllianceChangeLanguageDialog.mediatorType = typeof(AllianceChangeLanguageMediator);
        AllianceChangeLanguageDialog.prefabName = "AllianceChangeLanguageDialog";
        AllianceChangeLanguageDialog.topOfAll = true;
        AllianceChangeLanguageDialog.hasCloseButton = false;
        // The language dialog uses AllianceChangeLanguageMediator with topOfAll true and no close
        // button, and leaves paramType unassigned.
        App.GUIMgr.RegisterDialog(AllianceChangeLanguageDialog);

		GUIMgr.GUIDialogInfo chatShareDialog = new GUIMgr.GUIDialogInfo();
		chatShareDialog.dialogId = GUIDialogId.ChatShareDialog;
		chatShareDialog.templateId = GUIDialogTemplateId.FadeInAndOut;
		chatShareDialog.mediatorType = typeof(ChatShareMediator);
		chatShareDialog.prefabName = "ChatShareDialog";
		chatShareDialog.paramType = typeof(Tupple<proto_structs.ChatMsgType,proto_structs.ChatShareInfo>);
		chatShareDialog.topOfAll = true;
		chatShareDialog.hasCloseButton = false;
		// ChatShare's parameter pairs a proto_structs.ChatMsgType with a
		// proto_structs.ChatShareInfo in one Tupple.
		App.GUIMgr.RegisterDialog(chatShareDialog);
    
        GUIMgr.GUIDialogInfo allianceBuildingInfo = new GUIMgr.GUIDialogInfo();
        allianceBuildingInfo.dialogId = GUIDialogId.AllianceBuildingInfoDialog;
        allianceBuildingInfo.templateId = GUIDialogTemplateId.FadeInAndOut;
        allianceBuildingInfo.mediatorType = typeof(AllianceBuildingInfoMediator);
        allianceBuildingInfo.prefabName = "AllianceBuildingInfoDialog";
        allianceBuildingInfo.paramType = typeof(proto_structs.AllianceTerritory);
        allianceBuildingInfo.topOfAll = true;
        allianceBuildingInfo.hasCloseButton = true;
        // AllianceBuildingInfo and AllianceBuildingGarrison below both take a
        // proto_structs.AllianceTerritory, so one territory object type fits either dialog's
        // registration. Both also set topOfAll and a close button.
        App.GUIMgr.RegisterDialog(allianceBuildingInfo);

        GUIMgr.GUIDialogInfo allianceBuildingGarrison = new GUIMgr.GUIDialogInfo();
        allianceBuildingGarrison.dialogId = GUIDialogId.AllianceBuildingGarrisonDialog;
        allianceBuildingGarrison.templateId = GUIDialogTemplateId.FadeInAndOut;
        allianceBuildingGarrison.mediatorType = typeof(AllianceBuildingGarrisonMediator);
        allianceBuildingGarrison.prefabName = "AllianceBuildingGarrisonDialog";
        allianceBuildingGarrison.paramType = typeof(proto_structs.AllianceTerritory);
        allianceBuildingGarrison.topOfAll = true;
        allianceBuildingGarrison.hasCloseButton = true;
        App.GUIMgr.RegisterDialog(allianceBuildingGarrison);

        GUIMgr.GUIDialogInfo sevenGoalReward = new GUIMgr.GUIDialogInfo();
        sevenGoalReward.dialogId = GUIDialogId.ActivitySevenGoalReward;
        sevenGoalReward.templateId = GUIDialogTemplateId.FadeInAndOut;
        sevenGoalReward.mediatorType = typeof(ActivitySevenGoalRewardMediator);
        sevenGoalReward.prefabName = "ActivitySevenGoalRewardDialog";
        sevenGoalReward.paramType = null;
        sevenGoalReward.topOfAll = true;
        sevenGoalReward.hasCloseButton = true;
        // ActivitySevenGoalReward is a dialog id. The ActivitySevenGoalView registered among the
        // views further down is a separate view entry with its own mediator.
        App.GUIMgr.RegisterDialog(sevenGoalReward);
        
        GUIMgr.GUIDialogInfo superresource_team = new GUIMgr.GUIDialogInfo();
        superresource_team.dialogId = GUIDialogId.SuperResourceTeamDialog;
        superresource_team.templateId = GUIDialogTemplateId.FadeInAndOut;
        superresource_team.mediatorType = typeof(SuperResourceTeamInfoMediator);
        superresource_team.prefabName = "SuperResourceTeamInfoDialog";
        superresource_team.topOfAll = true;
        superresource_team.hasMask = true;
        superresource_team.hasCloseButton = true;
        // SuperResourceTeam enables the mask with topOfAll and a close button but leaves
        // closeWhenMaskClicked unassigned.
        App.GUIMgr.RegisterDialog(superresource_team);


		GUIMgr.GUIDialogInfo resourceStat = new GUIMgr.GUIDialogInfo();
		resourceStat.dialogId = GUIDialogId.ResourceStat;
		resourceStat.templateId = GUIDialogTemplateId.FadeInAndOut;
		resourceStat.mediatorType = typeof(ResourceStatMediator);
		resourceStat.prefabName = "ResourceStatDialog";
		resourceStat.hasMask = true;
		resourceStat.hasCloseButton = true;
		// ResourceStat sets a mask and a close button without topOfAll. Arena, ArenaTeam and
		// GoldFinish further down use the same three-field pattern.
		App.GUIMgr.RegisterDialog(resourceStat);


		GUIMgr.GUIDialogInfo resourceUse = new GUIMgr.GUIDialogInfo();
		resourceUse.dialogId = GUIDialogId.ResourceUse;
		resourceUse.waitOption = GUIMgr.GUIDialogWaitOption.WaitUntilAllClosed;
		resourceUse.templateId = GUIDialogTemplateId.Blur;
		resourceUse.mediatorType = typeof(ResourceUseMediator);
		resourceUse.prefabName = "ResourceUseDialog";		
		resourceUse.topOfAll = true;
		resourceUse.paramType = typeof(Tupple<proto_structs.PlayerItemType,int>);
		resourceUse.hasMask = true;
		resourceUse.hasCloseButton = false;
		// ResourceUse pairs the Blur template with WaitUntilAllClosed, a mask and no close button.
		// Its parameter is a Tupple of a proto_structs.PlayerItemType and an int.
		App.GUIMgr.RegisterDialog(resourceUse);


		GUIMgr.GUIDialogInfo cityDefense = new GUIMgr.GUIDialogInfo();
		cityDefense.dialogId = GUIDialogId.CityDefense;
		cityDefense.templateId = GUIDialogTemplateId.FadeInAndOut;
		cityDefense.mediatorType = typeof(CityDefenseMediator);
		cityDefense.prefabName = "CityDefenseDialog";
		cityDefense.topOfAll = true;
		cityDefense.paramType = null;
		cityDefense.hasCloseButton = true;
		// CityDefense sets topOfAll, a null paramType and a close button.
		App.GUIMgr.RegisterDialog(cityDefense);



		GUIMgr.GUIDialogInfo reBuildCity = new GUIMgr.GUIDialogInfo();
		reBuildCity.dialogId = GUIDialogId.ReBuildCity;
		reBuildCity.templateId = GUIDialogTemplateId.FadeInAndOut;
		reBuildCity.mediatorType = typeof(ReBuildCityMediator);
		reBuildCity.prefabName = "ReBuildCityDialog";
		reBuildCity.topOfAll = true;
		reBuildCity.paramType = null;
		reBuildCity.hasCloseButton = false;
		reBuildCity.closeWhenMaskClicked = false;
		reBuildCity.closeOnAndroidEscape = false;
		// ReBuildCity turns off the close button, mask-click closing and Android-escape closing
		// together. It is the only FadeInAndOut entry outside RealmList and Announcement that sets
		// closeOnAndroidEscape.
		App.GUIMgr.RegisterDialog(reBuildCity);

		GUIMgr.GUIDialogInfo arena = new GUIMgr.GUIDialogInfo();
		arena.dialogId = GUIDialogId.Arena;
		arena.templateId = GUIDialogTemplateId.FadeInAndOut;
		arena.mediatorType = typeof(ArenaMediator);
		arena.prefabName = "ArenaDialog";
		arena.hasMask = true;
		arena.hasCloseButton = true;
		App.GUIMgr.RegisterDialog(arena);

		GUIMgr.GUIDialogInfo arenaTeam = new GUIMgr.GUIDialogInfo();
		arenaTeam.dialogId = GUIDialogId.ArenaTeam;
		arenaTeam.templateId = GUIDialogTemplateId.FadeInAndOut;
		arenaTeam.mediatorType = typeof(ArenaTeamMediator);
		arenaTeam.prefabName = "ArenaTeamDialog";
		arenaTeam.hasMask = true;
		arenaTeam.hasCloseButton = true;
		App.GUIMgr.RegisterDialog(arenaTeam);




		GUIMgr.GUIDialogInfo goldFinish = new GUIMgr.GUIDialogInfo();
		goldFinish.dialogId = GUIDialogId.GoldFinish;
		goldFinish.templateId = GUIDialogTemplateId.FadeInAndOut;
		goldFinish.mediatorType = typeof(GoldFinishMediator);
		goldFinish.prefabName = "GoldFinishDialog";
		goldFinish.hasMask = true;
		goldFinish.hasCloseButton = true;
		App.GUIMgr.RegisterDialog(goldFinish);
		
		GUIMgr.GUIDialogInfo bookmarkListInfo = new GUIMgr.GUIDialogInfo();
		bookmarkListInfo.dialogId = GUIDialogId.BookMarkList;
		bookmarkListInfo.templateId = GUIDialogTemplateId.FadeInAndOut;
		bookmarkListInfo.mediatorType = typeof(BookmarkListMediator);
		bookmarkListInfo.prefabName = "BookmarkListDialog";
		bookmarkListInfo.hasCloseButton = true;
		// BookMarkList and BookMarkFail set only a close button beyond the required fields,
		// leaving topOfAll and paramType unassigned.
		App.GUIMgr.RegisterDialog(bookmarkListInfo);
		
		GUIMgr.GUIDialogInfo bookmarkFail = new GUIMgr.GUIDialogInfo();
		bookmarkFail.dialogId = GUIDialogId.BookMarkFail;
		bookmarkFail.templateId = GUIDialogTemplateId.FadeInAndOut;
		bookmarkFail.mediatorType = typeof(BookMarkFailMediator);
		bookmarkFail.prefabName = "BookMarkFailDialog";
		bookmarkFail.hasCloseButton = true;
		App.GUIMgr.RegisterDialog(bookmarkFail);

        GUIMgr.GUIDialogInfo rebirthDialog = new GUIMgr.GUIDialogInfo();
        rebirthDialog.dialogId = GUIDialogId.GeneralReBirth;
        rebirthDialog.templateId = GUIDialogTemplateId.FadeInAndOut;
        rebirthDialog.mediatorType = typeof(GeneralReBirthMediator);
        rebirthDialog.prefabName = "GeneralReBirthDialog";
        rebirthDialog.paramType = typeof(GeneralProxy.RebornInfo);
        rebirthDialog.topOfAll = true;
        // GeneralReBirth's parameter type is RebornInfo, nested inside GeneralProxy, and topOfAll
        // is set.
        App.GUIMgr.RegisterDialog(rebirthDialog);

		GUIMgr.GUIDialogInfo superPveAttackTimesDialog = new GUIMgr.GUIDialogInfo();
		superPveAttackTimesDialog.dialogId = GUIDialogId.SuperPveAttackTimesBuy;
		superPveAttackTimesDialog.hasCloseButton = true;
		superPveAttackTimesDialog.templateId = GUIDialogTemplateId.FadeInAndOut;
		superPveAttackTimesDialog.prefabName = "SuperPveTimesDialog"; 
		superPveAttackTimesDialog.mediatorType = typeof(SuperPveTimesMediator);
		superPveAttackTimesDialog.paramType = typeof(int);
		superPveAttackTimesDialog.topOfAll = true;
		// SuperPveAttackTimesBuy registers typeof(int), which is System.Int32, a value type. It is
		// the only primitive numeric parameter type registered on its own in this method.
		App.GUIMgr.RegisterDialog(superPveAttackTimesDialog);


		GUIMgr.GUIDialogInfo grolyBuyDialog = new GUIMgr.GUIDialogInfo();
		grolyBuyDialog.dialogId = GUIDialogId.GloryBuyDialog;
		grolyBuyDialog.hasCloseButton = true;
		grolyBuyDialog.templateId = GUIDialogTemplateId.FadeInAndOut;
		grolyBuyDialog.prefabName = "GloryBuyDialog"; 
		grolyBuyDialog.mediatorType = typeof(GloryBuyMediator);
		grolyBuyDialog.paramType = typeof(GUIDialogId);
		grolyBuyDialog.topOfAll = true;
		// GloryBuy's parameter type is GUIDialogId itself, the same type used as the registration
		// key for every dialog here.
		App.GUIMgr.RegisterDialog(grolyBuyDialog);

		GUIMgr.GUIDialogInfo equipment = new GUIMgr.GUIDialogInfo ();
		equipment.dialogId = GUIDialogId.Equipment;
		equipment.templateId = GUIDialogTemplateId.Empty;
		equipment.mediatorType = typeof(EquipmentMediator);
		equipment.waitOption = GUIMgr.GUIDialogWaitOption.WaitUntilAllClosed;
		equipment.prefabName = "EquipmentDialog";
		// Equipment uses a three-argument Tupple: an EquipmentDialog.SourceType followed by two
		// strings. A two-argument Tupple is a different generic Type altogether.
		equipment.paramType = typeof(Tupple<
		                             EquipmentDialog.SourceType,
		                             string,
		                             string
		                             >);
		// Equipment uses the Empty template with WaitUntilAllClosed and assigns neither topOfAll
		// nor hasCloseButton.
		App.GUIMgr.RegisterDialog (equipment);

		GUIMgr.GUIDialogInfo equipmentSort = new GUIMgr.GUIDialogInfo();
		equipmentSort.dialogId = GUIDialogId.EquipmentSort;
		equipmentSort.templateId = GUIDialogTemplateId.FadeInAndOut;
		equipmentSort.mediatorType = typeof(EquipmentSortMediator);
		equipmentSort.prefabName = "EquipmentSortDialog";
		equipmentSort.paramType = null;
		equipmentSort.topOfAll = true;
		// EquipmentSort registers a null paramType with topOfAll true and no close-button setting.
		App.GUIMgr.RegisterDialog(equipmentSort);


		GUIMgr.GUIDialogInfo allianceStrongHoldInfo = new GUIMgr.GUIDialogInfo();
		allianceStrongHoldInfo.dialogId = GUIDialogId.AllianceStrongHoldGarrison;
		allianceStrongHoldInfo.hasCloseButton = true;
		allianceStrongHoldInfo.prefabName = "AllianceStrongHoldGarrisonDialog"; 
		allianceStrongHoldInfo.mediatorType = typeof(AllianceStrongHoldGarrisonMediator);
		allianceStrongHoldInfo.topOfAll = true;
		allianceStrongHoldInfo.templateId = GUIDialogTemplateId.FadeInAndOut;
		// The stronghold garrison entry and the troop entry below set the same flags, a close
		// button and topOfAll true, with FadeInAndOut assigned last. Assignment order does not
		// matter because every field is set before the call.
		App.GUIMgr.RegisterDialog(allianceStrongHoldInfo);


		GUIMgr.GUIDialogInfo allianceStrongHoldTroop = new GUIMgr.GUIDialogInfo();
		allianceStrongHoldTroop.dialogId = GUIDialogId.AllianceStrongHoldTroop;
		allianceStrongHoldTroop.hasCloseButton = true;
		allianceStrongHoldTroop.prefabName = "AllianceStrongHoldTroopDialog"; 
		allianceStrongHoldTroop.mediatorType = typeof(AllianceStrongHoldTroopMediator);
		allianceStrongHoldTroop.topOfAll = true;
		allianceStrongHoldTroop.templateId = GUIDialogTemplateId.FadeInAndOut;
		App.GUIMgr.RegisterDialog(allianceStrongHoldTroop);


		GUIMgr.GUIDialogInfo strongHoldDismissDialogInfo = new GUIMgr.GUIDialogInfo();
		strongHoldDismissDialogInfo.dialogId = GUIDialogId.AllianceStrongHoldTroopDismiss;
		strongHoldDismissDialogInfo.templateId = GUIDialogTemplateId.Blur;
		strongHoldDismissDialogInfo.mediatorType = typeof(AllianceStrongHoldTroopDismissMediator);
		strongHoldDismissDialogInfo.paramType = typeof(System.Collections.Generic.List<object>);
		strongHoldDismissDialogInfo.prefabName = "AllianceStrongHoldTroopDismissDialog";
		strongHoldDismissDialogInfo.hasCloseButton = false;
		strongHoldDismissDialogInfo.topOfAll = true;
		strongHoldDismissDialogInfo.waitOption = GUIMgr.GUIDialogWaitOption.WaitUntilAllClosed;
		// AllianceStrongHoldTroopDismiss has the same template, flags and wait option as
		// TroopDismiss, but takes List<object> where TroopDismiss takes List<string>.
		App.GUIMgr.RegisterDialog(strongHoldDismissDialogInfo);

		#region	sharing
		GUIMgr.GUIDialogInfo equipmentShareShowDialog = new GUIMgr.GUIDialogInfo ();
		equipmentShareShowDialog.dialogId = GUIDialogId.EquipmentShareShow;
		equipmentShareShowDialog.templateId = GUIDialogTemplateId.Empty;
		equipmentShareShowDialog.mediatorType = typeof(EquipmentShareShowMediator);
		equipmentShareShowDialog.paramType = typeof(proto_structs.Equipment);
		equipmentShareShowDialog.prefabName = "EquipmentShareShowDialog";
		equipmentShareShowDialog.hasCloseButton = false;
		equipmentShareShowDialog.topOfAll = true;
		equipmentShareShowDialog.closeWhenMaskClicked = true;
		equipmentShareShowDialog.waitOption = GUIMgr.GUIDialogWaitOption.WaitUntilAllClosed;
		// EquipmentShareShow takes a proto_structs.Equipment and combines the Empty template with
		// mask-click closing, topOfAll and WaitUntilAllClosed, with no close button.
		App.GUIMgr.RegisterDialog (equipmentShareShowDialog);
		#endregion
		
		GUIMgr.GUIDialogInfo outerCityResetInfo = new GUIMgr.GUIDialogInfo();
		outerCityResetInfo.dialogId = GUIDialogId.OuterCityReset;
		outerCityResetInfo.templateId = GUIDialogTemplateId.FadeInAndOut;
		outerCityResetInfo.topOfAll = true;
		outerCityResetInfo.closeWhenMaskClicked = true;
		outerCityResetInfo.hasCloseButton = true;
		outerCityResetInfo.mediatorType = typeof(OutCityResetMediator);
		outerCityResetInfo.prefabName = "OuterResetDialog";
		App.GUIMgr.RegisterDialog(outerCityResetInfo);

		GUIMgr.GUIDialogInfo UpgradeVIPDialog = new GUIMgr.GUIDialogInfo();
		UpgradeVIPDialog.dialogId = GUIDialogId.UpgradeVIPTip;
		UpgradeVIPDialog.templateId = GUIDialogTemplateId.FadeInAndOut;
		UpgradeVIPDialog.topOfAll = true;
		UpgradeVIPDialog.mediatorType = typeof(VipTipsMediator);
		UpgradeVIPDialog.prefabName = "UpgradeVIPTipDialog";
		UpgradeVIPDialog.hasCloseButton = true;
		// UpgradeVIPTip is registered with VipTipsMediator and the UpgradeVIPTipDialog prefab,
		// with topOfAll true and a close button.
		App.GUIMgr.RegisterDialog(UpgradeVIPDialog);
        



		GUIMgr.GUIDialogInfo newChatFullMenu = new GUIMgr.GUIDialogInfo();
  		newChatFullMenu.dialogId = GUIDialogId.newChatFullMenu;
		newChatFullMenu.templateId = GUIDialogTemplateId.Empty;
		newChatFullMenu.mediatorType = typeof(ChatFullMenuMediator);
		newChatFullMenu.waitOption = GUIMgr.GUIDialogWaitOption.WaitUntilAllClosed;
		newChatFullMenu.prefabName = "newChatFullMenu";
		newChatFullMenu.paramType = null;
		// newChatFullMenu uses the Empty template with WaitUntilAllClosed and a null paramType,
		// and leaves topOfAll and hasCloseButton unassigned. StrongerGuide and MapSceneGuide below
		// follow the same pattern; StrongerGuide's mediator is GuideDialogMediator.
		App.GUIMgr.RegisterDialog(newChatFullMenu);


		GUIMgr.GUIDialogInfo strongerGuideDialog = new GUIMgr.GUIDialogInfo();
		strongerGuideDialog.dialogId = GUIDialogId.StrongerGuide;
		strongerGuideDialog.templateId = GUIDialogTemplateId.FadeInAndOut;
		strongerGuideDialog.mediatorType = typeof(GuideDialogMediator);
		strongerGuideDialog.waitOption = GUIMgr.GUIDialogWaitOption.WaitUntilAllClosed;
		strongerGuideDialog.prefabName = "StrongerGuideDialog";
		strongerGuideDialog.paramType = null;
		App.GUIMgr.RegisterDialog(strongerGuideDialog);
		
		GUIMgr.GUIDialogInfo MapSceneGuideDialog = new GUIMgr.GUIDialogInfo();
		MapSceneGuideDialog.dialogId = GUIDialogId.MapSceneGuide;
		MapSceneGuideDialog.templateId = GUIDialogTemplateId.Empty ;
		MapSceneGuideDialog.mediatorType = typeof(MapSceneGuideMediator);
		MapSceneGuideDialog.waitOption = GUIMgr.GUIDialogWaitOption.WaitUntilAllClosed;
		MapSceneGuideDialog.prefabName = "MapSceneGuideDialog";
		MapSceneGuideDialog.paramType = null;
		App.GUIMgr.RegisterDialog(MapSceneGuideDialog);






		//Register all mediators and views
        RegisterView(GUIViewId.MapCityInfoView, "MapCityInfoView", typeof(MapCityInfoMediator));
        // Every RegisterView call in this method passes three arguments, so each view gets the
        // helper's default null paramType. Most calls reuse the view id's name as the prefab name,
        // but the mediator is given separately; for example, BaseBuildingInfoView is paired with
        // SampleBuildingInfoMediator.
        RegisterView(GUIViewId.BaseBuildingInfoView, "BaseBuildingInfoView", typeof(SampleBuildingInfoMediator));
        RegisterView(GUIViewId.BookmarkView, "BookmarkView", typeof(BookmarkMediator));
        RegisterView(GUIViewId.TroopTrainingView, "TroopTrainingView", typeof(TroopTrainingMediator));
        RegisterView(GUIViewId.GeneralView, "GeneralView", typeof(GeneralMediator));
		RegisterView (GUIViewId.GeneralManageView, "GeneralManageView", typeof(GeneralManageMediator));
		RegisterView (GUIViewId.FragmentManageView, "FragmentManageView", typeof(FragmentManageMediator));
        RegisterView(GUIViewId.MailboxView, "MailboxView", typeof(MailboxMediator));
        RegisterView(GUIViewId.ReportboxView, "ReportboxView", typeof(ReportboxMediator));
        RegisterView(GUIViewId.MapOpenSpaceInfoView, "MapOpenSpaceInfoView", typeof(MapOpenSpaceInfoMediator));
        RegisterView(GUIViewId.MapPVESpaceInfoView, "MapPVESpaceInfoView", typeof(MapPVESpaceInfoMediator));
        RegisterView(GUIViewId.MapBossPVESpaceInfoView, "MapBossPVESpaceInfoView", typeof(MapBossPVESpaceInfoMediator));
        RegisterView(GUIViewId.MapSuperPVESpaceInfoView, "MapSuperPVESpaceInfoView", typeof(MapSuperPVESpaceInfoMediator));
        RegisterView(GUIViewId.MapResourceInfoView, "MapResourceInfoView", typeof(MapResourceInfoMediator));
		RegisterView(GUIViewId.QuestView, "QuestView", typeof(QuestViewMediator));
        RegisterView(GUIViewId.RankListView, "RankListView", typeof(RankListViewMediator));
		RegisterView(GUIViewId.TournamentView, "TournamentView", typeof(TournamentViewMediator));
		RegisterView(GUIViewId.ResearchView, "ResearchView", typeof(ResearchViewMediator));
        RegisterView(GUIViewId.IllustrationView, "IllustrationView", typeof(IllustrationMediator));
        RegisterView(GUIViewId.BattleReportView, "BattleReportView", typeof(BattleReportMediator));
        RegisterView(GUIViewId.SpyReportView, "SpyReportView", typeof(SpyReportMediator));
        RegisterView(GUIViewId.SpiedReportView, "SpiedReportView", typeof(SpiedReportMediator));
        RegisterView(GUIViewId.ResourceReportView, "ResourceReportView", typeof(ResourceReportMediator));
        RegisterView(GUIViewId.TransportReportView, "TransportReportView", typeof(TransportReportMediator));
        RegisterView(GUIViewId.ReinforceReportView, "ReinforceReportView", typeof(ReinforceReportMediator));
        RegisterView(GUIViewId.GameSettingView, "GameSettingView", typeof(GameSettingMediator));
        RegisterView(GUIViewId.ItemShopView, "ItemShopView", typeof(ItemShopMediator));
        RegisterView(GUIViewId.AllianceView, "AllianceView", typeof(AllianceMediator));
        RegisterView(GUIViewId.AllianceInfoView, "AllianceInfoView", typeof(AllianceInfoMediator));
        RegisterView(GUIViewId.AllianceManagementView, "AllianceManagementView", typeof(AllianceManagementMediator));
		RegisterView(GUIViewId.AllianceMembersView, "AllianceMembersView", typeof(AllianceMembersMediator));
		RegisterView(GUIViewId.AllianceBattleReportView, "AllianceBattleReportView", typeof(AllianceBattleReportMediator));
		RegisterView(GUIViewId.AllianceContributionView, "AllianceContributionView", typeof(AllianceContributionMediator));
		RegisterView(GUIViewId.AllianceStoreView, "AllianceStoreView", typeof(AllianceStoreMediator));
		RegisterView(GUIViewId.AllianceResearchView, "AllianceResearchView", typeof(AllianceResearchMediator));
        RegisterView(GUIViewId.AllianceRecommendView, "AllianceRecommendView", typeof(AllianceRecommendMediator));
        RegisterView(GUIViewId.AllianceBoardView, "AllianceBoardView", typeof(AllianceBoardMediator));
        RegisterView(GUIViewId.AllianceSearchView, "AllianceSearchView", typeof(AllianceSearchMediator));
        RegisterView(GUIViewId.AllianceCreateView, "AllianceCreateView", typeof(AllianceCreateMediator));
        RegisterView(GUIViewId.AllianceBannerView, "AllianceBannerView", typeof(AllianceBannerMediator));
        RegisterView(GUIViewId.ActivitySevenDayView, "ActivitySevenDayView", typeof(ActivitySevenDayMediator));
        RegisterView(GUIViewId.ActivityLoginRewardView, "ActivityLoginRewardView", typeof(ActivityLoginRewardMediator));
        RegisterView(GUIViewId.BlackMarketShopView, "BlackMarketShopView", typeof(BlackMarketShopMediator));
		RegisterView(GUIViewId.ArenaShopView, "ArenaShopView", typeof(ArenaShopMediator));
		// CityWarSpotView is paired with CityWarSpotInfoMediator; the mediator name is not derived
		// from the view name.
		RegisterView(GUIViewId.CityWarSpotView, "CityWarSpotView", typeof(CityWarSpotInfoMediator));
		RegisterView(GUIViewId.CityWarBuffPointView, "CityWarBuffPointView", typeof(CityWarBuffPointMediator));
		RegisterView(GUIViewId.ActivityPaymentView, "ActivityPaymentView", typeof(ActivityPaymentMediator));
		// This view uses ActivityFirstPayMediator with the ActivityFirstPayView prefab. It is
		// separate from the FirstPayDialog entry, which uses ActivityFirstPayDlgMediator.
		RegisterView(GUIViewId.ActivityFirstPayView, "ActivityFirstPayView", typeof(ActivityFirstPayMediator));
		RegisterView(GUIViewId.ActivityContinuousChargeView, "ActivityContinuousChargeView", typeof(ActivityContinuousChargeMediator));
		RegisterView(GUIViewId.FortressInfoView, "FortressInfoView", typeof(FortressInfoMediator));
        RegisterView(GUIViewId.ActivityLeveGiftView, "ActivityLeveGiftView", typeof(ActivityLeveGiftMediator));
        RegisterView(GUIViewId.ActivityPlainTextView, "ActivityPlainTextView", typeof(ActivityPlainTextMediator));
        RegisterView(GUIViewId.ActivitySumRechargeView, "ActivitySumRechargeView", typeof(ActivitySumRechargeMediator));
		RegisterView(GUIViewId.ActivityGrowthFundView, "ActivityGrowthFundView", typeof(ActivityGrowthFundMediator));
		RegisterView(GUIViewId.AllianceBossView, "AllianceBossView", typeof(AllianceBossViewMediator));
		RegisterView(GUIViewId.AllianceBossMapView, "AllianceBossMapView", typeof(AllianceBossMapMediator));		
		RegisterView(GUIViewId.MapTreasureView, "MapTreasureView", typeof(MapTreasureMediator));
		RegisterView(GUIViewId.TreasureReportView, "TreasureReportView", typeof(TreasureReportMediator));

        RegisterView(GUIViewId.AllianceTerritoryView, "AllianceTerritoryView", typeof(AllianceTerritoryViewMediator));
        RegisterView(GUIViewId.MapTerritoryView, "MapTerritoryView", typeof(MapTerritoryMediator));
        RegisterView(GUIViewId.ActivitySevenGoalView, "ActivitySevenGoalView", typeof(ActivitySevenGoalMediator));
        // The id MapSuperResource is registered with the prefab name "MapSuperResourceView", so
        // the id and the prefab string differ.
        RegisterView(GUIViewId.MapSuperResource, "MapSuperResourceView", typeof(MapSuperResourceMediator));
		RegisterView(GUIViewId.ActivitySumExpenseView, "ActivitySumExpenseView", typeof(ActivitySumExpenseMediator));
		// TransportArmyView is registered with the prefab "TransportArmyReportView" and
		// TransportArmyReportMediator, so the id name does not match the prefab string.
		RegisterView(GUIViewId.TransportArmyView,"TransportArmyReportView",typeof(TransportArmyReportMediator));
		RegisterView(GUIViewId.ActivityBindPhoneView, "ActivityBindPhoneView", typeof(ActivityBindPhoneMediator));

        // ActivityPlayerLevelRankView is registered with the ActivityOpenServeView prefab and
        // ActivityOpenServeMediator. The id is the key, so the prefab string cannot be used to
        // look this view up. The next two rank views follow the usual pattern where the id and
        // prefab names match.
        RegisterView(GUIViewId.ActivityPlayerLevelRankView, "ActivityOpenServeView", typeof(ActivityOpenServeMediator));
        RegisterView(GUIViewId.ActivityPlayerPowerRankView, "ActivityPlayerPowerRankView", typeof(ActivityPlayerPowerRankMediator));
        RegisterView(GUIViewId.ActivityAlliancePowerRankView, "ActivityAlliancePowerRankView", typeof(ActivityAlliancePowerRankMediator));

        // Builds the drag controller for generals. The lambda assigned below is stored on the
        // controller and is not called anywhere in Exec; it runs later, whenever the controller
        // invokes it, and returns either a new cursor GameObject or null.
        DragDropController generalDragController = new DragDropController();
        generalDragController.getCustomCursorHandler = (draggable) =>
        {
            // The draggable argument is cast with "as Draggable" and its GameObject is taken. The
            // handler then looks for three kinds of component on that object to decide which
            // general name and attacker flag the cursor shows.
            GameObject dragGO = (draggable as Draggable).gameObject;
            GameObject cursor = null;
            // Both components are fetched before branching. SquadUnit is tested first, so an
            // object carrying both a SquadUnit and a GeneralHeadInUI uses the squad unit's
            // generalName and IsAttacker result.
            SquadUnit squadUnit = dragGO.GetComponent<SquadUnit>();
            GeneralHeadInUI generalHeadInUI = dragGO.GetComponent<GeneralHeadInUI>();
            if (squadUnit != null)
            {
                // A SquadUnit whose generalName is null or "" makes the handler return null
                // without loading or instantiating anything.
                if (string.IsNullOrEmpty(squadUnit.generalName))
                {
                    return null;
                }
                // Each call loads the "GeneralHead" prefab synchronously through App.ResMgr and
                // instantiates a new copy, so every invocation yields a fresh cursor object. The
                // handler keeps no reference to it after returning.
                cursor = GameObject.Instantiate(App.ResMgr.LoadSync<GameObject>("GeneralHead")) as GameObject;
                cursor.GetComponent<GeneralHead>().SetData(squadUnit.generalName, squadUnit.IsAttacker());

            }
            else if (generalHeadInUI != null)
            {
                // The GeneralHeadInUI branch applies the same empty-name rule through its
                // GeneralName property: null or "" returns null before any instantiation.
                if (string.IsNullOrEmpty(generalHeadInUI.GeneralName))
                {
                    return null;
                }
                cursor = GameObject.Instantiate(App.ResMgr.LoadSync<GameObject>("GeneralHead")) as GameObject;
                cursor.GetComponent<GeneralHead>().SetData(generalHeadInUI.GeneralName, generalHeadInUI.IsAttacker());
            }
            else
            {
                // This branch runs when neither component is present. The name comes from a
                // GeneralItem component on the dragged object, and SetData receives true as the
                // attacker flag instead of a value read from the object. There is no empty-name
                // check in this branch.
                cursor = GameObject.Instantiate(App.ResMgr.LoadSync<GameObject>("GeneralHead")) as GameObject;
                cursor.GetComponent<GeneralHead>().SetData(dragGO.GetComponent<GeneralItem>().GeneralName, true);
            }
            // Returns the cursor built by whichever branch ran. The early null returns above skip
            // this line and create no object.
            return cursor;
        };
        
        // Registers the controller under DragDropController.DragType.Generals, after the handler
        // has been assigned, so the registered controller already has its cursor logic.
        App.GUIMgr.RegisterDragController(DragDropController.DragType.Generals, generalDragController);

        // This is the only yield in Exec. The enumerator pauses until the driver has run InitHUD's
        // enumerator, so InitHUD starts only after every template, dialog and view above is
        // registered, and the two steps below run only after it.
        yield return App.GUIMgr.InitHUD();
        // Sets the manager's click-frequency limitation to 0.2 once the HUD setup has been
        // awaited.
        App.GUIMgr.SetClickFrequencyLimitation(0.2f);

        // Posts GuiMgrReInitFinish with a null payload as the final step, so its handlers run
        // after every registration and after InitHUD. InitGUIMgr posts the different event
        // GuiMgrInitFinish instead.
        App.EventMgr.Post(EventId.GuiMgrReInitFinish, null);
    }

    /// <summary>
    /// Helper that builds a new GUIViewInfo from its arguments and passes it to
    /// App.GUIMgr.RegisterView, the view counterpart of the inline dialog blocks above. paramType
    /// defaults to null, and every call in Exec leaves it at that default. Like the dialog
    /// registrations, it requires App.GUIMgr to be set before it is called.
    /// </summary>
    private void RegisterView(GUIViewId id, string prefabName, Type mediatorType, Type paramType = null)
    {
        GUIMgr.GUIViewInfo newInfo = new GUIMgr.GUIViewInfo();
        newInfo.viewId = id;
        newInfo.prefabName = prefabName;
        newInfo.paramType = paramType;
        newInfo.mediatorType = mediatorType;
        App.GUIMgr.RegisterView(newInfo);
    }
}

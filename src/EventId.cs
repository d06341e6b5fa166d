/// <summary>
/// Event id
/// </summary>
public enum EventId
{
    /// <summary>
    /// 无效id
    /// </summary>
    None = 0,
    /// <summary>
    /// 启动完成
    /// </summary>
    StartUp = 1,
    /// <summary>
    /// 进入新的一天
    /// </summary>
    OnEnterNewDay = 2,
    /// <summary>
    ///  show restart dialog
    /// </summary>
    OnShowRestartDialog = 3,
    /// <summary>
    /// 大资源下载完成
    /// </summary>
    OnObbDownloadFinish = 4,
    /// <summary>
    /// 提示分享点击
    /// </summary>
    OnRandomKeyReceive = 5,
    /// <summary>
    /// randkey倒计时结束
    /// </summary>
    OnRandomKeyTimeOut = 6,
    /// <summary>
    /// LoginScene状态改变
    /// </summary>
    LoginSceneStatus = 7,
    /// <summary>
    /// LoginScene进度条
    /// </summary>
    LoginSceneProgressBar = 8,
    /// <summary>
    /// lua初始化完成
    /// </summary>
    LuaInitFinish = 9,
    /// <summary>
    /// gds解析完成
    /// </summary>
    GdsInitFinish = 10,
    /// <summary>
    /// Gui重新初始化完成
    /// </summary>
    GuiMgrReInitFinish = 11,
    /// <summary>
    /// 预加载完成
    /// </summary>
    PreloadFinish = 12,
    /// <summary>
    /// 资源加载完成
    /// </summary>
    DepositLoadFinish = 13,
    /// <summary>
    /// 预加载进度
    /// </summary>
    PreloadProgress = 14,
    /// <summary>
    /// 资源加载进度
    /// </summary>
    DepositProgress = 15,
    /// <summary>
    /// 下载错误
    /// </summary>
    DownLoadError = 16,
    /// <summary>
    /// 旧下载完成
    /// </summary>
    DownLoadFinish = 17,
    /// <summary>
    /// 新下载完成
    /// </summary>
    NewDownLoadFinish = 18,
    /// <summary>
    /// sdk登陆成功
    /// </summary>
    OnSdkLoginSuccess = 19,
    /// <summary>
    /// 登陆界面按钮点击
    /// </summary>
    LoginViewBtnClick = 20,
    /// <summary>
    /// GuiMrg初始化完成
    /// </summary>
    GuiMgrInitFinish,
    /// <summary>
    /// FileMirror初始化完成 
    /// </summary>
    FileMirrorInitFinish,
    /// <summary>
    /// Streaming文件拷贝完成
    /// </summary>
    StreamingCopyFinish,
	/// <summary>
	/// 跳过新建服务器界面
	/// </summary>
    SkipFTECreateUser,
	/// <summary>
	/// ok clicked
	/// </summary>
    OnAnnounceOkClick,
	/// <summary>
	/// defaultRealm more
	/// </summary>
    OnDefaultRealmClickMore,
	/// <summary>
	/// defalut len clicked
	/// </summary>
    OnDefaultRealmClickPlay,
	/// <summary>
	/// realmlist create
	/// </summary>
    OnRealmListClickCreate,
	/// <summary>
	/// relm list logined
	/// </summary>
    OnRealmListClickLogin,
	/// <summary>
	/// introvideo preload to load scene
	/// </summary>
    IntroVideoPreloadLoadScene,
	/// <summary>
	/// IntroVideo Close
	/// </summary>
    IntroVideoClose,
	/// <summary>
	/// begin to connect to server
	/// </summary>
    FteBeginConnectServer,
	/// <summary>
	/// camplist get
	/// </summary>
    CampListGot,
	/// <summary>
	/// camp chosen
	/// </summary>
	CampChosen,
	/// <summary>
	/// login complete
	/// </summary>
    LoginComplete,
	/// <summary>
	/// login failed
	/// </summary>
    LoginFailed,
    /// <summary>
    /// relogin success
    /// </summary>
    ReloginSuccess,
    /// <summary>
    /// relogin failed
    /// </summary>
    ReloginFailed,
    /// <summary>
    /// init gds complete
    /// </summary>
    InitGDSComplete,
    /// <summary>
    /// 获取yt2file mirror 成功
    /// </summary>
    GetFileMirrorSuccess,
    /// <summary>
    /// 确认下载需求
    /// </summary>
    DownloadRequestConfirmed,
    /// <summary>
    /// 切换所有登陆页的提示
    /// </summary>
    LoginSceneSwitchAllTip,
    /// <summary>
    /// 进入战斗地图结束
    /// </summary>
    ChooseCampEnterEnd,
    /// <summary>
    /// 退战斗地图结束
    /// </summary>
    ChooseCampBackEnd,
	/// <summary>
	/// Every member from GuiMgrInitFinish onward gets its value from its position:
	/// LoginViewBtnClick is 20, so the 24 members after it take 21 through 44 and NGUIEvent is 45.
	/// Inserting or removing a member anywhere above shifts every later value by one, so any code
	/// that stores, sends or compares these ids as integers would stop matching. Adding members
	/// just before UNSPECIFIED keeps all existing values.
	/// </summary>
	NGUIEvent,//NGUIEventManager发送的事件
    /// <summary>
    /// HeartBeat is 46 and OpenNGUIEventListener below it is 47.
    /// </summary>
    HeartBeat,
	OpenNGUIEventListener,//游戏内可响应事件进入事件流程,上层需发送刷新事件
    /// <summary>
    /// MapDataReceived (48) and MapCoordDataReceived (49) are separate ids, as are ReadMapData and
    /// MapDataRead further down; a check against one does not match the others.
    /// </summary>
    MapDataReceived,
    MapCoordDataReceived,
    TerritoryDataUpdate,
    BuildingListReceived,
    CityResourceUpdate,
    OuterCityBuildingListReceived,
    CityReceived,
    /// <summary>
    /// The job group runs OneJobAdded 55, OneJobUpdated 56, OneJobRemoving 57, RefreshJobs 58, in
    /// that declared order.
    /// </summary>
    OneJobAdded,
    OneJobUpdated,
    OneJobRemoving,
    RefreshJobs,
    /// <summary>
    /// This is id 59, distinct from OneJobRemoving (57) and from the later JobDone and
    /// BuildJobsChanged, so code comparing against one of these never matches another.
    /// </summary>
    OneBuildTrainTransportResearchJobRemoved,
    ResBuildingUpdated,
    UserUpdate,
    PlayerUpdate,
    OnChangeAlliance,
    CameraMgrInteractiveHandled,
    CityViewUncoverCloud,
    MapViewUncoverCloud,
    PlayerDetailInfo,
    PlayerNameCheck,
    PlayerSimpleInfo,
    SpyCostGot,
    CityBroken,
    BuyFeatsTimesUpdate,

    /// <summary>
    /// The bookmark ids run 73 to 76 after the blank line, which does not reset numbering; blank
    /// lines and heading comments never affect values here.
    /// </summary>
    BookmarkUpdated,
    BookmarkAdded,
    BookmarkRemoved,
    BookmarksReceived,
    UnitListReceived,
    GeneralsReceived,
    GeneralUpgraded,
    GeneralSkillUpgraded,
    GeneralIllustrationUpdated,
    GeneralEnhanceUpdated,
    GeneralComposeAnimDone,
    GeneralUpgradeInfoUpdated,
    GeneralReBirthSuccess,

    MarchTeamsReceived,
    MarchTeamStatUpdated,
    MarchTeamPowerChanged,

    ResearchDataReceived,
    MailsReceived,
    MailContentReceived,
    MailDeleted,
    ReportContentReceived,
    MailReaded,
    CollectAllRewardReceived,

    /// <summary>
    /// SelfCityBattleStarted is 96 and SelfCityBattleEnded 97; BattleStarted (373), OnBattleEnd
    /// (374) and BattleEnded (591) further down are separate ids with different values.
    /// </summary>
    SelfCityBattleStarted,
    SelfCityBattleEnded,
	//about battle view
    BattleDataUpdated,
    /// <summary>
    /// Follows BattleDataUpdated (98), which sits under the battle view heading, so the battle UI
    /// ids are 99 to 102 ending at ClickBattleUI.
    /// </summary>
    InitBattleUIData,
    ShowBattleUI,
    CloseBattleUI,
    ClickBattleUI,

    ShowParadeUI,
    CloseParadeUI,
    TriggerParadeUI,
    DefenceWallDamaged,
    DefenceWallCollapsed,
    DefenceWallRecovered,
    RealtimeBattleReadyToPlay,
    BattleSpectatorAddCallback,
    BattleSpectatorRealtime,
    BattleSpectatorPlayback,

    ReloginQuitBattleCheckCloudFinish,
    ReloginQuitBattleCall,
    ClearBattleEndCallBack,

	//About Dialog
    DialogOpened,
    /// <summary>
    /// DialogClosed is 117, directly after DialogOpened at 116.
    /// </summary>
    DialogClosed,

	//about ui & scenes
    SceneSwitchDone,
    /// <summary>
    /// SceneSwitchAnimationDone is 119. Several similar scene ids are all distinct: SceneSwitchDone
    /// 118, SceneSwitcherDone 128, SceneSwitchDoneInPlay 440, SwitchSceneCompleted 445 and
    /// SwitchSceneFinished 448.
    /// </summary>
    SceneSwitchAnimationDone,
    MainChromeLoaded,
    GameLoadingProgressTip,
    GameLoadingProgress,
	CityBuildingLoaded,
    HideToaster,

    StartGlobalCloudMask,

    MainChromeOnHide,
    MainChromeOnUnhide,

	SceneSwitcherDone,
    EventMenuSwitch,
    OnMenuShowDetail,
    SceneWillExit,
    SceneSwitched,
    SceneLoaded,
    SceneClick,
    SceneDragBegin,
    SceneDragEnd,
    /// <summary>
    /// SceneSwitchToLOD1 is declared first, so it is 137 and SceneSwitchToLOD0 is 138; the digit in
    /// each name does not match the numeric order.
    /// </summary>
    SceneSwitchToLOD1,
    SceneSwitchToLOD0,
	//mapView
    MapViewMoved,

	//cityview
    CityViewInteractiveFocusToSlot,
    CityViewInteractiveClickTheSlot,
    CityViewInteractiveTweenCameraTo,
    CityViewInteractiveGestureEnabled,
    
	//UI
	RaiseMarchTeamNavMenu,
    LowerMarchTeamNavMenu,
    MarchTeamSelected,
    EnableClickCloseAction,
    CloseAllSubMenus,
    PopupReportMenu,
	CityInfoViewBeforeRemove,
	EventMenuOpened,

    ConsoleTeamSelectable,

    AttackerMarchesReceived,
    BlockMarchesReceived,
    TileMarchesUpdated,
    MyMarchUpdated,
	//Quests
    QuestsReceived,
    QuestsDataUpdated,
    QuestGuideDone,
    QuestGuideInfoUpdate,
    RaidRecordUpdated,
    SuperPveLeftAttackTImesUpdated,
    SuperPveBoughtTImesUpdated,

    CollectResources,
	SyncCollectAnimationPos,

	//spring frameWork
    ConnectSuccess,
    /// <summary>
    /// ConnectFailed is 167, ConnectionLost 168 and Timeout 170, all separate from SocketError at
    /// 478.
    /// </summary>
    ConnectFailed,
    ConnectionLost,
    RpErrorReceived,
    Timeout,

    //fte
    FTEInited,
    /// <summary>
    /// FTEStop (172) and FTEFinish (175) are different ids; FteChooseCampFinish (174) is also
    /// distinct from CampChosen (34) and ChooseCampEnterEnd (43).
    /// </summary>
    FTEStop,
    NPCActionFinish,
    ComicsPictureActionFinish,
    FteChooseCampFinish,
    FTEFinish,
    FTEClick, //fte框架下所有的点击事件都会发这个event
    FteJobLocalEnd,
    //prefab FTE
    SocketRequest,//socket 发包数据
    GeneralDropInSquad,
    GeneralDragInPveSquad,
    ToasterHided,
    ToasterShown,
    FTESquadCenterHighLightSquad,
    FTEPveSquadHighLightSquadList,
    TriggerFTEStartExec,
    FTENobilityStart,
    FTEDragGeneralStart,
    FTEDragGeneralEnd,
    FTEPveExchangeGeneralEnd,
    FTELuckyDrawOpenDraw,
    FTEGamelevelBattleEnd,
    FTEAddTriggerMarchTeamMenu,

    RankListReceived,
	//MapTarget
    MapTileLoaded,
    /// <summary>
    /// The heading above MapTileLoaded (195) marks no range; the unrelated ids after it continue
    /// without a break up to UpdateOutCityBuildingHUD at 240.
    /// </summary>
    LoginRewardReceived,
    PlayerItemsUpdated,
    AllianceShopItemUpdated,
    GeneralFragmentUpdated,
    FragmentComposeAnimateEnd,
    ChatMsgReceived,
    ChatFullMenuOpened,
    ChatFilterUpdated,
    ChatFullMenuClose,
    LuckyDrawRecordUpdated,
    LuckyDrawResultArrived, 
    AllianceListReceived,
    AllianceCreateSuccess,
    AllianceInfoReceived,
    AllianceApplicationstReceived,
    AllianceApplyResult,
    AllianceDiaryList,
    AllianceMemberReceived,
    AllianceValidateFailed,
    AllianceRefreshMemberList,
    AllianceChangeFlagConfirm,
    AllianceChangeFlagCancel,
    AllianceRaidCount,
    AllianceRaidList,
    AllianceRaidHistroyList,
    AllianceTitleCount,
    AllianceHelpUpdated,
    AllianceHelperReceived,
    AllianceTransportTimeEnd,
    AllianceReinforceReceived,
    AllianceMemberShortCutChanged,
    AllianceTransportSoldierTimeEnd,
    AllianceGiftOperationUpdate,
    DailyActivityQuestUpdate,
    TournamentListUpdated,
    FortuneWheelDataUpdate,
    EnergyBuyTimesUpdate,
    ActivityLoginReward,
    GetBlackMarketItems,
    BuyBlackMarketItems,
    PveSweepReceived,
    CityWarTileDetailInfo,
    PaymentStatusUpdate,
    PaymentLockState,
    UpdateOutCityBuildingHUD,
    //fortress
    FortressDetailReceived,
    FortressLogsReceived,
    FortressSimpleInfoRecv,
    FortressWarInfoRecv,
    FortressScoreInfoRecv,
    FortressAwardInfoRecv,
    //activities
    RecvUpgradeLevelQuest,
    RecvGrowthQuest,
    ActivitySumRechargeUpdate,
    ActivityContinuousChargeUpdate,
    ItemShopViewSwitchFilter,


    //alliance boss
    AllianceBossDropItemRecv,
    AllianceBossRankRecv,
    AllianceBossHistoryRecv,
    AllianceBossRevBossList,
    AllianceBossIndexPageRecv,

    /// <summary>
    /// CopyStremingAssetEnd is 257 and is a different id from StreamingCopyFinish (23).
    /// </summary>
    CopyStremingAssetEnd,
    GdsAndLocaleFileListInitEnd,
    BundleFileListInitEnd,
    GdsAndLocaleFileCopyEnd,
    TradePortIndexUpdate,
    TradePortDraw,

    RecvTreasureInfo,
    TreasureInfoUpdate,
    TreasureHijackInfo,
    OnlineGift,
    MassMarchUpdate,
    MassMarchCountUpdate,

    //alliance territory
    AllianceTrerritoryListUpdate,
    /// <summary>
    /// The territory drag ids follow declared order: start 270, drag 271, end 272.
    /// </summary>
    AllianceTerritoryBuildDragStart,
    AllianceTerritoryBuildDrag,
    AllianceTerritoryBuildDragEnd,
    AllianceTerritoryStartBuild,
    AllianceTerritoryEndBuild,
    AllianceTerritoryReinforceTeamUpdate,
    AllianceTerritoryRankInfoUpdate,

    AllianceStrongHoldLogUpdate,
    ActivitySevenGoalUpdate,
    ActivitySevenGoalNewUpdate,

    //super resource
    RecvSuperResourceList,
    RecvSuperResourceDetail,
    ActivitySumExpenseUpdate,
    ResourceStatUpdate,
    /// <summary>
    /// NetWorkReachabilityChange is 284 and sits in the group under the super resource heading,
    /// which runs from 280 here.
    /// </summary>
    NetWorkReachabilityChange,

    //arena
    ArenaInfoUpdated,
    ArenaSimpleInfoUpdated,
    ArenaTeamReceived,
    ArenaShopInfo,
    ArenaShopOnFinishBuy,
    ArenaHistoryUpdated,
    ArenaRankUpdated,//活跃排行榜
    ArenaBeChallenged,//被挑战
    /// <summary>
    /// The recording and voice playback ids run from StartRecording at 293 through
    /// FinishPlayVoiceTalk at 304, inside the group under the arena heading.
    /// </summary>
    StartRecording,
    StartRecordVoiceData,
    EndRecord,
    RecordVoiceInterrupt,
    ChatFullMenuStateChange,
    ChatUIStateEvent,
    VoiceInputTimeOut,
    CloseRecordMenu,
    ShowRecordingMessge,
    RecordMaxTime,
    StartPlayVoiceTalk,
    FinishPlayVoiceTalk,

    //Equipment
    EquipmentListUpdated,
    EquipmentInfoUpdated,
    EquipmentLuckyStoneCountUpdated,
    EquipmentFragmentListUpdated,
    EquipmentReturnLuckyStone,
    /// <summary>
    /// NewEquipments is 310, closing the equipment group that starts at 305.
    /// </summary>
    NewEquipments,

    MobileBindingUpdate,

    ActivityPlayerLevelRankUpdate,
    ActivityPlayerPowerRankUpdate,
    ActivityAlliancePowerRankUpdate,

    //dy boss
    PveBossTeamReceived,

    //zombie gift
    DropZombieGiftBox,
    PickUpZombieGiftBox,

    EventMenuEndAnimation,

    //eventmenu
    CloseFullScreenDialogWhenEventMenuOpen,
    /// <summary>
    /// GetResourceCount is 320; from here to the end there are no more heading comments and values
    /// rise by one per line up to 628.
    /// </summary>
    GetResourceCount,
    ShowResIcon,
    HideResIcon,
    MoveResIconCenter,
    RechargeTempObjectHandle,
    ResIconTweenPostion,
    ConsolerRemove,
    CancelCountDown,
    UpdateMailMenu,
    GrowthFundStatusChanged,
    GuildQuestStatusChanged,
    DailyTaskFinished,
    AchievementTaskFinished,
    SwitchGameRole,
    UpdateGemCountInResource,
    CancelMove,
    AddNewChatBarChatMessage,
    MainChromeLevelUp,
    ResbarVitalityChanged,
    ResbarUpdateSize,
    ResbarGoldChanged,
    ResbarSilverChanged,
    ResbarGemChanged,
    RedDotCountChanged,
    ResbarRefresh,
    RpRealmChanged,
    RpAllRealmsReceived,
    CityEliteReady,
    /// <summary>
    /// InnerCityTap 348 and WorldTap 349 are distinct from InnerCityTapped 380, WorldTapped 381,
    /// WorldTapReceived 382 and InnerCityTapReceived 384.
    /// </summary>
    InnerCityTap,
    WorldTap,
    PickRealm,
    ChooseRealm,
    SignInTapped,
    TunnelLost,
    TunnelEstablished,
    RpLoginDataReceived,
    /// <summary>
    /// RpLoginOK is 356 and RpLoginFailed 357, separate from LoginComplete (35), LoginFailed (36)
    /// and RpLoginFailedReceived (379).
    /// </summary>
    RpLoginOK,
    RpLoginFailed,
    RpCityReadyReceived,
    RpCityReady,
    RpCampStatusListReceived,
    CampChanged,
    CityNpcJobUpdated,
    CityItemNotification,
    CityElitesReceived,
    ViewportChanged,
    TileDetailsReceived,
    TileDetailsRead,
    AllianceMemberStatusReceived,
    JoinAllianceByTerritory,
    ReadMapData,
    MapDataRead,
    WorldMapReady,
    BattleStarted,
    OnBattleEnd,
    OnBattleInfoReceived,
    OnPlayMapFunctionBattle,
    BattleReportPlayFinish,
    MoveInOutCity,
    RpLoginFailedReceived,
    InnerCityTapped,
    WorldTapped,
    WorldTapReceived,
    /// <summary>
    /// RpPing is 383 and RpPingReceived 385, with InnerCityTapReceived between them at 384.
    /// </summary>
    RpPing,
    InnerCityTapReceived,
    RpPingReceived,
    RpPlayerDetailInfoReceived,
    RpCheckPlayerNameReceived,
    RpPlayerInfoReceived,
    RpCityBrokenReceived,
    RpCityBroken,
    FriendRelationJobReceived,
    InputConfirmed,
    CountryChanged,
    SendMessageInChat,
    JobDone,
    SetJobStatus,
    RpCollectResourceDone,
    RpCollectNpcGeneralReward,
    RpCollectGemReward,
    RpCollectWorldBossReward,
    RpSpreadMailReceived,
    RpSpreadMailMassIdsReceived,
    RpSpreadMailListReceived,
    AddRelation,
    DeleteRelation,
    RequestRelationStatus,
    SetSocialRelation,
    SetBlockingPostsResult,
    CollectNpcGeneralReward,
    CollectGemReward,
    CollectWorldBossReward,
    RpCheckResourceMinedEnough,
    RpMarchWayPath,
    RpMarchWayArriving,
    RpMarchWayArrived,
    RpMyProfileReceived,
    RpUpdateProfileReceived,
    PrivacySettingUpdated,
    RpParseProfileBrief,
    /// <summary>
    /// SilverChanged (420) and GemChanged (421) are separate from ResbarSilverChanged (341) and
    /// ResbarGemChanged (342); OnGoldChanged (554) and ResbarGoldChanged (340) are likewise
    /// distinct.
    /// </summary>
    SilverChanged,
    GemChanged,
    BuildJobsChanged,
    RpGetMailIdsReceived,
    RpMailContentReceived,
    RpReadReportContentReceived,
    GmJoinReceived,
    RpReadMail,
    RpClaimMailRewardsReceived,
    RpAllMobileServerCodesReceived,
    RpMobileServerCodeReceived,
    RpSendValidationSMSReceived,
    RpBindMobileReceived,
    RpSendValidationMail,
    RpBindMail,
    SoundMgr,
    BackBtClicked,
    CloseSpecificDialog,
    SwitchScene,
    SwitchSceneInPlay,
    SceneSwitchDoneInPlay,
    SceneEntry,
    SceneSwitchingOut,
    RefreshScene,
    OnTapToast,
    SwitchSceneCompleted,
    SwitchSceneRequested,
    InitSceneInfrastructure,
    SwitchSceneFinished,
    Ready,
    ServerTime,
    ServerOpenOffset,
    TerrainReady,
    FlyCastle,
    MoveCloud,
    AsyncInfraReady,
    LoadingFinished,
    ReloadStaticData,
    OpenInformation,
    MarchTeamNavMenu,
    InitMapView,
    RefreshMapViews,
    RefreshChatChannelUnread,
    RefreshChatChannelFlag,
    ShowViewOnWindow,
    AddUnreadMessageCOunt,
    RefreshChatUIMessage,
    CloseMailDetailMenu,
    RefreshMapViewCount,
    SendChatMessageSucceed,
    MemberStatusChanged,
    RefreshChatMenuSystemMessage,
    UpdateMissions,
    RefreshCollectResourceMenu,
    OpenScrollPane,
    ResIconLoaded,
    ScenarioDone,
    ScenePlayFinished,
    SocketError,
    ResetTroopEditorForNew,
    NotifyGcTimerArrival,
    RefreshBubbleBarArrive,
    RefreshBubbleBarProgress,
    RefreshBubbleBarRemove,
    MainChrome_Show,
    MainChrome_Refresh,
    OnVaildFingerDown,
    OnNGUIClickEvent,
    MixHeroCompleted,
    NCCollisionEnable,
    CompomentJobDone,
    OnClickEquipmentInMainUi,
    AppAwake,
    SkyCityTerrainLoaded,
    ChangeCloudMask,
    OnItemCellClick,
    OnShowCheckInButton,
    OnSpecialAffectsChanged,
    OnUseFestival,
    OnAllianceNameChnaged,
    OnCheckInCompleted,
    OnAllianceWareListReceived,
    OnAllianceWareRefreshed,
    OnAllianceWareItemClicked,
    RpGetAllianceWareBuyTimes,
    RpBuyAllianceWareItem,
    ChatTranslateRequested,
    ChatMessageTranslated,
    ChatTranslateFailed,
    RefreshChatTranslation,
    OnQueryPlayerGoldComplete,
    /// <summary>
    /// OnPurchaseCompleted is 511 and OnPurchaseComplete further down is 536; they are different
    /// ids despite the near-identical names.
    /// </summary>
    OnPurchaseCompleted,
    OnGetLuckyDrawPondInfoListFinished,
    RpAllianceListReceive,
    RpCreateAlliance,
    RpRefreshAlliance,
    RpAllianceApplicationListReceive,
    RpApplyAllianceReceive,
    RpAllianceSearchList,
    RpAllianceMemberListReceive,
    RpAllianceValidateFailedReceive,
    RpAllianceDetailsChanged,
    RpQuitAlliance,
    RpKickoutMember,
    RpAllowSearchForTerritorySetted,
    RpSetAllianceTerritory,
    RpUnsetAllianceTerritory,
    RpApproveApplication,
    RpRejectApplication,
    RpRecallSelfApplication,
    OnAllianceEmailLoadFinished,
    CloseConfirmationPanel,
    TowerLevelInfoRefreshFinished,
    TacticsRefreshFinished,
    OnClickTacticEvent,
    OnClickVipLevelEvent,
    OnPurchaseComplete,
    RpBlackMarketRefreshed,
    OnBlackMarketItemClicked,
    RpBlackMarketListReceive,
    OnCastleAllianceChanged,
    ShowBattleInfo,
    ShowTargetInfo,
    CityinfoMenuReady,
    RefreshCollectResourceProgress,
    HeadIconUpload,
    OnClickMasteryEvent,
    OnMasterCopiedEvent,
    OnFrontierFortressWarfareInfoReceived,
    OnClaimMasteryRewardEvent,
    OnFrontierFortressScoreInfoReceived,
    OnClaimFrontierFortressRewardReceived,
    OnUpgradeLevelQuestReceived,
    OnGrowthFundQuestReceived,
    OnGoldChanged,
    GetStoreList,
    OnGetBossDropInfoListReceived,
    OnGetSummonHistoryReceived,
    OnGetSummonIndexPageReceived,
    OnGetSummonRankReceived,
    OnGetSummonStrongHoldListReceived,
    OnSingleCellClick,
    MailSearchInputConfirmed,
    OnNPCClicked,
    DecorationClicked,
    NCNPCContained,
    RefreshSummomBossList,
    RefreshFriendListFlag,
    ProgressBarChanged,
    TreasureCountChanged,
    OpenTreasureMenu,
    TreasureTriggered,
    OnWorldFlagMarkMenuCellSelected,
    OnWorldFlagMarkMenuColorChanged,
    OnWorldFlagMarkMenuContentChanged,
    OnWorldFlagMarkMenuRefreshList,
    OnAddFlagMarkResult,
    EditInputConfirmed,
    AddFlagInputConfirmed,
    Goto,
    ExecuteOrder,
    RefreshNavMenu,
    RpAllianceTerritoryReinforceTeamListReceive,
    RpCheckGuildTerritoryRankReceive,
    StartRefreshArenaList,
    StopRefreshArenaList,
    RpTerritoryAuditReceive,
    RpTerritoryApproveReceive,
    DeselectR_FocusOnCurrentCell,
    RpAllianceTerritoryVaildNormalReceive,
    RpAllianceTerritoryVaildSiegeReceive,
    /// <summary>
    /// BattleEnded is 591.
    /// </summary>
    BattleEnded,
    RpArenaChallengeReceive,
    RpArenaRefreshReceive,
    RpArenaRewardReceive,
    RpGetArenaShopBuyTimes,
    RpBuyArenaItem,
    OnGetBattleHistoryReadyReceived,
    ItemsInRankListAdded,
    OnReceiveFreeSilver,
    MainChrome_BottomMenuHideInArena,
    UpdateWorldFlag,
    OnArenaRankRefreshed,
    ResourceManagerShowOrHide,
    ChatSortUpdate,
    VoiceVolControllerUpdate,
    CheckBannedTime,
    MutePlayStaticVoice,
    CheckMicrophone,
    OnSelectedAudioInputDeviceButton,
    OnSoundRecordDurationChanged,
    OnRecognizeCompleted,
    OnRecognizeError,
    RpSmithyRepairComplete,
    RpSmithyForgingComplete,
    RpSmithyForgingFailed,
    RpSmithyTransDustComplete,
    RpRetnLuckyStoneInfoRCEvent,
    RpSmithyGetEquipmentInfoBySidRCEvent,
    RpRetnDoNewbieGuide,
    OnSecondMenuHasOpen,
    OnOpenItemTips,
    OnCloseItemTips,
    OnPveBossTeamSaved,
    OnCreateHeroDone,
    OnHeroCardSelected,
    OnUpdateHeroCompleted,
    ResetMailContentMenu,
    /// <summary>
    /// UNSPECIFIED is 628, one more than ResetMailContentMenu, and the largest value. Since None
    /// through LoginViewBtnClick are 0 to 20 in steps of one and the rest are implicit, each
    /// integer from 0 to 628 maps to exactly one member, with no gaps and no duplicates.
    /// </summary>
    UNSPECIFIED,
}

/*
 * Checks the param of each event handed to App.EventMgr's PostHandler against a table of expected
 * parameter types. Start fills _eventType with one entry per listed EventId. Each entry is either
 * the Type the param must have, or null when the event must carry no param. Start then hooks
 * CheckEventParam onto PostHandler. From then on, each post is looked up and the runtime type of
 * its param is compared with the entry. An unknown id, a wrong type, a missing param or an
 * unexpected param is logged as an error. Nothing is thrown or changed; the check only writes to
 * the Unity log.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Until Start has run, CheckEventParam is not attached to PostHandler, so events posted before
/// that point pass without any check.
/// </summary>
public class EventCheckModule : Module
{
    /// <summary>
    /// Keyed by EventId cast to int. A null value is a real entry meaning the event must carry no
    /// param. That differs from a missing key, which means the event is not registered, so
    /// ContainsKey and not a null test decides between those two errors.
    /// </summary>
    private Dictionary<int, Type> _eventType = new Dictionary<int, Type>();

    // Use this for initialization

    void Start()
    {
		
		// Dictionary.Add throws ArgumentException when the key is already present. So each EventId
		// may be listed only once, and two EventId members with the same underlying int would also
		// collide. Such a throw ends Start before the handler is hooked at its end, leaving every
		// post unchecked.
		_eventType.Add((int)EventId.GetResourceCount, null);
		_eventType.Add((int)EventId.ShowResIcon, null);
		_eventType.Add((int)EventId.HideResIcon, null);
		// A typeof(bool) entry needs a boxed bool. The match compares runtime types and tries no
		// conversion, so posting the int 1 here logs a type mismatch even though it could be read
		// as true.
		_eventType.Add((int)EventId.MoveResIconCenter, typeof(bool)); //param bool 
		_eventType.Add((int)EventId.RechargeTempObjectHandle, typeof(bool)); //param bool 
		_eventType.Add((int)EventId.ResIconTweenPostion, null);
		_eventType.Add((int)EventId.ConsolerRemove, null);
		_eventType.Add((int)EventId.CancelCountDown, null);
		_eventType.Add((int)EventId.UpdateMailMenu, null);
		_eventType.Add((int)EventId.GrowthFundStatusChanged, null);
		_eventType.Add((int)EventId.GuildQuestStatusChanged, null);
		_eventType.Add((int)EventId.DailyTaskFinished, null);
		_eventType.Add((int)EventId.AchievementTaskFinished, null);
		_eventType.Add((int)EventId.SwitchGameRole, null);
		_eventType.Add((int)EventId.UpdateGemCountInResource, null); //param void
		_eventType.Add((int)EventId.CancelMove, null); //param void
		// string is sealed, so only an actual string passes this entry. An empty string passes as
		// well, because only null is refused for a typed entry.
		_eventType.Add((int)EventId.AddNewChatBarChatMessage, typeof(string));
		_eventType.Add((int)EventId.MainChromeLevelUp, null);
		_eventType.Add((int)EventId.ResbarVitalityChanged, null);
		_eventType.Add((int)EventId.ResbarUpdateSize, null);
		_eventType.Add((int)EventId.ResbarGoldChanged, null);
		_eventType.Add((int)EventId.ResbarSilverChanged, null);
		_eventType.Add((int)EventId.ResbarGemChanged, null);
		_eventType.Add((int)EventId.RedDotCountChanged, null);
		_eventType.Add((int)EventId.ResbarRefresh, null);
		_eventType.Add((int)EventId.RpRealmChanged, null);
		_eventType.Add((int)EventId.RpAllRealmsReceived, null);
		// Every runtime type other than object itself is a subclass of object, boxed value types
		// included. So this entry accepts any non-null param, and only a null param is logged.
		_eventType.Add((int)EventId.CityEliteReady, typeof(object));
		_eventType.Add((int)EventId.InnerCityTap, null);
		_eventType.Add((int)EventId.WorldTap, null);
		// For class entries like this one, a param of the registered type or of any class derived
		// from it passes, because the check also accepts IsSubclassOf.
		_eventType.Add((int)EventId.PickRealm, typeof(proto_structs.Realm));
		_eventType.Add((int)EventId.ChooseRealm, typeof(proto_structs.Realm));
		_eventType.Add((int)EventId.SignInTapped, null); //param null
		// A boxed int is required here. A uint, a long or an enum value with the same number has a
		// different runtime Type and fails, since no conversion is attempted.
		_eventType.Add((int)EventId.TunnelLost, typeof(int));
		_eventType.Add((int)EventId.TunnelEstablished, null); //param null
		_eventType.Add((int)EventId.RpLoginDataReceived, typeof(proto_structs.RpLoginData));
		_eventType.Add((int)EventId.RpLoginOK, null); //param null
		_eventType.Add((int)EventId.RpLoginFailed, null); //param null
		_eventType.Add((int)EventId.RpCityReadyReceived, null);
		_eventType.Add((int)EventId.RpCityReady, null); //param null
		// MiscModule listens for MarchTeamsReceived and never reads its param, which matches this
		// null entry. Posting it with any value would still be logged here.
		_eventType.Add((int)EventId.MarchTeamsReceived, null); //param null
		_eventType.Add((int)EventId.RpCampStatusListReceived, typeof(proto_structs.RpCampStatusList));
		// A closed generic type matches only with identical type arguments. For example, a Tupple
		// whose second argument is int rather than uint is a different Type and fails the check.
		_eventType.Add((int)EventId.CampChanged, typeof(Tupple<proto_structs.CampType,uint>));
		_eventType.Add((int)EventId.CityNpcJobUpdated, typeof(bool));
		_eventType.Add((int)EventId.CityItemNotification, null); //param null
		_eventType.Add((int)EventId.CityElitesReceived, null); //param null
		// Coord is registered for several events, including ViewportChanged here and later
		// EditInputConfirmed, AddFlagInputConfirmed, Goto and, inside a Tupple, ExecuteOrder. A
		// Type may serve any number of ids while each id appears once.
		_eventType.Add((int)EventId.ViewportChanged, typeof(Coord)); //param Coord
		_eventType.Add((int)EventId.TileDetailsReceived, typeof(TileData)); //param TileData
		_eventType.Add((int)EventId.TileDetailsRead, null);
		_eventType.Add((int)EventId.AllianceMemberStatusReceived, null); //param null
		_eventType.Add((int)EventId.JoinAllianceByTerritory, null); //param null
		_eventType.Add((int)EventId.ReadMapData, null); //param null
		_eventType.Add((int)EventId.MapDataRead, null); //param null
		_eventType.Add((int)EventId.WorldMapReady, null);
		_eventType.Add((int)EventId.BattleStarted, null);
		// Nested types are written with their outer type, and the entry is the nested Type itself.
		// A param of a same-named type declared elsewhere would not match.
		_eventType.Add((int)EventId.OnBattleEnd, typeof(BattleSpectatorModule.BattleEndCallback));
		_eventType.Add((int)EventId.OnBattleInfoReceived, typeof(proto_structs.Battle));
		_eventType.Add((int)EventId.OnPlayMapFunctionBattle, typeof(BattleSpectatorArg));
		_eventType.Add((int)EventId.BattleReportPlayFinish, null); //param null
		_eventType.Add((int)EventId.MoveInOutCity, null); //param null
		_eventType.Add((int)EventId.RpLoginFailedReceived, null);
		_eventType.Add((int)EventId.InnerCityTapped, null);
		_eventType.Add((int)EventId.WorldTapped, null);
		_eventType.Add((int)EventId.WorldTapReceived, null);
		_eventType.Add((int)EventId.RpPing, null);
		_eventType.Add((int)EventId.InnerCityTapReceived, null);
		_eventType.Add((int)EventId.RpPingReceived, null);
		_eventType.Add((int)EventId.RpPlayerDetailInfoReceived, typeof(proto_structs.RpPlayerDetailInfo)); //param RpPlayerDetailInfo
		_eventType.Add((int)EventId.RpCheckPlayerNameReceived, typeof(proto_structs.RpCheckPlayerName));
		_eventType.Add((int)EventId.RpPlayerInfoReceived, typeof(proto_structs.RpPlayerInfo));
		_eventType.Add((int)EventId.RpCityBrokenReceived, typeof(int));
		_eventType.Add((int)EventId.RpCityBroken, typeof(proto_structs.RpCityBroken));
		_eventType.Add((int)EventId.FriendRelationJobReceived, null); //param null
		_eventType.Add((int)EventId.InputConfirmed, typeof(string));
		_eventType.Add((int)EventId.CountryChanged, typeof(string)); //param string
		_eventType.Add((int)EventId.SendMessageInChat, typeof(string)); //param string
		_eventType.Add((int)EventId.JobDone, typeof(JobVO));
		_eventType.Add((int)EventId.SetJobStatus, null); //param null
		_eventType.Add((int)EventId.RpCollectResourceDone, typeof(BattleUIData));
		_eventType.Add((int)EventId.RpCollectNpcGeneralReward, null); //param null
		_eventType.Add((int)EventId.RpCollectGemReward, null); //param null
		_eventType.Add((int)EventId.RpCollectWorldBossReward, null);
		_eventType.Add((int)EventId.RpSpreadMailReceived, null); //param null
		_eventType.Add((int)EventId.RpSpreadMailMassIdsReceived, null); //param null
		_eventType.Add((int)EventId.RpSpreadMailListReceived, null); //param null
		// An array entry matches only float[] itself. A double[] or a List<float> holding the same
		// numbers fails, and float[] has no derived classes to match through IsSubclassOf.
		_eventType.Add((int)EventId.AddRelation, typeof(float[]));
		_eventType.Add((int)EventId.DeleteRelation, typeof(bool));
		_eventType.Add((int)EventId.RequestRelationStatus, null); //param null
		_eventType.Add((int)EventId.SetSocialRelation, null); //param null
		_eventType.Add((int)EventId.SetBlockingPostsResult, null); //param null
		_eventType.Add((int)EventId.CollectResources, typeof(bool));
		_eventType.Add((int)EventId.CollectNpcGeneralReward, null); //param null
		_eventType.Add((int)EventId.CollectGemReward, null); //param null
		_eventType.Add((int)EventId.CollectWorldBossReward, null); //param null
		_eventType.Add((int)EventId.RpCheckResourceMinedEnough, null); //param null
		_eventType.Add((int)EventId.RpMarchWayPath, null); //param null
		_eventType.Add((int)EventId.RpMarchWayArriving, null); //param null
		_eventType.Add((int)EventId.RpMarchWayArrived, null); //param null
		_eventType.Add((int)EventId.RpMyProfileReceived, typeof(string));
		_eventType.Add((int)EventId.RpUpdateProfileReceived, null); //param null
		_eventType.Add((int)EventId.PrivacySettingUpdated, null);
		_eventType.Add((int)EventId.RpParseProfileBrief, null);
		// uint and UInt32 are the same Type, so this entry and ServerTime's typeof(UInt32) both
		// require a boxed uint. A boxed int such as 5 fails even though the value fits.
		_eventType.Add((int)EventId.SilverChanged, typeof(uint)); //param UInt32
		// Both type arguments are UInt64, so the Tupple must be built with ulong values. A Tupple
		// of int or long values is a different closed type and is logged as a mismatch.
		_eventType.Add((int)EventId.GemChanged, typeof(Tupple<UInt64,UInt64>));
		_eventType.Add((int)EventId.BuildJobsChanged, null); //param null
		// Only List<string> or a class derived from it passes. A string[] or another collection
		// holding the same strings is a different Type and fails.
		_eventType.Add((int)EventId.RpGetMailIdsReceived, typeof(List<string>));
		_eventType.Add((int)EventId.RpMailContentReceived, typeof(proto_structs.MailContent));
		_eventType.Add((int)EventId.RpReadReportContentReceived, typeof(proto_structs.ReportContent));
		_eventType.Add((int)EventId.GmJoinReceived, null); //param null
		_eventType.Add((int)EventId.RpReadMail, null);
		_eventType.Add((int)EventId.RpClaimMailRewardsReceived, typeof(proto_structs.RpClaimMailRewards));
		_eventType.Add((int)EventId.RpAllMobileServerCodesReceived, null); //param null
		_eventType.Add((int)EventId.RpMobileServerCodeReceived, null); //param null
		_eventType.Add((int)EventId.RpSendValidationSMSReceived, null); //param null
		_eventType.Add((int)EventId.RpBindMobileReceived, typeof(int));
		_eventType.Add((int)EventId.RpSendValidationMail, null);
		_eventType.Add((int)EventId.RpBindMail, null);
		_eventType.Add((int)EventId.SoundMgr, null);
		// BackBtClicked and CloseSpecificDialog share GUIDialogId as their parameter type. Each is
		// still checked independently under its own id.
		_eventType.Add((int)EventId.BackBtClicked, typeof(GUIDialogId)); 
		_eventType.Add((int)EventId.CloseSpecificDialog, typeof(GUIDialogId)); 
		_eventType.Add((int)EventId.SwitchScene, typeof(SceneSwitcher.SceneSwitcherType));; 
		_eventType.Add((int)EventId.SwitchSceneInPlay, null); 
		_eventType.Add((int)EventId.SceneSwitchDoneInPlay, null); 
		_eventType.Add((int)EventId.SceneEntry, typeof(string)); 
		_eventType.Add((int)EventId.SceneSwitchingOut, typeof(int)); 
		_eventType.Add((int)EventId.RefreshScene, null); 
		_eventType.Add((int)EventId.SceneClick, typeof(SceneClickType)); 
		_eventType.Add((int)EventId.OnTapToast, typeof(Toaster.ToasterType)); 
		// LoadingModule reacts to SceneSwitchDone without reading its param, yet this entry still
		// requires a non-null SceneId. A post of SceneSwitchDone with null is therefore logged
		// here.
		_eventType.Add((int)EventId.SceneSwitchDone, typeof(SceneId)); 
		_eventType.Add((int)EventId.SwitchSceneCompleted, typeof(Tupple<SceneId, object>)); 
		_eventType.Add((int)EventId.SwitchSceneRequested, typeof(SceneId)); 
		_eventType.Add((int)EventId.InitSceneInfrastructure, null); 
		_eventType.Add((int)EventId.SwitchSceneFinished, null); 
		_eventType.Add((int)EventId.Ready, null); 
		// JobWatchModule listens for HeartBeat and ignores its param. This null entry means a
		// HeartBeat posted with any param is logged.
		_eventType.Add((int)EventId.HeartBeat, null); 
		_eventType.Add((int)EventId.SceneSwitchAnimationDone, null); 
		_eventType.Add((int)EventId.ServerTime, typeof(UInt32)); 
		_eventType.Add((int)EventId.ServerOpenOffset, typeof(int)); 
		// Vector3 and float are value types, so the Tupple's type arguments must be exactly these.
		// A Tupple built with Vector2 or double is a different Type and fails.
		_eventType.Add((int)EventId.TerrainReady, typeof(Tupple<Vector3, float>)); 
		_eventType.Add((int)EventId.FlyCastle, typeof(bool)); 
		_eventType.Add((int)EventId.MoveCloud, typeof(CloudMaskArg)); 
		_eventType.Add((int)EventId.AsyncInfraReady, null); 
		_eventType.Add((int)EventId.MainChromeLoaded, null); 
		_eventType.Add((int)EventId.LoadingFinished, null); 
		_eventType.Add((int)EventId.ReloadStaticData, typeof(MainChrome.MenuId)); 
		_eventType.Add((int)EventId.OpenInformation, typeof(Tupple<EventMenuMediator.EventMenuChannel, object>)); 
		_eventType.Add((int)EventId.MarchTeamNavMenu, typeof(ConsoleMenuMediator.RaiseMarchTeamNavMenuRequest)); 
		_eventType.Add((int)EventId.InitMapView, null); 
		_eventType.Add((int)EventId.RefreshMapViews, typeof(Tupple<uint, bool>)); 
		_eventType.Add((int)EventId.RefreshChatChannelUnread, null); 
		_eventType.Add((int)EventId.RefreshChatChannelFlag, null); 
		_eventType.Add((int)EventId.ShowViewOnWindow, typeof(GUIViewId)); 
		_eventType.Add((int)EventId.AddUnreadMessageCOunt, typeof(bool)); 
		_eventType.Add((int)EventId.RefreshChatUIMessage, null); 
		_eventType.Add((int)EventId.CloseMailDetailMenu, null); 
		_eventType.Add((int)EventId.RefreshMapViewCount, null); 
		_eventType.Add((int)EventId.SendChatMessageSucceed, null); 
		_eventType.Add((int)EventId.MemberStatusChanged, typeof(bool)); 
		_eventType.Add((int)EventId.RefreshChatMenuSystemMessage, null); 
		_eventType.Add((int)EventId.UpdateMissions, null); 
		_eventType.Add((int)EventId.RefreshCollectResourceMenu, null); 
		_eventType.Add((int)EventId.OpenScrollPane, null); 
		_eventType.Add((int)EventId.ResIconLoaded, typeof(CityProxy.ResType)); 
		_eventType.Add((int)EventId.ScenarioDone, null); 
		_eventType.Add((int)EventId.ScenePlayFinished, null); 
		// The first type argument is SocketReason and the second string. Swapping their order
		// produces a different closed type, which fails the match.
		_eventType.Add((int)EventId.SocketError, typeof(Tupple<SocketReason,string>)); 
		_eventType.Add((int)EventId.Timeout, null); 
		// SocketWatchModule reads this param with an as-cast to RpError. A param that fails this
		// check, other than a subclass of RpError, would come out of that cast as null.
		_eventType.Add((int)EventId.RpErrorReceived, typeof(proto_structs.RpError)); 
		_eventType.Add((int)EventId.ResetTroopEditorForNew, null); 
		_eventType.Add((int)EventId.NotifyGcTimerArrival, null); 
		_eventType.Add((int)EventId.RefreshBubbleBarArrive, null); 
		_eventType.Add((int)EventId.RefreshBubbleBarProgress, null); 
		_eventType.Add((int)EventId.RefreshBubbleBarRemove, null); 
		_eventType.Add((int)EventId.MainChrome_Show, typeof(bool)); 
		_eventType.Add((int)EventId.MainChrome_Refresh, null); 
		// Vector2 is a value type, so only a boxed Vector2 matches. A Vector3 with the same x and
		// y has a different Type and is logged.
		_eventType.Add((int)EventId.OnVaildFingerDown, typeof(Vector2)); 
		_eventType.Add((int)EventId.OnNGUIClickEvent, typeof(GUIMgr.NGUIEvent)); 
		_eventType.Add((int)EventId.MixHeroCompleted, typeof(bool)); 
		_eventType.Add((int)EventId.NCCollisionEnable, null); 
		_eventType.Add((int)EventId.CompomentJobDone, typeof(JobVO)); 
		_eventType.Add((int)EventId.OnClickEquipmentInMainUi, typeof(common.RequestId)); 
		_eventType.Add((int)EventId.AppAwake, null); 
		_eventType.Add((int)EventId.SkyCityTerrainLoaded, null); 
		_eventType.Add((int)EventId.ChangeCloudMask, typeof(int)); 
		// OnItemCellClick, OnCastleAllianceChanged and RpBuyArenaItem all expect Tupple<int,int>.
		// Any of them posted with a Tupple of other argument types fails.
		_eventType.Add((int)EventId.OnItemCellClick, typeof(Tupple<int,int>)); 
		_eventType.Add((int)EventId.OnShowCheckInButton, null); 
		_eventType.Add((int)EventId.OnSpecialAffectsChanged, null); 
		_eventType.Add((int)EventId.OnUseFestival, null); 
		_eventType.Add((int)EventId.OnAllianceNameChnaged, null); 
		_eventType.Add((int)EventId.OnCheckInCompleted, null); 
		_eventType.Add((int)EventId.OnAllianceWareListReceived, null); 
		_eventType.Add((int)EventId.OnAllianceWareRefreshed, null); 
		_eventType.Add((int)EventId.OnAllianceWareItemClicked, null); 
		_eventType.Add((int)EventId.RpGetAllianceWareBuyTimes, typeof(proto_structs.RpAllianceWareBuyTimes)); 
		_eventType.Add((int)EventId.RpBuyAllianceWareItem, null); 
		_eventType.Add((int)EventId.ChatTranslateRequested, null); 
		_eventType.Add((int)EventId.ChatMessageTranslated, typeof(Tupple<int, ChatMessageTrans>)); 
		_eventType.Add((int)EventId.ChatTranslateFailed, null); 
		_eventType.Add((int)EventId.RefreshChatTranslation, null); 
		_eventType.Add((int)EventId.OnQueryPlayerGoldComplete, null); 
		_eventType.Add((int)EventId.OnPurchaseCompleted, null); 
		_eventType.Add((int)EventId.OnGetLuckyDrawPondInfoListFinished, typeof(proto_structs.RpLuckyDrawPondInfoList)); 
		_eventType.Add((int)EventId.RpAllianceListReceive, typeof(proto_structs.RpAllianceList)); 
		_eventType.Add((int)EventId.RpCreateAlliance, null); 
		_eventType.Add((int)EventId.RpRefreshAlliance, null); 
		_eventType.Add((int)EventId.RpAllianceApplicationListReceive, typeof(proto_structs.RpAllianceApplicationList)); 
		_eventType.Add((int)EventId.RpApplyAllianceReceive, typeof(proto_structs.RpApplyAlliance)); 
		_eventType.Add((int)EventId.RpAllianceSearchList, null); 
		_eventType.Add((int)EventId.RpAllianceMemberListReceive, typeof(proto_structs.RpAllianceMemberList)); 
		_eventType.Add((int)EventId.RpAllianceValidateFailedReceive, typeof(proto_structs.RpAllianceValidateFailed)); 
		_eventType.Add((int)EventId.RpAllianceDetailsChanged, null); 
		_eventType.Add((int)EventId.RpQuitAlliance, null); 
		_eventType.Add((int)EventId.RpKickoutMember, null); 
		_eventType.Add((int)EventId.RpAllowSearchForTerritorySetted, null); 
		_eventType.Add((int)EventId.RpSetAllianceTerritory, null); 
		_eventType.Add((int)EventId.RpUnsetAllianceTerritory, null); 
		_eventType.Add((int)EventId.RpApproveApplication, null); 
		_eventType.Add((int)EventId.RpRejectApplication, null); 
		_eventType.Add((int)EventId.RpRecallSelfApplication, null); 
		_eventType.Add((int)EventId.OnAllianceEmailLoadFinished, typeof(string)); 
		_eventType.Add((int)EventId.CloseConfirmationPanel, null); 
		_eventType.Add((int)EventId.TowerLevelInfoRefreshFinished, null); 
		_eventType.Add((int)EventId.TacticsRefreshFinished, null); 
		_eventType.Add((int)EventId.OnClickTacticEvent, null); 
		_eventType.Add((int)EventId.OnClickVipLevelEvent, null); 
		_eventType.Add((int)EventId.OnPurchaseComplete, typeof(bool)); 
		_eventType.Add((int)EventId.RpBlackMarketRefreshed, null); 
		_eventType.Add((int)EventId.OnBlackMarketItemClicked, null); 
		_eventType.Add((int)EventId.RpBlackMarketListReceive, typeof(proto_structs.RpBlackMarketList)); 
		_eventType.Add((int)EventId.OnCastleAllianceChanged, typeof(Tupple<int,int>)); 
		_eventType.Add((int)EventId.ShowBattleInfo, typeof(proto_structs.Battle)); 
		_eventType.Add((int)EventId.ShowTargetInfo, typeof(proto_structs.RpTileDetailsInfo)); 
		_eventType.Add((int)EventId.CityinfoMenuReady, null); 
		_eventType.Add((int)EventId.RefreshCollectResourceProgress, null); 
		_eventType.Add((int)EventId.HeadIconUpload, null); 
		_eventType.Add((int)EventId.OnClickMasteryEvent, typeof(string)); 
		_eventType.Add((int)EventId.OnMasterCopiedEvent, typeof(string)); 
		_eventType.Add((int)EventId.OnFrontierFortressWarfareInfoReceived, typeof(proto_structs.RpFrontierFortressWarfareInfo)); 
		_eventType.Add((int)EventId.OnClaimMasteryRewardEvent, null); 
		_eventType.Add((int)EventId.OnFrontierFortressScoreInfoReceived, typeof(proto_structs.RpFrontierFortressScoreInfo)); 
		_eventType.Add((int)EventId.OnClaimFrontierFortressRewardReceived, typeof(proto_structs.RpClaimFrontierFortressReward)); 
		_eventType.Add((int)EventId.OnUpgradeLevelQuestReceived, typeof(proto_structs.RpUpgradeLevelQuest)); 
		_eventType.Add((int)EventId.OnGrowthFundQuestReceived, typeof(proto_structs.RpGrowthFundQuest)); 
		// SocketWatchModule posts this with null on a kick-off or missing-user error.
		_eventType.Add((int)EventId.OnShowRestartDialog, null); 
		_eventType.Add((int)EventId.OnGoldChanged, null); 
		// Like the other typeof(object) entries, this one accepts any non-null value and logs only
		// a null param.
		_eventType.Add((int)EventId.GetStoreList, typeof(object)); 
		_eventType.Add((int)EventId.OnGetBossDropInfoListReceived, typeof(proto_structs.RpBossDropItems)); 
		_eventType.Add((int)EventId.OnGetSummonHistoryReceived, typeof(proto_structs.RpBossSummonHistory)); 
		_eventType.Add((int)EventId.OnGetSummonIndexPageReceived, typeof(proto_structs.RpBossSummonIndexPage)); 
		_eventType.Add((int)EventId.OnGetSummonRankReceived, typeof(proto_structs.RpBossSummonRank)); 
		_eventType.Add((int)EventId.OnGetSummonStrongHoldListReceived, typeof(proto_structs.RpBossSummonStrongHoldList)); 
		_eventType.Add((int)EventId.OnSingleCellClick, null); 
		_eventType.Add((int)EventId.MailSearchInputConfirmed, typeof(int)); 
		// GameObject is a UnityEngine class. A Tupple of two GameObjects matches here, while a
		// Tupple of other component types does not, because each type argument must match exactly.
		_eventType.Add((int)EventId.OnNPCClicked, typeof(Tupple<GameObject, GameObject>)); 
		_eventType.Add((int)EventId.DecorationClicked, typeof(Tupple<GameObject, GameObject>)); 
		_eventType.Add((int)EventId.NCNPCContained, typeof(GameObject)); 
		_eventType.Add((int)EventId.RefreshSummomBossList, null); 
		_eventType.Add((int)EventId.RefreshFriendListFlag, null); 
		_eventType.Add((int)EventId.ProgressBarChanged, null); 
		_eventType.Add((int)EventId.TreasureCountChanged, typeof(int)); 
		_eventType.Add((int)EventId.OpenTreasureMenu, null); 
		_eventType.Add((int)EventId.TreasureTriggered, typeof(proto_structs.TreasureInfo)); 
		_eventType.Add((int)EventId.OnWorldFlagMarkMenuCellSelected, null); 
		_eventType.Add((int)EventId.OnWorldFlagMarkMenuColorChanged, null); 
		_eventType.Add((int)EventId.OnWorldFlagMarkMenuContentChanged, null); 
		_eventType.Add((int)EventId.OnWorldFlagMarkMenuRefreshList, null); 
		_eventType.Add((int)EventId.OnAddFlagMarkResult, null); 
		_eventType.Add((int)EventId.EditInputConfirmed, typeof(Coord)); 
		_eventType.Add((int)EventId.AddFlagInputConfirmed, typeof(Coord)); 
		_eventType.Add((int)EventId.Goto, typeof(Coord)); 
		_eventType.Add((int)EventId.ExecuteOrder, typeof(Tupple<string,Coord>)); 
		_eventType.Add((int)EventId.RefreshNavMenu, null); 
		_eventType.Add((int)EventId.RpAllianceTerritoryReinforceTeamListReceive, typeof(proto_structs.RpAllianceTerritoryReinforceTeamList)); 
		_eventType.Add((int)EventId.RpCheckGuildTerritoryRankReceive, typeof(proto_structs.RpAllianceTerritoryRankInfo)); 
		_eventType.Add((int)EventId.StartRefreshArenaList, null); 
		_eventType.Add((int)EventId.StopRefreshArenaList, null); 
		_eventType.Add((int)EventId.RpTerritoryAuditReceive, null); 
		_eventType.Add((int)EventId.RpTerritoryApproveReceive, null); 
		_eventType.Add((int)EventId.DeselectR_FocusOnCurrentCell, null); 
		_eventType.Add((int)EventId.RpAllianceTerritoryVaildNormalReceive, null); 
		_eventType.Add((int)EventId.RpAllianceTerritoryVaildSiegeReceive, null); 
		_eventType.Add((int)EventId.BattleEnded, null); 
		_eventType.Add((int)EventId.RpArenaChallengeReceive, null); 
		_eventType.Add((int)EventId.RpArenaRefreshReceive, null); 
		_eventType.Add((int)EventId.RpArenaRewardReceive, null); 
		_eventType.Add((int)EventId.RpGetArenaShopBuyTimes, typeof(proto_structs.RpArenaShopBuyTimes)); 
		_eventType.Add((int)EventId.RpBuyArenaItem, typeof(Tupple<int, int>)); 
		// Both the collection type and its element type must match. A List of another element
		// type, or an array of proto_structs.ArenaHistory, fails.
		_eventType.Add((int)EventId.OnGetBattleHistoryReadyReceived, typeof(List<proto_structs.ArenaHistory>)); 
		_eventType.Add((int)EventId.ItemsInRankListAdded, typeof(proto_structs.RpArenaRankList)); 
		_eventType.Add((int)EventId.OnReceiveFreeSilver, null); 
		_eventType.Add((int)EventId.MainChrome_BottomMenuHideInArena, null); 
		_eventType.Add((int)EventId.UpdateWorldFlag, null); 
		_eventType.Add((int)EventId.OnArenaRankRefreshed, null); 
		_eventType.Add((int)EventId.ResourceManagerShowOrHide, typeof(Tupple<bool,proto_structs.ChatChannelType>)); 
		_eventType.Add((int)EventId.ChatSortUpdate, typeof(ChatProxy.ChatUIStateEvent)); 
		_eventType.Add((int)EventId.VoiceVolControllerUpdate, null); 
		_eventType.Add((int)EventId.CheckBannedTime, null); 
		_eventType.Add((int)EventId.MutePlayStaticVoice, null); 
		_eventType.Add((int)EventId.CheckMicrophone, typeof(string)); 
		_eventType.Add((int)EventId.OnSelectedAudioInputDeviceButton, null); 
		_eventType.Add((int)EventId.OnSoundRecordDurationChanged, null); 
		_eventType.Add((int)EventId.OnRecognizeCompleted, null); 
		_eventType.Add((int)EventId.OnRecognizeError, typeof(string)); 
		_eventType.Add((int)EventId.RpSmithyRepairComplete, null); 
		_eventType.Add((int)EventId.RpSmithyForgingComplete, typeof(proto_structs.Equipment)); 
		_eventType.Add((int)EventId.RpSmithyForgingFailed, typeof(int)); 
		_eventType.Add((int)EventId.RpSmithyTransDustComplete, null); 
		_eventType.Add((int)EventId.RpRetnLuckyStoneInfoRCEvent, typeof(proto_structs.RpRetnLuckyStoneInfo)); 
		_eventType.Add((int)EventId.RpSmithyGetEquipmentInfoBySidRCEvent, typeof(List<proto_structs.Equipment>)); 
		_eventType.Add((int)EventId.RpRetnDoNewbieGuide, null); 
		_eventType.Add((int)EventId.OnSecondMenuHasOpen, null); 
		// OnOpenItemTips and OnCloseItemTips use typeof(object), so each accepts any non-null
		// param and rejects only null.
		_eventType.Add((int)EventId.OnOpenItemTips, typeof(object)); 
		_eventType.Add((int)EventId.OnCloseItemTips, typeof(object)); 
		_eventType.Add((int)EventId.OnPveBossTeamSaved, typeof(proto_structs.RpPveBossTeam)); 
		_eventType.Add((int)EventId.OnCreateHeroDone, null); 
		_eventType.Add((int)EventId.OnHeroCardSelected, null); 
		_eventType.Add((int)EventId.OnUpdateHeroCompleted, null); 
		// The table ends here. Any EventId not listed reaches the not-registered branch of
		// CheckEventParam on each post.
		_eventType.Add((int)EventId.ResetMailContentMenu, null); 

		// Hooked last, so CheckEventParam never runs against a partly filled table.
		App.EventMgr.PostHandler += CheckEventParam;
    }

    /// <summary>
    /// Cases by outcome: an unregistered id logs "not Register"; a null entry with a null param is
    /// silent; a null entry with a param logs "should Be null"; a typed entry with a null param
    /// logs "should NOT be null"; a typed entry whose param is that type or a subclass is silent;
    /// anything else logs "not match" with both type names.
    /// </summary>
    void CheckEventParam( EventId eventId, object param )
    {
        // Cast to match the dictionary keys. The log messages still use eventId, so they print the
        // enum name rather than the number.
        int id = (int)eventId;
        // Checked first because the indexer used next throws KeyNotFoundException for a missing
        // key. Returning here keeps this handler from throwing on an unregistered id.
        if (!_eventType.ContainsKey(id))
        {
            Debug.LogError("!!! Event Type not Register !!!" + eventId);
            return;
        }
        // For a registered id this may be null, which is the no-param case rather than a missing
        // entry.
        Type type = _eventType[id];
        // A non-null entry means a param is required and must fit the Type.
        if (type != null)
        {
            if (param != null)
            {
                // Equality covers the exact type and IsSubclassOf covers derived classes.
                // IsSubclassOf is false for the type itself and ignores interfaces, so both tests
                // are needed. Example: with typeof(object) registered, a boxed bool gives
                // GetType() of bool, so equality fails but IsSubclassOf(object) is true, and it
                // passes.
                if (param.GetType() == type || param.GetType().IsSubclassOf(type))
                {
                    return;
                }
                else
                {
                    // Logs the event, the actual param type and the expected type. The method then
                    // returns normally, so a mismatch is reported but not stopped here.
                    Debug.LogError("!!! Event Type not match !!! evt id = " + eventId + ", param type = " + param.GetType() + ", type = " + type);
                }
            }
            else
            {
                // A typed entry with a null param is logged; no default value is substituted.
                Debug.LogError("!!! Param should NOT be null !!!    eventId:" + eventId.ToString());
            }
        }
        else
        {
            // A null entry means the event must carry nothing. Any non-null value, even an empty
            // string or a boxed false, is logged.
            if (param != null)
            {

                Debug.LogError("!!! Param should Be null !!!    eventId:" + eventId.ToString());
            }
        }
    }
}

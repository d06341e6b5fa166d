/*
 * Owns one public field per proxy and drives their lifecycle in phases. CreateProxys constructs
 * every proxy except LoadingLogProxy, which CreateFileNotDepProxys constructs and initializes on
 * its own. Init is then called in three groups: proxies named as GDS-dependent, those that are
 * not, and MailProxy alone as login-dependent. Every proxy built by CreateProxys is initialized in
 * exactly one of these groups, and DestroyProxys destroys and nulls every field. Because each
 * method dereferences its fields without null checks, the create methods must run before any Init
 * method and before DestroyProxys, or a NullReferenceException follows.
 */
using UnityEngine;

/// <summary>
/// Proxy Manager
/// </summary>
public class ProxyMgr : MonoBehaviour 
{
	/// <summary>
	/// These fields stay null until CreateProxys runs, and DestroyProxys sets them back to null.
	/// </summary>
	public ApplicationProxy ApplicationProxy;
	public MapProxy MapProxy;
    public LoginProxy LoginProxy;
	public PlayerProxy PlayerProxy;
    public PlayerInfoProxy PlayerInfoProxy;
	public CityProxy CityProxy;
    public JobProxy JobProxy;
    public BattleUIProxy BattleUIProxy;
    public BattleShareProxy BattleShareProxy;
    public BookmarkProxy BookmarkProxy;
    public TroopProxy TroopProxy;
    public RequirementProxy RequirementProxy;
    public GeneralProxy GeneralProxy;
    public ResearchProxy ResearchProxy;
    public MailProxy MailProxy;
    public PlayerItemProxy PlayerItemProxy;
    public MarchTeamProxy MarchTeamProxy;
    public BattleProxy BattleProxy;
    public MarchProxy MarchProxy;
    public QuestProxy QuestProxy;
    public RaidRecordProxy RaidRecordProxy;
    /// <summary>
    /// Not constructed in CreateProxys; only CreateFileNotDepProxys sets it.
    /// </summary>
    public LoadingLogProxy LoadingLogProxy;
    public RankListProxy RankListProxy;
    public SkillGDSProxy SkillGDSProxy;
    public BuffDataProxy BuffDataProxy;
    public TournamentProxy TournamentProxy;
    public IllustrationProxy IllustrationProxy;
    public LoginRewardProxy LoginRewardProxy;
    public ChatProxy ChatProxy;
    public GeneralFragmentProxy GeneralFragmentProxy;
    public AllianceProxy AllianceProxy;
    public LuckyDrawProxy LuckyDrawProxy;
    public DailyActivityProxy DailyActivityProxy;
    public DailyKingdomQuestProxy DailyKingdomQuestProxy;
    public ActivityLoginProxy ActivityLoginProxy;
    public ActivityContinuousChargeProxy ActivityContinuousChargeProxy;
    public ActivityPaymentProxy ActivityPaymentProxy; // Everyday Payment
    public ActivityFirstPayProxy ActivityFirstPayProxy;
    public ActivityPlayerPowerRankProxy ActivityPlayerPowerRankProxy;
    public VIPProxy VIPProxy;
    public CityWarProxy CityWarProxy;
    public PaymentProxy PaymentProxy;
    public OuterCityProxy OuterCityProxy;
    public BorderFortressProxy BorderFortressProxy;
    public ActivityLevelGiftProxy ActivityLevelGiftProxy;
    public ActivityPlainTextProxy ActivityPlainTextProxy;
    public ActivitySumRechargeProxy ActivitySumRechargeProxy;
    public ActivityGrowthFundProxy ActivityGrowthFundProxy;
    public ActivitySevenGoalProxy ActivitySevenGoalProxy;
    public ActivitySumExpenseProxy ActivitySumExpenseProxy;
    public ActivityOpenServerLevelProxy ActivityOpenServerLevelProxy;
    public ActivityAlliancePowerRankProxy ActivityAlliancePowerRankProxy;
    public ActivityLoopChargeProxy ActivityLoopChargeProxy;
    public ActivityTimeLimitPurchaseProxy ActivityTimeLimitPurchaseProxy;
    public ActivitySuperLuckydrawProxy ActivitySuperLuckydrawProxy;
    public ActivitySuperPveProxy ActivitySuperPveProxy;
    public ActivityMysteryShopProxy ActivityMysteryShopProxy;
    public ActivityTreasureProxy ActivityTreasureProxy;
    public ActivityTapResourceProxy ActivityTapResourceProxy;
    public ActivityArenaProxy ActivityArenaProxy;
    public ActivityOnlineTimeProxy ActivityOnlineTimeProxy;
    public NotificationProxy NotificationProxy;

    public AllianceBossProxy AllianceBossProxy;
    public PveBossProxy PveBossProxy;
    public TradeStationProxy TradeStationProxy;
    public TreasureProxy TreasureProxy;
    public OnlineGiftProxy OnlineGiftProxy;
    public AllianceTerritoryProxy AllianceTerritoryProxy;
    public SuperResourceProxy SuperResourceProxy;
    public CommentProxy CommentProxy;
    public ArenaProxy ArenaProxy;
    public PveProxy PveProxy;
    public EquipmentProxy EquipmentProxy;
    public BindPhoneProxy BindPhoneProxy;
    public GameLevelProxy GameLevelProxy;

    /// <summary>
    /// This method only constructs the proxies; none is initialized here. Calling it again replaces
    /// every instance without calling Destroy on the old ones, so DestroyProxys should run first
    /// when recreating.
    /// </summary>
    public void CreateProxys()
    {
        // ApplicationProxy, LoginProxy, PlayerProxy, PlayerInfoProxy, JobProxy, BookmarkProxy and
        // MarchTeamProxy are initialized in the non-GDS group. Map, City, Troop, Requirement,
        // General, Research and PlayerItem are initialized in the GDS group, and Mail only after
        // login.
        ApplicationProxy = new ApplicationProxy();
		LoginProxy = new LoginProxy();
        MapProxy = new MapProxy();
        PlayerProxy = new PlayerProxy();
        PlayerInfoProxy = new PlayerInfoProxy();
        CityProxy = new CityProxy();
        JobProxy = new JobProxy();
        BookmarkProxy = new BookmarkProxy();
        TroopProxy = new TroopProxy();
        RequirementProxy = new RequirementProxy();
        GeneralProxy = new GeneralProxy();
        ResearchProxy = new ResearchProxy();
        PlayerItemProxy = new PlayerItemProxy();
        MarchTeamProxy = new MarchTeamProxy();
        MailProxy = new MailProxy();

        //Battle
        BattleProxy = new BattleProxy();
        MarchProxy = new MarchProxy();
        QuestProxy = new QuestProxy();
        BattleUIProxy = new BattleUIProxy();
        BattleShareProxy = new BattleShareProxy();

        // Of this block, SkillGDS, BuffData and Tournament are initialized in the GDS group, while
        // RaidRecord, RankList and Illustration are initialized in the non-GDS group.
        RaidRecordProxy = new RaidRecordProxy();
        RankListProxy = new RankListProxy();
        SkillGDSProxy = new SkillGDSProxy();
        BuffDataProxy = new BuffDataProxy();
        TournamentProxy = new TournamentProxy();
        IllustrationProxy = new IllustrationProxy();

        //Login rewards
        LoginRewardProxy = new LoginRewardProxy();
        ChatProxy = new ChatProxy();
        GeneralFragmentProxy = new GeneralFragmentProxy();

        //Alliance
        AllianceProxy = new AllianceProxy();

        //Lucky Draw
        LuckyDrawProxy = new LuckyDrawProxy();

        //DailyActivity
        DailyActivityProxy = new DailyActivityProxy();
        DailyKingdomQuestProxy = new DailyKingdomQuestProxy();

        // These activity proxies are split between phases: Login, ContinuousCharge, Payment,
        // FirstPay, PlayerPowerRank and AlliancePowerRank are initialized in the non-GDS group,
        // and LoopCharge through OnlineTime in the GDS group.
        ActivityLoginProxy = new ActivityLoginProxy();
        ActivityContinuousChargeProxy = new ActivityContinuousChargeProxy();
        ActivityPaymentProxy = new ActivityPaymentProxy();
        ActivityFirstPayProxy = new ActivityFirstPayProxy();
        ActivityPlayerPowerRankProxy = new ActivityPlayerPowerRankProxy();
        ActivityAlliancePowerRankProxy = new ActivityAlliancePowerRankProxy();
        ActivityLoopChargeProxy = new ActivityLoopChargeProxy();
        ActivityTimeLimitPurchaseProxy = new ActivityTimeLimitPurchaseProxy();
        ActivitySuperLuckydrawProxy = new ActivitySuperLuckydrawProxy();
        ActivitySuperPveProxy = new ActivitySuperPveProxy();
        ActivityMysteryShopProxy = new ActivityMysteryShopProxy();
        ActivityTreasureProxy = new ActivityTreasureProxy();
        ActivityTapResourceProxy = new ActivityTapResourceProxy();
        ActivityArenaProxy = new ActivityArenaProxy();
        ActivityOnlineTimeProxy = new ActivityOnlineTimeProxy();

        // VIP, CityWar, SumRecharge and GrowthFund are initialized in the non-GDS group. Payment,
        // OuterCity, BorderFortress, LevelGift, PlainText, SevenGoal, SumExpense, OpenServerLevel
        // and Notification are initialized in the GDS group.
        VIPProxy = new VIPProxy();
        CityWarProxy = new CityWarProxy();
        PaymentProxy = new PaymentProxy();
        OuterCityProxy = new OuterCityProxy();
        BorderFortressProxy = new BorderFortressProxy();
        ActivityLevelGiftProxy = new ActivityLevelGiftProxy();
        ActivityPlainTextProxy = new ActivityPlainTextProxy();
        ActivitySumRechargeProxy = new ActivitySumRechargeProxy();
        ActivityGrowthFundProxy = new ActivityGrowthFundProxy();
        ActivitySevenGoalProxy = new ActivitySevenGoalProxy();
        ActivitySumExpenseProxy = new ActivitySumExpenseProxy();
        ActivityOpenServerLevelProxy = new ActivityOpenServerLevelProxy();
        NotificationProxy = new NotificationProxy();

        // Everything from here to the end of the method is initialized in the non-GDS group,
        // except ArenaProxy, which is initialized in the GDS group.
        AllianceBossProxy = new AllianceBossProxy();
        PveBossProxy = new PveBossProxy();
        TradeStationProxy = new TradeStationProxy();
        TreasureProxy = new TreasureProxy();
        OnlineGiftProxy = new OnlineGiftProxy();
        AllianceTerritoryProxy = new AllianceTerritoryProxy();

        SuperResourceProxy = new SuperResourceProxy();

        CommentProxy = new CommentProxy();
        ArenaProxy = new ArenaProxy();

        PveProxy = new PveProxy();

        EquipmentProxy = new EquipmentProxy();
        
        BindPhoneProxy = new BindPhoneProxy();
        GameLevelProxy = new GameLevelProxy();
    }

    /// <summary>
    /// LoadingLogProxy is created and initialized in one step, so it can be used before
    /// CreateProxys or any Init group has run.
    /// </summary>
    public void CreateFileNotDepProxys()
    {
        LoadingLogProxy = new LoadingLogProxy();
        LoadingLogProxy.Init();
    }

    /// <summary>
    /// Inits the gds dependent proxys.
    /// </summary>
    public void InitGDSDependentProxys()
    {
        MapProxy.Init();
        CityProxy.Init();

        TroopProxy.Init();
        RequirementProxy.Init();
        
        GeneralProxy.Init();
        ResearchProxy.Init();
        PlayerItemProxy.Init();
        QuestProxy.Init();

        SkillGDSProxy.Init();
        BuffDataProxy.Init();
        TournamentProxy.Init();

        //Alliance
        AllianceProxy.Init();

        OuterCityProxy.Init();
        PaymentProxy.Init();
        BorderFortressProxy.Init();

        // Most of the timed activity proxies are initialized here rather than with the other
        // activity proxies in the non-GDS group.
        ActivityLevelGiftProxy.Init();
        ActivityPlainTextProxy.Init();
        ActivitySevenGoalProxy.Init();
        ActivitySumExpenseProxy.Init();
        ActivityOpenServerLevelProxy.Init();
        ActivitySuperLuckydrawProxy.Init();
        ActivitySuperPveProxy.Init();
        ActivityTreasureProxy.Init();
        ActivityMysteryShopProxy.Init();
        ActivityTapResourceProxy.Init();
        ActivityArenaProxy.Init();
        ActivityOnlineTimeProxy.Init();
        ActivityLoopChargeProxy.Init();
        ActivityTimeLimitPurchaseProxy.Init();

        // NotificationProxy is initialized in this group, yet it is the first proxy torn down in
        // DestroyProxys.
        NotificationProxy.Init();

        ArenaProxy.Init();
    }

    /// <summary>
    /// Inits the non gds dependent proxys.
    /// </summary>
    public void InitNonGDSDependentProxys()
    {
        ApplicationProxy.Init();
        LoginProxy.Init();
        PlayerInfoProxy.Init();
        PlayerProxy.Init();
        BookmarkProxy.Init();
        JobProxy.Init();

        // MarchTeam, Battle and March are initialized here, while Quest, constructed alongside
        // them, is initialized in the GDS group.
        MarchTeamProxy.Init();
        
        BattleProxy.Init();
        MarchProxy.Init();
        RaidRecordProxy.Init();
        BattleUIProxy.Init();
        BattleShareProxy.Init();
        RankListProxy.Init();
        IllustrationProxy.Init();

        LoginRewardProxy.Init();
        ChatProxy.Init();
        GeneralFragmentProxy.Init();
        LuckyDrawProxy.Init();
        DailyActivityProxy.Init();
        DailyKingdomQuestProxy.Init();

        // Only these six activity proxies, plus GrowthFund and SumRecharge below, are initialized
        // outside the GDS group.
        ActivityLoginProxy.Init();
        ActivityContinuousChargeProxy.Init();
        ActivityPaymentProxy.Init();
        ActivityPlayerPowerRankProxy.Init();
        ActivityAlliancePowerRankProxy.Init();
        ActivityFirstPayProxy.Init();

        VIPProxy.Init();
        CityWarProxy.Init();
        ActivityGrowthFundProxy.Init();
        ActivitySumRechargeProxy.Init();

        // The boss, trade, treasure, gift and territory proxies all belong to this group.
        PveBossProxy.Init();
        AllianceBossProxy.Init();
        TradeStationProxy.Init();
        TreasureProxy.Init();
        OnlineGiftProxy.Init();
        AllianceTerritoryProxy.Init();

        SuperResourceProxy.Init();

        CommentProxy.Init();

        PveProxy.Init();

        EquipmentProxy.Init();
        
        BindPhoneProxy.Init();
        GameLevelProxy.Init();
    }

    /// <summary>
    /// Inits the login dependent proxys.
    /// </summary>
    public void InitLoginDependentProxys()
    {
        MailProxy.Init();
    }

	/// <summary>
	/// Destroys the proxys
	/// </summary>
	public void DestroyProxys()
	{
        // Teardown order differs from both creation order and init order, starting with
        // NotificationProxy.
        NotificationProxy.Destroy();
        NotificationProxy = null;
		ApplicationProxy.Destroy();
		ApplicationProxy = null;
        MapProxy.Destroy();
        MapProxy = null;
        PlayerInfoProxy.Destroy();
        PlayerInfoProxy = null;
		LoginProxy.Destroy();
		LoginProxy = null;
		PlayerProxy.Destroy();
		PlayerProxy = null;
        CityProxy.Destroy();
        CityProxy = null;
        JobProxy.Destroy();
        JobProxy = null;
        BattleUIProxy.Destroy();
        BattleUIProxy = null;
        BattleShareProxy.Destroy();
        BattleShareProxy = null;
        BookmarkProxy.Destroy();
        BookmarkProxy = null;
        TroopProxy.Destroy();
        TroopProxy = null;
        RequirementProxy.Destroy();
        RequirementProxy = null;
        GeneralProxy.Destroy();
        GeneralProxy = null;
        ResearchProxy.Destroy();
        ResearchProxy = null;

        // MailProxy is destroyed even if InitLoginDependentProxys never ran, for example when the
        // player quits before logging in.
        MailProxy.Destroy();
        MailProxy = null;
        PlayerItemProxy.Destroy();
        PlayerItemProxy = null;
        MarchTeamProxy.Destroy();
        MarchTeamProxy = null;
        BattleProxy.Destroy();
        BattleProxy = null;
        MarchProxy.Destroy();
        MarchProxy = null;
        QuestProxy.Destroy();
        QuestProxy = null;
        RaidRecordProxy.Destroy();
        RaidRecordProxy = null;

        // Because LoadingLogProxy is destroyed too, both CreateFileNotDepProxys and CreateProxys
        // must run again before the proxies are used after a teardown.
        LoadingLogProxy.Destroy();
        LoadingLogProxy = null;

        RankListProxy.Destroy();
        RankListProxy = null;

        // SkillGDS, BuffData and Tournament come from the GDS group but are torn down next to
        // non-GDS proxies; teardown is not grouped by init phase.
        SkillGDSProxy.Destroy();
        SkillGDSProxy = null;

        BuffDataProxy.Destroy();
        BuffDataProxy = null;

        TournamentProxy.Destroy();
        TournamentProxy = null;

        IllustrationProxy.Destroy();
        IllustrationProxy = null;
        //Login rewards
        LoginRewardProxy.Destroy();
        LoginRewardProxy = null;

        ChatProxy.Destroy();
        ChatProxy = null;

        GeneralFragmentProxy.Destroy();
        GeneralFragmentProxy = null;

        //Alliance
        AllianceProxy.Destroy();
        AllianceProxy = null;

        //Lucky Draw
        LuckyDrawProxy.Destroy();
        LuckyDrawProxy = null;

        //DailyActivity
        DailyActivityProxy.Destroy();
        DailyActivityProxy = null;

        DailyKingdomQuestProxy.Destroy();
        DailyKingdomQuestProxy = null;

        // The activity proxies are destroyed in an order that matches neither their construction
        // order nor their init order.
        ActivityLoginProxy.Destroy();
        ActivityLoginProxy = null;

        ActivityContinuousChargeProxy.Destroy();
        ActivityContinuousChargeProxy = null;

        ActivityPlayerPowerRankProxy.Destroy();
        ActivityPlayerPowerRankProxy = null;

        ActivityAlliancePowerRankProxy.Destroy();
        ActivityAlliancePowerRankProxy = null;

        ActivityPaymentProxy.Destroy();
        ActivityPaymentProxy = null;

        ActivityFirstPayProxy.Destroy();
        ActivityFirstPayProxy = null;

        // Same pattern as above: each proxy is destroyed, then its field is nulled immediately.
        VIPProxy.Destroy();
        VIPProxy = null;

        CityWarProxy.Destroy();
        CityWarProxy = null;

        PaymentProxy.Destroy();
        PaymentProxy = null;

        OuterCityProxy.Destroy();
        OuterCityProxy = null;

        BorderFortressProxy.Destroy();
        BorderFortressProxy = null;

        ActivityLevelGiftProxy.Destroy();
        ActivityLevelGiftProxy = null;

        ActivityPlainTextProxy.Destroy();
        ActivityPlainTextProxy = null;

        ActivityGrowthFundProxy.Destroy();
        ActivityGrowthFundProxy = null;

        ActivitySumRechargeProxy.Destroy();
        ActivitySumRechargeProxy = null;

        ActivitySevenGoalProxy.Destroy();
        ActivitySevenGoalProxy = null;

        ActivityOpenServerLevelProxy.Destroy();
        ActivityOpenServerLevelProxy = null;

        // The GDS-initialized activity proxies are torn down here as a run, in their own order.
        ActivitySuperLuckydrawProxy.Destroy();
        ActivitySuperLuckydrawProxy = null;

        ActivitySuperPveProxy.Destroy();
        ActivitySuperPveProxy = null;

        ActivityTreasureProxy.Destroy();
        ActivityTreasureProxy = null;

        ActivityMysteryShopProxy.Destroy();
        ActivityMysteryShopProxy = null;

        ActivityTapResourceProxy.Destroy();
        ActivityTapResourceProxy = null;

        ActivityArenaProxy.Destroy();
        ActivityArenaProxy = null;

        ActivityOnlineTimeProxy.Destroy();
        ActivityOnlineTimeProxy = null;

        ActivitySumExpenseProxy.Destroy();
        ActivitySumExpenseProxy = null;

        ActivityLoopChargeProxy.Destroy();
        ActivityLoopChargeProxy = null;

        ActivityTimeLimitPurchaseProxy.Destroy();
        ActivityTimeLimitPurchaseProxy = null;

        // The boss, trade, treasure, gift and territory proxies follow, in their construction
        // order.
        AllianceBossProxy.Destroy();
        AllianceBossProxy = null;

        PveBossProxy.Destroy();
        PveBossProxy = null;

        TradeStationProxy.Destroy();
        TradeStationProxy = null;

        TreasureProxy.Destroy();
        TreasureProxy = null;

        OnlineGiftProxy.Destroy();
        OnlineGiftProxy = null;

        AllianceTerritoryProxy.Destroy();
        AllianceTerritoryProxy = null;

        SuperResourceProxy.Destroy();
        SuperResourceProxy = null;

        CommentProxy.Destroy();
        CommentProxy = null;

        // ArenaProxy is destroyed here, while the separate ActivityArenaProxy was handled earlier.
        ArenaProxy.Destroy();
        ArenaProxy = null;

        PveProxy.Destroy();
        PveProxy = null;

        EquipmentProxy.Destroy();
        EquipmentProxy = null;

        BindPhoneProxy.Destroy();
        BindPhoneProxy = null;
        // This is the last teardown. After it every field is null, so any proxy access before
        // CreateProxys runs again throws a NullReferenceException.
        GameLevelProxy.Destroy();
        GameLevelProxy = null;
	}
}

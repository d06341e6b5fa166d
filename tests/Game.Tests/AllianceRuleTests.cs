using System;
using System.Collections;
using System.IO;
using System.Linq;
using common;
using proto_structs;
using Xunit;

// The rules under the alliance, boss, arena and tournament screens, through their proxies, mediators and dialogs, in
// process: App started as the start-up starts it, the tables loaded by InitGDSTask, replies through SocketMgr.FakeDispatch.
public class AllianceRuleTests
{
    internal static void Drain(IEnumerator routine)
    {
        while (routine.MoveNext()) if (routine.Current is IEnumerator inner) Drain(inner);
    }

    // The player (with a title, in an alliance of the level, none at level 0) and the alliance.
    static AllianceProxy Alliance(AllianceTitle title, uint level, ulong fund = 0, ulong upgradeAt = 0)
    {
        if (App.ProxyMgr == null)
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH")))
                Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "alliance-rules-" + Guid.NewGuid().ToString("N")));
            if (App.EventMgr == null) App.EventMgr = new EventKit.EventMgr();
            App.Init();
            App.FileDepInit();
            Drain(new InitGDSTask().Exec());
        }
        App.ProxyMgr.PlayerProxy.Seed(new RpPlayer { id = "100001", allianceId = level > 0 ? "a1" : "", allianceTitle = title });
        App.SocketMgr.FakeDispatch(ResponseId.ALLIANCE_INFO, new RpAllianceInfo
        {
            allianceInfo = new AllianceInfo { id = "a1", level = level, gold = fund, upgradeAt = upgradeAt }
        });
        return App.ProxyMgr.AllianceProxy;
    }

    // A screen's prefab as ResMgr loads it.
    static UnityEngine.GameObject Open(string prefab)
    {
        if (App.ResMgr == null) App.ResMgr = new UnityEngine.GameObject("ResMgr").AddComponent<ResMgr>();
        return UnityEngine.Object.Instantiate(App.ResMgr.LoadSync<UnityEngine.GameObject>(prefab));
    }

    // Each right reaches down the titles (leader, vice leader, officer, elite, member) to its lowest; summoning a boss
    // is the leader's and vice leader's, as the summon dialog checks; without a title there is no right.
    [Fact]
    public void EachRightReachesDownToItsLowestTitle()
    {
        AllianceProxy alliance = Alliance(AllianceTitle.ALLIANCE_TITLE_VICE_LEADER, 1);
        Assert.Equal(new[] { true, false, false, false, false }, alliance.getPurviewTitleData(AlliancePurview.dismiss_alliance));
        Assert.Equal(new[] { true, true, false, false, false }, alliance.getPurviewTitleData(AlliancePurview.kick_off_alliance_member));
        Assert.Equal(new[] { true, true, true, false, false }, alliance.getPurviewTitleData(AlliancePurview.deal_application));
        Assert.Equal(new[] { true, true, false, false, false }, alliance.getPurviewTitleData(AlliancePurview.boss_summon));
        Assert.True(alliance.isPlayerHasPurView(AlliancePurview.change_rank));
        Assert.False(alliance.hasPurView(AllianceTitle.ALLIANCE_TITLE_NONE, AlliancePurview.boss_summon));
    }

    // Appointing a member, a vice leader may give the titles below their own that have room (officer, elite, member: not
    // the vice leader's, 2 of 2 at level 1); the leader may also hand on their own, full as it is; at level 3 there are
    // three vice leader places.
    [Fact]
    public void TitlesAreGivenBelowOnesOwnWhereThereIsRoom()
    {
        Alliance(AllianceTitle.ALLIANCE_TITLE_VICE_LEADER, 1);
        var counts = new RpAllianceTitleCount();
        counts.titleList.Add(new AllianceTitleCount { title = AllianceTitle.ALLIANCE_TITLE_VICE_LEADER, count = 2 });
        counts.titleList.Add(new AllianceTitleCount { title = AllianceTitle.ALLIANCE_TITLE_MEMBER, count = 5 });
        App.SocketMgr.FakeDispatch(ResponseId.ALLIANCE_TITLE_COUNT, counts);
        var member = new RpPlayerInfo { playerId = "100002", allianceTitle = AllianceTitle.ALLIANCE_TITLE_MEMBER };
        Func<string> givable = () =>
        {
            var dialog = Open("AllianceChangeTitle");
            App.Game.AttachMediator<AllianceChangeTitleMediator>(dialog, member);
            return string.Join(" ", dialog.GetComponentsInChildren<AllianceTitleItem>()
                .Where(i => i.name.StartsWith("ALLIANCE_TITLE_") && i.togSelect.enabled).Select(i => i.name.Substring(15)));
        };
        Assert.Equal("OFFICER ELITE MEMBER", givable());
        Alliance(AllianceTitle.ALLIANCE_TITLE_LEADER, 1);
        Assert.Equal("LEADER OFFICER ELITE MEMBER", givable());
        Alliance(AllianceTitle.ALLIANCE_TITLE_LEADER, 3);
        Assert.Equal("LEADER VICE_LEADER OFFICER ELITE MEMBER", givable());
    }

    // The upgrade needs an alliance, no upgrade running, a level left, the leader's right and the level's fund (1000 at
    // level 1).
    [Fact]
    public void UpgradeNeedsTheLeaderTheFundAndALevelLeft()
    {
        Assert.True(Alliance(AllianceTitle.ALLIANCE_TITLE_LEADER, 1, 1000).CanDoUpgrade());
        Assert.False(Alliance(AllianceTitle.ALLIANCE_TITLE_LEADER, 1, 999).CanDoUpgrade());
        Assert.False(Alliance(AllianceTitle.ALLIANCE_TITLE_VICE_LEADER, 1, 1000).CanDoUpgrade());
        Assert.False(Alliance(AllianceTitle.ALLIANCE_TITLE_LEADER, 1, 1000, App.ProxyMgr.ApplicationProxy.CurrentServerTime + 60).CanDoUpgrade());
        Assert.False(Alliance(AllianceTitle.ALLIANCE_TITLE_LEADER, 3, 100000).CanDoUpgrade());
        Assert.Equal(-1, App.ProxyMgr.AllianceProxy.GetUpgradeNeedGold());
        Assert.False(Alliance(AllianceTitle.ALLIANCE_TITLE_NONE, 0).CanDoUpgrade());
    }

    // A donation gives each bundle's points (food 1 a 1000, the item 10 each) up to what is left of the day's limit
    // (100000 at level 1): none once the limit is passed, none without an alliance.
    [Fact]
    public void DonationGivesPointsPerBundleUpToTheDailyLimit()
    {
        AllianceProxy alliance = Alliance(AllianceTitle.ALLIANCE_TITLE_MEMBER, 1);
        var what = new[] { new AllianceProxy.DonateWhat(ContributionHardcoded.FOOD_ID, 3000), new AllianceProxy.DonateWhat(ContributionHardcoded.ITEM_ID, 2) }.ToList();
        Assert.Equal(23UL, alliance.EstimateDonateGain(what, 0));
        Assert.Equal(5UL, alliance.EstimateDonateGain(what, 100000 - 5));
        Assert.Equal(0UL, alliance.EstimateDonateGain(what, 100000 + 5));
        Assert.Equal(0UL, Alliance(AllianceTitle.ALLIANCE_TITLE_NONE, 0).EstimateDonateGain(what, 0));
    }

    // Summons a day follow the alliance level (level 3: two by fund, one by gold), none without an alliance. A boss
    // already out comes first on the boss page and leaves the others out of reach.
    [Fact]
    public void BossSummonsADayByLevelAndTheOneAlreadyOut()
    {
        Alliance(AllianceTitle.ALLIANCE_TITLE_LEADER, 3);
        AllianceBossProxy boss = App.ProxyMgr.AllianceBossProxy;
        Assert.Equal(2, boss.GetMaxAllianceCallTimes());
        Assert.Equal(1, boss.GetMaxGoldCallTimes());
        var page = boss.GetAllianceBossPageList(new RpBossSummonIndexPage { allianceBossId = "boss_bear" });
        Assert.Equal(new[] { "boss_bear", "boss_wolf" }, page.Select(p => p.bossId));
        Assert.True(page[0].isSummoned);
        Assert.True(page[1].canSummon);
        Assert.Equal(1, page[1].allianceSummonBossNum);
        Alliance(AllianceTitle.ALLIANCE_TITLE_NONE, 0);
        Assert.Equal(0, boss.GetMaxAllianceCallTimes());
    }

    // The summon dialog (a boss of fund 100 or gold 50, level 1: one summon a day of each): only a leader or vice leader
    // of an alliance may summon, by fund while the fund summon lasts and the fund pays, by gold likewise (its hint last);
    // none left of both says so; a locked boss names its need; one out already says so.
    [Theory]
    [InlineData(AllianceTitle.ALLIANCE_TITLE_OFFICER, 100, 50, 0, 0, true, 0, "condition3 False False")]
    [InlineData(AllianceTitle.ALLIANCE_TITLE_VICE_LEADER, 100, 50, 0, 0, true, 0, " True True")]
    [InlineData(AllianceTitle.ALLIANCE_TITLE_LEADER, 99, 50, 0, 0, true, 0, " False True")]
    [InlineData(AllianceTitle.ALLIANCE_TITLE_LEADER, 100, 49, 0, 0, true, 0, "condition8 True False")]
    [InlineData(AllianceTitle.ALLIANCE_TITLE_LEADER, 100, 50, 1, 0, true, 0, "condition5 True False")]
    [InlineData(AllianceTitle.ALLIANCE_TITLE_LEADER, 100, 50, 1, 1, true, 0, "condition6 False False")]
    [InlineData(AllianceTitle.ALLIANCE_TITLE_LEADER, 100, 50, 0, 0, false, 0, "condition1 False False")]
    [InlineData(AllianceTitle.ALLIANCE_TITLE_LEADER, 100, 50, 0, 0, true, 1, "have_summon_already False False")]
    public void OnlyTheLeadersSummonABossWhileTimesLast(AllianceTitle title, int fund, int gold, int goldTimes, int fundTimes,
        bool unlocked, int outAlready, string shown)
    {
        Alliance(title, 1, (ulong)fund);
        App.ProxyMgr.PlayerProxy.player.gold = (ulong)gold;
        var dialog = Open("AllianceCallDialog");
        var wolf = GDSKit.alliance_boss.GetInstance("boss_wolf");
        var boss = new AllianceBossPageItem("boss_wolf", unlocked, false) { needStatus = { unlocked }, allianceSummonBossNum = outAlready };
        boss.bossGds = new GDSKit.alliance_boss { alliance_boss_name = "boss_wolf", alliance_boss_icon = wolf.alliance_boss_icon,
            alliance_boss_need = wolf.alliance_boss_need, victory_rewards = wolf.victory_rewards, alliance_boss_cost = new[] {
                new GDSKit.alliance_boss.composed_alliance_boss_cost { cost_type = 1, cost_count = 100 },
                new GDSKit.alliance_boss.composed_alliance_boss_cost { cost_type = 2, cost_count = 50 } } };
        App.Game.AttachMediator<AllianceCallMediator>(dialog, new ArrayList { boss, fundTimes, goldTimes });
        var d = dialog.GetComponent<AllianceCallDialog>();
        Assert.Equal(shown, d.lbConditionDesc.text.Replace("attention.alliance_boss_summon_", "").Replace("attention.alliance_boss_", "") + " " +
            d.btnAllianceCall.isEnabled + " " + d.btnGoldCall.isEnabled);
    }

    // An arena rank falls in the band whose first and last rank hold it (1, 2-10, 11-100), which gives its reward; a rank
    // past the bands has none.
    [Fact]
    public void ArenaRanksFallInTheirBands()
    {
        Alliance(AllianceTitle.ALLIANCE_TITLE_NONE, 0);
        ArenaProxy arena = App.ProxyMgr.ArenaProxy;
        Assert.Equal(new[] { 1, 2, 2, 3, 3 }, new[] { 1, 2, 10, 11, 100 }.Select(r => arena.GetArenaRank(r).range));
        Assert.Equal("speedup_5m", arena.GetArenaRank(10).rank_reward[0].id);
        Assert.Null(arena.GetArenaRank(101));
    }

    // The arena shop view offers a ware while some are left to buy and the score pays its price: score 700 buys the
    // march recall (200), not the move (800), nor the rebuild (600), whose one is bought already.
    [Fact]
    public void ArenaShopSellsWhatTheScorePaysAndIsLeft()
    {
        Alliance(AllianceTitle.ALLIANCE_TITLE_NONE, 0);
        App.SocketMgr.FakeDispatch(ResponseId.ARENA_INFO, new RpArenaInfo { Score = 700 });
        var bought = new RpArenaShopBuyTimes();
        bought.records.Add(new ArenaShopRecord { id = 3, times = 1 });
        App.SocketMgr.FakeDispatch(ResponseId.ARENA_BUY_TIMES, bought);
        var view = Open("ArenaShopView");
        App.Game.AttachMediator<ArenaShopMediator>(view);
        var wares = view.GetComponentsInChildren<ArenaShopItem>().Where(i => i.gameObject.activeInHierarchy).ToList();
        Assert.Equal(new[] { "800 False", "200 True", "600 False" }, wares.Select(w => w.lblPrice.text + " " + w.btnBuy.isEnabled));
        Assert.EndsWith(":0", wares[2].shopItem.canBuyNumLb.text);
    }

    // A tournament ranking row carries a medal for the top three, the rank below them, and "N/A" without a score,
    // whatever rank it came with: the player's own row (rank 2, no score) too.
    [Fact]
    public void TournamentRowsMedalTheTopThreeAndLeaveNoScoreUnranked()
    {
        Alliance(AllianceTitle.ALLIANCE_TITLE_NONE, 0);
        var dialog = Open("TournamentPlayerRankDialog");
        var ranks = new RpTournamentPlayerRankList { myRank = 2, myScore = 0 };
        ranks.rankList.Add(new TournamentPlayerRankInfo { rank = 3, score = 500, name = "Champion" });
        ranks.rankList.Add(new TournamentPlayerRankInfo { rank = 4, score = 100, name = "Runner" });
        var view = dialog.GetComponent<TournamentPlayerRankDialog>();
        view.SetData(ranks);
        Assert.Equal(new[] { "Champion icon_3rd", "Runner 4", " N/A" }, dialog.GetComponentsInChildren<TournamentPlayerRankListItem>()
            .Where(r => r != view.pfbListItem)
            .Select(r => r.lblPlayerName.text + " " + (r.sprRank.gameObject.activeSelf ? r.sprRank.spriteName : r.lblRank.text)));
    }

    // A world boss report reads when a boss group was wiped out (no remains entry): that group counts as all lost.
    [Fact]
    public void WorldBossReportWithAWipedOutGroupReads()
    {
        Alliance(AllianceTitle.ALLIANCE_TITLE_NONE, 0);
        App.SocketMgr.FakeDispatch(ResponseId.GENERAL_LIST, new RpGeneralList());
        var boss = new proto_structs.TroopInfo { player_id = "boss" };
        boss.groups.Add(new UnitGroupInfo { pos = 1, hero_name = "Sagard", hero_level = 5, unit_name = "pve_infantry1", unit_level = 1, unit_qty = 200 });
        var content = new ReportContent { battleReportContent = new BattleReportContent() };
        content.battleReportContent.battleList.Add(new Battle { type = BattleType.BATTLE_TYPE_PVE_BOSS, defender_name = "1", attacker = new proto_structs.TroopInfo { player_id = "100001" },
            defender = boss, result = new BattleResultInfo { battleStatics = new BattleStatics() } });
        Assert.Equal(200, new BattleReport(content).roundList[0].defender.hurtInfos[0].unit_qty);
    }
}

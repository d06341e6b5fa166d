/*
 * Caches alliance boss protocol responses and turns them, together with the GDSKit config tables,
 * into data for the alliance boss screens. Requests go out through App.SocketMgr and their replies
 * come back through the listeners registered in DoInit, which store the response and repost it
 * through App.EventMgr. The index page reply fills lockInfoDic, so defeat counts used for unlock
 * checks and GetBossDefeatTimes stay zero until that reply has been received. Boss and monster HP
 * values are computed once from config and the player's general data, then cached per id for the
 * proxy's lifetime.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using proto_structs;

public class AllianceBossProxy : Proxy {
    #region Fields
    // 缓存协议数据
    private RpBossSummonRank rankData;
    private RpBossSummonHistory historyData;
    private RpBossSummonStrongHoldList bossListData;
    /// <summary>
    /// Holds a stronghold list only when it belongs to the player's own alliance or is empty;
    /// GetMyOpenBoss and CheckHasAlliance read it.
    /// </summary>
    private RpBossSummonStrongHoldList myAllianceBossList;
    private RpBossSummonIndexPage bossIndexPageData;

    // 所有联盟boss的ID列表
    private List<string> allAllianceBossIds;
    // 每个Boss的占领状态详细信息
    private Dictionary<string, BossSummonLockInfo> lockInfoDic = new Dictionary<string, BossSummonLockInfo>();
    // 缓存每个Boss的最大生命值
    private Dictionary<string, uint> bossMaxHpDic = new Dictionary<string, uint>();
    // 缓存每个怪物的最大生命值
    private Dictionary<int, double> monsterMaxHp = new Dictionary<int, double>();
    #endregion

    #region Proxy实现
    public AllianceBossProxy() {
    }

    /// <summary>
    /// Listeners are added here and removed in DoDestroy; both methods must name the same five
    /// response IDs and handlers so none stays registered after destroy.
    /// </summary>
    public override void DoInit () {
        AddListenr();
    }

    public override void DoDestroy () {
        RmListenr();
    }
    #endregion
    #region 协议监听
    public void AddListenr() {
        App.SocketMgr.AddListener(common.ResponseId.BOSS_SUMMON_DROP_ITEMS, OnRecvDropItem);
        App.SocketMgr.AddListener(common.ResponseId.BOSS_SUMMON_RANK, OnRecvAllianceBossRank);
        App.SocketMgr.AddListener(common.ResponseId.BOSS_SUMMON_STRONGHOLD_LIST, OnRecvBossList);
        App.SocketMgr.AddListener(common.ResponseId.BOSS_SUMMON_HISTORY, OnRecvBossSummonHistory);
        App.SocketMgr.AddListener(common.ResponseId.BOSS_SUMMON_INDEX_PAGE, OnRecvBossIndexPage);
    }

    public void RmListenr() {
        App.SocketMgr.RmListener(common.ResponseId.BOSS_SUMMON_DROP_ITEMS, OnRecvDropItem);
        App.SocketMgr.RmListener(common.ResponseId.BOSS_SUMMON_RANK, OnRecvAllianceBossRank);
        App.SocketMgr.RmListener(common.ResponseId.BOSS_SUMMON_STRONGHOLD_LIST, OnRecvBossList);
        App.SocketMgr.RmListener(common.ResponseId.BOSS_SUMMON_HISTORY, OnRecvBossSummonHistory);
        App.SocketMgr.RmListener(common.ResponseId.BOSS_SUMMON_INDEX_PAGE, OnRecvBossIndexPage);
    }
    #endregion

    #region 发送协议
    /// <summary>
    /// Each request builds its request object, passes that object's sequence number, and returns
    /// nothing; the reply reaches the matching OnRecv handler and the optional sc or fc callbacks.
    /// </summary>
    public void ReqDropItem(string id, SocketMgr.SuccessCallback sc = null, SocketMgr.FailCallbak fc = null) {
        RqBossSummonDropItems rvo = RequestVO.Create<RqBossSummonDropItems>();
        rvo.id = id;
        // The bool argument is fixed to true here, while the history and index page requests let
        // the caller pass it as showMask.
        App.SocketMgr.SendProto(common.RequestId.H_GET_BOSS_SUMMON_DROP_ITEMS, rvo.rqData.seqNum, rvo, true, sc, fc);
    }

    public void ReqOpenBoss(string bossId, uint consumTy, SocketMgr.SuccessCallback sc = null, SocketMgr.FailCallbak fc = null) {
        RqOpenBossSummon rvo = RequestVO.Create<RqOpenBossSummon>();
        rvo.bossId = bossId;
        rvo.consumeType = consumTy;
        App.SocketMgr.SendProto(common.RequestId.H_POST_BOSS_SUMMON_OPEN, rvo.rqData.seqNum, rvo, true, sc, fc);
    }

    public void ReqAllianceBossRank(string rankId, SocketMgr.SuccessCallback sc = null, SocketMgr.FailCallbak fc = null) {
        RqBossSummonRank rvo = RequestVO.Create<RqBossSummonRank>();
        rvo.rankId = rankId;
        App.SocketMgr.SendProto(common.RequestId.H_GET_BOSS_SUMMON_RANK, rvo.rqData.seqNum, rvo, true, sc, fc);
    }

    public void ReqDistributeItems(uint pos, string toPlayer, string rankId, SocketMgr.SuccessCallback sc = null, SocketMgr.FailCallbak fc = null) {
        RqBossSummonDistributeItems rvo = RequestVO.Create<RqBossSummonDistributeItems>();
        rvo.pos = pos;
        rvo.toPlayerId = toPlayer;
        rvo.bossSummonId = rankId;
        App.SocketMgr.SendProto(common.RequestId.H_POST_BOSS_SUMMON_DISTRIBUTE_ITEMS, rvo.rqData.seqNum, rvo, true, sc, fc);
    }

    public void ReqAllianceBossHistory(SocketMgr.SuccessCallback sc = null, SocketMgr.FailCallbak fc = null, bool showMask = true) {
        // History and index page requests carry no fields, so a bare empty request is sent with
        // its own sequence number.
        RqData rvo = RequestVO.CreateEmpty();
        App.SocketMgr.SendProto(common.RequestId.H_GET_BOSS_SUMMON_HISTORY, rvo.seqNum, rvo, showMask, sc, fc);
    }

    public void ReqAllianceBossIndexPage(SocketMgr.SuccessCallback sc = null, SocketMgr.FailCallbak fc = null, bool showMask = true) {
        RqData rvo = RequestVO.CreateEmpty();
        App.SocketMgr.SendProto(common.RequestId.H_GET_BOSS_SUMMON_INDEX_PAGE, rvo.seqNum, rvo, showMask, sc, fc);

    }

    public void ReqAllianceStrongHoldList(string allianceId, SocketMgr.SuccessCallback sc = null, SocketMgr.FailCallbak fc = null) {
        RqBossSummonStrongHoldList rvo = RequestVO.Create<RqBossSummonStrongHoldList>();
        rvo.allianceId = allianceId;
        App.SocketMgr.SendProto(common.RequestId.H_GET_BOSS_SUMMON_STRONGHOLD_LIST, rvo.rqData.seqNum, rvo, true, sc, fc);
    }
    #endregion

    #region 接收协议
    /// <summary>
    /// Drop items are not cached, only forwarded to event listeners.
    /// </summary>
    public void OnRecvDropItem(object param) {
        RpBossDropItems rp = param as RpBossDropItems;
        App.EventMgr.Post(EventId.AllianceBossDropItemRecv, rp);
    }

    public void OnRecvAllianceBossRank(object param) {
        rankData = param as RpBossSummonRank;
        App.EventMgr.Post(EventId.AllianceBossRankRecv, rankData);
    }

    public void OnRecvBossSummonHistory(object param) {
        historyData = param as RpBossSummonHistory;
        App.EventMgr.Post(EventId.AllianceBossHistoryRecv, historyData);
    }

    /// <summary>
    /// The list is always cached and posted, but it is kept as the player's own list only when the
    /// player is in an alliance and the list's allianceId matches it, or when the list has no
    /// strongholds.
    /// </summary>
    public void OnRecvBossList(object param) {
        bossListData = param as RpBossSummonStrongHoldList;
        if (App.ProxyMgr.AllianceProxy.HasAlliance()
            && App.ProxyMgr.AllianceProxy.IsSameAlliance(bossListData.allianceId)) {
            myAllianceBossList = bossListData;
        } else if(bossListData.strongHoldList.Count <= 0) {
            myAllianceBossList = bossListData;
        }
        App.EventMgr.Post(EventId.AllianceBossRevBossList, bossListData);
    }

    /// <summary>
    /// Returns the cached own list only if it still matches the current alliance and holds at least
    /// one stronghold; otherwise null.
    /// </summary>
    public RpBossSummonStrongHoldList GetMyOpenBoss() {
        if(myAllianceBossList != null
            && App.ProxyMgr.AllianceProxy.IsSameAlliance(myAllianceBossList.allianceId)
            && myAllianceBossList.strongHoldList.Count > 0) {
            return myAllianceBossList;
        }
        return null;
    }

    /// <summary>
    /// The lock info map is cleared and rebuilt from each index page, so bosses missing from the
    /// new page read as zero defeats; Dictionary.Add throws if two entries share an allianceBossId.
    /// </summary>
    public void OnRecvBossIndexPage(object param) {
        bossIndexPageData = param as RpBossSummonIndexPage;
        lockInfoDic.Clear();
        if (bossIndexPageData.bossSummonLockInfoList != null) {
            for (int i = 0; i < bossIndexPageData.bossSummonLockInfoList.Count; i++) {
                lockInfoDic.Add(bossIndexPageData.bossSummonLockInfoList[i].allianceBossId, bossIndexPageData.bossSummonLockInfoList[i]);
            }
        }
        App.EventMgr.Post(EventId.AllianceBossIndexPageRecv, bossIndexPageData);
    }
    #endregion

    /// <summary>
    /// Builds the boss page: the boss the alliance currently occupies comes first, then every other
    /// configured boss that passes all its unlock needs, then the ones that fail any need, each
    /// group in config order.
    /// </summary>
    public List<AllianceBossPageItem> GetAllianceBossPageList(RpBossSummonIndexPage pageData) {
        if (allAllianceBossIds == null) {
            allAllianceBossIds = new List<string>();
            // The predicate always returns false, so Find never stops early and each config entry
            // it visits adds its name once to the cached id list.
            GDSKit.alliance_boss.Find(g => {
                allAllianceBossIds.Add(g.alliance_boss_name);
                return false;
            });
        }

        if (pageData == null) {
            return new List<AllianceBossPageItem>();
        }

        // The occupied boss counts only if the page's allianceBossId exists in the config;
        // otherwise no boss is shown as occupied.
        string occupyBossId = string.Empty;
        if (GDSKit.alliance_boss.HasInstance(pageData.allianceBossId)) {
            occupyBossId = pageData.allianceBossId;
        }

        List<AllianceBossPageItem> resultList = new List<AllianceBossPageItem>();
        bool occupy = false;
        if (!string.IsNullOrEmpty(occupyBossId)) {
            // The occupied entry carries the live rank id, creation time and HP from the page and
            // an empty needStatus list.
            AllianceBossPageItem item = new AllianceBossPageItem(occupyBossId, true, true);
            item.rankId = pageData.rankId;
            item.creatTimeStamp = pageData.createAt;
            item.bossHp = pageData.allianceBossHP;
            item.needStatus = new List<bool>();
            item.allianceSummonBossNum = 1;
            resultList.Add(item);
            occupy = true;
        }

        List<AllianceBossPageItem> openList = new List<AllianceBossPageItem>();
        List<AllianceBossPageItem> closeList = new List<AllianceBossPageItem>();
        for (int j = 0; j < allAllianceBossIds.Count; j++) {
            if (allAllianceBossIds[j].Equals(occupyBossId)) {
                continue;
            }
            GDSKit.alliance_boss gds = GDSKit.alliance_boss.GetInstance(allAllianceBossIds[j]);
            List<bool> status = new List<bool>();
            bool open = true;
            // needStatus gets one entry per need of type 1 or 2, in config order; needs of other
            // types add nothing and do not lock the boss.
            for (int k = 0; k < gds.alliance_boss_need.Length; k++) {
                if (gds.alliance_boss_need[k].need_type == 1) {
                    // Type 1 is met when the player has an alliance whose level is at least
                    // need_condition; for example a condition of 5 with alliance level 4 adds
                    // false and closes the boss.
                    if (App.ProxyMgr.AllianceProxy.HasAlliance()
                        && App.ProxyMgr.AllianceProxy.allianceInfo.level >= System.Convert.ToInt32(gds.alliance_boss_need[k].need_condition)) {
                        status.Add(true);
                    } else {
                        open = false;
                        status.Add(false);
                    }
                } else if (gds.alliance_boss_need[k].need_type == 2) {
                    // Type 2 names another boss id in need_condition and is met when lockInfoDic
                    // shows it defeated at least need_count times, with an unknown id counting as
                    // 0 defeats.
                    string combindId = gds.alliance_boss_need[k].need_condition;
                    uint defeatTimes = lockInfoDic.ContainsKey(combindId) ? lockInfoDic[combindId].defeatTimes : 0;
                    if (defeatTimes >= (uint)gds.alliance_boss_need[k].need_count) {
                        status.Add(true);
                    } else {
                        open = false;
                        status.Add(false);
                    }
                }
            }
            AllianceBossPageItem item = new AllianceBossPageItem(allAllianceBossIds[j], open, false);
            // Every non-occupied entry records whether some boss is already occupied, as 1 or 0.
            item.allianceSummonBossNum = occupy ? 1 : 0;
            item.needStatus = status;
            if(open) {
                openList.Add(item);
            } else {
                closeList.Add(item);
            }
        }
        resultList.AddRange(openList);
        resultList.AddRange(closeList);

        return resultList;
    }

    /// <summary>
    /// Reads from the map rebuilt by OnRecvBossIndexPage; returns 0 for bosses it has no entry for.
    /// </summary>
    public int GetBossDefeatTimes(string bossId) {
        if(lockInfoDic.ContainsKey(bossId)) {
            BossSummonLockInfo info = lockInfoDic[bossId];
            return (int)info.defeatTimes;
        }
        return 0;
    }

    /// <summary>
    /// Converts each history record into a page item in record order; a null history gives an empty
    /// list.
    /// </summary>
    public List<AllianceBossPageItem> GetAllianceBossPageList(RpBossSummonHistory history) {
        if (history == null) {
            return new List<AllianceBossPageItem>();
        }

        List<AllianceBossPageItem> resultList = new List<AllianceBossPageItem>();
        for (int i = 0; i < history.records.Count; i++) {
            AllianceBossPageItem item = new AllianceBossPageItem(history.records[i]);
            resultList.Add(item);
        }
        return resultList;
    }

    /// <summary>
    /// Sums the team HP of every monster listed in alliance_boss_position, truncates the sum to
    /// uint and caches it per boss id; ids missing from config return 0 and are not cached.
    /// </summary>
    public uint GetAllianceBossTotalHp(string bossId) {
        if (!GDSKit.alliance_boss.HasInstance(bossId)) {
            return 0;
        }
        if (bossMaxHpDic.ContainsKey(bossId)) {
            return bossMaxHpDic[bossId];
        }

        GDSKit.alliance_boss gds = GDSKit.alliance_boss.GetInstance(bossId);
        uint hp = 0;
        double totalHp = 0;
        for (int i = 0; i < gds.alliance_boss_position.Count; i++) {
            int mid = gds.alliance_boss_position[i];
            totalHp += GetMonsterTeamHpD(mid);
        }
        // For example monster HPs of 1000.6 and 2000.7 sum to 3001.3 and are stored as 3001.
        hp = (uint)totalHp;
        bossMaxHpDic[bossId] = hp;
        return hp;
    }

    public uint GetMonsterTeamHp(int monsterId) {
        var hp = GetMonsterTeamHpD(monsterId);
        return (uint)hp;
    }

    /// <summary>
    /// Team HP is the sum over squads of the per-troop final life times the troop count, cached per
    /// monster id; unknown ids return 0 without caching.
    /// </summary>
    public double GetMonsterTeamHpD(int monsterId) {
        if (!GDSKit.alliance_boss_configuration.HasInstance(monsterId)) {
            return 0;
        }

        if (monsterMaxHp.ContainsKey(monsterId)) {
            return monsterMaxHp[monsterId];
        }

        MarchTeam team = GetTempleteMarchTeam(monsterId);
        double totalHp = 0;
        GDSKit.alliance_boss_configuration gds = GDSKit.alliance_boss_configuration.GetInstance(monsterId);
        for (int i = 0; i < gds.squad.Length; i++) {
            GDSKit.alliance_boss_configuration.composed_squad squad = gds.squad[i];
            GDSKit.monster_stats mgds = GDSKit.monster_stats.GetInstance(squad.pvetroop_name);
            // The template team adds one general per squad in squad order, so generalList[i] lines
            // up with squad[i].
            General g = team.generalList[i];
            GeneralProxy.GeneralFinalInfo info = App.ProxyMgr.GeneralProxy.GetGeneralFinalInfo(g.name);
            // Per-troop life combines the monster's base life, the general's final life at its
            // level, enhance and evolve counts, and its HP skill boost; a result of 150 with
            // unitQty 200 adds 30000.
            double hpD = App.GameFormula.CalculateTroopFinalLife(
                mgds.life, info.GetFinalLife(g.level, g.enhanseTimes, g.evolveTimes, true), g.level,
                g.GetSkillBoost(SkillFinalInfoDef.EffectCode.INCREATE_HP, SkillFinalInfoDef.TriggerCondition.ALL), 0);
            totalHp += hpD * g.unitQty;
        }
        monsterMaxHp[monsterId] = totalHp;
        return totalHp;
    }

    /// <summary>
    /// Returns 0 without an alliance or at level 0, otherwise the alliance_gold_summon_time of that
    /// level's config row, or 0 if the row is missing.
    /// </summary>
    public int GetMaxAllianceCallTimes() {
        int maxTimes = 1;
        if (App.ProxyMgr.AllianceProxy.HasAlliance()) {
            int level = (int)App.ProxyMgr.AllianceProxy.allianceInfo.level;
            maxTimes = 0;
            if (level > 0) {
                GDSKit.alliance gds = GDSKit.alliance.GetInstance(level);
                maxTimes = gds != null ? gds.alliance_gold_summon_time : 0;
            }
            return maxTimes;
        }
        return 0;
    }

    /// <summary>
    /// Same rule as GetMaxAllianceCallTimes but reads gold_summon_time.
    /// </summary>
    public int GetMaxGoldCallTimes() {
        int maxTimes = 1;
        if (App.ProxyMgr.AllianceProxy.HasAlliance()) {
            int level = (int)App.ProxyMgr.AllianceProxy.allianceInfo.level;
            maxTimes = 0;
            if (level > 0) {
                GDSKit.alliance gds = GDSKit.alliance.GetInstance(level);
                maxTimes = gds != null ? gds.gold_summon_time : 0;
            }
            return maxTimes;
        }
        return 0;
    }

    /// <summary>
    /// Cost type 1 sets allianceCost and type 2 sets goldCost; a later entry of the same type
    /// overwrites an earlier one, and both stay 0 for a null config or other types.
    /// </summary>
    public void GetSummonCost(GDSKit.alliance_boss gds, out int allianceCost, out int goldCost) {
        allianceCost = 0;
        goldCost = 0;
        if (gds == null) {
            return;
        }

        for (int i = 0; i < gds.alliance_boss_cost.Length; i++) {
            var cost = gds.alliance_boss_cost[i];
            if (cost.cost_type == 1) {
                allianceCost = cost.cost_count;
            } else if (cost.cost_type == 2) {
                goldCost = cost.cost_count;
            }
        }
    }

    /// <summary>
    /// Wraps a boss drop into a Reward so it uses the standard drop icon with the count below it
    /// and no name; returns null when no view object can be made.
    /// </summary>
    public DropItemVO GetDropVo(BossDropItem item) {
        Reward reward = new Reward();
        reward.name = item.name;
        reward.num = item.qty;
        reward.type = item.type;
        DropItemVO vo = DropItemVO.CreatDropItemVO(reward, DropItemVO.DropStyle.CountBelowIcon, true, false);
        if (vo == null) {
            return null;
        }
        vo.isShowName = false;
        return vo;
    }

    /// <summary>
    /// Icon names are the boss icon key with a fixed suffix, so a key of "x" gives
    /// "x_allianceboss_big".
    /// </summary>
    public static string GetBigIcon(string bossIcon) {
        return string.Format("{0}_allianceboss_big", bossIcon);
    }

    public static string GetSmallIcon(string bossIcon) {
        return string.Format("{0}_allianceboss_small", bossIcon);
    }

    /// <summary>
    /// A monster's level is the highest general_level among its squads, or 0 for a null config or
    /// one with no squads.
    /// </summary>
    public int GetMonsterLevel(GDSKit.alliance_boss_configuration monsterGds) {
        if (monsterGds == null) {
            return 0;
        }
        int maxLevel = 0;
        for (int i = 0; i < monsterGds.squad.Length; i++) {
            GDSKit.alliance_boss_configuration.composed_squad squad = monsterGds.squad[i];
            if (maxLevel < squad.general_level) {
                maxLevel = squad.general_level;
            }
        }
        return maxLevel;
    }

    public static void GetMonsterIconAndName(GDSKit.alliance_boss_configuration config, out string icon, out string name) {
        int index = 0;
        int maxLevel = 0;
        // The strict comparison keeps the first squad on ties, and index stays 0 when every level
        // is 0, so squad[0] is used then.
        for (int i = 0; i < config.squad.Length; i++) {
            GDSKit.alliance_boss_configuration.composed_squad squad = config.squad[i];
            if (maxLevel < squad.general_level) {
                maxLevel = squad.general_level;
                index = i;
            }
        }

        string gname = config.squad[index].general_name;
        // A general missing from general_stats gives the bare "gnr_icon_" prefix with an empty
        // suffix, while the name is still looked up by its translation key.
        GDSKit.general_stats gds = GDSKit.general_stats.HasInstance(gname) ? GDSKit.general_stats.GetInstance(gname) : null;
        string iconstr = gds != null ? gds.general_icon.ToLower() : string.Empty;

        icon = "gnr_icon_" + iconstr;
        name = DI18n.T(string.Format("general.{0}.name", gname));
    }

    /// <summary>
    /// Picks the same highest level general as GetMonsterIconAndName but returns its raw config
    /// name; unknown ids give an empty string.
    /// </summary>
    public static string GetMonsterName(int monsterId) {
        if (GDSKit.alliance_boss_configuration.HasInstance(monsterId)) {
            GDSKit.alliance_boss_configuration monsterGds = GDSKit.alliance_boss_configuration.GetInstance(monsterId);
            int maxLevel = 0;
            int index = 0;
            for (int i = 0; i < monsterGds.squad.Length; i++) {
                GDSKit.alliance_boss_configuration.composed_squad squad = monsterGds.squad[i];
                if (maxLevel < squad.general_level) {
                    maxLevel = squad.general_level;
                    index = i;
                }
            }
            return monsterGds.squad[index].general_name;
        }
        return string.Empty;
    }

    /// <summary>
    /// Builds the live team of an opened stronghold: squad i sits at positions[i], and its count is
    /// read from mdata.unitQty at that position.
    /// </summary>
    public MarchTeam GetAllianceBossMarchTeam(BossSummonStrongHold mdata) {
        if (mdata == null) {
            return null;
        }
        MarchTeam team = new MarchTeam();
        int monsterId = System.Convert.ToInt32(mdata.monsterId);
        var gds = GDSKit.alliance_boss_configuration.GetInstance(monsterId);
        int pos = 0;
        for (int i = 0; i < gds.squad.Length; i++) {
            pos = gds.positions[i];
            uint qty = mdata.unitQty[pos];
            // Positions whose remaining count is 0 add no general, so defeated squads drop out of
            // the team and its power.
            if (qty <= 0) {
                continue;
            }
            General g = new General();
            GDSKit.alliance_boss_configuration.composed_squad squad = gds.squad[i];
            g.name = squad.general_name;
            g.level = squad.general_level;
            g.unitType = squad.pvetroop_name;
            g.unitQty = qty;
            g.teamPosition = gds.positions[i];
            team.generalList.Add(g);
        }
        // Power is computed while unitType still holds the full troop config name, before the loop
        // below rewrites it.
        ulong power = App.ProxyMgr.MarchTeamProxy.GetPowerByMarchTeam(team, true);
        team.power = power;
        for (int i = 0; i < team.generalList.Count; i++) {
            General g = team.generalList[i];
            string unitType = g.unitType;
            // The part after the first underscore is split into letters and trailing digits; for
            // example a hypothetical "pve_archer12" becomes unitType "archer" with unitLevel 12.
            string[] types = unitType.Split('_');
            Utils.Assert(!(types == null || types.Length < 2), string.Empty);
            string t = types[1];
            string type = t;
            type = Regex.Replace(type, @"\d", string.Empty);
            g.unitType = type;
            g.unitLevel = int.Parse(t.Substring(type.Length));
        }
        return team;
    }

    /// <summary>
    /// Builds the full-strength team straight from config, using each squad's configured troop
    /// count and its squad index as team position; unknown ids give null.
    /// </summary>
    public MarchTeam GetTempleteMarchTeam(int monsterId) {
        if (!GDSKit.alliance_boss_configuration.HasInstance(monsterId)) {
            return null;
        }
        GDSKit.alliance_boss_configuration gds = GDSKit.alliance_boss_configuration.GetInstance(monsterId);
        MarchTeam team = new MarchTeam();

        for (int i = 0; i < gds.squad.Length; i++) {
            GDSKit.alliance_boss_configuration.composed_squad squad = gds.squad[i];
            General g = new General();
            g.name = squad.general_name;
            g.level = squad.general_level;
            g.unitType = squad.pvetroop_name;
            g.unitQty = (ulong)squad.pvetroop_quantity;
            g.teamPosition = i;
            team.generalList.Add(g);
        }
        return team;
    }

    /// <summary>
    /// True once any stronghold list has been stored as the player's own, including an empty one.
    /// </summary>
    public bool CheckHasAlliance() {
        if(myAllianceBossList != null) {
            return true;
        }
        return false;
    }
}

/*
 * Builds the client's protocol tables for HTTP traffic. The first is a fixed map from each server
 * ResponseId to the proto_structs type its JSON body is read into. The second is the list of
 * response ids read from the "LuaCareResponseConfig" text asset. The third is a fixed list of
 * request file names. The three methods are static, keep no fields and share no state, so they can
 * be called in any order. Each call builds and returns a new collection, so a caller may change
 * its result without affecting later calls.
 */
using System;
using System.Collections.Generic;
using proto_structs;
using common;
using Newtonsoft.Json;
using UnityEngine;

namespace NetKit
{
    /// <summary>
    /// 基于http的通信协议配置类，协议配置包括：
    ///     1.服务器返回协议类型（json结构体）
    ///     
    /// </summary>
    public class ProtoConfig
    {
        /// <summary>
        /// Maps each ResponseId the server can send to the type its payload is read as. Every call
        /// allocates a new dictionary and runs all 176 Add calls below. Nothing is cached, so a
        /// caller that needs the table often should call this once and keep the result. A caller
        /// can also change its own copy without touching anyone else's.
        /// </summary>
        public static Dictionary<ResponseId, Type> GetAllRegisteredResponseProto()
        {
            // Dictionary.Add throws ArgumentException when the key is already present. Each
            // ResponseId may therefore appear only once below, and a repeated id would make every
            // call to this method throw. Values are not checked this way, so several ids may share
            // one type.
            Dictionary<ResponseId, Type> dict = new Dictionary<ResponseId, Type>();
			
			// The first three entries are the status replies (incomplete, failed, error). They are
			// registered like any other id and get no special position or handling here.
			dict.Add(ResponseId.RC, typeof(RpRC));  //请求未完成
			dict.Add(ResponseId.RE, typeof(RpRE));  //请求失败
			dict.Add(ResponseId.ERROR, typeof(RpError));  //请求错误
			dict.Add(ResponseId.LOGIN_DATA, typeof(RpLoginData));  //登录信息
			dict.Add(ResponseId.CITY, typeof(RpCity));  //主城
			dict.Add(ResponseId.USER, typeof(RpUser));  //用户信息
			dict.Add(ResponseId.BUILDING_LIST, typeof(RpBuildingList));  //建筑列表
			dict.Add(ResponseId.RES_BUILDING_LIST, typeof(RpResBuildingList));  //资源建筑
			dict.Add(ResponseId.PLAYER, typeof(RpPlayer));  //玩家资产
			dict.Add(ResponseId.ENERGY_BUY_TIMES, typeof(RpEnergyBuyTimes));  //购买体力
			dict.Add(ResponseId.MAP_CITIES, typeof(RpMapCities));  //地图玩家城市信息
			dict.Add(ResponseId.MAP_RESOURCES, typeof(RpMapResources));  //地图资源
			dict.Add(ResponseId.MAP, typeof(RpMap));  //世界地图
			dict.Add(ResponseId.MAP_TILE, typeof(RpMapTile));  //地图Tile
			dict.Add(ResponseId.JOB_COMPLETE, typeof(RpJobComplete));  //Job完成
			dict.Add(ResponseId.JOB_INFO, typeof(RpJobInfo));  //Job Info
			dict.Add(ResponseId.JOB_INFO_LIST, typeof(RpJobInfoList));  //Job List
			dict.Add(ResponseId.BOOKMARK_LIST, typeof(RpBookmarkList));  //书签列表
			dict.Add(ResponseId.BOOKMARK, typeof(RpBookmark));  //书签
			dict.Add(ResponseId.REALM_LIST, typeof(RpRealmList));  //分区列表
			dict.Add(ResponseId.DEVICE_REG, typeof(RpDeviceReg));  //设备注册
			dict.Add(ResponseId.UNIT_LIST, typeof(RpUnitList));  //战力列表
			dict.Add(ResponseId.GENERAL_LIST, typeof(RpGeneralList));  //将领列表
			dict.Add(ResponseId.RESEARCH_LIST, typeof(RpResearchList));  //科技列表
			dict.Add(ResponseId.PLAYER_ITEM_LIST, typeof(RpPlayerItemList));  //玩家道具
			dict.Add(ResponseId.MARCH_TEAM_LIST, typeof(RpMarchTeamList));  //军队编队
			dict.Add(ResponseId.BATTLE_LIST, typeof(RpBattleList));  //战斗概况
			dict.Add(ResponseId.BATTLE_INFO, typeof(RpBattleInfo));  //战斗情况
			dict.Add(ResponseId.MARCHES, typeof(RpMarches));  //行军列表
			dict.Add(ResponseId.MAIL_LIST, typeof(RpMailList));  //邮件列表
			dict.Add(ResponseId.MAIL_CONTENT, typeof(RpMailContent));  //邮件内容
			dict.Add(ResponseId.REPORT_CONTENT, typeof(RpReportContent));  //战报内容
			dict.Add(ResponseId.TARGET_MARCH_LIST, typeof(RpTargetMarchList));  //目标行军列表
			dict.Add(ResponseId.REFRESH_MARCHES_IN_BLOCKS, typeof(RpRefreshMarchesInBlock));  //刷新行军部队
			dict.Add(ResponseId.UPDATE_MARCHES_IN_BLOCKS, typeof(RpUpdateMarchesInBlock));  //更新行军
			dict.Add(ResponseId.RAID_RECORD_LIST, typeof(RpRaidRecordList));  //讨伐记录
			dict.Add(ResponseId.QUESTS, typeof(RpQuests));  //任务列表
			dict.Add(ResponseId.RANK_LIST, typeof(RpPlayerRankList));  //排行信息
			dict.Add(ResponseId.GENERAL_INFO, typeof(RpGeneralInfo));  //将领信息
			dict.Add(ResponseId.GENERAL_ILLUSTRATION_LIST, typeof(RpGeneralIllustrationList));  //将领图鉴列表
			dict.Add(ResponseId.DAILY_QUESTS, typeof(RpDailyQuests));  //每日任务列表
			dict.Add(ResponseId.GET_TRIGGER_FTE, typeof(RpTriggerFteLog));  //战斗关卡
			dict.Add(ResponseId.CHAT_MSG, typeof(RpChatMessage));  //聊天信息
			dict.Add(ResponseId.GENERAL_FRAGMENT_LIST, typeof(RpGeneralFragmentList));  //将领碎片列表
			dict.Add(ResponseId.LUCKY_DRAW_RECORDS, typeof(RpLuckDrawRecords));  //抽奖记录
			dict.Add(ResponseId.LUCKY_DRAW_POND_LIST, typeof(RpLuckyDrawPondInfoList));  //抽奖池列表
			dict.Add(ResponseId.ALLIANCE_LIST, typeof(RpAllianceList));  //基础联盟信息
			dict.Add(ResponseId.ALLIANCE_INFO, typeof(RpAllianceInfo));  //联盟信息
			dict.Add(ResponseId.ALLIANCE_APPLICATION_LIST, typeof(RpAllianceApplicationList));  //联盟申请列表
			dict.Add(ResponseId.APPLY_ALLIANCE, typeof(RpApplyAlliance));  //申请加入联盟
			dict.Add(ResponseId.ALLIANCE_DIARY_LIST, typeof(RpAllianceDiaryList));  //联盟日志
			dict.Add(ResponseId.ALLIANCE_MEMBER_LIST, typeof(RpAllianceMemberList));  //联盟成员列表
			dict.Add(ResponseId.ALLIANCE_VALIDATE_FAILED, typeof(RpAllianceValidateFailed));  //联盟需要申请
			dict.Add(ResponseId.ALLIANCE_TITLE_COUNT, typeof(RpAllianceTitleCount));  //联盟各职位人员数量
			dict.Add(ResponseId.ALLIANCE_RAID_COUNT, typeof(RpAllianceRaidCount));  //联盟领地数量
			dict.Add(ResponseId.ALLIANCE_RAID_LIST, typeof(RpAllianceRaidList));  //联盟领地掠夺列表
			dict.Add(ResponseId.ALLIANCE_RAID_HISTORY, typeof(RpAllianceRaidHistoryList));  //联盟领地掠夺记录列表
			dict.Add(ResponseId.ALLIANCE_HELP, typeof(RpAllianceHelp));  //联盟城市求助（建筑求助，科技求助）
			dict.Add(ResponseId.ALLIANCE_HELPER, typeof(RpAllianceHelper));  //联盟城市帮助（建筑帮助，科技帮助）
			dict.Add(ResponseId.ALLIANCE_MEMBERS_SHORTCUTS, typeof(RpAllianceMembersShortcut));  //联盟成员城市快捷方式
			dict.Add(ResponseId.REINFORCE_TEAMS, typeof(RpReinforceTeams));  //增援编队（主城单位站位表）
			dict.Add(ResponseId.PLAYER_DETAIL_INFO, typeof(RpPlayerDetailInfo));  //玩家详情
			dict.Add(ResponseId.PLAYER_SIMPLE_INFO, typeof(RpPlayerSimpleInfo));  //玩家简要信息
			dict.Add(ResponseId.CHECK_PLAYER_NAME, typeof(RpCheckPlayerName));  //检查角色名
			dict.Add(ResponseId.ACTIVITY_QUESTS, typeof(RpActivityQuests));  //活动任务列表
			dict.Add(ResponseId.ALLIANCE_RANK_LIST, typeof(RpAllianceRankList));  //联盟世界排行列表
			dict.Add(ResponseId.TOURNAMENT_SUMMARY, typeof(RpTournamentSummary));  //战争摘要
			dict.Add(ResponseId.TOURNAMENT_PLAYER_RANK_LIST, typeof(RpTournamentPlayerRankList));  //战争个人排行信息
			dict.Add(ResponseId.TOURNAMENT_ALLIANCE_RANK_LIST, typeof(RpTournamentAllianceRankList));  //战争联盟排行信息
			dict.Add(ResponseId.TOURNAMENT_MEMBER_RANK_LIST, typeof(RpTournamentMemberRankList));  //战争成员排行信息
			dict.Add(ResponseId.TOURNAMENT_LIST, typeof(RpTournamentList));  //荣耀战争信息
			dict.Add(ResponseId.CAMP_STATUS_LIST, typeof(RpCampStatusList));  //据点状态列表
			dict.Add(ResponseId.LOGIN_COMPLETE, typeof(RpLoginComplete));  //登录完成
			dict.Add(ResponseId.REALM_VALIDATE_FAILED, typeof(RpRealmValidateFailed));  //分区失败
			dict.Add(ResponseId.ACC_REWARDS, typeof(RpAccRewards));  //资产变化
			dict.Add(ResponseId.FORTRESS_LEVEL, typeof(RpFortressLevel));  //要塞层次
			dict.Add(ResponseId.ANNOUNCEMENT_LIST, typeof(RpAnnouncementList));  //游戏公告
			dict.Add(ResponseId.TRANSPORT_NOTIFY, typeof(RpTransportNotify));  //传送通知
			dict.Add(ResponseId.CLIENT_REBOOT, typeof(RpReboot));  //客户端重启
			dict.Add(ResponseId.CLIENT_RANDOM_KEY, typeof(RpRandomKey));  //客户端通信随机KEY
			dict.Add(ResponseId.ALLIANCE_DONATE_LIST, typeof(RpAllianceDonateList));  //联盟捐献列表
			dict.Add(ResponseId.ALLIANCE_PLAYER_DONATE, typeof(RpAlliancePlayerDonatePoints));  //个人捐献
			// ALLIANCE_PLAYER_DONATE and ALLIANCE_PLAYER_DONATE_POINTS both map to
			// RpAlliancePlayerDonatePoints. Either reply is read into the same structure, so code
			// that looks only at the resulting type cannot tell which of the two ids arrived.
			dict.Add(ResponseId.ALLIANCE_PLAYER_DONATE_POINTS, typeof(RpAlliancePlayerDonatePoints));  //个人捐献积分
			// The buy, refresh and get black-market ids all map to RpBlackMarketList. That makes
			// three ids with one payload type, so handlers that need to tell them apart must keep
			// the ResponseId.
			dict.Add(ResponseId.BLACKMARKET_BUY_ITEMS, typeof(RpBlackMarketList));  //购买仓库货物
			dict.Add(ResponseId.BLACKMARKET_REFRESH_ITEMS, typeof(RpBlackMarketList));  //刷新仓库货物
			dict.Add(ResponseId.BLACKMARKET_GET_ITEMS, typeof(RpBlackMarketList));  //获取仓库货物
			dict.Add(ResponseId.ALLIANCE_WARE_BUY_TIMES, typeof(RpAllianceWareBuyTimes));  //联盟仓库购买次数
			dict.Add(ResponseId.SWEEP_MONSTER_RESULT, typeof(RpSweepMonsterResult)); // 扫荡野蛮人
			dict.Add(ResponseId.DAILY_KINGDOM_QUEST_LIST, typeof(RpDailyKingdomQuests)); // 每日国家任务
			dict.Add(ResponseId.GENERAL_SKILL_POINT_BUYTIMES, typeof(RpGeneralSkillPointBuyTimes)); // 将领剩余购买技能点次数
			dict.Add(ResponseId.TILE_DETAILS_INFO, typeof(RpTileDetailsInfo)); // 点击tile详情
			dict.Add(ResponseId.CDKEY_USE, typeof(RpUseCDKey));  //cdk激活结果
			dict.Add(ResponseId.PAYMENT_STATUS, typeof(RpPaymentStatus)); // 充值处理返回消息
			dict.Add(ResponseId.RECHARGE_COMPLETED, typeof(RpRechargeCompleted)); // 充值处理返回消息
			dict.Add(ResponseId.FFORTRESS_DETAILS, typeof(RpFrontierFortressDetails)); // 边境要塞详情
			dict.Add(ResponseId.FFORTRESS_LOG_LIST, typeof(RpFrontierFortressLogList)); // 边境要塞日志列表
			dict.Add(ResponseId.FFORTRESS_SIMPLE_STATUS, typeof(RpFrontierFortressSimpleInfo)); // 边境要塞状态
			dict.Add(ResponseId.FFORTRESS_WARFARE_INFO, typeof(RpFrontierFortressWarfareInfo)); // 边境要塞战斗力信息
			dict.Add(ResponseId.FFORTRESS_SCORE_INFO, typeof(RpFrontierFortressScoreInfo)); // 边境要塞积分信息
			dict.Add(ResponseId.FFORTRESS_SCORE_REWARD_INFO, typeof(RpClaimFrontierFortressReward)); // 领取边境要塞积分
			dict.Add(ResponseId.UPGRADE_LEVEL_QUEST, typeof(RpUpgradeLevelQuest)); //新手任务
			dict.Add(ResponseId.SUM_RECHARGE_ACTIVITY_LIST, typeof(RpSumRechargeActivityInfoList));  //累计充值信息
			dict.Add(ResponseId.GROWTH_FUND_QUEST, typeof(RpGrowthFundQuest));  //成长基金
			dict.Add(ResponseId.CONTINUOUS_RECHARGE_QUEST, typeof(RpContinuousRechargeQuest));  //连续充值
			dict.Add(ResponseId.CUSTOM_ACTIVITY_INFO, typeof(RpCustomActivityInfo));  //自定义活动信息
			dict.Add(ResponseId.SYSTEMCONF_LIST, typeof(RpSystemConfList));  //系统配置信息
			dict.Add(ResponseId.BOSS_SUMMON_DROP_ITEMS, typeof(RpBossDropItems));  //噩梦BossTier获取奖励
			dict.Add(ResponseId.BOSS_SUMMON_HISTORY, typeof(RpBossSummonHistory));  //噩梦BossTier历史记录
			dict.Add(ResponseId.BOSS_SUMMON_RANK, typeof(RpBossSummonRank));  //噩梦BossTier排行榜
			dict.Add(ResponseId.BOSS_SUMMON_INDEX_PAGE, typeof(RpBossSummonIndexPage));  //噩梦BossTier界面信息
			dict.Add(ResponseId.BOSS_SUMMON_STRONGHOLD_LIST, typeof(RpBossSummonStrongHoldList));  //噩梦BossTier要塞信息
			// The two item-use replies (chest draw and gift item) both map to RpRewardList and are
			// read into the same structure.
			dict.Add(ResponseId.USE_ITEM_DRAW_CHEST, typeof(RpRewardList));  //抽取宝盒
			dict.Add(ResponseId.USE_ITEM_GIFT_ITEM, typeof(RpRewardList));  //礼包物品
			dict.Add(ResponseId.TRADE_PORT_INDEX, typeof(RpTradePortIndex));  //贸易港信息
			dict.Add(ResponseId.TRADE_PORT_DRAW, typeof(RpDrawTradePortResult));  //贸易港抽取
			dict.Add(ResponseId.TREASURE_INFO, typeof(RpTreasureInfo));  //地图资源详细信息
			dict.Add(ResponseId.TREASURE_LIST, typeof(RpTreasureInfoList));  //聚集点资源列表
			dict.Add(ResponseId.MASS_MARCH_LIST, typeof(RpMassMarchList));  //联合行军列表
			dict.Add(ResponseId.MASS_MARCH_INFO, typeof(RpMassMarchInfo));  //联合行军信息
			dict.Add(ResponseId.MASS_MARCH_COUNT, typeof(RpMassMarchCount));  //联合行军
			dict.Add(ResponseId.DISMISSED_MASS_MARCH, typeof(RpDismissedMassMarch));  //解散联合行军
			dict.Add(ResponseId.TREASURE_HIJACK_INFO, typeof(RpTreasureHijackInfo));  //状态资源详情
			dict.Add(ResponseId.ONLINE_GIFT, typeof(RpOnlineGift));  //在线礼包
			dict.Add(ResponseId.ALLIANCE_TERRITORY_LIST, typeof(RpAllianceTerritoryList));  //联盟领地列表
			dict.Add(ResponseId.ALLIANCE_TERRITORY_INFO, typeof(RpAllianceTerritoryInfo));  //联盟领地信息
			dict.Add(ResponseId.ALLIANCE_TERRITORY_REINFORCE_TEAM_LIST, typeof(RpAllianceTerritoryReinforceTeamList));  //联盟领地增援列表
			dict.Add(ResponseId.ALLIANCE_TERRIOTRY_DEDTORYED, typeof(RpAllianceTerritoryDestoryed));  //联盟领地摧毁
			dict.Add(ResponseId.SEVEN_GOAL_LIST, typeof(RpSevenGoalList));  //七日目标计划
			dict.Add(ResponseId.SEVEN_GOAL_SHOW, typeof(RpSevenGoalShow));  //七日目标计划是否显示
			dict.Add(ResponseId.SEVEN_GOAL_NEW, typeof(RpSevenGoalBool));  //七日目标计划新任务
			dict.Add(ResponseId.ALLIANCE_TERRITORY_RANK_INFO, typeof(RpAllianceTerritoryRankInfo)); // 联盟圣地杯排名
			dict.Add(ResponseId.SUPER_RESOURCE_LIST, typeof(RpSuperResourceList)); // 特级资源点列表
			dict.Add(ResponseId.SUPER_RESOURCE_DETAIL, typeof(RpSuperResourceDetail)); // 特级资源点详情
			dict.Add(ResponseId.SUM_CONSUME_ACTIVITY_LIST, typeof(RpSumConsumeActivityInfoList));  //累计消耗信息
			dict.Add(ResponseId.RATE_REWARD, typeof(RpRateReward));  //限时折扣领奖
			dict.Add(ResponseId.OPT_CHEST_LIST, typeof(RpOptChestList));  //限时优惠宝箱
			dict.Add(ResponseId.MAP_CITY_DESTORYED, typeof(RpCityBroken)); // 玩家城市毁灭
			dict.Add(ResponseId.ARENA_INFO, typeof(RpArenaInfo));  //演武场
			dict.Add(ResponseId.ARENA_SIMPLE_INFO, typeof(RpArenaSimpleInfo));  //演武场精简信息
			dict.Add(ResponseId.ARENA_SQUAD_INFO, typeof(RpArenaMarchTeamList));  //演武场编队
			dict.Add(ResponseId.ARENA_FIGHT_INFO, typeof(RpArenaFightInfo));  //演武场战斗情况
			dict.Add(ResponseId.ARENA_BUY_TIMES, typeof(RpArenaShopBuyTimes));  //演武场购买挑战次数
			dict.Add(ResponseId.ARENA_RANK_LIST, typeof(RpArenaRankList));  //演武场排行榜
			dict.Add(ResponseId.ARENA_HISTORY_LIST, typeof(RpArenaHistoryList));  //演武场历史战报
			dict.Add(ResponseId.ARENA_CHAMPION_INFO, typeof(RpArenaChampionInfo));  //演武场冠军信息
			dict.Add(ResponseId.ARENA_BE_CHALLENGED, typeof(RpArenaBeChallenged));  //演武场挑战排名
			dict.Add(ResponseId.SUPER_PVE_LEFT_ATK_TIMES, typeof(RpLeftSuperPveAttackTimes));  //返回超级PVE剩余挑战次数
			dict.Add(ResponseId.SUPER_PVE_BOUGHT_ATK_TIMES, typeof(RpBoughtSuperPveTimes)); //超级pve购买次数
			dict.Add(ResponseId.BUY_FEATS_TIMES, typeof(RpBuyFeatsTimes));  //返回天梯当前排名信息
			dict.Add(ResponseId.ALLIANCE_STRONGHOLD_TRANSITION_TROOPS_LOG, typeof(RpAllianceStrongHoldTransitionTroopLogList));  //联盟要塞增援log信息
			dict.Add(ResponseId.EQUIPMENT_LIST, typeof(RpEquipmentList));  //装备列表信息
			dict.Add(ResponseId.EQUIPMENT_FRAGMENT_LIST, typeof(RpEquipmentFragmentList));  //装备碎片列表信息
			dict.Add(ResponseId.EQUIPMENT_INFO, typeof(RpEquipmentInfo));  //装备信息
			dict.Add(ResponseId.RETN_LUCKY_STONE_INFO, typeof(RpRetnLuckyStoneInfo));  //重抽幸运石信息
			dict.Add(ResponseId.MOBILE_BINDING_INFO, typeof(RpMobileBinding));  //手机绑定
			dict.Add(ResponseId.MARCH_TEAM_INFO, typeof(RpMarchTeamInfo));  //编队信息
			dict.Add(ResponseId.FORTUNE_WHEEL_FREE_TIMES, typeof(RpFortuneWheelFreeTimes));  //命运轮盘免费抽取次数
			dict.Add(ResponseId.FORTUNE_WHEEL_LIST, typeof(RpFortuneWheelInfoList));  //命运轮盘奖池大奖信息
			dict.Add(ResponseId.FORTUNE_WHEEL_REWARDS_RESULT_LIST, typeof(RpFortuneWheelDrawResultList));  //命运轮盘抽取奖励返回
			dict.Add(ResponseId.PLAYER_LV_RK_ACTIVITY_INFO, typeof(RpPlayerLvRkAcInfo));  //个人等级榜
			dict.Add(ResponseId.PLAYER_POWER_RK_ACTIVITY_INFO, typeof(RpPlayerPowerRkAcInfo));  //个人战力榜
			dict.Add(ResponseId.ALLIANCE_POWER_RK_ACTIVITY_INFO, typeof(RpAllianceRkAcInfo));  //联盟战力榜
			dict.Add(ResponseId.RK_ACTIVITY_SHOW, typeof(RpRkActivityShow));  //排行榜是否开启
			dict.Add(ResponseId.DRAW_FORTUNE_WHEEL_BIG_REWARDS, typeof(RpFortuneWheelBigRewardList));  //命运轮盘大奖
			dict.Add(ResponseId.ALLIANCE_GIFT_LIST, typeof(RpAllianceGiftList));  //联盟gift
			dict.Add(ResponseId.UPDATE_ALLIANCE_GIFT, typeof(RpUpdateAllianceGift)); //联盟gift更新
			// Registered like its neighbours. An id without a comment is still a full entry in the
			// map.
			dict.Add(ResponseId.DELETE_ALLIANCE_GIFT, typeof(RpDeleteAllianceGift));
			dict.Add(ResponseId.PVE_BOSS_TEAM_LIST, typeof(RpPveBossTeam));  //远古壁画
			dict.Add(ResponseId.TIME_LIMIT_PURCHASE_ACTIVITY_LIST, typeof(RpTimeLimitPurchaseActivityInfoList));  //限时购买活动信息 
			dict.Add(ResponseId.PLAYER_SHORTERM_ACTIVITY_LIST, typeof(RpPlayerShortermActivityInfoList));  // 玩家短期活动列表 
			dict.Add(ResponseId.PLAYER_SHORTERM_ACTIVITY_RECORD, typeof(RpPlayerShortermActivityRecord));  // 玩家短期活动记录 
			dict.Add(ResponseId.PLAYER_SHORTERM_ACTIVITY_RECORD_LIST, typeof(RpPlayerShortermActivityRecordList));  // 玩家活动进度排名 
			dict.Add(ResponseId.PLAYER_IDLE_REWARD, typeof(RpIdleRewardList));  // 玩家离线奖励 
			dict.Add(ResponseId.BUY_OFFLINE_REWARD_TIMES, typeof(RpOfflineRewardBuyTimes));  // 玩家离线奖励购买次数 
			dict.Add(ResponseId.PLAYER_MISSION_INFO, typeof(RpMissionInfo));  // 玩家任务系统 
			// Dictionary lookups do not depend on the order of these Add calls. A new id can be
			// placed anywhere in the list, as long as it is not already present.
			dict.Add(ResponseId.CLAIM_MAIL_ATTACHMENT_LIST, typeof(RpClaimMailRewards));  // 邮件附件领取
			
			// The caller owns this freshly filled dictionary. Nothing else keeps a reference to
			// it.
			return dict;
        }

        /// <summary>
        /// Returns the ResponseIds named in the "LuaCareResponseConfig" text asset. The asset is
        /// loaded and parsed again on every call. Only the JSON object's property names are used.
        /// Each name becomes a ResponseId and the string values are thrown away. For example, the
        /// content {"CITY":"a","USER":"b"} yields a list holding CITY and USER, and an empty object
        /// {} yields an empty list.
        /// </summary>
        public static List<ResponseId> GetLuaNeedHandleResponse()
        {
            // The result list is created before the asset is read. The loop below then fills it
            // with one entry per key in the config.
            List<ResponseId> LuaResponseId = new List<ResponseId>();

            // LoadSync blocks the calling thread until the asset is returned. Its text property is
            // read straight away with no null check, so an asset with this exact name must be
            // loadable here.
            TextAsset text = App.ResMgr.LoadSync<TextAsset>("LuaCareResponseConfig");
            // Json.NET turns each property name into a ResponseId by matching it to an enum member
            // name (or a numeric value). A name that matches no member makes this call throw and
            // no ids are returned. The config therefore has to stay in step with the ResponseId
            // enum.
            Dictionary<ResponseId,string> dict = JsonConvert.DeserializeObject<Dictionary<ResponseId, string>>(text.text);

            // Keys of a Dictionary are unique, so each id is added to the list at most once. The
            // string values are not read anywhere in the loop.
            foreach(var item in dict)
            {
                LuaResponseId.Add(item.Key);
            }
            // The list is new for every call, so callers may sort or change it freely.
            return LuaResponseId;
        }

        /// <summary>
        /// Returns a fixed set of request file names as a new list on every call, in the order they
        /// are added below. The names are plain strings and are used exactly as written. Nothing
        /// here checks that a file with that name exists, so a misspelled entry is only noticed by
        /// whoever consumes the list.
        /// </summary>
        public static List<string> GetLuaCareRequestFileConfig()
        {
            // A fresh list is built per call rather than kept in a static field. Changes a caller
            // makes to it cannot leak into later calls.
            List<string> fileNameList = new List<string>();

            // Entries are added one per line. To include another request file, add its name here
            // exactly as the consumer expects it.
            fileNameList.Add("rq_building");
            fileNameList.Add("trade_port");
            fileNameList.Add("rq_draw_lucky");
            fileNameList.Add("rq_refresh_daily_kingdom_quest");
            fileNameList.Add("rq_daily_kingdom_quest_operation");
            fileNameList.Add("rq_claim_daily_kingdom_quest_reward");
            fileNameList.Add("rq_claim_activity_quest");
            fileNameList.Add("rq_draw_fortune_wheel");
            fileNameList.Add("rq_alliance_gift");
            fileNameList.Add("timeLimitPurchaseActivity");
            fileNameList.Add("rq_claime_player_shorterm_activity");
            
            // The returned list holds 11 names. Its contents change only when this method is
            // edited.
            return fileNameList;
        }
    }

}

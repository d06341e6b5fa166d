/*
 * Handles clicks on entries in the guide dialog. On registration it points the view's click
 * callback at OnBtnGuideClick, and on every open it has the view initialise itself. A click may
 * carry an unlock record. When that record's player-level or mission-level requirement is not met,
 * a localized toast is shown and the dialog stays open. Otherwise the dialog closes and the
 * entry's key selects one TriggerFTE value to start. The mediator keeps no state of its own and
 * reads the View and the global App managers at click time.
 */
using UnityEngine;
using System.Collections.Generic;
using GDSKit;
/// <summary>
/// The generic base ties this mediator to a GuideDialog, which it reaches as View; clicks only
/// reach OnBtnGuideClick after OnRegister has run.
/// </summary>
public class GuideDialogMediator : Mediator<GuideDialog>
{

    public GuideDialogMediator()
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();
        // The base registration runs first, then the handler is assigned; plain assignment
        // replaces whatever callback the view held instead of adding to it.
        View.onButtonClickHandler = OnBtnGuideClick;
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        // Init runs on every open, not just the first; it takes no argument, so param only reaches
        // the base class.
        View.Init();
    }

    /// <summary>
    /// key selects the trigger in the switch below, and unlockInfo is a function_unlock id. A null
    /// or empty unlockInfo skips both lock checks. The parameter shape matches the (book name,
    /// unlock name) pair that SecondGuideItem.onGoBtnClick passes to its handler.
    /// </summary>
    public void OnBtnGuideClick(string key,string unlockInfo)
    {
        if (!string.IsNullOrEmpty(unlockInfo))
        {
            // A player_level of 0 means no player-level requirement. Example: with unlockLevel 15
            // and the player at level 12, the toast shows 15 and the method stops; at level 15 or
            // above the check passes.
            int unlockLevel = function_unlock.GetInstance(unlockInfo).player_level; 
            if (unlockLevel != 0 && App.ProxyMgr.PlayerProxy.player.level < unlockLevel)
            {
                // The dictionary key is handed to DI18n.T together with the text id, so it has to
                // agree with the placeholder name the localized string for that id expects.
                Dictionary<string, object> kvs = new Dictionary<string, object>();
                kvs.Add("function_unlock_level", unlockLevel);
                App.GUIMgr.ShowTextToaster(DI18n.T("toaster.guide_book.lock", kvs));
                // Returning here leaves the dialog open and skips the mission-level check, so when
                // both requirements fail only the player-level message appears.
                return;
            }
            // A game_level of 0 likewise means no requirement. The comparison subtracts one from
            // the current mission level: with unlockGameLevel 5, a current mission level of 5
            // gives 4 < 5 and blocks, while 6 gives 5 and passes.
            int unlockGameLevel = function_unlock.GetInstance(unlockInfo).game_level; 
            if (unlockGameLevel != 0 && App.ProxyMgr.GameLevelProxy.GetCurrectMissionLevel() - 1 < unlockGameLevel)
            {
                Dictionary<string, object> kvs = new Dictionary<string, object>();
                // This text uses its own placeholder name, unlock_game_level, which is separate
                // from the player-level one above.
                kvs.Add("unlock_game_level", unlockGameLevel);
                App.GUIMgr.ShowTextToaster(DI18n.T("toaster.guide_book_game_level.lock", kvs));
                return;
            }
        }
        // Closing happens before the switch, so the dialog disappears both when a trigger starts
        // and when key matches no case.
        View.CloseSelf();
        // String matching is exact and case-sensitive, and there is no default, so a null or
        // unknown key starts nothing. Trigger names do not always follow the key text, so copy the
        // existing pairs as written instead of deriving one name from the other.
        switch (key) {
            //攻略内-变强-武将强化
            case "stronger_strengthen_general":
                // Each case is a single call followed by break, and the lock checks above are the
                // only gating done in this method before a trigger starts.
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.strengthenGeneral);
                break;
            //攻略内-变强-装备强化
            case "stronger_strengthen_equipment":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.strengthenEquipment);
                break;               
            //攻略内-变强-研究科技
            case "stronger_research_technology":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.strengthenResearchTechnology);
                break;
                //攻略内-变强-训练军队
            case "stronger_train_troops":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.strengthenTroopTranning);
                break;
            //攻略内-变强-爵位荣誉
            case "stronger_nobility":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.strengthenGlory);
                break;
            //攻略内-发展-升级建筑
            case "develop_upgrade_building":
                // develop_ keys mark a separate group; develop_research_technology is a different
                // key from stronger_research_technology and starts a different trigger, so the
                // group prefix is part of what must match.
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.developBuilding);
                break;
            //攻略内-发展-建造副建筑
            case "develop_build_secondary":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.developSecondary);
                break;
            //攻略内-发展-研究科技资源、
            case "develop_research_technology":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.developTechnologyResource);
                break;
            //攻略内-发展-联盟
            case "develop_alliance":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.developAlliance);
                break;
            //攻略内-发展-闯关冲级
            case "develop_game_level":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.developGameLevel);
                break;
            //攻略内-特权-vip特权
            case "special_vip":
                // The special_ keys follow the same one-call pattern, each mapping to its own
                // trigger value.
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.specialVip);
                break;
            //攻略内-特权-成长基金
            case "special_growth_fund":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.specialGrowthFund);
                break;
            //攻略内-特权-月卡
            case "special_monthcard":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.specialMonthCard);
                break;
            //攻略内-特权-支付
            case "special_payment":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.specialPayment);
                break;
            //攻略内-战争-攻打玩家
            case "fighting_attack_player":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.fightingAttackPlayer);
                break;
            //攻略内-战争-边境要塞
            case "fighting_border_fortress":
                // fighting_border_fortress and desire_glory_border_fortress are distinct keys that
                // start distinct triggers.
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.fightingBorderFortress);
                break;
            //攻略内-战争-攻打副本
            case "fighting_attack_pve":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.fightingAttackPve);
                break;
            //攻略内-战争-竞技场
            case "fighting_arena":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.fightingArena);
                break;
            //攻略内-娱乐-聊天
            case "boring_chat":
                // The boring_ group maps each key to a trigger whose name starts with boring.
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.boringChat);
                break;
            //攻略内-娱乐-宝藏
            case "boring_treasure":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.boringTreasure);
                break;
            //攻略内-娱乐-转盘
            case "boring_turntable":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.boringTurntable);
                break;
            //攻略内-娱乐-活动厅
            case "boring_event_hall":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.boringEventHall);
                break;
            //攻略内-娱乐-在线奖励
            case "boring_online_gift":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.boringOnlineGift);
                break;
            //攻略内-娱乐-排行榜
            case "boring_rank_list":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.boringRankList);
                break;
            //攻略内-作为怎么得到-武将-武将抽贤
            case "desire_general_gacha":
                // The desire_ keys carry what is obtained as their second segment, such as
                // general, equipment, evolverune, glory or resource. That segment selects nothing
                // on its own; only the whole string is matched.
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.desireGeneralGacha);
                break;
            //攻略内-作为怎么得到-武将-超级副本
            case "desire_general_super_pve":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.desireSuperPve);
                break;
            //攻略内-作为怎么得到-武将-神秘商店
            case "desire_general_mysteryshop":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.desireMistoryShop);
                break;
            //攻略内-作为怎么得到-装备-装备打造(CGQ)
            case "desire_equipment_gacha":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.desireEquipmentGacha);
                break;
            //攻略内-作为怎么得到-装备-副本
            case "desire_equipment_pve":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.desireEquipmentPve);
                break;
            //攻略内-作为怎么得到-勇士经验-副本
            case "desire_player_exp_quest":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.desirePlayerExp);
                break;
            //攻略内-作为怎么得到-武将经验-副本
            case "desire_general_exp_pve":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.desireGeneralExpPve);
                break;
            //攻略内-作为怎么得到-武将经验-日常任务
            case "desire_general_exp_daily_quest":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.desireExpDailyQuest);
                break;
            //攻略内-作为怎么得到-宝石-宝石祈福(CGQ)
            case "desire_evolverune_gacha":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.desireEvolveruneGacha);
                break;
            //攻略内-作为怎么得到-宝石-宝石分解
            case "desire_evolverune_decompose":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.desireEvolveruneDecompose);
                break;
            //攻略内-作为怎么得到-宝石-宝石竞技场奖励
            case "desire_evolverune_arena_reward":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.desireEvolveruneArenaReward);
                break;
            //攻略内-作为怎么得到-宝石-宝石日常任务
            case "desire_evolverune_daily_quest":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.desireEvolveruneDailyQuest);
                break;
            //攻略内-作为怎么得到-宝石-宝石副本
            case "desire_evolverune_pve":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.desireEvolverunePve);
                break;
            //攻略内-作为怎么得到-荣耀-胜利得荣耀
            case "desire_glory_attack_player":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.desireGloryPvp);
                break;
            //攻略内-作为怎么得到-荣耀-边境要塞
            case "desire_glory_border_fortress":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.desireBorderFortress);
                break;
            //攻略内-作为怎么得到-荣耀-荣耀兑换
            case "desire_glory_glory_exchange":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.desireGloryExchange);
                break;
            //攻略内-作为怎么得到-荣耀-宝箱
            case "desire_glory_treasure":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.desireGloryTreasure);
                break;
            //攻略内-作为怎么得到-荣耀-每日任务
            case "desire_glory_daily_quest":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.desireGloryDailyQuest);
                break;
            //攻略内-作为怎么得到-资源-可收集资源
            case "desire_resource_tap_resource":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.desireResourceTap);
                break;
            //攻略内-作为怎么得到-资源-资源采集
            case "desire_resource_gather":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.desireResourceGather);
                break;
            //攻略内-作为怎么得到-资源-资源掠夺
            case "desire_resource_rob":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.desireResourceRob);
                break;
            //攻略内-作为怎么得到-资源-资源集会
            case "desire_resource_collection":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.desireResourceCollection);
                break;
            //攻略内-作为怎么得到-装备-闯关得到装备(AIC)
            case "desire_equipment_game_level":
                // These game_level keys come after the resource cases but extend the equipment,
                // general-exp and resource sets; the order of cases has no effect on which one
                // matches.
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.desireEquipmentGameLevel);
                break;
            //攻略内-作为怎么得到-武将经验-闯关
            case "desire_general_exp_game_level":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.desireGeneralExpGameLevel);
                break;
            //攻略内-作为怎么得到-资源-闯关得到资源(AIC)
            case "desire_resource_game_level":
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.desireResourceGameLevel);
                break;
            //攻略内-作为怎么得到-勇士经验-日常活动
            case "desire_player_exp_daily_activity":
                // A new guide entry needs its own case here; without one the dialog still closes
                // but no trigger starts.
                FTETriggerCondition.StartTriggerFTEWithoutCheck(TriggerFTE.desirePlayerExpDailyActivity);
                break;
        }
    }
}

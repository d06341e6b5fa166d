/*
 * Holds static state and the entry points for guided sequences. FTEStart puts the app into its
 * guided mode: it sets flags, stores the realm and camp, stops music, closes the socket and
 * dialogs, reinitialises login-dependent proxies and creates two modules. TriggerFTEStart
 * refreshes the camp from the player's data, sets IsTriggerFTE, maps a TriggerFTE value to a
 * trigger task and hands that task's Exec to TaskMgr. Both methods keep campInt in step with
 * campType, which the trigger classes can read.
 */
using proto_structs;

public class FTEUtils {

    /// <summary>
    /// Realm passed to the last FTEStart call; 0 until FTEStart runs.
    /// </summary>
    public static uint realmId = 0;
    public static CampType campType = 0;
    /// <summary>
    /// The initializer runs only once, at class initialization. campInt tracks campType only
    /// because each method reassigns it right after changing campType, so any new write to campType
    /// needs the same follow-up.
    /// </summary>
    public static int campInt = (int)campType;
    public static bool hasSquadCenterFinish = false;

    /// <summary>
    /// Order matters here. The start log is posted first, mode flags are set before anything else
    /// reacts, and proxies are reinitialised only after the socket is closed and dialogs are gone.
    /// </summary>
    public static void FTEStart(uint ri) {
        App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.FteStart);
        AppEnv.ChoosingRealm = false;
        AppEnv.IsFTE = true;
        AppEnv.SuppressHUD = true;

        // The login proxy's camp is taken only when its integer value is zero or more. Otherwise
        // campType keeps its previous value, which is the zero enum value on a first call. For
        // example, a camp cast to -1 leaves campType unchanged.
        if ((int)App.ProxyMgr.LoginProxy.CurrentCampType >= 0) {
            campType = App.ProxyMgr.LoginProxy.CurrentCampType;
        }
        campInt = (int)campType;

        realmId = ri;

		App.SoundMgr.StopAllBgmAndRandomList();

        // FteDisconnect is logged after Close returns, so that log entry follows the disconnect.
        App.SocketMgr.Close();
        App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.FteDisconnect);
		App.GUIMgr.CloseAllDialogs();
        App.ProxyMgr.InitLoginDependentProxys();

        // The modules are created last, after the proxies have been reinitialised and the flags
        // set.
        App.Game.CreateModule<FTEModule>("FTEModule");
		App.Game.CreateModule<JobWatchModule>("JobWatchModule");
    }
	/// <summary>
	/// Unlike FTEStart, this method takes the player's camp without a range check. It runs at most
	/// one trigger task per call and returns without waiting for that task to finish.
	/// </summary>
	public static void TriggerFTEStart(TriggerFTE name) {
		campType = App.ProxyMgr.PlayerProxy.player.campType;
		campInt = (int)campType;
		// The flag is set before the switch. Only the default branch clears it, so any matched
		// name leaves it true once this method returns.
		AppEnv.IsTriggerFTE = true;

		switch (name) {
			case TriggerFTE.SuperPve:
				// Each case builds a new task instance, so its steps are loaded fresh, and passes
				// the result of its Exec to TaskMgr.
				App.TaskMgr.Exec(new FTETriggerSupperPve().Exec());
				break;
			case TriggerFTE.Luckydraw:
				App.TaskMgr.Exec(new FTETriggerLuckydraw().Exec());
				break;
			case TriggerFTE.GeneralManagement:
				App.TaskMgr.Exec(new FTETriggerGeneralManagement().Exec());
				break;
			case TriggerFTE.GeneralEnhancement:
				App.TaskMgr.Exec(new FTETriggerGeneralEnhancement().Exec());
				break;
			case TriggerFTE.GeneralSkill:
				App.TaskMgr.Exec(new FTETriggerGeneralSkill().Exec());
				break;
			case TriggerFTE.MiddleArea:
				App.TaskMgr.Exec(new FTETriggerMiddleArea().Exec());
				break;
			case TriggerFTE.KingdomQuest:
				App.TaskMgr.Exec(new FTETriggerKingdomQuest().Exec());
				break;
			case TriggerFTE.Inventory:
				App.TaskMgr.Exec(new FTETriggerInventory().Exec());
				break;
			case TriggerFTE.OuterCityCreate:
				App.TaskMgr.Exec(new FTETriggerOuterCity().Exec());
				break;
            case TriggerFTE.Nobility:
                App.TaskMgr.Exec(new FTETriggerNobility().Exec());
                break;
			case TriggerFTE.TradeStation:
				App.TaskMgr.Exec(new FTETriggerTradeStation().Exec());
				break;
			case TriggerFTE.Arena:
				App.TaskMgr.Exec(new FTETriggerArena().Exec());
				break;
			case TriggerFTE.Equipment:
				App.TaskMgr.Exec(new FTETriggerEquipment().Exec());
				break;
			case TriggerFTE.strengthenGeneral:
				App.TaskMgr.Exec(new FTETriggerGuide_StrengthenGeneral().Exec());
				break;
			case TriggerFTE.strengthenEquipment:
				App.TaskMgr.Exec(new FTETriggerGuide_StrengthenEquipment().Exec());
				break;
			case TriggerFTE.strengthenResearchTechnology:
				App.TaskMgr.Exec(new FTETriggerGuide_StrengthenResearchTechnology().Exec());
				break;
			case TriggerFTE.strengthenTroopTranning:
				App.TaskMgr.Exec(new FTETriggerGuide_StrengthenTroopTranning().Exec());
				break;
			case TriggerFTE.strengthenGlory:
				App.TaskMgr.Exec(new FTETriggerGuide_StrengthenGlory().Exec());
				break;
			case TriggerFTE.developBuilding:
				App.TaskMgr.Exec(new FTETriggerGuide_developBuilding().Exec());
				break;
			case TriggerFTE.developSecondary:
				App.TaskMgr.Exec(new FTETriggerGuide_developSecondary().Exec());
				break;
			case TriggerFTE.developTechnologyResource:
				App.TaskMgr.Exec(new FTETriggerGuide_developTechnologyResources().Exec());
				break;
			case TriggerFTE.developAlliance:
				App.TaskMgr.Exec(new FTETriggerGuide_developAlliance().Exec());
				break;
			case TriggerFTE.developGameLevel:
				App.TaskMgr.Exec(new FTETriggerGuide_developGameLevel().Exec());
				break;
			case TriggerFTE.specialVip:
				App.TaskMgr.Exec(new FTETriggerGuide_specialVIP().Exec());
				break;
			case TriggerFTE.specialGrowthFund:
				App.TaskMgr.Exec(new FTETriggerGuide_specialGrowthFund().Exec());
				break;
			case TriggerFTE.specialMonthCard:
				App.TaskMgr.Exec(new FTETriggerGuide_specialMounthCard().Exec());
				break;
			case TriggerFTE.specialPayment:
				App.TaskMgr.Exec(new FTETriggerGuide_specialPayment().Exec());
				break;
			case TriggerFTE.fightingAttackPlayer:
				App.TaskMgr.Exec(new FTETriggerGuide_figntingPlayer().Exec());
				break;
			case TriggerFTE.fightingBorderFortress:
				App.TaskMgr.Exec(new FTETriggerGuide_figntingBorderFortress().Exec());
				break;
			case TriggerFTE.fightingAttackPve:
				App.TaskMgr.Exec(new FTETriggerGuide_figntingPve().Exec());
				break;
			case TriggerFTE.fightingArena:
				App.TaskMgr.Exec(new FTETriggerGuide_figntingArena().Exec());
				break;
			case TriggerFTE.boringChat:
				App.TaskMgr.Exec(new FTETriggerGuide_boringChat().Exec());
				break;
			case TriggerFTE.boringTreasure:
				App.TaskMgr.Exec(new FTETriggerGuide_boringTreasure().Exec());
				break;
			case TriggerFTE.boringTurntable:
				App.TaskMgr.Exec(new FTETriggerGuide_boringTurntable().Exec());
				break;
			case TriggerFTE.boringEventHall:
				App.TaskMgr.Exec(new FTETriggerGuide_boringEventHall().Exec());
				break;
			case TriggerFTE.boringOnlineGift:
				App.TaskMgr.Exec(new FTETriggerGuide_boringOnlineGift().Exec());
				break;
			case TriggerFTE.boringRankList:
				App.TaskMgr.Exec(new FTETriggerGuide_boringRankList().Exec());
				break;
			case TriggerFTE.desireGeneralGacha:
				App.TaskMgr.Exec(new FTETriggerGuide_desireGeneralGacha().Exec());
				break;
			case TriggerFTE.desireSuperPve:
				App.TaskMgr.Exec(new FTETriggerGuide_desireSuperPVE().Exec());
				break;
			case TriggerFTE.desireMistoryShop:
				App.TaskMgr.Exec(new FTETriggerGuide_desireMistoryShop().Exec());
				break;
			case TriggerFTE.desireEquipmentGacha:
				App.TaskMgr.Exec(new FTETriggerGuide_desireEquipmentGacha().Exec());
				break;
			case TriggerFTE.desireEquipmentPve:
				App.TaskMgr.Exec(new FTETriggerGuide_desireEquipmentPve().Exec());
				break;
			case TriggerFTE.desirePlayerExp:
				App.TaskMgr.Exec(new FTETriggerGuide_desirePlayerExp().Exec());
				break;
			case TriggerFTE.desireGeneralExpPve:
				App.TaskMgr.Exec(new FTETriggerGuide_desireGeneralExpPve().Exec());
				break;
			case TriggerFTE.desireExpDailyQuest:
				App.TaskMgr.Exec(new FTETriggerGuide_desireExpDailyQuest().Exec());
				break;
			case TriggerFTE.desireEvolveruneGacha:
				App.TaskMgr.Exec(new FTETriggerGuide_desireEvoloveGacha().Exec());
				break;
			case TriggerFTE.desireEvolveruneDecompose:
				App.TaskMgr.Exec(new FTETriggerGuide_desireEvoloveDecompose().Exec());
				break;
			case TriggerFTE.desireEvolveruneArenaReward:
				App.TaskMgr.Exec(new FTETriggerGuide_desireEvoloveArenaReward().Exec());
				break;
			case TriggerFTE.desireEvolveruneDailyQuest:
				App.TaskMgr.Exec(new FTETriggerGuide_desireEvoloveDailyQuest().Exec());
				break;
			case TriggerFTE.desireEvolverunePve:
				App.TaskMgr.Exec(new FTETriggerGuide_desireEvolovePve().Exec());
				break;
			case TriggerFTE.desireGloryPvp:
				App.TaskMgr.Exec(new FTETriggerGuide_desireGloryPvp().Exec());
				break;
			case TriggerFTE.desireBorderFortress:
				App.TaskMgr.Exec(new FTETriggerGuide_desireGloryFortress().Exec());
				break;
			case TriggerFTE.desireGloryExchange:
				App.TaskMgr.Exec(new FTETriggerGuide_desireGloryExchange().Exec());
				break;
			case TriggerFTE.desireGloryTreasure:
				App.TaskMgr.Exec(new FTETriggerGuide_desireGloryTreasure().Exec());
				break;
			case TriggerFTE.desireGloryDailyQuest:
				App.TaskMgr.Exec(new FTETriggerGuide_desireGloryDailyQuest().Exec());
				break;
			case TriggerFTE.desireResourceTap:
				App.TaskMgr.Exec(new FTETriggerGuide_desireResourceTap().Exec());
				break;
			case TriggerFTE.desireResourceGather:
				App.TaskMgr.Exec(new FTETriggerGuide_desireResourceGather().Exec());
				break;
			case TriggerFTE.desireResourceRob:
				App.TaskMgr.Exec(new FTETriggerGuide_desireResourceRob().Exec());
				break;
			case TriggerFTE.desireResourceCollection:
				App.TaskMgr.Exec(new FTETriggerGuide_desireResourceCollection().Exec());
				break;
			// These three game-level cases share one class and differ only in the localization key
			// given to its constructor. The braces give each case its own local t.
			case TriggerFTE.desireEquipmentGameLevel:
				{
					FTETriggerGuide_desireGameLevel t = new FTETriggerGuide_desireGameLevel("dialog.guide_book.desire_equipment_game_level.desc");
					App.TaskMgr.Exec(t.Exec());
				}
				break;
			case TriggerFTE.desireGeneralExpGameLevel:
				{
					FTETriggerGuide_desireGameLevel t = new FTETriggerGuide_desireGameLevel("dialog.guide_book.desire_general_exp_game_level.desc");
					App.TaskMgr.Exec(t.Exec());
				}
				break;
			case TriggerFTE.desireResourceGameLevel:
				{
					FTETriggerGuide_desireGameLevel t = new FTETriggerGuide_desireGameLevel("dialog.guide_book.desire_resource_game_level.desc");
					App.TaskMgr.Exec(t.Exec());
				}
				break;
			case TriggerFTE.desirePlayerExpDailyActivity:
				App.TaskMgr.Exec(new FTETriggerGuide_desirePlayerExpDailyActivity().Exec());
				break;
			case TriggerFTE.GameLevelConversation:
				App.TaskMgr.Exec(new FTETriggerGameLevel().Exec());
				break;
			case TriggerFTE.MapSceneUnlock:
				App.TaskMgr.Exec(new FTETriggerMapScene().Exec());
				break;
		// An unlisted TriggerFTE value starts no task and clears IsTriggerFTE, but leaves the camp
		// values refreshed above.
		default:
			AppEnv.IsTriggerFTE = false;
			break;
			}
	}
}

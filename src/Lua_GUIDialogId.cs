/*
 * Publishes the GUIDialogId enum to Lua as a table that maps each member name to its integer
 * value, so scripts can pass dialog ids by name. getEnumTable leaves the table on top of the
 * stack, and each addMember stores one name/value pair into it. The final pop removes the table,
 * leaving the stack as it was on entry. A member added to the C# enum is invisible to Lua until a
 * matching line is added here.
 */
using System;
using LuaInterface;
using SLua;
public class Lua_GUIDialogId : LuaObject {
	public Lua_GUIDialogId() {
	}
	static public void reg(IntPtr l) {
		// From here to the pop, the enum table must stay on top of the stack, because every
		// addMember writes into the topmost table.
		getEnumTable(l,"GUIDialogId");
		// Each value is the C# member cast to int, so Lua and C# see the same number; None is
		// registered like any other key. Moving lines up or down changes no values, since numbers
		// come from the enum and not from line order.
		addMember(l,(int)GUIDialogId.None,"None");
		addMember(l,(int)GUIDialogId.BookmarkEdit,"BookmarkEdit");
		addMember(l,(int)GUIDialogId.TrainingConfirm,"TrainingConfirm");
		addMember(l,(int)GUIDialogId.BuildingDetail,"BuildingDetail");
		addMember(l,(int)GUIDialogId.SquadCenter,"SquadCenter");
		addMember(l,(int)GUIDialogId.InstantFinish,"InstantFinish");
		addMember(l,(int)GUIDialogId.Confirmation,"Confirmation");
		addMember(l,(int)GUIDialogId.DoubleConfirm,"DoubleConfirm");
		addMember(l,(int)GUIDialogId.Mail,"Mail");
		addMember(l,(int)GUIDialogId.Report,"Report");
		addMember(l,(int)GUIDialogId.MarchInfo,"MarchInfo");
		addMember(l,(int)GUIDialogId.PVESquadInfo,"PVESquadInfo");
		addMember(l,(int)GUIDialogId.SuperPveAttackTimesBuy,"SuperPveAttackTimesBuy");
		addMember(l,(int)GUIDialogId.BattleResult,"BattleResult");
		addMember(l,(int)GUIDialogId.CommonSpendGold,"CommonSpendGold");
		addMember(l,(int)GUIDialogId.ItemConsumeDialog,"ItemConsumeDialog");
		addMember(l,(int)GUIDialogId.GeneralDetail,"GeneralDetail");
		addMember(l,(int)GUIDialogId.GeneralReBirth,"GeneralReBirth");
		addMember(l,(int)GUIDialogId.MilitaryOverview,"MilitaryOverview");
		addMember(l,(int)GUIDialogId.ItemOperation,"ItemOperation");
		addMember(l,(int)GUIDialogId.ItemInfo,"ItemInfo");
		// The key string is typed by hand beside each member; whatever string is given becomes the
		// Lua key, even if it differs from the C# name.
		addMember(l,(int)GUIDialogId.ChatSetting,"ChatSetting");
		addMember(l,(int)GUIDialogId.AllianceGuide,"AllianceGuide");
		addMember(l,(int)GUIDialogId.AllianceSanction,"AllianceSanction");
		addMember(l,(int)GUIDialogId.FragmentDecompose,"FragmentDecompose");
		addMember(l,(int)GUIDialogId.PlayerOperate,"PlayerOperate");
		addMember(l,(int)GUIDialogId.AllianceChangeTitle,"AllianceChangeTitle");
		addMember(l,(int)GUIDialogId.LuckyDraw,"LuckyDraw");
		addMember(l,(int)GUIDialogId.AllianceTransport,"AllianceTransport");
		addMember(l,(int)GUIDialogId.AttackersDetail,"AttackersDetail");
		addMember(l,(int)GUIDialogId.AllianceReinforce,"AllianceReinforce");
		addMember(l,(int)GUIDialogId.DailyActivity,"DailyActivity");
		addMember(l,(int)GUIDialogId.DailyActivityCollect,"DailyActivityCollect");
		addMember(l,(int)GUIDialogId.CommonCollect,"CommonCollect");
		addMember(l,(int)GUIDialogId.PlayerInfo,"PlayerInfo");
		addMember(l,(int)GUIDialogId.PlayerRename,"PlayerRename");
		addMember(l,(int)GUIDialogId.PlayerChangeIcon,"PlayerChangeIcon");
		addMember(l,(int)GUIDialogId.DefaultRealm,"DefaultRealm");
		addMember(l,(int)GUIDialogId.RealmList,"RealmList");
		addMember(l,(int)GUIDialogId.ChooseCamp,"ChooseCamp");
		addMember(l,(int)GUIDialogId.MapLocate,"MapLocate");
		addMember(l,(int)GUIDialogId.TroopDismiss,"TroopDismiss");
		addMember(l,(int)GUIDialogId.NewMail,"NewMail");
		addMember(l,(int)GUIDialogId.ActivityDialog,"ActivityDialog");
		addMember(l,(int)GUIDialogId.Announcement,"Announcement");
		addMember(l,(int)GUIDialogId.TournamentMemberRanks,"TournamentMemberRanks");
		addMember(l,(int)GUIDialogId.TournamentRules,"TournamentRules");
		addMember(l,(int)GUIDialogId.TournamentScoreReward,"TournamentScoreReward");
		addMember(l,(int)GUIDialogId.TournamentRewards,"TournamentRewards");
		addMember(l,(int)GUIDialogId.TournamentPlayerRanks,"TournamentPlayerRanks");
		addMember(l,(int)GUIDialogId.TournamentAllianceRanks,"TournamentAllianceRanks");
		addMember(l,(int)GUIDialogId.BuildingLevelInfo,"BuildingLevelInfo");
		addMember(l,(int)GUIDialogId.VIPDetail,"VIPDetail");
		addMember(l,(int)GUIDialogId.ResearchInfo,"ResearchInfo");
		addMember(l,(int)GUIDialogId.EnergyBuy,"EnergyBuy");
		addMember(l,(int)GUIDialogId.PromptError,"PromptError");
		addMember(l,(int)GUIDialogId.AllianceUpgrade,"AllianceUpgrade");
		addMember(l,(int)GUIDialogId.SkillPoint,"SkillPoint");
		addMember(l,(int)GUIDialogId.CityWarDefenderInfo,"CityWarDefenderInfo");
		// Lua table keys are case-sensitive, so scripts must write these names exactly as
		// registered; for example, Payment and payment are different keys.
		addMember(l,(int)GUIDialogId.Payment,"Payment");
		addMember(l,(int)GUIDialogId.FirstPayDialog,"FirstPayDialog");
		addMember(l,(int)GUIDialogId.OuterCityCreate,"OuterCityCreate");
		addMember(l,(int)GUIDialogId.PlayerGloryDialog,"PlayerGloryDialog");
		addMember(l,(int)GUIDialogId.AllianceMoveCityDialog,"AllianceMoveCityDialog");
		addMember(l,(int)GUIDialogId.CampWar,"CampWar");
		addMember(l,(int)GUIDialogId.FortressBattleDialog,"FortressBattleDialog");
		addMember(l,(int)GUIDialogId.CampWarRankReward,"CampWarRankReward");
		addMember(l,(int)GUIDialogId.CommonInfoTip,"CommonInfoTip");
		addMember(l,(int)GUIDialogId.AllianceBossCall,"AllianceBossCall");
		addMember(l,(int)GUIDialogId.AllianceBossRank,"AllianceBossRank");
		addMember(l,(int)GUIDialogId.AllianceBossDropItem,"AllianceBossDropItem");
		addMember(l,(int)GUIDialogId.AllianceMonsterList,"AllianceMonsterList");
		addMember(l,(int)GUIDialogId.SquadPopup,"SquadPopup");
		addMember(l,(int)GUIDialogId.UnlockDialog,"UnlockDialog");
		addMember(l,(int)GUIDialogId.BuildingList,"BuildingList");
		addMember(l,(int)GUIDialogId.CommentDialog,"CommentDialog");
		addMember(l,(int)GUIDialogId.GoToCommentDialog,"GoToCommentDialog");
		addMember(l,(int)GUIDialogId.TransportList,"TransportList");
		addMember(l,(int)GUIDialogId.TradeStationDialog,"TradeStationDialog");
		// TreasureItemDilog is registered under exactly that spelling, matching the enum member,
		// and Lua code must use the same string to reach it.
		addMember(l,(int)GUIDialogId.TreasureItemDilog,"TreasureItemDilog");
		addMember(l,(int)GUIDialogId.TreasureListDialog,"TreasureListDialog");
		addMember(l,(int)GUIDialogId.MassList,"MassList");
		addMember(l,(int)GUIDialogId.MassSquadInfo,"MassSquadInfo");
		addMember(l,(int)GUIDialogId.MassTimeSelect,"MassTimeSelect");
		// AnnianceChangeLanguage likewise keeps the enum member's spelling as its key.
		addMember(l,(int)GUIDialogId.AnnianceChangeLanguage,"AnnianceChangeLanguage");
		addMember(l,(int)GUIDialogId.ChatShareDialog,"ChatShareDialog");
		addMember(l,(int)GUIDialogId.AllianceBuildingInfoDialog,"AllianceBuildingInfoDialog");
		addMember(l,(int)GUIDialogId.AllianceBuildingGarrisonDialog,"AllianceBuildingGarrisonDialog");
		addMember(l,(int)GUIDialogId.ActivitySevenGoalReward,"ActivitySevenGoalReward");
		addMember(l,(int)GUIDialogId.SuperResourceTeamDialog,"SuperResourceTeamDialog");
		addMember(l,(int)GUIDialogId.ResourceStat,"ResourceStat");
		addMember(l,(int)GUIDialogId.ResourceUse,"ResourceUse");
		addMember(l,(int)GUIDialogId.CityDefense,"CityDefense");
		addMember(l,(int)GUIDialogId.ReBuildCity,"ReBuildCity");
		// Arena and ArenaTeam are separate keys, each carrying its own enum value.
		addMember(l,(int)GUIDialogId.Arena,"Arena");
		addMember(l,(int)GUIDialogId.ArenaTeam,"ArenaTeam");
		addMember(l,(int)GUIDialogId.GoldFinish,"GoldFinish");
		addMember(l,(int)GUIDialogId.BookMarkList,"BookMarkList");
		addMember(l,(int)GUIDialogId.BookMarkFail,"BookMarkFail");
		addMember(l,(int)GUIDialogId.GloryBuyDialog,"GloryBuyDialog");
		addMember(l,(int)GUIDialogId.AllianceTransportSoldier,"AllianceTransportSoldier");
		addMember(l,(int)GUIDialogId.Equipment,"Equipment");
		addMember(l,(int)GUIDialogId.EquipmentSort,"EquipmentSort");
		addMember(l,(int)GUIDialogId.AllianceStrongHoldGarrison,"AllianceStrongHoldGarrison");
		addMember(l,(int)GUIDialogId.AllianceStrongHoldTroop,"AllianceStrongHoldTroop");
		addMember(l,(int)GUIDialogId.AllianceStrongHoldTroopDismiss,"AllianceStrongHoldTroopDismiss");
		addMember(l,(int)GUIDialogId.EquipmentShareShow,"EquipmentShareShow");
		addMember(l,(int)GUIDialogId.OuterCityReset,"OuterCityReset");
		addMember(l,(int)GUIDialogId.PerformanceTest,"PerformanceTest");
		addMember(l,(int)GUIDialogId.UpgradeVIPTip,"UpgradeVIPTip");
		// newChatFullMenu begins in lower case, unlike its neighbours, and is registered that way,
		// so a capitalised lookup from Lua finds nothing.
		addMember(l,(int)GUIDialogId.newChatFullMenu,"newChatFullMenu");
		addMember(l,(int)GUIDialogId.StrongerGuide,"StrongerGuide");
		addMember(l,(int)GUIDialogId.MapSceneGuide,"MapSceneGuide");
		// Pops the table that getEnumTable pushed; without it, each registration would leave an
		// extra value on the stack.
		LuaDLL.lua_pop(l, 1);
	}
}

/// <summary>
/// Maps readable identifiers to the trigger names that guide steps pass to the mask's trigger
/// lookup and compare with FTETrigger.triggerName. Most values equal their constant names, but
/// several do not, such as ArenaSquadButton, whose value buttonSquad is the literal FTETriggerArena
/// uses, and mainChromeSwitchMapScene. Matching depends on the value, not the identifier.
/// SquadCenterViewSquad and PveSpaceInfoUnit share the value squadUnit, so a name comparison cannot
/// tell those triggers apart. Because these are const, the strings are compiled into each caller,
/// so changing one requires rebuilding the code that uses it.
/// </summary>
public class FTETriggerDefine
{
    public const string ConsoleNavigationMenu0 = "ConsoleNavigationMenu0";
    public const string ConsoleNavigationMenu0Squad = "ConsoleNavigationMenu0Squad";
    public const string DialogTemplateCloseButton = "DialogTemplateCloseButton";
    public const string GameLevelChallengeButton = "GameLevelChallengeButton";
    public const string BuildingDialogBuildButton = "BuildingDialogBuildButton";
    public const string BuildingDialogFreeButton = "BuildingDialogFreeButton";
    public const string BuildingDialogSpeedUpButton = "BuildingDialogSpeedUpButton";
    public const string InstantDialogInstantButton = "InstantDialogInstantButton";
    public const string InstantDialogFreeButton = "InstantDialogFreeButton";
    public const string CityInfoViewCustomButton = "CityInfoViewCustomButton";
    public const string TroopTrainingViewTrainButton = "TroopTrainingViewTrainButton";
    public const string TroopTrainingViewSpeedUpButton = "TroopTrainingViewSpeedUpButton";
    public const string GeneralGridGeneral = "GeneralItem_";
    public const string SquadCenterViewSquad = "squadUnit";
    public const string QuestMenuClaimButton = "QuestMenuClaimButton";
    public const string MapButton = "MapButton";
    public const string CityButton = "CityButton";
    public const string UpgradeGeneralButton = "UpgradeGeneralButton";
    public const string DecomposeButton = "DecomposeButton";
    public const string GeneralEnhanceButton = "GeneralEnhanceButton";
    public const string UpgradeSkillButton = "UpgradeSkillButton";
    public const string EquipmentSlotButton = "EquipmentSlotButton";
    public const string EquipmentSelectButton = "EquipmentSelectButton";
    public const string EquipmentPutonButton = "EquipmentPutonButton";
    public const string EquipmentWearing = "EquipmentWearing";
    public const string EquipmentGotoSmelt = "EquipmentGotoSmelt";
    public const string EquipmentSmeltMaterial = "EquipmentSmeltMaterial";
    public const string EquipmentSmeltButton = "EquipmentSmeltButton";
    public const string MoveCityButton = "MoveCityButton";
    public const string LuckyDraw_OpenSuperDraw = "LuckyDraw_OpenSuperDraw";
    public const string LuckyDraw_DrawFree = "LuckyDraw_DrawFree";
    public const string LuckyDraw_DrawTenTimes = "LuckyDraw_DrawTenTimes";
    public const string LuckyDraw_Back = "LuckyDraw_Back";
    public const string MapPVESpaceInfoViewAttackButton = "MapPVESpaceInfoViewAttackButton";
    public const string PveSpaceInfoDialogAttackButton = "PveSpaceInfoDialogAttackButton";
    public const string PveSpaceInfoDialogArmRelation = "PveSpaceInfoDialogArmRelation";
    public const string PveSpaceInfoUnit = "squadUnit";
    public const string InventoryButton = "InventoryButton";
    public const string OuterCityCreateSelectEconomy = "OuterCityCreateSelectEconomy";
    public const string OuterCityCreateSelectMilitary = "OuterCityCreateSelectMilitary";
    public const string NobilityClickPlayerHead = "NobilityClickPlayerHead";
    public const string NobilityClickNobilityButton = "NobilityClickNobilityButton";
    public const string ArenaSquadButton = "buttonSquad";
    public const string EventMenuGeneral = "eventMenuChannelGeneral";
    public const string EventMenuResearch = "eventMenuChannelResearch";
    public const string EventMenuTroopTranning = "eventMenuChannelTranning";
    public const string EventMenuAlliance = "eventMenuChannelAlliance";
    public const string EventMenuRankList = "eventMenuChannelRankList";
    public const string EventMenuQuest = "eventMenuChannelQuest";
    public const string EventMenuInventoryCommon = "eventMenuIncentoryCommon";
    public const string EventMenuMistoryShop = "eventMenuMistoryShop";
    public const string mainChromePlayerInfo = "mainChromePlayerInfoView";
    public const string mainChromePlayerVIPInfo = "mainChromePlayerVipInfo";
    public const string mainChromePaymentMenu = "mainChromePaymentMenu";
    public const string mainChromeChatMenu = "mainChromeChatMenu";
    public const string mainChromeOnlineGift = "mainChromeOnlineGift";
    public const string mainChromeSwitchMapScene = "mainChromeMapScene";
    public const string mainChromeTopMap = "mainChromTopMapButton";
    public const string mainChromeMapGuideMenu = "mainChromeMapGuideMenu";
    public const string TopLeftMenuActivity = "TopLeftMenuActivity";
    public const string TopLeftMenuBorderFortress = "TopLeftMenuBorderFortress";
    public const string TopLeftMenuDailyQuest = "TopLeftMenuDailyQuest";
    public const string UpgradeTroopResearchButton = "UpgradeTroopResearch";
    public const string UpgradeResourceResearchButton = "UpgradeResourceResearchButton";
    public const string PlayerInfoMenuGlory = "PlayerInfoMenuGlory";
    public const string playerInfoMenuBuyGroly = "playerInfoMenuBuyGroly";
    public const string DailyActivityLayoutBtnTglQuest = "DailyActivityLayoutBtnTglQuest";
    public const string MapGuideViewCloseButton = "MapGuideSceneViewCloseButton";
    public const string MapGuideViewGatherResourceButton = "MapGuideViewGatherResourseButton";
    public const string GameLevelConversation = "GameLevelConversation";
}

/*
 * Holds static checks that decide whether upgrade hints appear, each answered by asking a game
 * proxy through App.ProxyMgr. Most members pass the call straight through. HasUpgradeHint gives a
 * yes/no from quests, generals, alliance flags, research and free gacha. GetUpgradeHintCount
 * counts a different set of four sources: quests, research, new illustration bonus collections and
 * new tournaments. No state is kept, so results follow the proxies at call time.
 */
using System;
using proto_structs;

public class UpgradeHintFunc
{
    public static bool HasUpgradeHint()
    {
        // This is a short-circuit OR, so later proxies are not queried once an earlier check is
        // true.
        return GetCompletedQuestsCount() > 0 || HasUpgradableGeneral() || HasAllianceUpgradableFlag() || HasUpgradableResearch()
            || HasFreeGacha();
    }
    public static int GetUpgradeHintCount()
    {
        // Each true source adds one, so the result ranges from 0 to 4; completed quests plus a new
        // tournament give 2.
        int count = 0;
        if (UpgradeHintFunc.GetCompletedQuestsCount() > 0)
        {
            count++;
        }
        if (UpgradeHintFunc.HasUpgradableResearch())
        {
            count++;
        }
        if (App.ProxyMgr.IllustrationProxy.IsHaveNewBonusCollection())
        {
            count++;
        }

        // The category filled through the out parameter is not used here; only the returned flag
        // counts.
        TournamentCategory category = TournamentCategory.InvalidMetal;
        if (App.ProxyMgr.TournamentProxy.IsHaveNewTournament(out category))
        {
            count++;
        }

        return count;
    }

    public static int GetCompletedQuestsCount()
    {
        return App.ProxyMgr.QuestProxy.GetCompletedQuestsCount();
    }

    public static int GetCompletedQuestsCountByType(Quest.QuestType type)
    {
        return App.ProxyMgr.QuestProxy.GetCompletedQuestsCountByType(type);
    }

    public static bool HasUpgradableGeneral()
    {
        return App.ProxyMgr.GeneralProxy.HasAnyGeneralUpgradable();
    }

    public static bool IsGeneralUpgradable(string generalId)
    {
        return App.ProxyMgr.GeneralProxy.IsGeneralUpgradable(generalId);
    }

    public static bool CanGeneralLevelUp(string generalId)
    {
        return App.ProxyMgr.GeneralProxy.CanGeneralLevelUp(generalId);
    }

    public static bool CanGeneralEnhanceOrEnvolve(string generalId)
    {
        return App.ProxyMgr.GeneralProxy.CanGeneralEnhanceOrEnvolve(generalId);
    }

    public static bool CanGenralSkillLevelUp(string generalId)
    {
        return App.ProxyMgr.GeneralProxy.CanGeneralSkillLevelUp(generalId);
    }
    
    public static bool HasComposableGeneralFragments()
    {
        return App.ProxyMgr.GeneralFragmentProxy.HasComposableFragment();
    }

    public static bool IsFragmentComposable(string fragmentName)
    {
        return App.ProxyMgr.GeneralFragmentProxy.IsFragmentComposable(fragmentName);
    }

    public static bool HasFreeGacha()
    {
        // This is a constant false, so free gacha never adds to HasUpgradeHint.
        return false;
    }

    public static bool IsHasEquipmentCanWear(String gid)
    {
        return App.ProxyMgr.GeneralProxy.CanGeneralWearEquipment(gid);
    }

    public static bool HasUpgradableResearch()
    {
        return App.ProxyMgr.ResearchProxy.IsUpgradable(string.Empty, string.Empty);
    }

    public static bool HasAllianceUpgradableFlag()
    {
        // Without an alliance, none of the alliance checks run and the flag is off.
        if (!App.ProxyMgr.AllianceProxy.HasAlliance())
            return false;

        // Any one of pending applications, a positive raid count or an unclaimed territory rank
        // reward turns the flag on.
        if (App.ProxyMgr.AllianceProxy.HasApplications()
            || App.ProxyMgr.AllianceProxy.raidCount > 0
            || App.ProxyMgr.AllianceTerritoryProxy.IsTerritoryRankRewardNotClaimed())
            return true;
        else
            return false;
    }

    public static bool HasAllianceGiftFlag()
    {
        if (!App.ProxyMgr.AllianceProxy.HasAlliance())
            return false;

        // The flag is on while the newest gift number is above the last one read; equal values
        // mean every gift has been seen.
        if (App.ProxyMgr.AllianceProxy.LatestAllianceGift > App.ProxyMgr.AllianceProxy.GetReadLatestAllianceGift())
            return true;

        return false;
    }
}

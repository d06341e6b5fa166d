/*
 * Builds localized quest names and descriptions. quest_type selects a rule that forms a key
 * fragment: the type alone, type_target, or type_param1. The fragment becomes
 * "quest.<fragment>.name" or "quest.<fragment>.desc" for DI18n, and the param placeholders in the
 * result are then filled in. Quest types with no rule return a fixed error string instead of a
 * lookup.
 */
using System.Collections.Generic;

public class QuestHelper
{
    private delegate string QuestNameRule(GDSKit.quest quest);

    private static Dictionary<string, QuestNameRule> _questNameRules = new Dictionary<string, QuestNameRule> {
            { "build", QuestNameRule_Type_Target },
            { "build_count", QuestNameRule_Type_Target },
            { "train", QuestNameRule_Type_Target },
            { "player_level", QuestNameRule_Type },
            { "general_level", QuestNameRule_Type },
            { "pve_level", QuestNameRule_Type },
            { "general_level_count", QuestNameRule_Type},
            { "general_skill_level", QuestNameRule_Type},
            { "gather", QuestNameRule_Type_Target},
			{ "move_city", QuestNameRule_Type_P1},
            { "luckydraw", QuestNameRule_Type},
            { "general_enhance_level", QuestNameRule_Type},
            { "research", QuestNameRule_Type_Target},
            { "equipment_level", QuestNameRule_Type},
            { "equipment_evolve_level", QuestNameRule_Type},
            { "general_evolve_level", QuestNameRule_Type},
            { "super_pve_level", QuestNameRule_Type},
            { "secondary_build", QuestNameRule_Type},
            { "game_level", QuestNameRule_Type},
    };

    public static string GetQuestName(GDSKit.quest quest)
    {
        return GetQuestInfo(quest, "name");
    }

    public static string GetQuestDescription(GDSKit.quest quest)
    {
        return GetQuestInfo(quest, "desc");
    }

    private static string GetQuestInfo(GDSKit.quest quest, string tail)
    {
        QuestNameRule rule = null;
        // For unmapped types, TryGetValue leaves rule null. Example: type build with target farm
        // looks up "quest.build_farm.name".
        _questNameRules.TryGetValue(quest.quest_type, out rule);
        if (rule != null)
            return QuestNameReplaceDefault(DI18n.T("quest." + rule(quest) + "." + tail), quest);
        return "Wrong quest name rule";
    }

    static string QuestNameReplaceDefault(string questName, GDSKit.quest quest)
    {
        // Replaces both placeholders with the numeric params; text without placeholders comes back
        // unchanged.
        return questName
            .Replace("%{quest_target_param1}", quest.quest_target_param1.ToString())
            .Replace("%{quest_target_param2}", quest.quest_target_param2.ToString());
    }

    static string QuestNameRule_Type_Target(GDSKit.quest quest)
    {
        return quest.quest_type + "_" + quest.quest_target;
    }

    static string QuestNameRule_Type(GDSKit.quest quest)
    {
        return quest.quest_type;
    }

    static string QuestNameRule_Type_P1(GDSKit.quest quest)
    {
        // Example: move_city with param1 3 gives the fragment "move_city_3".
        return quest.quest_type + "_" + quest.quest_target_param1;
    }
}

/*
 * Quest holds one quest's id, its config record, its type, its completion flag and a
 * server-reported counter. The progress property turns these into a "current/target" string. For
 * most quest kinds it reads live values from the player, general, research, mission, raid or
 * equipment proxies instead of the stored counter. Unknown kinds and "build" fall back to the
 * stored counter and the completion flag.
 */
using System;
using System.Linq;
public class Quest
{
    public enum QuestType
    {
        Construction,
        Research,
        General,
        Military,
        Other
    }
    /// <summary>
    /// Numeric quest id, also used as the key for the config record.
    /// </summary>
    public uint questId;
    public GDSKit.quest questGDS;
    /// <summary>
    /// Count reported by the server for ongoing quests; progress only shows it for kinds not
    /// matched by the switch.
    /// </summary>
    public uint curProgress;
    public QuestType type;
    public bool isCompleted;
    /// <summary>
    /// Builds the display string "current/target".
    /// </summary>
    public string progress
    {
        get
        {
            // Target is param2 when it is positive, otherwise param1; for example param2 = 0 and
            // param1 = 5 gives 5.
            int target = (questGDS.quest_target_param2 > 0) ? questGDS.quest_target_param2 : questGDS.quest_target_param1;
            switch (questGDS.quest_type)
            {
                case "build":
                    // A build quest counts as a single step, so it breaks to the shared fallback
                    // below as "0/1" or "1/1".
                    target = 1;
                    break;
                case "player_level":
                    // Player level is not clamped, so it can show above the target, such as
                    // "12/10".
                    return App.ProxyMgr.PlayerProxy.player.level + "/" + target;

                case "general_level":
                    // Highest level among all generals, starting from 0, so an empty list reads as
                    // "0/target".
                    int level = 0;
                    GeneralProxy gp = App.ProxyMgr.GeneralProxy;
                    foreach (proto_structs.General g in gp.GeneralList.generalList)
                    {
                        level = Math.Max(level, g.level);
                    }
                    // Clamped so a finished quest shows "5/5" rather than "7/5".
                    if (level > target)
                    {
                        return target + "/" + target;
                    }
                    else
                    {
                        return level + "/" + target;
                    }

                case "general_enhance_level":
                    int enhance_level = 0;
                    gp = App.ProxyMgr.GeneralProxy;
                    foreach (proto_structs.General g in gp.GeneralList.generalList)
                    {
                        // Uses the highest enhance count among generals, clamped the same way.
                        enhance_level = Math.Max(enhance_level, g.enhanseTimes);
                    }
                    if (enhance_level > target)
                    {
                        return target + "/" + target;
                    }
                    else
                    {
                        return enhance_level + "/" + target;
                    }

                case "general_skill_level":
                    uint skill_level = App.ProxyMgr.GeneralProxy.GetTheMaxGeneralSkillLevel();
                    if (skill_level > target)
                    {
                        return target + "/" + target;
                    }
                    else
                    {
                        return skill_level + "/" + target;
                    }

                case "research":
                    // Current level of the research named by quest_target, clamped to the target.
                    int research_level = App.ProxyMgr.ResearchProxy.GetResearchLevel(questGDS.quest_target);
                    if (research_level > target)
                    {
                        return target + "/" + target;
                    }
                    else
                    {
                        return research_level + "/" + target;
                    }

                case "game_level":
                    // Subtracts one from the current mission level, so a current level of 8 reads
                    // as 7 missions done; not clamped.
                    int gameLevel = (int)App.ProxyMgr.GameLevelProxy.GetCurrectMissionLevel()-1;
                    return gameLevel + "/" + target;
                case "super_pve_level":
                    return App.ProxyMgr.RaidRecordProxy.SuperPveRaidProcess + "/" + target;
                case "equipment_level":
                    int number = 0;
                    EquipmentProxy ep = App.ProxyMgr.EquipmentProxy;
                    foreach (proto_structs.Equipment g in ep.EquipmentList)
                    {
                        // Highest level across all equipment, clamped to the target.
                        number = UnityEngine.Mathf.Max(number, g.level);
                    }
                    if (number > target)
                    {
                        return target + "/" + target;
                    }
                    else
                    {
                        return number + "/" + target;
                    }
                case "equipment_evolve_level":
                    int star = 0;
                    EquipmentProxy equipmentProxy = App.ProxyMgr.EquipmentProxy;
                    foreach (proto_structs.Equipment g in equipmentProxy.EquipmentList)
                    {
                        // Highest star count across all equipment, clamped to the target.
                        star = UnityEngine.Mathf.Max(star, g.star);
                    }
                    if (star > target)
                    {
                        return target + "/" + target;
                    }
                    else
                    {
                        return star + "/" + target;
                    }
            }
            // Fallback: uses the stored counter while the quest is open, otherwise shows the
            // target reached.
            if(!isCompleted)
            {
                return curProgress + "/" + target;
            }
            
            return target + "/" + target;
        }
    }
}

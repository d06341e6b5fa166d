/*
 * Builds the per-level data for a skill from the general_skill table and either its effect table
 * or its buff table, and caches it. GetSkillFinalInfo clamps the level, forms a "skillId-level"
 * key, and calls CreateSkillFinalInfo only when the cache has no entry for that key. DoDestroy
 * clears the cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using GDSKit;

/// <summary>
/// 为了计算技能效果方便而被生成的最终数据。
/// </summary>
public class SkillFinalInfo
{
    public int id, level;
    public String skillName, skillIcon;
    /// <summary>
    /// CreateSkillFinalInfo sets only one of effectInfoList and buffInfoList, so the other stays
    /// null.
    /// </summary>
    public List<SkillEffectFinalInfo> effectInfoList;
    public List<BuffFinalInfo> buffInfoList;
    public int skillUpgradeItemCost; // 下一级的技能点需求量
    public int skillUpgradeSilverCost; // 下一级的银两需求量
}

/// <summary>
/// Holds one general_skill_effect row, with its integer codes cast to SkillFinalInfoDef enums.
/// </summary>
public class SkillEffectFinalInfo
{
    public int id;
    public SkillFinalInfoDef.EffectCode effectCode;
    public SkillFinalInfoDef.TargetType targetType;
    public SkillFinalInfoDef.TroopTypeFilter typeFilter;
    public SkillFinalInfoDef.TriggerStage triggerStage;
    public SkillFinalInfoDef.ValueType valueType;
    public SkillFinalInfoDef.TriggerCondition triggerCondition;
    public float value, probablity;
    public int duration;
}

public class BuffFinalInfo
{
    public int id;
    public String buffType;
    public float buffValue;
}

/// <summary>
/// 查询技能表，生成SkillFinalInfo。
/// {<see cref="SkillFinalInfo"/>}
/// </summary>
public class SkillGDSProxy : Proxy
{

    /// <summary>
    /// At this level no next-level row is read, so both upgrade costs are 0.
    /// </summary>
    public const int MAX_SKILL_LEVEL = 20;

    private const int MAX_SKILLINFO_SIZE = 150;
    private LatestifyCache<string, SkillFinalInfo> cache = new LatestifyCache<string, SkillFinalInfo>(MAX_SKILLINFO_SIZE);

    public override void DoInit() { }
    public override void DoDestroy() { cache.Clear(); }

    /// <summary>
    /// These are the values of corresponding_table, which decide whether table_id holds effect ids
    /// or buff ids.
    /// </summary>
    private const int TABLE_EFFECT = 1;
    private const int TABLE_BUFF = 2;

    public SkillFinalInfo GetSkillFinalInfo(int skillId, int level)
    {
        // Levels below 1 count as level 1. For example, (7, 0) and (7, 1) both become key "7-1"
        // and share one cached entry.
        level = Math.Max(level, 1);

        String key = skillId + "-" + level;
        SkillFinalInfo ret = cache.Fetch(key);
        // A null result means the key was not cached. CreateSkillFinalInfo throws rather than
        // returning null, so Fill always gets a built object.
        if (ret == null)
        {
            ret = CreateSkillFinalInfo(skillId, level);
            cache.Fill(key, ret);
        }
        return ret;
    }

    private SkillFinalInfo CreateSkillFinalInfo(int skillId, int level)
    {
        SkillFinalInfo ret = new SkillFinalInfo();
        // The next-level row is read only below MAX_SKILL_LEVEL. Level 19 takes its costs from the
        // level 20 row, while level 20 or above gets 0.
        general_skill skill = general_skill.GetInstance(skillId, level), 
            nextLevelSkill = level < MAX_SKILL_LEVEL ? general_skill.GetInstance(skillId, level + 1) : null;
        ret.id = skill.skill_id;
        ret.level = skill.skill_level;
        ret.skillName = skill.skill_name;
        ret.skillIcon = skill.skill_icon;
        ret.skillUpgradeItemCost = nextLevelSkill == null ? 0 : nextLevelSkill.skill_book_cost;
        ret.skillUpgradeSilverCost = nextLevelSkill == null ? 0 : nextLevelSkill.silver_cost;
        if (skill.corresponding_table == TABLE_EFFECT)
        {
            ret.effectInfoList = new List<SkillEffectFinalInfo>();
            // Each id in table_id becomes one entry, in the same order.
            foreach (int tableId in skill.table_id)
            {
                general_skill_effect effect = general_skill_effect.GetInstance(tableId);
                SkillEffectFinalInfo info = new SkillEffectFinalInfo();
                info.id = effect.skill_effect_id;
                // A cast to an enum does not check the value, so an integer with no named member
                // still passes through unchanged.
                info.effectCode = (SkillFinalInfoDef.EffectCode)effect.basic_effect_id;
                info.targetType = (SkillFinalInfoDef.TargetType)effect.target_type;
                info.typeFilter = (SkillFinalInfoDef.TroopTypeFilter)effect.target_id;
                info.triggerStage = (SkillFinalInfoDef.TriggerStage)effect.triggered_logic;
                info.valueType = (SkillFinalInfoDef.ValueType)effect.value_type;
                info.triggerCondition = (SkillFinalInfoDef.TriggerCondition)effect.triggercondition;
                info.value = effect.value;
                info.probablity = effect.triggered_probability;
                info.duration = effect.last_time;
                ret.effectInfoList.Add(info);
            }
        }
        else if (skill.corresponding_table == TABLE_BUFF)
        {
            ret.buffInfoList = new List<BuffFinalInfo>();
            foreach (int tableId in skill.table_id)
            {
                buff_table effect = buff_table.GetInstance(tableId);
                BuffFinalInfo info = new BuffFinalInfo();
                info.id = effect.buff_id;
                info.buffType = effect.buff_type;
                info.buffValue = effect.buff_value;
                ret.buffInfoList.Add(info);
            }
        }
        else
        {
            // Any other corresponding_table value throws here, before Fill runs, so nothing is
            // cached for that key.
            throw new NotSupportedException();
        }
        return ret;
    }
}

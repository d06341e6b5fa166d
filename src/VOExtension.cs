/*
 * Extension methods for protocol and game-data types. They convert city coordinates, look up
 * general skill levels and pre-battle skill boosts, and derive tournament and fortress stages from
 * the synced server time. There are also helpers to read a whole stream and to count or cut
 * strings by UTF-8 code points.
 */
using System;
using System.Collections.Generic;
using proto_structs;
using GDSKit;
using System.IO;


public static class VOExtension 
{
    /// <summary>
    /// Convert.ToInt32 throws OverflowException when a coordinate does not fit in an int.
    /// </summary>
    public static Coord Coord(this RpCity city)
    {
        return new Coord
                {
                    x = Convert.ToInt32(city.x),
                    y = Convert.ToInt32(city.y)
                };
    }

    /// <summary>
    /// Returns the level of the first skill whose pos equals index, or 0 when no skill sits at that
    /// position.
    /// </summary>
    public static int SkillLevel(this General ge, int index)
    {
        foreach (GeneralSkillInfo info in ge.skillInfos)
        {
            if (info.pos == Convert.ToUInt32(index))
            {
                return Convert.ToInt32(info.level);
            }
        }

        return 0;
    }

    public static TournamentStage GetStage(this TournamentInfo info)
    {
        // Without a synced server time, no stage can be judged.
        if (null == App.ProxyMgr || App.ProxyMgr.ApplicationProxy == null || !App.ProxyMgr.ApplicationProxy.IsServerTimeSynced)
        {
            return TournamentStage.UNKNOWN;
        }

        // The checks run in order, so the timestamps must ascend. With visibleAt 100, openAt 200
        // and closeAt 300, time 250 gives RUNNING and time 300 gives CLOSED, because each boundary
        // belongs to the later stage.
        ulong serverTime = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
        if (serverTime < (ulong)info.visibleAt)
        {
            return TournamentStage.NOT_VISIBLE;
        }
        if (serverTime < (ulong)info.openAt)
        {
            return TournamentStage.NOT_START;
        }
        if (serverTime < (ulong)info.closeAt)
        {
            return TournamentStage.RUNNING;
        }
        return TournamentStage.CLOSED;
    }

    public static double GetSkillBoost(this General ge, SkillFinalInfoDef.EffectCode code, SkillFinalInfoDef.TriggerCondition condition=SkillFinalInfoDef.TriggerCondition.ALL)
    {
        general_stats geStats = general_stats.GetInstance(ge.name);
        string unitType = ge.unitType;

        SkillFinalInfoDef.TroopTypeFilter filter = SkillFinalInfoDef.TroopTypeFilter.UNKNOWN;

        // Troop data is checked before monster data. Monster types only match keys with the "pve_"
        // prefix. A type found in neither gives 0 at once. A found type with no keyword keeps the
        // UNKNOWN filter, which then matches only effects filtered as UNKNOWN.
        if (troop_stats.HasInstance(ge.unitType, ge.unitLevel))
        {
            if (unitType.Contains("infantry"))
            {
                filter = SkillFinalInfoDef.TroopTypeFilter.INFANTRY;
            }
            else if (unitType.Contains("pikeman"))
            {
                filter = SkillFinalInfoDef.TroopTypeFilter.PIKEMAN;
            }
            else if (unitType.Contains("cavalry"))
            {
                filter = SkillFinalInfoDef.TroopTypeFilter.CAVALRY;
            }
            else if (unitType.Contains("archer"))
            {
                filter = SkillFinalInfoDef.TroopTypeFilter.ARCHER;
            }
        }
        else if (monster_stats.HasInstance(ge.unitType))
        {
            if (unitType.Contains("pve_infantry"))
            {
                filter = SkillFinalInfoDef.TroopTypeFilter.INFANTRY;
            }
            else if (unitType.Contains("pve_pikeman"))
            {
                filter = SkillFinalInfoDef.TroopTypeFilter.PIKEMAN;
            }
            else if (unitType.Contains("pve_cavalry"))
            {
                filter = SkillFinalInfoDef.TroopTypeFilter.CAVALRY;
            }
            else if (unitType.Contains("pve_archer"))
            {
                filter = SkillFinalInfoDef.TroopTypeFilter.ARCHER;
            }
        }
        else
        {
            return 0;
        }

        double result = 0f;

        foreach (proto_structs.GeneralSkillInfo sInfo in ge.skillInfos)
        {
            // The skill id is found through the general's stats at the skill's pos and paired with
            // its current level.
            SkillFinalInfo skillFinalInfo = App.ProxyMgr.SkillGDSProxy.GetSkillFinalInfo(geStats.skill_information[sInfo.pos].skill_id, (int)sInfo.level);

            if (skillFinalInfo.effectInfoList != null)
            {
                foreach (SkillEffectFinalInfo effectInfo in skillFinalInfo.effectInfoList)
                {
                    if (effectInfo.triggerStage != SkillFinalInfoDef.TriggerStage.BEFORE_BATTLE)
                    {
                        continue;
                    }

                    // An effect passes when its condition equals the one requested or is ALL.
                    if (effectInfo.triggerCondition != condition)
                    {
                        if (effectInfo.triggerCondition != SkillFinalInfoDef.TriggerCondition.ALL)
                        {
                            continue;
                        }
                    }

                    if (effectInfo.effectCode != code)
                    {
                        continue;
                    }

                    if (effectInfo.typeFilter != filter)
                    {
                        continue;
                    }

                    // Only FILTER_ADD values on the general's own squad are summed. For example,
                    // matching effects of 0.1 and 0.05 give 0.15.
                    if (effectInfo.targetType == SkillFinalInfoDef.TargetType.SELF_SQUAD)
                    {
                        if (effectInfo.valueType == SkillFinalInfoDef.ValueType.FILTER_ADD)
                        {
                            result += effectInfo.value;
                        }
                    }
                    else if (effectInfo.targetType == SkillFinalInfoDef.TargetType.SELF_ALL_SQUAD)
                    {
                        throw new NotImplementedException();
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Reads from the current position to the end of the stream in 4096-byte chunks, stopping when
    /// Read returns 0.
    /// </summary>
    public static byte[] ReadAllBytes(this BinaryReader reader)
    {
        const int bufferSize = 4096;
        using (var ms = new MemoryStream())
        {
            byte[] buffer = new byte[bufferSize];
            int count;
            while ((count = reader.Read(buffer, 0, buffer.Length)) != 0)
                ms.Write(buffer, 0, count);
            return ms.ToArray();
        }
    }


    /// <summary>
    /// Counts UTF-8 lead bytes, which gives code points rather than chars. For example, "a中" is
    /// bytes 61 E4 B8 AD and counts 2, and an emoji needing a surrogate pair counts 1.
    /// </summary>
    public static int GlyphCount(this string str)
    {
        int glyphCount = 0;

        // An empty string gives 0, and a null string throws on Length.
        if (str.Length <= 0)
            return glyphCount;

        var bytes = System.Text.Encoding.UTF8.GetBytes(str);
        for (int i = 0; i < bytes.Length; i++)
        {
            if (IsStartOfUnicodeCharacter(bytes[i]))
                glyphCount++;
        }

        return glyphCount;
    }

    public static string SubstringByGlyph(this string str, int startIndex, int length=-1)
    {
        if (str.Length <= 0)
            return str;

        int strGlyphCount = GlyphCount(str);
        // An out-of-range request logs and returns the whole string unchanged. With the default
        // length of -1, only the startIndex check can fail.
        if (startIndex > strGlyphCount - 1 || startIndex + length > strGlyphCount)
        {
            UnityEngine.Debug.LogError("Index out of range!");
            return str;
        }

        System.Collections.Generic.List<byte> subBytesList = new System.Collections.Generic.List<byte>();
        var bytes = System.Text.Encoding.UTF8.GetBytes(str);
        
        // 提取的部分字节。
        int strIndex = -1;	     // str索引
        int extractedCount = 0;  // 已经提取的文字计数。
        bool breakWhenDone = false;

        // strIndex is the code point that owns the current byte, and extractedCount counts code
        // points taken so far. Continuation bytes are kept while the count is within length. For
        // "a中b" with start 1 and length 1, byte 61 is skipped, E4 B8 AD are kept, and 62 makes the
        // count 2, giving "中".
        for (int i = 0; i < bytes.Length; i++)
        {
            var b = bytes[i];
            bool isStart = IsStartOfUnicodeCharacter(b);
            if (isStart)
                strIndex++;

            if (strIndex < startIndex) // 没到，跳过。
                continue;

            if (isStart)
                extractedCount++;

            if (length < 0 || extractedCount <= length)
                subBytesList.Add(b);
        }

        return System.Text.Encoding.UTF8.GetString(subBytesList.ToArray());
    }

    /// <summary>
    /// 当前字节是字符起始字节 或  unicode编码字符。
    /// </summary>
    private static bool IsStartOfUnicodeCharacter(byte b)
    {
        const byte BIT_MASK_1 = 128; // 最高位是1
        const byte BIT_MASK_2 = 192; // 最高两位是1

        // ASCII bytes (0xxxxxxx) and lead bytes (11xxxxxx) start a character, while continuation
        // bytes (10xxxxxx) do not; for example, 0xB8 & 0xC0 is 0x80, so it is not counted.
        bool ch1 = 0x00 == (b & BIT_MASK_1);        // 除了ASCII的索引用后面写的utf-8编码字符的起始byte最高位必须为0
        bool ch2 = BIT_MASK_2 == (b & BIT_MASK_2);	// 读到的是后面的byte就不加了

        return ch1 || ch2;
    }

    public static FortressState GetFortressState(this RpFrontierFortressDetails detail)
    {
        // NEUTRAL is checked first, and then WAITING when no match has happened yet.
        if ((detail.attacker.campType == CampType.CAMP_TYPE_NEUTRAL) &&
            (detail.defender.campType == CampType.CAMP_TYPE_NEUTRAL))
        {
            return FortressState.NEUTRAL;
        }

        if ((detail.lastMatchAt <= 0))
        {
            return FortressState.WAITING;
        }

        long now = (long)App.ProxyMgr.ApplicationProxy.CurrentServerTime;
        // With takenAt 1000 and OccupyTime 600, time 1500 gives a span of 500 and FIGHTING, while
        // time 1600 gives CLOSED.
        long span = now - detail.takenAt;
        if (span < App.ProxyMgr.BorderFortressProxy.OccupyTime)
        {
            return FortressState.FIGHTING;
        }

        return FortressState.CLOSED;
    }
}

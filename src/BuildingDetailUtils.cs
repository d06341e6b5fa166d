/*
 * Builds the text for building detail dialogs from display templates and game data. A template
 * marks localization keys as #{key} and data fields as ${field}. GetBuildingInfo fills each field
 * with its value at one level, and GetNextLvBuildingInfo with the current value and the change to
 * the next level. Both read the value by reflection from the GDS manager, add wall buffs and
 * turret bonuses for walls, and turn sentry levels into descriptions. GetGDSTips and
 * GetNextLvGDSTips feed the templates of one buildingDetail entry through these, and GetUnlockTips
 * turns requirement dependencies into tips. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using UnityEngine;
using proto_structs;

public class BuildingDetailUtils
{
    /// <summary>
    /// Finds the method named "Getbuilding_" plus buildingType on App.GDSMgr, calls it with the
    /// level, then reads the named public field from the returned row. If no such method or field
    /// exists, GetMethod or GetField returns null and the next call throws.
    /// </summary>
    public static object GetBuildingGdsField(string buildingType, int level, string fieldName)
    {
        GDSKit.GDSMgr gdsMgr = App.GDSMgr;

        // For buildingType "wall" this calls Getbuilding_wall(level).
        object gdsObj = gdsMgr.GetType().GetMethod("Getbuilding_" + buildingType).Invoke(gdsMgr, new object[] { level });
        return gdsObj.GetType().GetField(fieldName).GetValue(gdsObj);
    }

    /// <summary>
    /// The buildingDetail JSON is loaded, parsed and unloaded again on every call. It returns the
    /// first entry whose name equals buildingType, or null when none does. The level argument is
    /// not used in the lookup.
    /// </summary>
    public static BuildingDetailDispVO GetBuildingDetailDispVO(string buildingType, int level)
    {
        TextAsset txt = App.ResMgr.LoadSync<TextAsset>("buildingDetail");
        List<BuildingDetailDispVO> datas = JsonConvert.DeserializeObject<List<BuildingDetailDispVO>>(txt.text);
        App.ResMgr.Unload("buildingDetail", typeof(TextAsset));
        foreach (BuildingDetailDispVO obj in datas)
        {
            if (obj.name == buildingType)
            {
                return obj;
            }
        }
        return null;
    }

    /// <summary>
    /// Each ${field} is replaced with "current sign change", where the change is the absolute
    /// difference from the next level's value. isDecrease only picks the sign shown, since the
    /// difference is always positive.
    /// </summary>
    public static string GetNextLvBuildingInfo(string buildingType, int level, string template, 
        bool isPercent, bool isFloat, bool isDecrease)
    {
        // The lazy pattern stops at the first '}'. Substring(2, Length - 3) strips "#{" and "}",
        // so "#{common.level}" gives the key "common.level", which is then translated.
        string keyTemplate = Regex.Replace(template, @"#{.*?}", match =>
        {
            string sm = match.Value;
            // For "${wall_health}" (length 14), Substring(2, 11) yields "wall_health".
            string key = sm.Substring(2, sm.Length - 3);
            return DI18n.T(key);
        });

        string content = Regex.Replace(keyTemplate, @"\${.*?}", match =>
        {
            string sm = match.Value;
            string fieldName = sm.Substring(2, sm.Length - 3);
            // The field must hold a boxed int, because unboxing any other numeric type to int
            // throws InvalidCastException.
            int val = (int)GetBuildingGdsField(buildingType, level, fieldName);
            int nextVal = (int)GetBuildingGdsField(buildingType, level + 1, fieldName);
            // buildingType is compared with the lowercased enum name, so only the exact string
            // "wall" matches.
            if (buildingType == BuildingType.Wall.ToString().ToLower())
            {
                // Sums the named field over every secondary_turret building of level above 0,
                // reading the GDS row for that turret's own level. Turrets at level 0 add nothing.
                System.Func<string, int> f = fn =>
                {
                    List<Building> buildings = App.ProxyMgr.CityProxy.GetBuildingList("secondary_turret");
                    int v = 0;
                    for (int i = 0; i < buildings.Count; ++i)
                    {
                        Building building = buildings[i];
                        if (building.level > 0)
                        {
                            GDSKit.building_secondary_turret gds = GDSKit.building_secondary_turret.GetInstance((int)building.level);
                            object gdsObj = gds.GetType().GetField(fn).GetValue(gds);
                            v += (int)gdsObj;
                        }
                    }
                    return v;
                };

                switch (fieldName)
                {
                    case "wall_health":
                    {
                        // The same buff is added to both values, so the difference shown stays the
                        // GDS difference.
                        int buff = Convert.ToInt32(App.ProxyMgr.BuffDataProxy.GetBuff("citywall_hp_additive"));
                        val += buff;
                        nextVal += buff;
                        break;
                    }
                    case "tower_range":
                    {
                        int buff = f("increase_tower_range");
                        val += buff;
                        nextVal += buff;
                        break;
                    }
                    case "tower_attack":
                    {
                        int buff = f("increase_tower_attack");
                        val += buff;
                        nextVal += buff;
                        break;
                    }
                    case "tower_attack_speed":
                    {
                        // This turret bonus lowers the attack speed value, so it is subtracted
                        // from both levels.
                        int buff = f("descrease_tower_attack_speed");
                        val -= buff;
                        nextVal -= buff;
                        break;
                    }
                }
            }
            // Sentry fields return before any number formatting, so isPercent and isFloat have no
            // effect for sentries. A next value of 0 shows the locked text, and an unknown field
            // gives an empty string.
            if (buildingType == BuildingType.Sentry.ToString().ToLower())
            {
                if (nextVal == 0)
                {
                    return DI18n.T("common.locked");
                }
                if (fieldName == "spy_level" && nextVal > 0)
                {
                    return DI18n.T("spy.level_" + nextVal + ".desc");
                }
                if (fieldName == "warning_level" && nextVal > 0)
                {
                    return DI18n.T("warning.level_" + nextVal + ".desc");
                }
                return string.Empty;
            }

            string sign = isDecrease ? "-" : "+";
            if (isPercent)
            {
                // Percent fields are stored in units of 1/10000, and the "0%" format multiplies by
                // 100. For example, val 1500 and nextVal 2000 give "15% + [00FF00]5%".
                float v = val * 0.0001f;
                float df = Mathf.Abs(nextVal - val) * 0.0001f;
                return string.Format("{0:0%} {1} [00FF00]{2:0%}", v, sign, df);
            }
            if (isFloat)
            {
                // Float fields are stored in thousandths, so val 1250 and nextVal 1500 give
                // "1.250[00FF00] + 0.250".
                float v = val * 0.001f;
                float df = Mathf.Abs(nextVal - val) * 0.001f;
                return string.Format("{0:0.000}[00FF00] {1} {2:0.000}", v, sign, df);
            }

            // [00FF00] is an NGUI color code that shows the sign and the change in green.
            string curVal = UILabel.FormateNumberText(val.ToString(),UILabel.NumShowType.Full);
            int changeVal = Mathf.Abs(nextVal - val);
            string diffVal = UILabel.FormateNumberText(changeVal.ToString(), UILabel.NumShowType.Full);
            return string.Format("{0}[00FF00] {1} {2}", curVal, sign, diffVal);
        });
        return content;
    }

    /// <summary>
    /// Returns true only for these eight field names. A null name throws because Equals is called
    /// on it.
    /// </summary>
    public static bool IsFieldIncreasePercentShow(string fieldName)
    {
        if(fieldName.Equals("research_speed") || 
            fieldName.Equals("train_speed") ||
            fieldName.Equals("other_region_march_speed") ||
            fieldName.Equals("city_pvp_load") ||
            fieldName.Equals("food_per_rate") ||
            fieldName.Equals("wood_per_rate") ||
            fieldName.Equals("silver_per_rate") ||
            fieldName.Equals("gather_per_rate"))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true only for these three field names.
    /// </summary>
    public static bool IsFieldDecreasePercentShow(string fieldName)
    {
        if (fieldName.Equals("tax_rate") ||
            fieldName.Equals("tower_attack_speed") ||
            fieldName.Equals("descrease_tower_attack_speed"))
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Same two replacement passes as GetNextLvBuildingInfo, but each ${field} becomes only its
    /// value at the given level.
    /// </summary>
    public static string GetBuildingInfo(string buildingType, int level, string template, bool isPercent, bool isFloat)
    {
        string keyTemplate = Regex.Replace(template, @"#{.*?}", match =>
        {
            string sm = match.Value;
            string key = sm.Substring(2, sm.Length - 3);
            return DI18n.T(key);
        });

        string content = Regex.Replace(keyTemplate, @"\${.*?}", match =>
        {
            string sm = match.Value;
            string fieldName = sm.Substring(2, sm.Length - 3);
            int val = (int)GetBuildingGdsField(buildingType, level, fieldName);
            // Wall values get the same buff and turret adjustments as in GetNextLvBuildingInfo,
            // applied to the single value.
            if (buildingType == BuildingType.Wall.ToString().ToLower())
            {
                System.Func<string, int> f = fn =>
                {
                    List<Building> buildings = App.ProxyMgr.CityProxy.GetBuildingList("secondary_turret");
                    int v = 0;
                    for (int i = 0; i < buildings.Count; ++i)
                    {
                        Building building = buildings[i];
                        if (building.level > 0)
                        {
                            GDSKit.building_secondary_turret gds = GDSKit.building_secondary_turret.GetInstance((int)building.level);
                            object gdsObj = gds.GetType().GetField(fn).GetValue(gds);
                            v += (int)gdsObj;
                        }
                    }
                    return v;
                };
                
                switch (fieldName)
                {
                    case "wall_health":
                        val += Convert.ToInt32(App.ProxyMgr.BuffDataProxy.GetBuff("citywall_hp_additive"));
                        break;
                    case "tower_range":
                        val += f("increase_tower_range");
                        break;
                    case "tower_attack":
                        val += f("increase_tower_attack");
                        break;
                    case "tower_attack_speed":
                        val -= f("descrease_tower_attack_speed");
                        break;
                }
            }
            if (isPercent)
            {
                // For example, val 2500 gives 0.25, which is shown as "25%".
                return string.Format("{0:0%}", val * 0.0001f);
            }
            if (isFloat)
            {
                return string.Format("{0:0.000}", val * 0.001f);
            }
            // This check runs after the percent and float checks, so a sentry field flagged as
            // either of those is shown as a number and not mapped to a description.
            if(buildingType == BuildingType.Sentry.ToString().ToLower())
            {
                if (val == 0)
                {
                    return DI18n.T("common.locked");
                }
                if (fieldName == "spy_level")
                {
                    return DI18n.T("spy.level_" + val + ".desc");
                }
                if (fieldName == "warning_level")
                {
                    return DI18n.T("warning.level_" + val + ".desc");
                }
            }
            // A sentry field other than spy_level or warning_level falls through to here and is
            // shown as a plain number.
            return string.Empty + UILabel.FormateNumberText(val.ToString(), UILabel.NumShowType.Full);
        });
        return content;
    }

    /// <summary>
    /// Returns an empty list when there is no detail entry or it has no infos. The title and the
    /// detail both use values at the current level.
    /// </summary>
    public static List<UnlockTipVO> GetGDSTips(string buildingType, int level)
    {
        BuildingDetailDispVO datas = GetBuildingDetailDispVO(buildingType, level);

        List<UnlockTipVO> tips = new List<UnlockTipVO>();
        if (datas != null)
        {
            if (datas.infos != null)
            {
                foreach (BuildingDetailDispVO.Info inf in datas.infos)
                {
                    UnlockTipVO uvo = new UnlockTipVO();
                    uvo.Title = GetBuildingInfo(buildingType, level, inf.title, inf.isPercent, inf.isFloat);
                    uvo.Detail = GetBuildingInfo(buildingType, level, inf.detail, inf.isPercent, inf.isFloat);
                    uvo.Icon = inf.icon;
                    tips.Add(uvo);
                }
            }
        }
        return tips;
    }

    /// <summary>
    /// Differs from GetGDSTips only in the detail, which uses GetNextLvBuildingInfo to show the
    /// change to the next level. The title still uses current-level values.
    /// </summary>
    public static List<UnlockTipVO> GetNextLvGDSTips(string buildingType, int level)
    {
        BuildingDetailDispVO datas = GetBuildingDetailDispVO(buildingType, level);

        List<UnlockTipVO> tips = new List<UnlockTipVO>();
        if (datas != null)
        {
            if (datas.infos != null)
            {
                foreach (BuildingDetailDispVO.Info inf in datas.infos)
                {
                    UnlockTipVO uvo = new UnlockTipVO();
                    uvo.Title = GetBuildingInfo(buildingType, level, inf.title, inf.isPercent, inf.isFloat);
                    uvo.Detail = GetNextLvBuildingInfo(buildingType, level, inf.detail, inf.isPercent, inf.isFloat,inf.isDecrease);
                    uvo.Icon = inf.icon;
                    tips.Add(uvo);
                }
            }
        }
        return tips;
    }

    public static List<UnlockTipVO> GetUnlockTips(string buildingType, int level)
    {
        // An empty list is returned when the proxy gives null or no dependencies.
        List<RequirementProxy.Dependency> tips = App.ProxyMgr.RequirementProxy.GetBuildingWillUnlock(buildingType, level);
        List<UnlockTipVO> ret = new List<UnlockTipVO>();
        if (tips != null && tips.Count > 0)
        {
            // The title is translated once, and every tip shares it.
            string unlock = DI18n.T("common.unlock");
            foreach (RequirementProxy.Dependency tip in tips)
            {
                UnlockTipVO uvo = new UnlockTipVO();
                uvo.Title = unlock;
                switch (tip.type)
                {
                    // Only BUILDING and TROOP tips set an Icon; other types keep the default value
                    // of UnlockTipVO.
                    case RequirementProxy.Dependency.DepType.BUILDING:
                        uvo.Detail = DI18n.T("building." + tip.name + ".name") + " " + tip.value;
                        uvo.Icon = "icon_s_" + tip.name.ToLower();
                        break;
                    case RequirementProxy.Dependency.DepType.PLAYER_LEVEL:
                        uvo.Detail = DI18n.T("common.player_level") + " " + tip.value;
                        break;
                    case RequirementProxy.Dependency.DepType.TROOP:
                        // A troop tip's key joins the lowercased name and the value, so the name
                        // "Archer" with value 2 reads "troop.archer_2.name".
                        uvo.Detail = DI18n.T("troop." + tip.name.ToLower() + "_" + tip.value + ".name");
                        uvo.Icon = "unlock_" + tip.name.ToLower();
                        break;
                    case RequirementProxy.Dependency.DepType.RESEARCH:
                        uvo.Detail = DI18n.T("research." + tip.name + ".name") + " " + tip.value;
                        break;
                    // Unknown dependency types show the raw name without translation.
                    default:
                        uvo.Detail = tip.name;
                        break;
                }
                ret.Add(uvo);
            }
        }
        return ret;
    }
}

/*
 * Decides when a one-time triggered guide should run, and launches it. Each guide is keyed by its
 * TriggerFTE name in a record kept by ApplicationProxy. The check methods skip any guide already
 * recorded, and the launch paths save the name. Unlock entries from function_unlock are mapped to
 * guides by UnlockFunction2TriggerFTE and passed to PrepareDoFTE. PrepareDoFTE either starts the
 * guide at once or opens a screen and leaves it pending in prepareToDoFTE for StartPreparedFTE.
 */
using System.Collections.Generic;
using UnityEngine;
using GDSKit;

public class FTETriggerCondition
{
    /// <summary>
    /// The guide chosen by the last PrepareDoFTE call, or NONE when nothing is pending.
    /// StartPreparedFTE acts only when its argument equals this value.
    /// </summary>
    public static TriggerFTE prepareToDoFTE = TriggerFTE.NONE;
    /// <summary>
    /// Gate for CheckForLevelUnlockFTE: the scan runs only while this is true, and the scan clears
    /// it.
    /// </summary>
    public static bool isLevelUp = false;
    
    #region 触发式新手引导
    /// <summary>
    /// 检查并触发特定新手引导
    /// </summary>
    /// <param name="fte">新手引导类型</param>
    public static void CheckForTriggerFTE(TriggerFTE fte)
    {
        //发起验证，以之前触发FTE的历史记录为准
        if (!App.ProxyMgr.ApplicationProxy.CheckTriggerFTERecord(fte.ToString()))
        {
            //如果是第一次触发
            FTEUtils.TriggerFTEStart(fte);
            // Saved right after the start, so a second call with the same guide does nothing.
            App.ProxyMgr.ApplicationProxy.SaveTriggerFTE(fte.ToString());
        }
    }
    /// <summary>
    /// 直接触发特定FTE（强制，不予验证）
    /// </summary>
    /// <param name="fte"></param>
    public static void StartTriggerFTEWithoutCheck(TriggerFTE fte)
    {
        // The record is neither checked nor saved, so the guide can repeat.
        FTEUtils.TriggerFTEStart(fte);
    }

    /// <summary>
    /// Offers at most one player-level unlock guide per level-up flag. The loop stops at the first
    /// unrecorded guide that PrepareDoFTE accepts. A guide it refuses, such as Arena with no
    /// generals, lets the loop go on to the next entry.
    /// </summary>
    public static void CheckForLevelUnlockFTE()
    {
        // While AppEnv.IsFTE is set, the method returns before clearing the flag, so the scan
        // still happens on a later call.
        if (AppEnv.IsFTE || !isLevelUp)
        {
            return;
        }
        // Cleared before the scan, so it is not repeated even when no guide starts.
        isLevelUp = false;
        
        List<function_unlock> unlockInfos = function_unlock.Find((function_unlock info) =>
        {
           // A player_level of 0 means the entry is not unlocked by player level. At level 8,
           // entries with 5 or 8 pass and one with 9 does not.
           return info.player_level != 0 && info.player_level <= App.ProxyMgr.PlayerProxy.player.level;
        });
        foreach (function_unlock unlockGds in unlockInfos)
        {
            TriggerFTE fte = UnlockFunction2TriggerFTE(unlockGds.unlock_function);
            if (TriggerFTE.NONE != fte && !App.ProxyMgr.ApplicationProxy.CheckTriggerFTERecord(fte.ToString()) && PrepareDoFTE(fte))
            {
                break;
            }
        }
    }

    /// <summary>
    /// Finds an unrecorded guide whose game_level is nonzero and below the current mission level.
    /// At mission level 5, game_level 4 qualifies but 5 does not. With isDoStartFte set and a guide
    /// found, the method returns true whatever PrepareDoFTE returns.
    /// </summary>
    public static bool CheckForGameLevelUnlockFTE(bool isDoStartFte)
    {
        TriggerFTE findFte = TriggerFTE.NONE;
        int gameLevel = App.ProxyMgr.GameLevelProxy.GetCurrectMissionLevel();
        // Every callback returns false, so Find only visits the entries. findFte keeps the last
        // qualifying guide visited, not the first.
        function_unlock.Find(
            (function_unlock unlockGds) =>
            {
                if (unlockGds.game_level == 0 || (gameLevel - 1) < unlockGds.game_level)
                {
                    return false;
                }
                TriggerFTE fte = UnlockFunction2TriggerFTE(unlockGds.unlock_function);
                if (TriggerFTE.NONE != fte && !App.ProxyMgr.ApplicationProxy.CheckTriggerFTERecord(fte.ToString()) )
                {
                    findFte = fte;
                    return false;
                }
                return false;
            }
        );

        if (TriggerFTE.NONE != findFte && isDoStartFte)
        {
            PrepareDoFTE(findFte);
            return true;
        }
        return (TriggerFTE.NONE != findFte);
    }

    /// <summary>
    /// Returns whether the guide was taken. The GeneralEnhancement, GeneralSkill, KingdomQuest and
    /// Equipment cases open a screen or send an event and leave the guide pending. The other taken
    /// cases start the guide at once and reset the pending value. MiddleArea, OuterCityCreate and
    /// Arena return false when their conditions fail.
    /// </summary>
    private static bool PrepareDoFTE(TriggerFTE fte)
    {
        // Assigned before the switch, so it still holds fte on the paths that return false.
        prepareToDoFTE = fte;
        switch (fte)
        {
            // The record is saved as soon as the General view opens, before the pending guide has
            // run.
            case TriggerFTE.GeneralEnhancement:
             
                Tupple<string, string, string> enhanceParam = new Tupple<string, string, string>();
                enhanceParam.Item1 = "general_enhance_level";
                App.GUIMgr.MainChrome.OpenEventMenu(new object[] { GUIViewId.GeneralView, enhanceParam });
                App.ProxyMgr.ApplicationProxy.SaveTriggerFTE(TriggerFTE.GeneralEnhancement.ToString());
                return true;
            case TriggerFTE.GeneralSkill:
                Tupple<string, string, string> skillParam = new Tupple<string, string, string>();
                skillParam.Item1 = "general_skill_level";
                App.GUIMgr.MainChrome.OpenEventMenu(new object[] { GUIViewId.GeneralView, skillParam });
                App.ProxyMgr.ApplicationProxy.SaveTriggerFTE(TriggerFTE.GeneralSkill.ToString());
                return true;
            // Sends a Lua event instead of starting a guide, and KingdomQuest stays pending.
            case TriggerFTE.KingdomQuest:
                App.GUIMgr.MainChrome.CloseEventMenu();
                App.EventMgr.PostLuaEvent("dailyActivity", new object[]{ "kingdom" });
                App.ProxyMgr.ApplicationProxy.SaveTriggerFTE(TriggerFTE.KingdomQuest.ToString());
                return true;

            case TriggerFTE.TradeStation:
                App.GUIMgr.MainChrome.CloseEventMenu();
                FTEUtils.TriggerFTEStart(TriggerFTE.TradeStation);
                prepareToDoFTE = TriggerFTE.NONE;
                App.ProxyMgr.ApplicationProxy.SaveTriggerFTE(TriggerFTE.TradeStation.ToString());
                return true;
            // Unlike the two cases above, the record is saved before the view opens.
            case TriggerFTE.Equipment:
                App.ProxyMgr.ApplicationProxy.SaveTriggerFTE(TriggerFTE.Equipment.ToString());
                Tupple<string, string, string> equipParam = new Tupple<string, string, string>();
                equipParam.Item1 = "general_equipment";
                App.GUIMgr.MainChrome.OpenEventMenu(new object[] { GUIViewId.GeneralView, equipParam });
                return true;
            case TriggerFTE.MiddleArea:
                // Needs at least one advancedmovecity item and a level-0 tile at the city's
                // coordinates. Otherwise false is returned and nothing is saved.
                if (App.ProxyMgr.PlayerItemProxy.GetItemCount("advancedmovecity") > 0)
                {
                    MapTileVO tile = App.ProxyMgr.MapProxy.GetTile(VOExtension.Coord(App.ProxyMgr.CityProxy.city));
                    //自动播放中级区域代码
                    if (tile.level == 0)
                    {
                        FTEUtils.TriggerFTEStart(TriggerFTE.MiddleArea);
                        prepareToDoFTE = TriggerFTE.NONE;
                        App.ProxyMgr.ApplicationProxy.SaveTriggerFTE(TriggerFTE.MiddleArea.ToString());
                        return true;
                    }
                }
                return false;

            case TriggerFTE.OuterCityCreate:
            {
                if(App.ProxyMgr.OuterCityProxy.HasOuterCity())
                {
                    return false;
                }
                // Outside the city scene the guide starts in the scene-switch callback, after this
                // method has already returned true. The record is saved only when that callback
                // runs.
                if (!App.SceneMgr.IsInCityScene)
                {
                    GameUtils.SwitchToCityScene(null, () =>
                    {
                        App.GUIMgr.MainChrome.CloseEventMenu();
                        FTEUtils.TriggerFTEStart(TriggerFTE.OuterCityCreate);
                        prepareToDoFTE = TriggerFTE.NONE;
                        App.ProxyMgr.ApplicationProxy.SaveTriggerFTE(TriggerFTE.OuterCityCreate.ToString());
                    });
                }
                else
                {
                    App.GUIMgr.MainChrome.CloseEventMenu();
                    FTEUtils.TriggerFTEStart(TriggerFTE.OuterCityCreate);
                    prepareToDoFTE = TriggerFTE.NONE;
                    App.ProxyMgr.ApplicationProxy.SaveTriggerFTE(TriggerFTE.OuterCityCreate.ToString());
                }
                return true;
            }
            case TriggerFTE.Nobility:
                App.GUIMgr.MainChrome.CloseEventMenu();
                FTEUtils.TriggerFTEStart(TriggerFTE.Nobility);
                prepareToDoFTE = TriggerFTE.NONE;
                App.ProxyMgr.ApplicationProxy.SaveTriggerFTE(TriggerFTE.Nobility.ToString());
                return true;
            case TriggerFTE.SuperPve:
                FTEUtils.TriggerFTEStart(TriggerFTE.SuperPve);
                prepareToDoFTE = TriggerFTE.NONE;
                App.ProxyMgr.ApplicationProxy.SaveTriggerFTE(TriggerFTE.SuperPve.ToString());
                return true;
            case TriggerFTE.Luckydraw:
                FTEUtils.TriggerFTEStart(TriggerFTE.Luckydraw);
                prepareToDoFTE = TriggerFTE.NONE;
                App.ProxyMgr.ApplicationProxy.SaveTriggerFTE(TriggerFTE.Luckydraw.ToString());
                return true;
            // Needs at least one general; the city-scene handling matches OuterCityCreate.
            case TriggerFTE.Arena:
                if (App.ProxyMgr.GeneralProxy.GetGeneralCount() > 0)
                {
                    if (!App.SceneMgr.IsInCityScene)
                    {
                        GameUtils.SwitchToCityScene(null, () =>
                        {
                            App.GUIMgr.MainChrome.CloseEventMenu();
                            FTEUtils.TriggerFTEStart(TriggerFTE.Arena);
                            prepareToDoFTE = TriggerFTE.NONE;
                            App.ProxyMgr.ApplicationProxy.SaveTriggerFTE(TriggerFTE.Arena.ToString());
                        });
                    }
                    else
                    {
                        App.GUIMgr.MainChrome.CloseEventMenu();
                        FTEUtils.TriggerFTEStart(TriggerFTE.Arena);
                        prepareToDoFTE = TriggerFTE.NONE;
                        App.ProxyMgr.ApplicationProxy.SaveTriggerFTE(TriggerFTE.Arena.ToString());
                    }
                    return true;
                }
                return false;
            case TriggerFTE.MapSceneUnlock:
                App.GUIMgr.MainChrome.CloseEventMenu();
                App.GUIMgr.CloseAllDialogs();
                FTEUtils.TriggerFTEStart(TriggerFTE.MapSceneUnlock);
                prepareToDoFTE = TriggerFTE.NONE;
                App.ProxyMgr.ApplicationProxy.SaveTriggerFTE(TriggerFTE.MapSceneUnlock.ToString());
                return true;
            
            // NONE and any other guide without a case are refused.
            default:
                return false;
        }
    }
    /// <summary>
    /// 将功能解锁id和触发式新手引导进行映射
    /// </summary>
    /// <param name="func"></param>
    /// <returns></returns>
    static TriggerFTE UnlockFunction2TriggerFTE(string func)
    {
        // Rebuilt on every call. An id that is not in the table gives NONE, which both callers
        // skip. A null id makes TryGetValue throw ArgumentNullException.
        Dictionary<string, TriggerFTE> dict = new Dictionary<string, TriggerFTE>()
        {
            {"general_enhance",TriggerFTE.GeneralEnhancement},
            {"general_skill",TriggerFTE.GeneralSkill},
            {"daily_quest",TriggerFTE.KingdomQuest},
            {"move_to_high_area",TriggerFTE.MiddleArea},
            {"secondary_city1",TriggerFTE.OuterCityCreate},
            {"player_nobility",TriggerFTE.Nobility},
            {"tap_resource",TriggerFTE.TradeStation},
            {"arena", TriggerFTE.Arena},
            {"equipment",TriggerFTE.Equipment},
            {"unlock_super_pve",TriggerFTE.SuperPve},
            {"unlock_world_map",TriggerFTE.MapSceneUnlock},

            {"unlock_lucky_draw",TriggerFTE.Luckydraw},
        };
        TriggerFTE fte;
        if (dict.TryGetValue(func, out fte))
        {
            return fte;
        }
        return TriggerFTE.NONE;
    }

    /// <summary>
    /// 处理准备好的FTE
    /// </summary>
    public static void StartPreparedFTE(TriggerFTE fte)
    {
        // A value other than the pending guide is ignored, and after the reset a repeat call does
        // nothing.
        if (fte == prepareToDoFTE)
        {
            FTEUtils.TriggerFTEStart(fte);
            prepareToDoFTE = TriggerFTE.NONE;
           App.ProxyMgr.ApplicationProxy.SaveTriggerFTE(fte.ToString());
        }
       
    }

    #endregion
}

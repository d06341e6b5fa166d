/*
 * Builds an NPC dialogue for the current mission level. After a half-second wait, each
 * game_level_fte entry adds show, speak and hide steps at the position it names.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GDSKit;
public class FTETriggerGameLevel : FTETriggerBaseTask
{
    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        _steps.Add(new FTEStepWait(0.5f));

        int gameLevel = App.ProxyMgr.GameLevelProxy.GetCurrectMissionLevel();
        GDSKit.game_level gameLevelGds = GDSKit.game_level.GetInstance(gameLevel);
        foreach (GDSKit.game_level.composed_game_level_fte fteGds in gameLevelGds.game_level_fte)
        {
            // Example: mission level 3 with word "a" gives key game_level.npc_talk.3_a, and npc
            // "Hero" gives Spine_hero.
            string key = String.Format("game_level.npc_talk.{0}_{1}", gameLevel, fteGds.word);
            FTEMask.Position position = (FTEMask.Position)fteGds.position;

            string npc = "Spine_"+fteGds.npc.ToLower();
            _steps.Add(new FTEStepNPCShow(position, FTEStepNPCShow.NPCType.General, npc));
            _steps.Add(new FTEStepNPCSpeak(position, new List<string>() { DI18n.T(key) }, true));
            _steps.Add(new FTEStepNPCHide(position));
        }
    }
	



}

/*
 * Keeps the battle UI proxy in step with the live fighters while a battle plays. ConnectBattleUI
 * may only be called when not already connected. It sets the faction colours, sums the maximum
 * troop HP over the squads already listed in the proxy, runs one sync and posts ShowBattleUI.
 * DisconnectBattleUI clears the flag and posts CloseBattleUI. While connected, OnUpdate syncs
 * again and refreshes the GUI every frame. Each sync updates display data for fighters that still
 * exist, drops entries whose fighter is gone, and recomputes current HP and the seconds left.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleV3
{
    public class BattleUIManager
    {
        BattleUIProxy uiProxy;
        BattlePlayer player;
        Color colorAttacker;
        Color colorDefender;
        bool isConnected = false;
        /// <summary>
        /// IDs to drop are collected here and removed after each loop, because a collection can't
        /// be changed while it is being enumerated.
        /// </summary>
        List<int> toRemoveIDS = new List<int>();

        public BattleUIManager()
        {
        }

        public void ConnectBattleUI()
        {
            // Connecting twice without disconnecting fails this assert.
            Utils.Assert(!isConnected, string.Empty);

            player = BattlePlayer.Instance;

            uiProxy = App.ProxyMgr.BattleUIProxy;

            // 初始化部队属性
            uiProxy.colorAttacker = BattleUtil.SquadUIColor(true);
            uiProxy.colorDefender = BattleUtil.SquadUIColor(false);
            uiProxy.attackerTroopsMaxHP = 0;
            uiProxy.defenderTroopsMaxHP = 0;
            foreach (int fighterID in uiProxy.squadsInfo.Keys)
            {
                Fighter fighter = player.FighterManager.GetFighter(fighterID);

                // Faction 1 counts as attacker for every fighter type. Other factions count only
                // as troops, so defending buildings add nothing. Maximum HP is unit life times
                // troop quantity, for example 100 life times 50 troops adds 5000.
                if (1 == fighter.Data.FactionID)
                {
                    // 攻击部队
                    uiProxy.attackerTroopsMaxHP += fighter.Data.UnitAttr.Get(FighterAttrType.Life) * fighter.Data.TroopQuantity;
                }
                else if (FighterType.Troop == fighter.Data.Type)
                {
                    // 防守部队
                    uiProxy.defenderTroopsMaxHP += fighter.Data.UnitAttr.Get(FighterAttrType.Life) * fighter.Data.TroopQuantity;
                }
            }

            // Syncs before setting the flag and posting the show event, so the UI opens with
            // current values.
            SyncBattleUIVO();

            isConnected = true;

            App.EventMgr.Post(EventId.ShowBattleUI, null);
        }

        public void DisconnectBattleUI()
        {
            // Makes a repeated disconnect do nothing, so CloseBattleUI is posted only once.
            if (!isConnected)
            {
                return;
            }
            isConnected = false;
            
            App.EventMgr.Post(EventId.CloseBattleUI, null);
        }

        public void OnUpdate()
        {
            if (!isConnected)
            {
                return;
            }

            SyncBattleUIVO();
            App.GUIMgr.UpdateBattleUI();
        }

        void SyncBattleUIVO()
        {
            // 战斗部队
            var e1 = uiProxy.squadsInfo.GetEnumerator();
            while (e1.MoveNext())
            {
                int fighterID = e1.Current.Key;
                Fighter fighter = player.FighterManager.GetFighter(fighterID);
                if (null != fighter)
                {
                    SquadDisplayVO displayVO = e1.Current.Value;
                    displayVO.Set(fighter);
                    displayVO.UpdateUIPos();
                }
                else
                {
                    toRemoveIDS.Add(fighterID);
                }
            }

            for (int i = 0; i < toRemoveIDS.Count; i++)
            {
                uiProxy.squadsInfo.Remove(toRemoveIDS[i]);
            }
            // Emptied here so the building loop starts with an empty list.
            toRemoveIDS.Clear();

            // 战斗建筑
            var e2 = uiProxy.buildingsInfo.GetEnumerator();
            while (e2.MoveNext())
            {
                int fighterID = e2.Current.Key;
                Fighter fighter = player.FighterManager.GetFighter(fighterID);
                if (null != fighter)
                {
                    BuildingDisplayVO displayVO = e2.Current.Value;
                    displayVO.Set(fighter);
                }
                else
                {
                    BuildingDisplayVO displayVO = e2.Current.Value;
                    // A building's display is reset before its entry is dropped. Squads are
                    // dropped without a reset.
                    displayVO.Reset();
                    toRemoveIDS.Add(fighterID);
                }
            }

            for (int i = 0; i < toRemoveIDS.Count; i++)
            {
                uiProxy.buildingsInfo.Remove(toRemoveIDS[i]);
            }

            // Current HP is summed from zero on every sync, over the squads left after removal,
            // using each fighter's live life value.
            uiProxy.attackerTroopsCurHP = 0;
            uiProxy.defenderTroopsCurHP = 0;
            var e3 = uiProxy.squadsInfo.GetEnumerator();
            while (e3.MoveNext())
            {
                int fighterID = e3.Current.Key;
                Fighter fighter = player.FighterManager.GetFighter(fighterID);
                if (null != fighter)
                {
                    if (1 == fighter.Data.FactionID)
                    {
                        // 攻击部队
                        uiProxy.attackerTroopsCurHP += fighter.Info.Attr.Get(FighterAttrType.Life);
                    }
                    else if (FighterType.Troop == fighter.Data.Type)
                    {
                        // 防守部队
                        uiProxy.defenderTroopsCurHP += fighter.Info.Attr.Get(FighterAttrType.Life);
                    }
                }
            }

            // The battle is timed against 180 seconds. After 45.7 seconds, the cast cuts the time
            // to 45, which leaves 135. A value of -1 means the battle has ended or is cheering.
            uiProxy.battleSecondLeft = (!player.IsEnded && !player.IsCheering) ? (180 - (int)player.BattleTime) : (-1);
        }
    }
}

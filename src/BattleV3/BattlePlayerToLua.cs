/*
 * Exposes static entry points for Lua to build a battle's input and forward instructions to the
 * running BattlePlayer. Squads accumulate in the shared static battleInput, so callers clear it
 * with ClearBattleSquadData before adding each squad through AddBattleSquadData. Each added squad
 * becomes a troop fighter whose per-unit attributes sit in Data and whose squad-wide totals and
 * starting position sit in Info.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace BattleV3
{
    public class BattlePlayerToLua
    {
        public static BattleInput battleInput = new BattleInput();

        public static void SetInstruction(List<Instruction> insList)
        {
            if (BattlePlayer.Instance == null) {
                DebugLogger.LogError("Battle player not initialized!", DebuggerType.Common);
                return;
            }

            BattlePlayer.Instance.SetInstruction(insList);
        }

        /// <summary>
        /// Unlike the other two methods, this does not check that BattlePlayer exists.
        /// </summary>
        public static void ClearBattleSquadData()
        {
            battleInput.AttackerList.Clear();
            battleInput.DefenderList.Clear();
        }

        public static void AddBattleSquadData(BattleInputToLua inputData)
        {
            if (BattlePlayer.Instance == null) {
                DebugLogger.LogError("Battle player not initialized!", DebuggerType.Common);
                return;
            }

            FighterAttr unitAttr = new FighterAttr();
            unitAttr.Set(FighterAttrType.Life, inputData.UnitLife);
            unitAttr.Set(FighterAttrType.Attack, inputData.Attack);
            unitAttr.Set(FighterAttrType.Defense, inputData.Defense);
            unitAttr.Set(FighterAttrType.AttackSpeed, inputData.AttackSpeed);
            unitAttr.Set(FighterAttrType.Range, inputData.Range);
            unitAttr.Set(FighterAttrType.MoveSpeed, inputData.MoveSpeed);

            FighterInput fighterInput = new FighterInput();
            fighterInput.Data = new FighterData();
            fighterInput.Data.Type = FighterType.Troop;
            fighterInput.Data.UnitAttr = unitAttr;

            // Squad attributes copy the unit's but scale life by head count: UnitLife 100 with
            // UnitQty 50 gives squad Life 5000.
            FighterAttr squadAttr = unitAttr.Clone();
            squadAttr.Set(FighterAttrType.Life, inputData.UnitLife * inputData.UnitQty);

            fighterInput.Info = new FighterInfo();
            fighterInput.Info.Attr = squadAttr;

            // PosInMarchTeam is one-based: attacker slot 1 gets ID 1 and initial-position index 0,
            // while defender slot 1 gets ID 101 and index 10, so both indices must stay within the
            // BattleConfig arrays.
            if (inputData.Typ == 0) { //attcker
                fighterInput.Data.ID = inputData.PosInMarchTeam;
                fighterInput.Data.FactionID = 1;
                fighterInput.Info.Position = new Vector2(BattleConfig.FighterInitialX[inputData.PosInMarchTeam - 1],
                                                         BattleConfig.FighterInitialY[inputData.PosInMarchTeam - 1]);
                battleInput.AttackerList.Add(fighterInput);
            }
            else { //defender
                fighterInput.Data.ID = 100 + inputData.PosInMarchTeam;
                fighterInput.Data.FactionID = 2;
                fighterInput.Info.Position = new Vector2(BattleConfig.FighterInitialX[inputData.PosInMarchTeam + 9],
                                                         BattleConfig.FighterInitialY[inputData.PosInMarchTeam + 9]);
                
                battleInput.DefenderList.Add(fighterInput);
            }
        }
    }
}

/*
 * Owns the battle's fighters, keyed by id, plus a list of ids in insertion order that every
 * iteration follows. Init adds all attackers and then all defenders, so updates and ForeachFighter
 * visit attackers first. Instructions are routed by SelfID to one fighter; a death instruction
 * removes that fighter, and a wall's death also removes every tower. Removing a fighter disposes
 * it and drops its id from both containers.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace BattleV3
{
    public class FighterManager
    {
        private Dictionary<int, Fighter> fighterDic = new Dictionary<int, Fighter>();
        /// <summary>
        /// Must hold exactly the ids in fighterDic; AddFighter and RemoveFighter change both
        /// together.
        /// </summary>
        private List<int> idSeqList = new List<int>();

        public void Init(BattleInput battleInput)
        {
            for (int i = 0 ; i < battleInput.AttackerList.Count; i++)
            {
                var input = battleInput.AttackerList[i];
                AddFighter(input.Data, input.Info);
            }

            for (int i = 0; i < battleInput.DefenderList.Count; i++)
            {
                var input = battleInput.DefenderList[i];
                AddFighter(input.Data, input.Info);
            }
        }

        public void Dispose()
        {
            // Empties both containers, so a following Init starts with no ids and no duplicate-id
            // errors.
            fighterDic.Clear();
            idSeqList.Clear();
        }

        public void Update(float deltaTime)
        {
            for (int i = 0; i < idSeqList.Count; i++)
            {
                int id = idSeqList[i];
                var fighter = fighterDic[id];
                fighter.Update(deltaTime);
            }
        }

        public void HandleInstruction(Instruction instruction)
        {
            // Instructions for ids never added or already removed are dropped silently.
            if (!fighterDic.ContainsKey(instruction.SelfID)) return;
            var fighter = fighterDic[instruction.SelfID];
            fighter.HandleInstruction(instruction);
            if (instruction is DamageInstruction)
            {
                var damageInstruction = instruction as DamageInstruction;
                var target = GetFighter(damageInstruction.SelfID);
                if (target != null)
                {
                    target.ChangeAttr(damageInstruction.TargetDeltaAttr);
                }
            }
            else if (instruction is DeadInstruction)
            {
                //城墙死移除箭塔
                if (fighter.Data.Type == FighterType.Wall)
                {
                    // Tower ids are collected first because RemoveFighter changes idSeqList, the
                    // list ForeachFighter is walking.
                    List<int> toRemoveIDs = new List<int>();
                    ForeachFighter(obj =>
                    {
                        if (obj.Data.Type == FighterType.Tower)
                        {
                            toRemoveIDs.Add(obj.Data.ID);
                        }
                    });
                    for (int i = 0; i < toRemoveIDs.Count; i++)
                    {
                        int id = toRemoveIDs[i];
                        RemoveFighter(id);
                    }
                }
                RemoveFighter(instruction.SelfID);//在所有判断结束后挪走
            }
        }
        #region 私有的fighter容器管理
        public Fighter GetFighter(int id)
        {
            Fighter fighter = null;
            fighterDic.TryGetValue(id, out fighter);
            return fighter;
        }

        public void AddFighter(FighterData data, FighterInfo info)
        {
            // A duplicate id is logged and ignored; the first fighter with that id stays.
            if (fighterDic.ContainsKey(data.ID))
            {
                DebugLogger.LogError(string.Format("Dulplicated figher id: {0} ", data.ID), DebuggerType.BattleV3);
                return;
            }
            var fighter = new Fighter();
            fighter.Init(data, info);
            fighterDic[data.ID] = fighter;
            idSeqList.Add(data.ID);
        }

        public void RemoveFighter(int id)
        {
            if (!fighterDic.ContainsKey(id))
            {
                // Removing an unknown id logs an error and changes nothing.
                DebugLogger.LogError(string.Format("Doesn't exist figher id: {0} ", id), DebuggerType.BattleV3);
                return;
            }
            var fighter = fighterDic[id];
            fighter.Dispose();

            fighterDic.Remove(id);
            // List.Remove drops the first match; AddFighter keeps ids unique, so it is the only
            // one.
            idSeqList.Remove(id);
        }

        /// <summary>
        /// The method we need by default is lopping according to the sequential of their init from small to big.
        /// </summary>
        /// <param name="action"></param>
        public void ForeachFighter(Action<Fighter> action)
        {
            for (int i = 0; i < idSeqList.Count; i++)
            {
                int id = idSeqList[i];
                action(fighterDic[id]);
            }
        }
        #endregion

    }
}

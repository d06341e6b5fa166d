/*
 * Builds and tears down the defence-team parade. When the defence side is being watched and no
 * battle is playing, the current defence team is compared with the last one seen. If it changed,
 * the old parade is stopped and, for an idle team, a new one is built from its generals.
 * StartDefenceTeamParade puts the generals into a Battle that has only defender groups, runs it
 * through BattleInput, and makes one SquadParade per defender. It then gives the defenders to the
 * UI proxy, adds a trigger collider per squad and posts ShowParadeUI. StopDefenceTeamParade undoes
 * these steps and posts CloseParadeUI. Init must run first, since it sets uiProxy and squadLayout.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using proto_structs;

namespace BattleV3
{
    public class BattleParadeManager
    {
        SquadLayout squadLayout;
        List<SquadParade> squadList = new List<SquadParade>();
        /// <summary>
        /// Last defence team seen by UpdateDefenceParade. It is stored before the idle check, so an
        /// unchanged team returns early even if it got no parade.
        /// </summary>
        MarchTeam cachedTeam;
        BattleUIProxy uiProxy;
        /// <summary>
        /// Parent of every trigger collider, so destroying it removes them all at once.
        /// </summary>
        GameObject paradeColliderContainer;

        public BattleParadeManager()
        {
        }

        public void Init()
        {
            uiProxy = App.ProxyMgr.BattleUIProxy;
            squadLayout = new SquadLayout();
            squadLayout.Init();
        }

        public void Dispose()
        {
            StopDefenceTeamParade();
        }

        public void UpdateDefenceParade()
        {
            if (BattleViewNew.Instance.WatchType == WatchType.Defence && !BattlePlayer.Instance.IsPlaying)
            {
                MarchTeam defenceTeam = App.ProxyMgr.MarchTeamProxy.GetDefenseTeam();

                // An equal team by proto comparison keeps the parade that is already shown.
                if (cachedTeam != null && Utils.CompareProto<MarchTeam>(cachedTeam, defenceTeam))
                {
                    return;
                }

                cachedTeam = defenceTeam;

                // Clears the old squads, triggers and UI data first, so squads from two teams
                // never exist together.
                StopDefenceTeamParade();

                MarchTeam mt = App.ProxyMgr.MarchTeamProxy.GetDefenseTeam();

                if ((null != mt) && MarchTeamProxy.IsTeamInIdle(mt.status))
                {
                    StartDefenceTeamParade(mt);
                }
            }
        }

        void StartDefenceTeamParade(MarchTeam mt)
        {
            proto_structs.Battle battleData = new proto_structs.Battle();

            battleData.defender = new proto_structs.TroopInfo();
            battleData.attacker = new proto_structs.TroopInfo();
            foreach (General g in mt.generalList)
            {
                // Generals with no units get no squad, no UI entry and no trigger.
                if (g.unitQty == 0)
                {
                    continue;
                }

                UnitGroupInfo groupInfo = new UnitGroupInfo();

                groupInfo.hero_name = g.name;
                groupInfo.hero_level = g.level;
                groupInfo.hero_evolve = (uint)g.evolveTimes;
                groupInfo.pos = g.teamPosition;
                groupInfo.unit_level = g.unitLevel;
                groupInfo.unit_name = g.unitType;
                groupInfo.unit_qty = System.Convert.ToInt64(g.unitQty);

                battleData.defender.groups.Add(groupInfo);
            }

            // The attacker stays empty. Only DefenderList is read from the result.
            BattleInput bInput = BattleInput.Create(battleData);
            foreach (FighterInput fInput in bInput.DefenderList)
            {
                SquadParade squad = new SquadParade();
                squad.Init(fInput.Data, fInput.Info, squadLayout);
                squadList.Add(squad);
            }

            // Squads are created before this call, so the UI data and the scene actors describe
            // the same defenders.
            uiProxy.SetParadeData(bInput.DefenderList);

            InitParadeTriggerColliders();

            App.EventMgr.Post(EventId.ShowParadeUI, null);
        }

        void StopDefenceTeamParade()
        {
            DestroyParadeTriggerColliders();

            foreach (SquadParade squad in squadList)
            {
                squad.Dispose();
            }
            squadList.Clear();

            uiProxy.Dispose();

            App.EventMgr.Post(EventId.CloseParadeUI, null);
        }

        public void OnUpdate()
        {
            var e = uiProxy.squadsInfo.GetEnumerator();
            while (e.MoveNext())
            {
                // Runs every frame so each squad's UI label follows its actors.
                e.Current.Value.UpdateUIPos();
            }

            App.GUIMgr.UpdateBattleUI();
        }

        void InitParadeTriggerColliders()
        {
            paradeColliderContainer = new GameObject("ParadeColliderContainer");
            Utils.AddChildAndReset(BattleViewNew.Instance.ActorRoot.gameObject, paradeColliderContainer, false, true);

            foreach (SquadParade squad in squadList)
            {
                GameObject trigger = new GameObject("ParadeUITrigger");
                Utils.AddChildAndReset(paradeColliderContainer, trigger, false, true);

                float posX = 0;
                float posY = 0;
                foreach (ActorParade actor in squad.Actors)
                {
                    posX += actor.transform.localPosition.x;
                    posY += actor.transform.localPosition.y;
                }
                // Places the trigger at the mean local x and y of the squad's actors. For example,
                // actors at x 0 and x 2 give x 1.
                posX /= squad.Actors.Count;
                posY /= squad.Actors.Count;
                trigger.transform.localPosition = new Vector3(posX, posY, 0);

                // The box is 80 units per layout column or row, scaled by 0.0035. For example, 3
                // columns give a width of 240 and a collider width of 0.84.
                float UNIT = 40 * 2;
                float width = UNIT * squadLayout.ColumnBase;
                float height = UNIT * squadLayout.Rows;
                BoxCollider boxCollider = trigger.AddComponent<BoxCollider>();
                boxCollider.size = new Vector3(width * 0.0035f, height * 0.0035f, 0);
            }
        }

        void DestroyParadeTriggerColliders()
        {
            if (null != paradeColliderContainer)
            {
                // DestroyImmediate removes the container and its child triggers in the same frame,
                // before the new parade is built.
                GameObject.DestroyImmediate(paradeColliderContainer);
            }
        }
    }
}

using UnityEngine;

namespace BattleV3
{
    /// <summary>
    /// One figure of a troop squad. It keeps its place in the formation while the squad walks or
    /// retreats to the instruction's destination, steps apart from figures of its squad that come
    /// too close, and while the squad casts it walks up to the nearest figure of the target squad
    /// and uses its skill on it.
    /// </summary>
    public class UnitTroop : UnitAttackAble
    {
        private class TroopAI : UnitAIBase
        {
            public TroopAI(UnitTroop unit) : base(unit)
            {
            }

            public override void Update(float dt)
            {
                UnitTroop unit = mUnit as UnitTroop;
                if (unit != null)
                {
                    unit.Think(dt);
                }
            }
        }

        /// <summary>
        /// Within this distance a figure counts as arrived.
        /// </summary>
        private const float ArriveDistance = 1f;

        private ActorTroop mTroopActor;
        private SpaceInfo.Offset mSlotOffset;
        private UnitBase mTargetUnit;

        public SquadTroop TroopSquad { get { return mSquad as SquadTroop; } }

        /// <summary>
        /// The last step's length as a share of the full move speed (0 when standing).
        /// </summary>
        public float RealSpeedPercent { get; private set; }

        public void Init(SquadTroop squad, UnitConfigData unitData, UnitAttributesData attrData, SpaceInfo pos, int id, int index, float hue)
        {
            mSlotOffset = SpaceInfo.Offset.Segement(squad.Position, pos);
            mTroopActor = SquadImpManager.Instance.ActorMgr.CreateTroopActor(unitData.troopType, unitData.isHuman);
            Init(squad, mTroopActor, new TroopAI(this), unitData, attrData, pos, id);
            mTroopActor.SetTroopUnit(this, hue);
            mTroopActor.SynchPos(pos);
        }

        protected override void RegistSkill()
        {
            for (int i = 0; i < mConfigData.skillDataList.Count; i++)
            {
                mSkillAgent.RegistSkill(this, mConfigData.skillDataList[i]);
            }
        }

        protected override void OnEnterState(UnitState state)
        {
            base.OnEnterState(state);
            if (state == UnitState.Moving)
            {
                PlayAnimation(AnimationType.running, 1f);
            }
        }

        protected override void OnExitState(UnitState state)
        {
            base.OnExitState(state);
            if (state == UnitState.Moving)
            {
                RealSpeedPercent = 0f;
                mTroopActor.OnStopMove();
            }
        }

        private void Think(float dt)
        {
            SquadTroop squad = TroopSquad;
            if (IsDead || squad == null)
            {
                return;
            }

            switch (squad.CurState)
            {
                case FighterState.Moving:
                    if (!squad.FixMovePos.IsInvalid)
                    {
                        WalkTo(SlotAt(squad.FixMovePos), dt);
                    }
                    else if (squad.MoveTarget is SquadTroop)
                    {
                        WalkTo(SlotAt((squad.MoveTarget as SquadTroop).UnitsCenterPos), dt);
                    }
                    break;
                case FighterState.Retreating:
                    if (!squad.RetreatingPos.IsInvalid)
                    {
                        WalkTo(SlotAt(squad.RetreatingPos), dt);
                    }
                    break;
                case FighterState.CastSkill:
                    Fight(squad, dt);
                    break;
                case FighterState.WinCheer:
                case FighterState.WarStartCheer:
                    if (CurState != UnitState.Casting)
                    {
                        SetState(UnitState.Cheering);
                    }
                    break;
                case FighterState.Idle:
                    if (CurState != UnitState.Casting)
                    {
                        SetState(UnitState.Idle);
                    }
                    break;
            }
        }

        private void Fight(SquadTroop squad, float dt)
        {
            if (mTargetUnit == null || mTargetUnit.IsDead)
            {
                mTargetUnit = squad.FindTargetUnit(mPosition);
            }
            if (mTargetUnit == null)
            {
                if (CurState == UnitState.Moving)
                {
                    SetState(UnitState.Idle);
                }
                return;
            }

            float dis = SpaceInfo.Distance(mPosition, mTargetUnit.Position);
            if (dis > Attr.atk_radius)
            {
                // Stops on the edge of its range, so a melee figure ends next to its target.
                SpaceInfo.Offset toTarget = SpaceInfo.Offset.Segement(mPosition, mTargetUnit.Position);
                toTarget.Normalize();
                SpaceInfo edge = mTargetUnit.Position;
                edge.x -= toTarget.x * Attr.atk_radius * 0.9f;
                edge.y -= toTarget.y * Attr.atk_radius * 0.9f;
                WalkTo(edge, dt);
            }
            else if (CanUseSkill)
            {
                AttackTarget(mTargetUnit, SpaceInfo.Invalid);
            }
            else if (CurState == UnitState.Moving)
            {
                SetState(UnitState.Idle);
            }
        }

        private SpaceInfo SlotAt(SpaceInfo center)
        {
            SpaceInfo slot = center;
            slot.AddOffset(mSlotOffset);
            return slot;
        }

        private void WalkTo(SpaceInfo goal, float dt)
        {
            SpaceInfo.Offset toGoal = SpaceInfo.Offset.Segement(mPosition, goal);
            float dist = toGoal.Magnitude();
            float maxStep = Attr.moveSpeed * dt;
            if (dist <= ArriveDistance || maxStep <= 0f)
            {
                if (CurState == UnitState.Moving)
                {
                    SetState(UnitState.Idle);
                }
                return;
            }

            SpaceInfo.Offset step = toGoal;
            step.Normalize();
            step.Mul(Mathf.Min(dist, maxStep));
            step.Add(Separation(maxStep));
            step.Limit(maxStep);

            mPosition.Update(step.x, step.y, true);
            RealSpeedPercent = step.Magnitude() / maxStep;

            SetState(UnitState.Moving);
            mDynamicActor.SynchPos(mPosition);
            mDynamicActor.SynchRotate(mPosition, mPosition.angle, false);
            mTroopActor.OnUnitMove();
        }

        /// <summary>
        /// A push away from every living figure of the squad nearer than the troop's separation
        /// desire, stronger the closer it is.
        /// </summary>
        private SpaceInfo.Offset Separation(float maxStep)
        {
            SpaceInfo.Offset push = SpaceInfo.Offset.ZERO;
            float desire = mConfigData.seperateDesire;
            if (desire <= 0f)
            {
                return push;
            }
            for (int i = 0; i < mSquad.UnitCount; i++)
            {
                UnitBase other = mSquad.GetUnitByIndex(i);
                if (other == null || other == this || other.IsDead)
                {
                    continue;
                }
                SpaceInfo.Offset away = mPosition.GetOffset(other.Position);
                float d = away.Magnitude();
                if (d >= desire || d <= 0f)
                {
                    continue;
                }
                away.Normalize();
                away.Mul((desire - d) / desire * SquadImplementSwitcher.flockSeperateFactor * maxStep);
                push.Add(away);
            }
            return push;
        }
    }
}

namespace BattleV3
{
    /// <summary>
    /// One figure of a troop squad, shown by an ActorTroop; it keeps to its place in the squad's
    /// formation and fights with the skills of its troop type.
    /// </summary>
    public class UnitTroop : UnitAttackAble
    {
        private int mIndex;
        private SpaceInfo.Offset mSlotOffset;
        private float mRealSpeedPercent;

        public SquadTroop TroopSquad
        {
            get { return mSquad as SquadTroop; }
        }

        /// <summary>
        /// How fast the figure moved in the last frame, as a share of its move speed.
        /// </summary>
        public float RealSpeedPercent
        {
            get { return mRealSpeedPercent; }
        }

        public void Init(SquadBase squad, UnitConfigData unitData, UnitAttributesData attrData, SpaceInfo pos, int id, int index, float hue)
        {
            mIndex = index;
            mSlotOffset = SpaceInfo.Offset.Segement(squad.Position, pos);
            ActorTroop actor = SquadImpManager.Instance.ActorMgr.CreateTroopActor(unitData.troopType, unitData.isHuman);
            Init(squad, actor, new UnitAIBase(this), unitData, attrData, pos, id);
            actor.SetTroopUnit(this, hue);
            actor.SynchPos(pos);
        }

        protected override void RegistSkill()
        {
            mSkillAgent.Init(this);
            foreach (SkillConfigData skill in mConfigData.skillDataList)
            {
                mSkillAgent.AddSkill(skill);
            }
        }

        /// <summary>
        /// Walks towards the figure's place in the formation around the squad's position, at the
        /// squad's move speed (logic units a second).
        /// </summary>
        public void FollowFormation(float dt)
        {
            // The place is kept as the offset from the squad found at Init: SquadLayout caches one
            // squad's (jittered) places at a time, and a squad that lost figures has fewer places
            // than this figure's index.
            SpaceInfo slot = mSquad.Position;
            slot.AddOffset(mSlotOffset);
            float dx = slot.x - mPosition.x;
            float dy = slot.y - mPosition.y;
            float dist = (float)System.Math.Sqrt(dx * dx + dy * dy);
            float step = mAttr.moveSpeed * dt;
            var actor = mDynamicActor as ActorTroop;
            if (dist < 1f || step <= 0f)
            {
                mRealSpeedPercent = 0f;
                if (CurState == UnitState.Moving)
                {
                    SetState(UnitState.Idle);
                    if (actor != null)
                    {
                        actor.OnStopMove();
                    }
                }
                return;
            }
            float move = System.Math.Min(step, dist);
            mPosition.x += dx / dist * move;
            mPosition.y += dy / dist * move;
            mPosition.angle = SpaceInfo.AngleFromOffset(dx, dy);
            mRealSpeedPercent = move / step;
            mDynamicActor.SynchPos(mPosition);
            if (CurState != UnitState.Moving && CurState != UnitState.Casting)
            {
                SetState(UnitState.Moving);
                PlayAnimation(AnimationType.running, 1f);
            }
            if (actor != null)
            {
                actor.OnUnitMove();
            }
        }
    }
}

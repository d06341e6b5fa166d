/*
 * Runs a troop squad of many UnitTroop units that share one attribute object. Init reads per-unit
 * life and shared combat attributes, builds one unit config for the troop type, and spawns units
 * at SquadLayout slots. Move and retreat instructions record their targets when the state is
 * entered, and those targets are cleared on exit. When attributes change, the shared values are
 * rewritten, and if squad life changes the most-damaged units are killed until the alive count
 * fits the displayed count. The centre of living units is computed lazily, at most once per
 * update.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BattleV3
{
	public class SquadTroop : SquadAttackAble
    {
		/// <summary>
		/// MoveTarget clears this as soon as the target squad is dead, so callers never get a dead
		/// target back.
		/// </summary>
		protected SquadBase mMoveTarget;
		protected SpaceInfo mRetreatingPos = SpaceInfo.Invalid;
		protected SpaceInfo mUnitsCenterPos = SpaceInfo.Invalid;
		protected SpaceInfo mFixMovePosition = SpaceInfo.Invalid; // 移动目标点
		/// <summary>
		/// Passed to every unit at Init and rewritten in place by OnAttrChange.
		/// </summary>
		protected UnitAttributesData mUnitShareAttr = new UnitAttributesData();
        protected float mHp = 0;
        /// <summary>
        /// Life of a single unit; OnHpChange divides squad life by it to get a unit count.
        /// </summary>
        protected float mUnitHp = 0;
        /// <summary>
        /// Reset at the start of each OnUpdate, so UnitsCenterPos recomputes at most once per
        /// frame.
        /// </summary>
        private bool mHasUpdateCenterPos = false;

        public SquadTroop() : base()
        {
        }

        public SpaceInfo FixMovePos { get { return mFixMovePosition; } }
        public SquadBase MoveTarget
        {
            get
            {
                if (mMoveTarget != null && mMoveTarget.IsDead)
                {
                    mMoveTarget = null;
                }

                return mMoveTarget;
            }
        }

        public SpaceInfo RetreatingPos { get { return mRetreatingPos; } }
		public string TroopType { get; private set; }

		/// <summary>
		/// Retreating counts as moving as well.
		/// </summary>
		public bool IsMoving { get { return (CurState == FighterState.Moving || FighterState.Retreating == CurState); } }
		public bool IsAttacking { get { return (FighterState.CastSkill == CurState); } }

        public override void Init(FighterData data, FighterInfo info)
		{
            // mUnitHp and TroopType are set before base.Init registers the squad with the manager.
            mUnitHp = data.UnitAttr.Get(FighterAttrType.Life);
            TroopType = data.TroopType;
			base.Init(data, info);
			
			mUnitShareAttr.moveSpeed = info.Attr.Get(FighterAttrType.MoveSpeed);
			mUnitShareAttr.atk_radius = info.Attr.Get(FighterAttrType.Range);
			mUnitShareAttr.atk_speed = info.Attr.Get(FighterAttrType.AttackSpeed);            
            mHp = info.Attr.Get(FighterAttrType.Life);

            UnitConfigData unitData = GetUnitConfigData(data.TroopType, data.IsHuman, info);

            float hue = BattleUtil.SquadHUE((1 == data.FactionID));
			SquadLayout squadLayout = SquadImpManager.Instance.SquadLayout;
			// The unit count comes from the layout thresholds, so it ranges from 1 to
			// SquadUnitCount.
			int unitCount = SquadImpManager.Instance.SquadLayout.UnitNumeric2LogicNumber(data.TroopQuantity);
			SpaceInfo startPosition = this.Position;
			for (int i = 0; i < unitCount; i++)
			{
                UnitTroop unit = new UnitTroop();
                Vector2 targetPosition = squadLayout.GetUnitPos(this.Id, unitCount, i, this.Position.angle, this.Position.x, this.Position.y, data.IsHuman);
				startPosition.x = targetPosition.x;
				startPosition.y = targetPosition.y;
                // Each unit starts at its own layout slot with the squad's facing angle. Its id is
                // Id·1000+i+1, and its hue depends on the faction.
                unit.Init(this, unitData, mUnitShareAttr, startPosition, GetUnitIdByIndex(i), i, hue);
                unit.OnInitFinish();

                mUnits.Add(unit);
			}
		}

		public override void OnStateExit(FighterState state)
		{
			base.OnStateExit(state);
			// Leaving Moving clears both the target squad and the fixed destination; leaving
			// Retreating clears the retreat point. This keeps old targets from carrying over into
			// later states.
			if (state == FighterState.Moving)
			{
				mMoveTarget = null;
                mFixMovePosition = SpaceInfo.Invalid;
			}
			else if (state == FighterState.Retreating)
			{
				mRetreatingPos = SpaceInfo.Invalid;
			}
		}

		public override void OnStateEnter(Instruction ins)
		{
			base.OnStateEnter(ins);
			if (CurState == FighterState.Moving)
			{
				// Entering Moving or Retreating expects a MoveInstruction. Moving records both the
				// target squad, looked up by TargetID, and the destination point.
				MoveInstruction insDeep = ins as MoveInstruction;
				mMoveTarget = SquadImpManager.Instance.GetSquad(insDeep.TargetID);
                mFixMovePosition.x = insDeep.Destination.x;
                mFixMovePosition.y = insDeep.Destination.y;
			}
			else if (CurState == FighterState.Retreating)
			{
				MoveInstruction insDeep = ins as MoveInstruction;
				mRetreatingPos.x = insDeep.Destination.x;
				mRetreatingPos.y = insDeep.Destination.y;
			}
		}

		public override void OnAttrChange(FighterAttr attr)
		{
			mUnitShareAttr.moveSpeed = attr.Get(FighterAttrType.MoveSpeed);
			mUnitShareAttr.atk_radius = attr.Get(FighterAttrType.Range);
			mUnitShareAttr.atk_speed = attr.Get(FighterAttrType.AttackSpeed);

            float hp = attr.Get(FighterAttrType.Life);
            // Reacts only to a change in Life; an equal value skips the unit-count check.
            if (hp != mHp)
            {
                this.mHp = hp;
                OnHpChange();
            }
		}

        public override void OnUpdate(float dt)
        {
            // Clears the centre cache before the units move in base.OnUpdate.
            mHasUpdateCenterPos = false;
            base.OnUpdate(dt);
        }

        private UnitConfigData GetUnitConfigData(string troopType, bool isHuman, FighterInfo info)
        {
            UnitConfigData unitData = new UnitConfigData();
            unitData.troopType = troopType;
            unitData.isHuman = isHuman;

            unitData.skillDataList = new List<SkillConfigData>();

            EffectData effData = new EffectData();
            effData.type = EffectData.EffectType.INSTANT_DAMAGE;

            // Every type gets a separation value and one single-target skill whose cooldown is the
            // AttackSpeed attribute. The three melee types deal the instant-damage effect
            // directly, while archer fires a missile that carries it. Any other troop type throws
            // NotSupportedException.
            switch (troopType)
            {
                case "infantry":
                    unitData.seperateDesire = 65;
                    SkillConfigData cbc = new SkillConfigData();
                    // performTime is about 0.857.
                    cbc.performTime = 120f / 140f;
                    cbc.targetType = SkillConfigData.TargetType.SINGLE_UNIT;
                    cbc.cooldownTime = info.Attr.Get(FighterAttrType.AttackSpeed);
                    cbc.isNeedFace = true;
                    cbc.effectDataList.Add(effData);
                    unitData.skillDataList.Add(cbc);
                    break;
                case "pikeman":
                    unitData.seperateDesire = 60;
                    SkillConfigData cbc2 = new SkillConfigData();
                    // performTime is about 0.714.
                    cbc2.performTime = 100f / 280f * 2f;
                    cbc2.targetType = SkillConfigData.TargetType.SINGLE_UNIT;
                    cbc2.cooldownTime = info.Attr.Get(FighterAttrType.AttackSpeed);
                    cbc2.isNeedFace = true;
                    cbc2.effectDataList.Add(effData);
                    unitData.skillDataList.Add(cbc2);
                    break;
                case "cavalry":
                    unitData.seperateDesire = 75;
                    SkillConfigData cbc3 = new SkillConfigData();
                    cbc3.performTime = 100f / 280f * 2f;
                    cbc3.targetType = SkillConfigData.TargetType.SINGLE_UNIT;
                    cbc3.cooldownTime = info.Attr.Get(FighterAttrType.AttackSpeed);
                    cbc3.isNeedFace = true;
                    cbc3.effectDataList.Add(effData);
                    unitData.skillDataList.Add(cbc3);
                    break;
                case "archer":
                    unitData.seperateDesire = 55;
                    SkillConfigData cbc4 = new SkillConfigData();
                    // performTime is about 0.571 and recoverTime about 0.333.
                    cbc4.performTime = 60f / 105f;
                    cbc4.targetType = SkillConfigData.TargetType.SINGLE_UNIT;
                    cbc4.recoverTime = 35f/105f;
                    cbc4.cooldownTime = info.Attr.Get(FighterAttrType.AttackSpeed);
                    cbc4.isNeedFace = true;
                    EffectData effData2 = new EffectData();
                    effData2.type = EffectData.EffectType.CREATE_MISSLE;
                    MissileConfigData misData = new MissileConfigData();
                    // Humans use Arrow with height factor 0.08 and scale 0.3; others use
                    // PosionBubble with 0.25 and 0.4.
                    misData.missileActorType = isHuman ? MissileConfigData.MissileActorType.Arrow : MissileConfigData.MissileActorType.PosionBubble;
                    misData.heightFactor = isHuman ? 0.08f : 0.25f;
                    misData.speed = SquadImplementSwitcher.arrowSpeed;
                    misData.scale =  isHuman? new Vector3(0.3f, 0.3f, 0.3f) : new Vector3(0.4f, 0.4f, 0.4f);
                    misData.initZ = 30f;
                    // The missile carries the same INSTANT_DAMAGE EffectData object that was
                    // created before the switch.
                    misData.effectData = effData;
                    effData2.data = misData;
                    cbc4.effectDataList.Add(effData2);
                    unitData.skillDataList.Add(cbc4);
                    break;
                default:
                    throw new System.NotSupportedException(troopType);
            }

            return unitData;
        }

        private void UpdateUnitsCenterPos()
        {
            // Positions of living units are accumulated, then divided by the living count to give
            // their average.
            mUnitsCenterPos.Reset();
            int count = 0;
            for (int i = 0; i < mUnits.Count; i++)
            {
                UnitBase unit = mUnits[i];
                if (unit.IsDead)
                    continue;

                count++;
                mUnitsCenterPos.Update(unit.Position, false);
            }

            mUnitsCenterPos.x /= count;
            mUnitsCenterPos.y /= count;
            mHasUpdateCenterPos = true;
        }

        public virtual SpaceInfo UnitsCenterPos
        {
            get
            {
                if (!mHasUpdateCenterPos)
                {
                    UpdateUnitsCenterPos();
                }
                return mUnitsCenterPos;
            }
        }

        protected void OnHpChange()
        {
            // Example: mHp 450 and mUnitHp 100 give 4 by truncation. The thresholds with n=4 then
            // map 4 to 1 displayed unit. If 3 units are alive, 2 are killed.
            int displayUnitCount = (int)(mHp / mUnitHp);
            displayUnitCount = SquadImpManager.Instance.SquadLayout.UnitNumeric2LogicNumber(displayUnitCount);
            int aliveCount = AliveUnitCount;
            if (aliveCount <= displayUnitCount)
                return;
            // Only removes units; a rise in life never adds any back.
            for (int iter = 0; iter < aliveCount - displayUnitCount; iter++ )
            {
                KillOneUnit();
            }

            RemoveDeadUnits();
        }

        protected void KillOneUnit()
        {
            // Picks the living unit with the highest DamageCount; because the comparison is
            // strict, ties go to the lowest index.
            int maxIndex = -1;
            int maxCount = -1;
            for (int iter = 0; iter < mUnits.Count; iter++)
            {
                UnitBase unit = mUnits[iter];
                if (unit.IsDead)
                    continue;

                if (unit.DamageCount > maxCount)
                {
                    maxIndex = iter;
                    maxCount = unit.DamageCount;
                }
            }

            // The loop in OnHpChange only calls this while more units are alive than displayed, so
            // a living unit should be found.
            Utils.Assert(maxIndex >= 0, "");
            mUnits[maxIndex].Die();
        }
    }
}

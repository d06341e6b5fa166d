/*
 * Holds a battle unit's shared data and runs a small state machine that subclasses extend through
 * the enter and exit hooks. Init only stores references. OnInitFinish then moves the unit from
 * Null to Idle. SetState ignores a switch to the current state; otherwise it calls the exit hook
 * for the old state before the enter hook for the new one. Entering Dead tells the actor to die.
 * Hits and attackers are counted in ushort fields that callers raise and lower.
 */
using System.Xml.Serialization;

namespace BattleV3
{
    public abstract class UnitBase : IEffectTarget
    {
        public enum UnitState
        {
            Null = 0,
            Idle,
            Moving,
            Casting,
            Cheering,
            Dead
        }
        /// <summary>
        /// Starts as Null, so the first SetState(Idle) exits Null and then enters Idle.
        /// </summary>
        private UnitState mCurState = UnitState.Null;

        protected ActorBase btx;

        protected SquadBase mSquad;

        protected UnitConfigData mConfigData;
        protected UnitAttributesData mAttr;

        private int mId;

        /// <summary>
        /// These are ushort, so in unchecked code decrementing at 0 gives 65535.
        /// </summary>
        private ushort mAttackerCount = 0;
        private ushort mDamageCount = 0;

        protected SpaceInfo mPosition;

        #region accessor

        public int Id { get { return mId; } }

        protected UnitState CurState { get { return mCurState; } }
        public SquadBase Squad { get { return mSquad; } }

        public SpaceInfo Position { get { return mPosition; } }

        public UnitConfigData ConfigData { get { return mConfigData; } }
        public UnitAttributesData Attr { get { return mAttr; } }

        public int DamageCount { get { return mDamageCount; } }

        /// <summary>
        /// Private: only OnHit raises this count, while any caller may lower it.
        /// </summary>
        void IncDamageCount() { mDamageCount++; }
        public void DecDamageCount() { mDamageCount--; }

        public int AttackerCount { get { return mAttackerCount; } }

        public virtual void IncAttackerCount() { mAttackerCount++; }

        public virtual void DecAttackerCount() { mAttackerCount--; }

        #endregion

        public void Init(SquadBase squad, ActorBase actor, UnitConfigData unitData, UnitAttributesData attrData, SpaceInfo pos, int id)
        {
            mSquad = squad;
            btx = actor;
            mConfigData = unitData;
            mAttr = attrData;
            mId = id;
            mPosition = pos;
        }

        public virtual void OnInitFinish()
        {
            SetState(UnitState.Idle);
        }

        public virtual void Update(float dt)
        {
            btx.DoUpdate(dt);
        }

        public virtual void PlayAnimation(AnimationType aniType, float speedPercent = 1.0f)
        {
        }

        protected void SetState(UnitState state)
        {
            // Repeating the current state calls no hooks, so calling SetState(Idle) while Idle
            // does not replay the idle animation.
            if (CurState == state)
                return;

            OnExitState(CurState);
            mCurState = state;
            OnEnterState(CurState);
        }

        protected virtual void OnExitState(UnitState state) { }

        protected virtual void OnEnterState(UnitState state)
        {
            if (UnitState.Dead == state)
            {
                btx.Die();
            }
            else if (UnitState.Idle == state)
            {
                PlayAnimation(AnimationType.idle, 1.0f);
            }
        }

        public void OnHit(EffectData.EffectType hitType, SpaceInfo hitPos, float posZ)
        {
            // The hit is counted before it is passed to the actor.
            IncDamageCount();

            btx.OnHit(hitType, hitPos, posZ);
        }

        public void OnRestoreFromForwarding()
        {
            btx.OnRestoreFromForwarding();
        }

        public virtual void Die()
        {
            // Because this goes through SetState, a second call to Die does not call btx.Die
            // again.
            SetState(UnitState.Dead);
        }

        public virtual void Destroy()
        {
            btx.Destroy();
        }

        public virtual bool IsDead { get { return UnitState.Dead == CurState; } }
    }
}

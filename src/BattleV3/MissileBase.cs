/*
 * Base logic for a missile. It holds the start and target positions, the current, initial and
 * target heights, the config and an ActorMissile visual taken from the missile manager. The
 * constructor and OnUse set the target, start position and config, then clear HasHit. Update
 * refreshes the target position each frame when no explicit hit position was given, then calls the
 * subclass's Move. The protected helpers serve subclasses: SyncPos pushes position and height to
 * the actor, and OnHit applies the hit to the target once. OnRecycle hides the actor and drops the
 * target for pooling, while OnDestroy cleans up the actor and returns it to the manager.
 */
using UnityEngine;
using System;

namespace BattleV3
{
    public abstract class MissileBase
    {
        protected MissileConfigData mConfigData;

        protected SpaceInfo mInitPos = SpaceInfo.Invalid;
        protected SpaceInfo mTargetPos = SpaceInfo.Invalid;

        private ActorMissile mActor;

        /// <summary>
        /// Held weakly so an in-flight missile does not keep its target alive; it is checked with
        /// IsAlive before use, and it is null after OnRecycle.
        /// </summary>
        private WeakReference mTarget;
        protected SpaceInfo mPos;
        protected float mZ;
        protected float mInitZ;
        protected float mTargetZ;

        /// <summary>
        /// True when no explicit hit position was supplied, so the missile follows the target's
        /// current position.
        /// </summary>
        private bool mUseTargetPos;

        MissileConfigData.MissileActorType actorType;
        public MissileConfigData.MissileActorType ActorType
        {
            get
            {
                return actorType;
            }
        }
        public abstract MissileConfigData.MissileType Type
        {
            get;
        }

        public bool HasHit
        {
            get;
            private set;
        }

        /// <summary>
        /// Current logic position
        /// </summary>
        public SpaceInfo CurPos
        {
            get { return mPos; }
        }

        public SpaceInfo TargetPos { get { return mTargetPos; } }

        public float CurZ
        {
            get { return mZ; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="configData">missile config data</param>
        /// <param name="initPos">initial logic position</param>
        /// <param name="target">if can find target, the value shuold be assigned.  If not indicated, it is a null value</param>
        /// <param name="hitPos">target position</param>
        public MissileBase(MissileConfigData configData, SpaceInfo initPos, IEffectTarget target, SpaceInfo hitPos, float targetZ)
        {

            actorType = configData.missileActorType;
            
            //从技能里拿到射击点,否则拿到目标的
            SetTarget(target, hitPos, targetZ);
            // The actor is created below, after SetConfigData, because its Init reads
            // mConfigData.scale.
            SetInitPos(initPos);
            SetConfigData(configData);

            mActor = SquadImpManager.Instance.MissileMgr.CreateMissileActor(configData.PrefabName);
            mActor.Init(this, mConfigData.scale);

            HasHit = false;
        }

        /// <summary>
        /// Set target reference
        /// </summary>
        /// <param name="target"></param>
        /// <param name="hitPos"></param>
        private void SetTarget(IEffectTarget target, SpaceInfo hitPos, float targetZ)
        {
            mTarget = new WeakReference(target);
            mTargetZ = targetZ;
            // With an invalid hitPos the start target is target.Position, so target must be
            // non-null in that case; with a valid hitPos the missile aims at that fixed point.
            if (hitPos.IsInvalid)
            {
                mUseTargetPos = true;
                mTargetPos = target.Position;
            }
            else
            {
                mUseTargetPos = false;
                mTargetPos = hitPos;
            }
        }

        /// <summary>
        /// Set initial position
        /// </summary>
        /// <param name="initPos"></param>
        private void SetInitPos(SpaceInfo initPos)
        {
            mPos = mInitPos = initPos;
        }

        /// <summary>
        /// Set missile config data
        /// </summary>
        /// <param name="configData"></param>
        private void SetConfigData(MissileConfigData configData)
        {
            // Both the current and the initial height start at the config's initZ.
            mZ = mInitZ = configData.initZ;
            mConfigData = configData;
        }

        /// <summary>
        /// Update per frame
        /// </summary>
        /// <param name="dt"></param>
        public void Update(float dt)
        {
            if (HasHit)
            {
                return;
            }

            // When the target has been collected or is dead, mTargetPos keeps its last known
            // position.
            if (mUseTargetPos && null != mTarget)
            {
                if (mTarget.IsAlive)
                {
                    IEffectTarget t = mTarget.Target as IEffectTarget;
                    if (!t.IsDead)
                    {
                        mTargetPos = t.Position;
                    }
                }
            }

            Move(dt);
        }

        protected virtual void Move(float dt)
        {
        }

        protected void SyncPos()
        {
            mActor.SynchPos(mPos, mZ);
        }

        /// <summary>
        /// Things might be done when reach the target
        /// </summary>
        protected void OnHit()
        {
            if (HasHit)
            {
                return;
            }
            // HasHit is set before the target is checked, so a missile whose target has died or
            // been collected still counts as hit, and the manager recycles it.
            HasHit = true;
            if (null != mTarget && mTarget.IsAlive)
            {
                IEffectTarget t = mTarget.Target as IEffectTarget;
                if (t.IsDead)
                {
                    return;
                }
                // A missile following its target lands at the target's current position; one given
                // a fixed hitPos lands there.
                SpaceInfo hitPos = mUseTargetPos ? t.Position : mTargetPos;

                // The hit is reported as CREATE_MISSLE at the stored target height.
                t.OnHit(EffectData.EffectType.CREATE_MISSLE, hitPos, mTargetZ);
            }

        }

        public void OnUse(MissileConfigData configData,
                             IEffectTarget target, SpaceInfo initPos,
                             SpaceInfo hitPos, float targetZ)
        {
            // Shows the actor again after OnRecycle hid it.
            mActor.SetActive(true);
            SetConfigData(configData);
            SetTarget(target, hitPos, targetZ);
            SetInitPos(initPos);
            HasHit = false;
        }

        public void OnRecycle()
        {
            mActor.SetActive(false);
            // Releases the target so the pooled missile no longer refers to it; Update's null
            // check then skips tracking.
            mTarget = null;
        }

        public void OnDestroy()
        {
            // Cleans up the actor first, then returns it to the pool under the config's prefab
            // name.
            mActor.CleanUp();
            SquadImpManager.Instance.MissileMgr.DestroyMissileActor(
                mConfigData.PrefabName, mActor);
        }
    }
}

/*
 * Drives a troop's on-screen actor. It attaches a role model under its "role_root" child, tints
 * the role's sprites, and sets up a hit effect plus, for cavalry only, a dust effect whose
 * rotation follows the actor's facing. AddRole must run before SetTroopUnit, because the tinting
 * walks mRole's children and the effects are looked up under the effect root that AddRole finds.
 * There are two removal paths. Destroy hands the actor to the actor manager at once. Die plays the
 * dead animation and arms a one-second countdown that DoUpdate advances until DoDestroy runs.
 * CleanUp clears the pending flag and turns the effect root back on after either path switched it
 * off.
 */
using UnityEngine;
using System;

namespace BattleV3
{
    public class ActorTroop : ActorDynamic
    {
        public GameObject mEffectRoot;
        private Transform mRole;
        public SpriteRenderer[] mBodyRenders;

        /// <summary>
        /// Held weakly so this actor does not keep the unit alive; OnUnitMove checks IsAlive before
        /// reading it.
        /// </summary>
        private WeakReference mUnitRef;

        private EffectPlaySingle mOnHitEffect;
        private EffectPlaySingle mDustEffect;

        /// <summary>
        /// Set once a delayed destroy is armed; while set, Destroy and DoDelayedDestroy do nothing,
        /// until CleanUp clears it.
        /// </summary>
        private bool mWillBeDestroyed;
        /// <summary>
        /// Seconds left before the delayed destroy; UpdateDelayedDestroy counts it down.
        /// </summary>
        private float mDelayTime;

        public bool HasAddRole { get { return null != mRole; } }

        public void AddRole(GameObject role)
        {
            GameObject roleRoot = Utils.FindChild(gameObject, "role_root");
            mEffectRoot = Utils.FindChild(gameObject, "effect_root");

            TroopActorRoleInfo roleInfo = role.GetComponent<TroopActorRoleInfo>();
            mRole = role.transform;
            mBodyRenders = roleInfo.bodyRenders;

            // GameObject.Destroy only takes effect at the end of the frame, so roleInfo.animator
            // can still be read by the Init call below.
            GameObject.Destroy(roleInfo);
            Utils.AddChildAndReset(roleRoot, role, false, false);
            Init(roleInfo.animator.transform);
        }

        public void SetTroopUnit(UnitTroop unit, float HUE)
        {
            mUnitRef = new WeakReference(unit);
            
            // Only direct children of the role receive the colour derived from the hue; deeper
            // descendants are left as they are.
            int childCount = mRole.childCount;
            Color color = BattleUtil.GetTroopColorByHue(HUE);
            for (int i = 0; i < childCount; ++i)
            {
                Transform child = mRole.GetChild(i);
                SpriteRenderer spriteRander = child.GetComponent<SpriteRenderer>();
                spriteRander.color = color;
            }

            Animator onHit = Utils.FindChild(mEffectRoot, "on_hit").GetComponent<Animator>();
            mOnHitEffect = new EffectPlaySingle();
            // The hit effect takes the view's standard rotation rather than the troop's own.
            onHit.transform.rotation = BattleViewNew.Instance.StandardRotate.rotation;
            mOnHitEffect.Init(onHit, "spread");

            // Only cavalry squads get a dust effect; for others mDustEffect stays null, which
            // OnRotateChange, OnUnitMove and OnStopMove each check.
            if (unit.TroopSquad.TroopType == "cavalry")
            {
                Animator dust = Utils.FindChild(mEffectRoot, "cavalry_dust").GetComponent<Animator>();
                mDustEffect = new EffectPlaySingle();
                mDustEffect.Init(dust, "dust");
            }
        }

        public override void OnHit(EffectData.EffectType hitType, SpaceInfo hitPos, float z = 0)
        {
            base.OnHit(hitType, hitPos, z);

            // An invalid SpaceInfo leaves the effect at its place under the effect root;
            // EffectPlaySingle ignores this call if the previous hit effect is still playing.
            mOnHitEffect.Play(SpaceInfo.Invalid, 0);
        }

        public override void DoUpdate(float dt)
        {
            base.DoUpdate(dt);

            UpdateDelayedDestroy(dt);
        }

        protected override void OnRotateChange(float aspect2d)
        {
            if (null != mDustEffect)
            {
                // Adding pi to the 2D facing angle (in radians) turns the dust to face the
                // opposite way, and the result is converted to degrees for the Z axis; for
                // example, a facing of 0 gives 180 degrees.
                mDustEffect.SetRotation(Quaternion.Euler(0f, 0f, (aspect2d + Mathf.PI) * Mathf.Rad2Deg));
            }
        }

        /// <summary>
        /// Destroy a troops immediate without dying animation
        /// </summary>
        public override void Destroy()
        {
            // A troop already counting down from Die ignores this call and is removed by
            // UpdateDelayedDestroy instead.
            if (mWillBeDestroyed)
            {
                return;
            }

            mEffectRoot.SetActive(false);
            DoDestroy();
        }

        public void OnUnitMove()
        {
            // Nothing happens for non-cavalry troops or once the unit has been collected.
            if (null == mDustEffect || null == mUnitRef || !mUnitRef.IsAlive)
            {
                return;
            }

            UnitTroop ut = mUnitRef.Target as UnitTroop;
            // Dust shows only while the squad is in the Moving state at 60% real speed or more; a
            // value of 0.59, for example, stops it.
            if (ut.Squad.CurState != FighterState.Moving || ut.RealSpeedPercent < 0.6f)
            {
                mDustEffect.Stop();
                return;
            }

            // EffectPlaySingle.Play returns at once while the dust is already running, so repeated
            // move calls keep a single animation going.
            mDustEffect.Play(SpaceInfo.Invalid, 0f, UnityEngine.Random.Range(0f, 1f));
        }

        public void OnStopMove()
        {
            if (null == mDustEffect)
            {
                return;
            }

            mDustEffect.Stop();
        }

        private void DoDestroy()
        {
            SquadImpManager.Instance.ActorMgr.DestroyBattleActor(this);
        }

        /// <summary>
        /// Marks the actor, registers it on the actor manager's delayed list and stores the delay;
        /// later calls while it is pending are ignored, so the first delay wins.
        /// </summary>
        protected void DoDelayedDestroy(float delayTime)
        {
            if (mWillBeDestroyed)
            {
                return;
            }

            mWillBeDestroyed = true;
            SquadImpManager.Instance.ActorMgr.AddDelayedDestroyActor(this);
            mDelayTime = delayTime;
        }

        protected void UpdateDelayedDestroy(float dt)
        {
            if (!mWillBeDestroyed)
            {
                return;
            }

            // For a delay of 1 with frames of dt 0.4, the timer reads 0.6, then 0.2, then -0.2, so
            // destruction happens on the third frame, since it needs a value strictly below zero.
            mDelayTime -= dt;
            if (mDelayTime < 0)
            {
                DoDestroy();
            }
        }

        /// <summary>
        /// Called when die animation is played
        /// </summary>
        public override void Die()
        {
            // The integer overload of Random.Range excludes its maximum, so only orientation
            // values 0 through 6 are chosen.
            mOrient = (Orientation)UnityEngine.Random.Range(0, 7);
            // A random tilt in radians between the negative constant and QUARTER_PI, stored in
            // degrees for DoSetRotate.
            mRotateZ = UnityEngine.Random.Range(-0.3926991f, QUARTER_PI) * Mathf.Rad2Deg;
            DoSetRotate();

            PlayAnimation(AnimationType.dead, 1f);
            // The one-second delay gives the dead animation time to show before
            // UpdateDelayedDestroy removes the actor.
            DoDelayedDestroy(1f);
            mEffectRoot.SetActive(false);
        }

        public override void CleanUp()
        {
            base.CleanUp();
            // Clearing the flag lets Destroy and DoDelayedDestroy act again on this actor.
            mWillBeDestroyed = false;
            mEffectRoot.SetActive(true);
            mOnHitEffect.OnDestroy();
            if (mDustEffect != null)
            {
                mDustEffect.OnDestroy();
            }
        }

    }
}

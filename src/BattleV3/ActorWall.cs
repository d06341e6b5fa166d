/*
 * Drives a wall actor's hit effects. SetWallUnit must run first, because it builds the melee and
 * ranged effect players that OnHit uses; OnHit then picks one by effect type. Melee hits are
 * throttled by a BattleTimer that DoUpdate advances each frame, while missile hits play on every
 * call. Destroy runs the base cleanup and then removes the game object immediately.
 */
using System;
using UnityEngine;

namespace BattleV3
{
	public class ActorWall : ActorBase
	{
        static float[] smokePercents = { 0.8f, 0.6f, 0.4f };
        static string[] smokePrefabs = { "wall_smeech1", "wall_smeech2", "wall_smeech3" };

        /// <summary>
        /// Weak reference, so keeping the wall unit here does not stop it from being collected.
        /// </summary>
        private System.WeakReference mUnitRef;

        // melee effect
        private EffectPlayMultiple meleeHitedEffects;
        // remote effect
        private EffectPlayMultiple rangeHitedEffects;

        private BattleTimer mMeleeHitCooldown;

        public void SetWallUnit(UnitWall wall)
        {
            mUnitRef = new WeakReference(wall);
            meleeHitedEffects = new EffectPlayMultiple();
            meleeHitedEffects.Init(gameObject, "wall_on_smash", "on_smash", 5, Vector3.one);

            rangeHitedEffects = new EffectPlayMultiple();
            rangeHitedEffects.Init(gameObject, "on_hit", "spread", 5, new Vector3(0.26f, 0.26f, 0.26f));
        }

        public override void OnHit(EffectData.EffectType hitType, SpaceInfo hitPos, float z = 0)
        {
            base.OnHit(hitType, hitPos, z);
            if (hitType == EffectData.EffectType.INSTANT_DAMAGE)
            {
                // The first melee hit creates the 0.4 timer and plays at once. Later hits play
                // only once the accumulated dt reaches 0.4, and then reset it. For example, hits
                // at 0, 0.2 and 0.5 play at 0 and 0.5 only.
                if (mMeleeHitCooldown == null)
                {
                    mMeleeHitCooldown = new BattleTimer(0.4f);
                    meleeHitedEffects.Play(hitPos, z);
                }
                else if (mMeleeHitCooldown.HasReach())
                {
                    meleeHitedEffects.Play(hitPos, z);
                    mMeleeHitCooldown.Reset();
                }
            }
            else if (hitType == EffectData.EffectType.CREATE_MISSLE)
            {
                // Missile hits have no cooldown.
                rangeHitedEffects.Play(hitPos, z);
            }
        }

        public override void OnRestoreFromForwarding()
        {
            base.OnRestoreFromForwarding();
        }

        public override void DoUpdate(float dt)
        {
            base.DoUpdate(dt);
            if (mMeleeHitCooldown != null)
                mMeleeHitCooldown.Update(dt);
        }

        public override void Destroy()
        {
            base.Destroy();
            GameObject.DestroyImmediate(gameObject);
        }
	}
}

/*
 * Holds a unit's skills with their cooldowns and runs one cast at a time. CastSkill starts a cast
 * and plays the attack animation; Update counts it down, enters its effects on the target once,
 * then frees the agent and calls the owner's OnSkillFinish. Without Init the animation and finish
 * call are skipped.
 */
using System.Collections.Generic;

namespace BattleV3
{
    /// <summary>
    /// Runs a unit's skills: a cast performs for the skill's performTime, then its effects enter
    /// the target, then the skill recovers (recoverTime) and cools down (cooldownTime).
    /// </summary>
    public class SkillAgent
    {
        class Skill
        {
            public SkillConfigData config;
            /// <summary>
            /// Starts at 0, so a newly added skill is ready; Update lets it run below 0.
            /// </summary>
            public float cooldownLeft;
        }

        private UnitAttackAble owner;
        private List<Skill> skills = new List<Skill>();
        private Skill casting;
        private UnitBase castTarget;
        private SpaceInfo castPos;
        private float castZ;
        private float performLeft;
        private float recoverLeft;
        private bool effectDone;

        public void Init(UnitAttackAble owner)
        {
            this.owner = owner;
        }

        public void AddSkill(SkillConfigData config)
        {
            skills.Add(new Skill { config = config });
        }

        public bool IsBusy
        {
            get { return casting != null; }
        }

        /// <summary>
        /// True when any skill is ready; false when no skills are held.
        /// </summary>
        public bool HasNoCoolingDownSkill
        {
            get
            {
                foreach (Skill s in skills)
                {
                    if (s.cooldownLeft <= 0)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public void CastSkill(int index, UnitBase target, SpaceInfo pos, float targetZ)
        {
            // Ignored while a cast runs or for an index out of range; no error is raised.
            if (index < 0 || index >= skills.Count || casting != null)
            {
                return;
            }
            casting = skills[index];
            castTarget = target;
            castPos = pos;
            castZ = targetZ;
            performLeft = casting.config.performTime;
            recoverLeft = casting.config.recoverTime;
            effectDone = false;
            // The cooldown starts with the cast, so it runs during the perform and recover phases.
            casting.cooldownLeft = casting.config.cooldownTime;
            if (owner != null)
            {
                owner.PlayAnimation(AnimationType.attack, 1f);
            }
        }

        /// <summary>
        /// Stops the cast at once: effects not yet entered are dropped, OnSkillFinish is not
        /// called, and the skill's cooldown keeps running.
        /// </summary>
        public void Interrupt()
        {
            casting = null;
            castTarget = null;
        }

        public void Update(float dt)
        {
            foreach (Skill s in skills)
            {
                if (s.cooldownLeft > 0)
                {
                    s.cooldownLeft -= dt;
                }
            }
            if (casting == null)
            {
                return;
            }
            if (!effectDone)
            {
                performLeft -= dt;
                if (performLeft > 0)
                {
                    return;
                }
                effectDone = true;
                // Skipped when the target has died meanwhile; the cast still recovers. An invalid
                // castPos means the hit lands where the target stands now.
                if (castTarget != null && !castTarget.IsDead)
                {
                    SpaceInfo hitPos = castPos.IsInvalid ? castTarget.Position : castPos;
                    foreach (EffectData ed in casting.config.effectDataList)
                    {
                        EffectBase effect = EffectBase.Create(ed);
                        effect.Enter(owner, castTarget, hitPos, castZ);
                        effect.Finish();
                    }
                }
            }
            // Recovery counts from the tick the effects fire, using that tick's dt too. Example:
            // performTime 0.5, recoverTime 0.3, dt 0.25: the second tick fires the effects and
            // leaves 0.05, the third ends the cast.
            recoverLeft -= dt;
            if (recoverLeft <= 0)
            {
                casting = null;
                castTarget = null;
                if (owner != null)
                {
                    owner.OnSkillFinish();
                }
            }
        }
    }
}

/*
 * Defines effect data and turns it into runnable effects. EffectBase.Create maps an EffectData's
 * type to InstantDamage or ShootMissile, and callers then call Enter with the caster, target and
 * hit position. InstantDamage reports the hit straight to the target's OnHit. ShootMissile reads
 * its MissileConfigData payload and asks the missile manager to spawn a missile from the caster's
 * position. MissileConfigData carries the missile's speed, arc height factor and actor type, and
 * the actor type also picks the prefab name.
 */
using System;

namespace BattleV3
{
	#region data defines.
    public class EffectData
    {
        public enum EffectType
        {
            INSTANT_DAMAGE,   // target = unit
            CREATE_MISSLE,
        }
		public EffectType type;
        /// <summary>
        /// Untyped payload; with System imported this is System.Object. For CREATE_MISSLE it must
        /// hold a MissileConfigData for ShootMissile to read it.
        /// </summary>
        public Object data;
	}

    public class MissileConfigData
    {
        public enum MissileType
        {
            Parabola
        }

        public enum MissileActorType
        {
            Arrow,
            PosionBubble,
        }

        public float speed;
        public UnityEngine.Vector3 scale;
        public float initZ;
        public MissileType missileType;
        /// <summary>
        /// Lower bound on the arc's peak-to-distance ratio in MissileParabola.UpdateZ.
        /// </summary>
        public float heightFactor = 0.25f;
        public MissileActorType missileActorType;
        public string PrefabName
        {
            get
            {
                return GetPrefabName(missileActorType);
            }
        }
        public static string GetPrefabName(MissileActorType type)
        {
            // A type with no case below returns the empty string.
            string result = string.Empty;
            switch (type)
            {
                case MissileActorType.Arrow:
                    result = "arrow";
                    break;
                case MissileActorType.PosionBubble:
                    result = "arrow_z";
                    break;
            }
            return result;
        }
        public EffectData effectData;
    }
	#endregion

	public abstract class EffectBase
	{
		public EffectData effectData;
		public EffectBase(EffectData ed)
		{
			effectData = ed;
		}

		/// <summary>
		/// Any effect type without a case here throws, so each new EffectType needs both a class
		/// and a case.
		/// </summary>
		public static EffectBase Create(EffectData ed)
		{
			switch(ed.type)
			{
				case EffectData.EffectType.INSTANT_DAMAGE: 
					return new InstantDamage(ed);
                case EffectData.EffectType.CREATE_MISSLE:
                    return new ShootMissile(ed);
				default:
					throw new NotImplementedException();
			}
		}

        /// <summary>
        /// The base Enter and Finish throw, so every subclass must override both.
        /// </summary>
        public virtual void Enter(UnitBase caster, IEffectTarget target, SpaceInfo hitPos, float z = 0)
		{
			throw new NotImplementedException();
		}

		public virtual void Finish()
		{
			throw new NotImplementedException();
		}
	}

	public class InstantDamage : EffectBase
	{
		public InstantDamage(EffectData ed) : base(ed) { }
        public override void Enter(UnitBase caster, IEffectTarget target, SpaceInfo hitPos, float z = 0)
		{
            // The target reacts by type; ActorWall, for example, plays its throttled melee effect.
            target.OnHit(EffectData.EffectType.INSTANT_DAMAGE, hitPos, z);
		}
		public override void Finish()
		{
		}
	}

    public class ShootMissile : EffectBase
    {
        public ShootMissile(EffectData ed) : base(ed) { }
        public override void Enter(UnitBase caster, IEffectTarget target, SpaceInfo hitPos, float z = 0)
        {
            var data = effectData.data as MissileConfigData;
            SquadImpManager.Instance.MissileMgr.CreateMissile(data, caster.Position, target, hitPos, z);
        }

        public override void Finish()
        {
        }
    }
}

using System.Collections.Generic;

namespace BattleV3
{
    /// <summary>
    /// Per-unit movement and attack stats.
    /// </summary>
    public class UnitAttributesData
    {
        public float moveSpeed;
        public float atk_radius;
        public float atk_speed;
    }

    public class UnitConfigData
    {
        public string troopType;
        public bool isHuman;

        public float seperateDesire;

        public List<SkillConfigData> skillDataList = new List<SkillConfigData>();
	}

	public class SkillConfigData
	{
		/// <summary>
		/// Fixed recover time for archers, one third of a second.
		/// </summary>
		public const float ArcherRecoverTime = (1.0f / 3.0f);

		// different skill has different target type, like throw or assault..
        // for most of time this only will be "SINGLE_UNIT".
        public enum TargetType
        {
            SINGLE_UNIT,
        }
        public TargetType targetType;

        // skill performing time is the time when unit is performing the skill action.
        // not including time for recover.
        public float performTime;

        // recover time is the time from performing finish to recover finish.
        public float recoverTime;
        /// <summary>
        /// Time before the skill can be used again; the shown code does not say how it relates to
        /// perform and recover times.
        /// </summary>
        public float cooldownTime;

        public bool isNeedFace;

        /// <summary>
        /// Effects applied when the skill lands; each entry is turned into an EffectBase through
        /// EffectBase.Create.
        /// </summary>
        public List<EffectData> effectDataList = new List<EffectData>();
	}
}

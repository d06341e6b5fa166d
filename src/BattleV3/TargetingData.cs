/*
 * Records a skill's target type and target unit, and reports whether that target is still usable.
 */
using System;

namespace BattleV3
{
    public class TargetingData
    {
        public SkillConfigData.TargetType targetType;

        // target unit reference
        public UnitBase targetUnit;

        public TargetingData()
        {
            targetType = SkillConfigData.TargetType.SINGLE_UNIT;
        }
        /// <summary>
        /// Drops only the unit and keeps the target type.
        /// </summary>
        public void Clear()
        {
            targetUnit = null;
        }

        public bool IsValid
        {
            get
            {
                if (targetUnit == null)
                {
                    return false;
                }
                // A SINGLE_UNIT target stays valid while the unit is alive; any other target type
                // throws.
                switch (targetType)
                {
                    case SkillConfigData.TargetType.SINGLE_UNIT:
                        return !targetUnit.IsDead;
						default:
						throw new Exception();
                }
			}
            	
        }
    }
}

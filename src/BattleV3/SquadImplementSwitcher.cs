/*
 * Holds battle tuning values in code, grouped by region, for use in place of table-driven config.
 * The const members are inlined into any code that reads them, so changing one needs a rebuild of
 * that code. The static fields can be reassigned at runtime.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BattleV3
{
    /// <summary>
	/// 由于配置（xlsx->xml）表达功能有限，所以只能使用switcher进行配置工作，减少表达能力受限问题。
    /// </summary>
    public class SquadImplementSwitcher
    {
        #region towercraft impl
        /// <summary>
        /// 箭塔prefab名称
        /// </summary>
        public const string towerPrefabname = "towerman";

        /// <summary>
        /// 出门口数量大于此阀值后，开启队列LOD
        /// </summary>
        public static int unitTrackCountThreshold = 15;

        /// <summary>
        /// 只有攻完城墙后方部队，自己方门还是被其他人攻打会触发攻城；否则切换目标走到为止。
        /// </summary>
        public const int smoothThreshold = 20;

        #region line_roled_flock
        /// <summary>
        /// 所有单位会保持一个间隔。
        /// </summary>
        public const bool moveWithFlock = true;

        // 冲锋时狗绳解开同时集结兵马。5秒之后，无论集结成功与否，直接将绳子拉上。
        public const float dogLeashDuration = 5;
        #region squad formation
        /// <summary>
        /// Granularity value for the squad formation region.
        /// </summary>
        public const float lattice_granularity = 40;
		#endregion
        #endregion

        #region tactics
        /// <summary>
        /// Switch in the tactics region for ignoring the target squad's flock.
        /// </summary>
        public const bool trigger_IgnoreFlockOfTargetSquad = true;
        #endregion
        #endregion

        #region Boids impl
        /// <summary>
        /// Separation desire by troop type, falling from cavalry at 75 through swordman and pikeman
        /// to bowman at 55.
        /// </summary>
        public const float flockSeperateDesire_Cavalry = 75;
        public const float flockSeperateDesire_Swordman = 65;
        public const float flockSeperateDesire_Pikeman = 60;
        public const float flockSeperateDesire_Bowman = 55;
		#endregion

        #region OverrallMove
        /// <summary>
        /// While moving, the flock term is weighted 8 against 1 for the AI term.
        /// </summary>
        public const float flockAffectFactorOnMove = 8;
        public const float aiAffectFactorOnMove = 1;
        #endregion

        #region OverrallFight
        /// <summary>
        /// The fighting weights match the moving ones: 8 for the flock term and 1 for the AI term.
        /// </summary>
        public const float flockAffectFactorOnFight = 8;
        public const float aiAffectFactorOnFight = 1;
        #endregion

        #region villians_remote
        /// <summary>
        /// Minimum siege distance for remote troops; the melee value below is also 2000, and both
        /// are static so they can be changed at runtime.
        /// </summary>
        public static float remotyTroopSiegeMinDis = 2000;

        public static float meleeTroopSiegeMinDis = 2000;

        /// <summary>
        /// Static and changeable at runtime, unlike the const values above.
        /// </summary>
        public static float arrowSpeed = 1500;
        #endregion

        #region more_units_melee
        /// <summary>
        /// 这里表示人与人之间的推挤感，越高越明显，范围0~~1.5
        /// </summary>
        public const float flockSeperateFactor = 1.5f;

        /// <summary>
        /// 这里表示聚合的推挤感，越高越向中心聚拢，范围0~~0.3
        /// </summary>
        public const float flockCohesionFactor = 0.3f;

        /// <summary>
        /// 攻击塔的方位是否采用平均分布。
        /// </summary>
        public static bool meleeAttackSelfPosRandom = true;
        #endregion

        #region more_units_tower
        /// <summary>
        /// 一个塔对应了两个单位攻击的配置。
        /// </summary>
        public static int towerTrackTargetMaxCount = 2;
        #endregion

        #region more_wall
        /// <summary>
        /// 攻墙体以塔0的y为基准加高一定范围，不能过高影响判定打到或打不到墙体问题。
        /// </summary>
        public static float wallSiegeYMaxFactor = 0.4f;

        /// <summary>
        /// 远程兵种即使走到墙的点，也不会有实际的碰撞，所以走到一定阈值之后直接销毁远程兵种。
        /// 可能的效果：直线移动。
        /// </summary>
        public static float remoteSiegeWallStepMax = 30;
        #endregion

        /// <summary>
        /// 移动速度缩放。“BaseForce” + "troopCheerAnimScalaDuration" = troopCheerAnimDuration.
        /// </summary>
        public static Dictionary<string, float> troopCheerAnimScalaDuration = new Dictionary<string, float>()
        {
            {"infantry", 0.8f},
            {"pikeman", 1.14285722f},
            {"cavalry", 1f},
            {"archer", (5.0f / 7.0f)},
        };

    }
}

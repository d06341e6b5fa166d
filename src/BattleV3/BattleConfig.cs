using UnityEngine;
using BattleV3;
using System.Collections.Generic;

namespace BattleV3 {
    /// <summary>
    /// Configurations/Parameters for Battle System
    /// </summary>
    public static class BattleConfig
    {
        #region Constants
        /// <summary>
        /// frame numbers in 1 sec
        /// </summary>
        public const int FRAME_RATE = 30;
        
        /// <summary>
        /// Base duration of 1 frame
        /// </summary>
        public const float FRAME_DURATION = 1.0f / (float)FRAME_RATE;

        /// <summary>
        /// At FRAME_RATE 30, 180 seconds is at most 5400 frames.
        /// </summary>
        public const int BATTLE_MAX_DURATION = 180; // in seconds

        /// <summary>
        /// Side codes start at 1, not 0.
        /// </summary>
        public const int FACTION_ATTACKER = 1;
        public const int FACTION_DEFENDER = 2;

        /// <summary>
        /// multiply 10000 in server for decimal attribute
        /// </summary>
        public const int ATTR_MULTIPLIER = 10000;

        // Logic position for fighters (sence size)
        public const float XMAX = 1400.0f;
        /// <summary>
        /// The logic field spans 4400 units in x (-3000 to 1400) and 4000 units in y (-2000 to
        /// 2000). IsOutOfBattleField tests against these bounds.
        /// </summary>
        public const float XMIN = -3000.0f;
        public const float YMAX = 2000.0f;
        public const float YMIN = -2000.0f;

        // Transfer factor of coordination
        public const float X_FACTOR = 0.0035f;
        /// <summary>
        /// This scales logic units down to scene units. For example, XMAX 1400 becomes 4.9 and XMIN
        /// -3000 becomes -10.5.
        /// </summary>
        public const float Y_FACTOR = 0.0035f;
        public const float Z_FACTOR = 0.0035f;

        // Scale of body and shell(weapon)
        public const float ACTOR_SCALE = 0.4f;


        // ----> fields for SquadItemView
        #region SquadItemView relevant

        /// <summary>
        /// Color hue for squad status bar in battle
        /// </summary>
        public const float HUE_RED = 10f;
        public const float HUE_BLUE = 260f;
        public const float HUE_ORANGE = 50f;
        public const float HUE_GERRN = 100f;

        /// <summary>
        /// There are 20 start slots. Entries 0-9 belong to the attacker and entries 10-19 to the
        /// defender, because FighterID2LogicPos adds 10 for the defender. This array and
        /// FighterInitialY are read by the same index, so both must stay 20 long and in the same
        /// order.
        /// </summary>
        public readonly static float[] FighterInitialX = {-1200,-1200,-1200,-1200,-1200, -1650,-1650,-1650,-1650,-1650, 
                                                         300, 300, 300, 300, 300, 750, 750, 750, 750, 750};
        
        /// <summary>
        /// Y for the slot with the same index in FighterInitialX. For example, slot 0 is (-1200,
        /// 940) and slot 12 is (300, 0).
        /// </summary>
        public readonly static float[] FighterInitialY = { 940, 470, 0, -470, -940, 940, 470, 0, -470, -940, 
                                                         940, 470, 0, -470, -940, 940, 470, 0, -470, -940,};

        public const long START_CHEER_TICKS = 120;
        public const long FTE_START_CHEER_TICKS = 45;
        public const long END_CHEER_TICKS = 100;
        

        #endregion
        // <----- end of fields for SquadItemView


        /// <summary>
        /// Process forward frames when unity's update delay is more than 1s
        /// </summary>
        public const float FORWARD_DELAY_THRESHOLD = 1.0f;

        /// <summary>
        /// Maximum number of forward-frames per-frame, for ensuring FPS between 5-20
        /// </summary>
        public const int MAX_FORWARD_UPDATE_PER_FRAME = 100;

        /// <summary>
        /// The period of distance-sound-update, it's used by soundManager and when it changes an actorController would update its own soundPlayer's position.
        /// </summary>
        public const float SOUND_CHECK_INTERVAL = 0.1f;

        /// <summary>
        /// emblem wall's left and right fighters' X will reuse EnterWallX, so we need change Y only for them. see Teams.ToInstructions for more details.
        /// </summary>
        public const float PARADE_X_OFFSET = 250.0f;

        public const float HumanArrowHeightFactor = 0.08f;
        public const float ZombieArrowHeightFactor = 0.25f;

        // <------- pass by BattleData, but we could make sure they are constant


        //prefix for preparation attack animation name
        public const string PREPARE_PREFIX = "prepare_";


        #endregion

        #region Fields
        
        static Dictionary<string, string> actorHumanShellNameDic = new Dictionary<string, string>{
           { "archer", "bowman_s_h" },
           { "cavalry", "cavalry_s_h" },
           { "pikeman", "pikeman_s_h" },
            {"infantry", "swordman_s_h"}
        };

        static Dictionary<string, string> actorHumanRoleNameDic = new Dictionary<string, string>{
           { "archer", "bowman_r_h" },
           { "cavalry", "cavalry_r_h" },
           { "pikeman", "pikeman_r_h" },
           {"infantry", "swordman_r_h"}
        };

        static Dictionary<string, string> actorZombieShellNameDic = new Dictionary<string, string>{
           { "archer", "bowman_s_z" },
           { "cavalry", "cavalry_s_z" },
           { "pikeman", "pikeman_s_z" },
           {"infantry", "swordman_s_z"}
        };

        static Dictionary<string, string> actorZombieRoleNameDic = new Dictionary<string, string>{
           { "archer", "bowman_r_z" },
           { "cavalry", "cavalry_r_z" },
           { "pikeman", "pikeman_r_z" },
           {"infantry", "swordman_r_z"}
        };

        /// <summary>
        /// Read together with TowerPosY by index, so both arrays must have the same length (24
        /// entries each).
        /// </summary>
        public readonly static float[] TowerPosX ={  1474f,1451.587f,1524.725f,1490.857f,1453.815f,
                                        1542.571f,1472.756f,1472.756f,1524.168f,1551.428f,
                                        1453.258f,1452.144f,1483.714f,1556.571f,1483.765f,
                                        1462.729f,1471.643f,1464.824f,1450.473f,1445.459f,
                                        1457.158f,1487.532f,1466.495f,1479.866f,};

        public readonly static float[] TowerPosY ={ -326f,-816.0912f,92.1237f,-352.8572f,-654.4824f,
                                        276f,719.1938f,719.1938f,51.721f,369.7142f,
                                        -694.8849f,-775.6892f,-275.4284f,434.857f,52.2783f,
                                        -8.0465f,638.3896f,-1321.399f,-896.8962f,-1260.516f,
                                        -412.0691f,-1139.867f,-1200.191f,-230.5375f,};

        /// <summary>
        /// Each component is a byte value over 255; for example, red's R is 162/255. SquadUIColor
        /// picks these in the same pattern that SquadHUE uses for the hue constants.
        /// </summary>
        public static Color UI_COLOR_RED = new Color(0.63529412f, 0.19215687f, 0.08627451f);
        public static Color UI_COLOR_BLUE = new Color(0f, 0.35294117f, 0.63921569f);
        public static Color UI_COLOR_ORANG = new Color(0.78823529f, 0.57254905f, 0.05490196f);
        public static Color UI_COLOR_GERRN = new Color(0.22352941f, 0.43529412f, 0.011764706f);

        /// <summary>
        /// Both materials are created once and cached for the rest of the process.
        /// </summary>
        private  static Material battleActorMat = null;
        private  static Material prepareActorMat = null;

        #endregion
   
        #region Functions

        /// <summary>
        /// troopType must be one of "archer", "cavalry", "pikeman" or "infantry". Any other key, in
        /// either table, makes the dictionary indexer throw KeyNotFoundException.
        /// </summary>
        public static string GetActorShellResName(string troopType, bool isHuman) {
            Dictionary<string, string> dic = isHuman ? actorHumanShellNameDic : actorZombieShellNameDic;
            return dic[troopType];
        }
        public static string GetActorRoleResName(string troopType, bool isHuman) {
            Dictionary<string, string> dic = isHuman ? actorHumanRoleNameDic : actorZombieRoleNameDic;
            return dic[troopType];
        }

        /// <summary>
        /// The first call creates both materials, whichever one is asked for, so later calls never
        /// reach Shader.Find.
        /// </summary>
        public static Material GetActorMat(bool isBattle) {            
            if (null == battleActorMat) {
                battleActorMat = new Material(Shader.Find("Custom/BattleActor"));
            }
            
            if (null == prepareActorMat) {
                prepareActorMat = new Material(Shader.Find("Custom/PrepareActor"));
            }
            
            return isBattle ? battleActorMat : prepareActorMat;
        }
        #endregion
    }
}

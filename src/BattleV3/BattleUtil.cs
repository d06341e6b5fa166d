/*
 * Static helpers shared by battle logic and view: clamping, converting logic coordinates into
 * actor, world and screen space, mapping logic angles to on-screen actor angles, picking squad
 * hues and UI colours, and classifying battles, units and team names. The screen-space conversions
 * scale by BattleConfig factors, then pass through BattleViewNew.Instance.ActorRoot and
 * SceneCameraMgr.Current.camera, so they need the battle view and scene camera to exist. The
 * colour choices read the current watch type and compare the local player's id with the battle's
 * attacker and defender ids. The only mutable state is the lazily filled aspect lookup table.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using proto_structs;

namespace BattleV3
{
    public class BattleUtil
    {
        public const float EPSILON = 0.0001f;

        /// <summary>
        /// Clamp value between [min, max], this method only works on logic value and return logic value.
        /// </summary>
        public static float Clamp(float value, float min, float max)
        {
            // Precondition: max must not be below min.
            Utils.Assert(max >= min, string.Empty);

            // Example: Clamp(5, 0, 3) returns 3 and Clamp(-1, 0, 3) returns 0; a value inside the
            // range comes back unchanged.
            if (value < min) return min;
            if (value > max) return max;

            return value;
        }

        #region position transform

        /// <summary>
        /// Logic position(2D) to ingame world position(3D)
        /// </summary>
        public static Vector3 LogicPos2WorldPos(Vector2 logicPos)
        {
            // Logic x stays x, logic y becomes world z and height is zero, so (100, -50) maps to
            // (100, 0, -50); no scaling is applied, unlike LogicPos2ActorPos.
            return new Vector3(logicPos.x, 0, logicPos.y);
        }
        /// <summary>
        /// Fighter id to logic position(2D)
        /// </summary>
        /// <returns></returns>
        public static Vector2 FighterID2LogicPos(int id, bool isAttacker)
        {
            // Attackers read entries 0 to 9 of the BattleConfig start-position arrays and
            // defenders entries 10 to 19, so id must lie in 0..9. Example: attacker id 2 gives
            // (-1200, 0); defender id 2 reads index 12 and gives (300, 0).
            int offset = isAttacker?0 : 10;
            return new Vector2(BattleConfig.FighterInitialX[id + offset], BattleConfig.FighterInitialY[id + offset]);
        }

        /// <summary>
        /// Whether a circle at the logic position lies partly outside the battle field.
        /// </summary>
        public static bool IsOutOfBattleField(float x, float y, float radius = 0)
        {
            // Each side is tested with the radius pushed outward. Example: x = 1300 with radius
            // 150 gives 1450 > XMAX 1400, so true; with radius 0 the same point is inside.
            return x + radius > BattleConfig.XMAX
                || x - radius < BattleConfig.XMIN
                || y - radius < BattleConfig.YMIN
                || y + radius > BattleConfig.YMAX;
        }

        /// <summary>
        /// Logic position(2D,z is always zero) to in-battle actor position(3D).
        /// </summary>
        public static Vector3 LogicPos2ActorPos(float x, float y, float z = 0)
        {
            // Scales every axis by 0.0035 and flips the sign of z. Example: (1000, -500) becomes
            // (3.5, -1.75, 0).
            return new Vector3(x * BattleConfig.X_FACTOR, y * BattleConfig.Y_FACTOR, z * -BattleConfig.Z_FACTOR);
        }

        #endregion

        #region aspect related

        /// <summary>
        /// The trigonometric aspect in our logic is not fit for application layer, because of the different coordinator system.
        /// We render battle scene by a camera with x-down projection, but the logic is processed in a right-hand Cartesian coordinator
        /// system. In this method, the dichromatic way is used to transform the trigonometric aspect in logic to the one we need in
        /// our x-down battle scene. For each angle, we can get two corresponding points with different transform factors (X_FACTOR
        /// and Y_FACTOR), then calculate the corresponding aspect of the two points, at last, we can get the the result by simple subtraction.
        /// </summary>
        /// <param name="x">fighter's current position x</param>
        /// <param name="y">fighter's current position y</param>
        /// <param name="angle">original trigonometric aspect related to original-point</param>
        /// <returns>
        /// actor's trigonometric aspect,we take advantage of it to control the actor
        /// </returns>
        public static float LogicAspect2ActorAspect(float x, float y, float angle)
        {
            // Both points go through ActorRoot into world space before projection, so the result
            // follows the actor root's transform and the camera's current view.
            var battle = BattleViewNew.Instance;

            Vector3 p0 = LogicPos2ActorPos(x, y);
            // p1 lies one actor unit from p0 along the logic angle, added after scaling, so the
            // offset's direction in actor space is the logic angle itself.
            Vector3 p1 = new Vector3(p0.x + (float)Math.Cos(angle), p0.y + (float)Math.Sin(angle));

            Vector3 sp0 = SceneCameraMgr.Current.camera.WorldToScreenPoint(battle.ActorRoot.TransformPoint(p0));
            Vector3 sp1 = SceneCameraMgr.Current.camera.WorldToScreenPoint(battle.ActorRoot.TransformPoint(p1));

            // The offset between the two projected points gives the on-screen direction; the
            // projection bends the angle, which is why the result differs from the input.
            return SpaceInfo.AngleFromOffset(sp1.x - sp0.x, sp1.y - sp0.y);
        }


        // This optimized way will change all actors' aspects by the game logic speed. That's not what we need. 
        public static float LogicAspect2ActorAspectOptimized(float x, float y, float angle)
        {

            while (angle < 0) angle += Mathf.PI * 2;

            // Lazy initialization
            if (aspectTransformerLookupTable == null)
            {
                // The first call samples the exact conversion at every whole degree at the logic
                // origin (0, 0) with the camera of that moment; later calls reuse these 360
                // values, since the table is only filled here.
                aspectTransformerLookupTable = new float[360];

                for (int i = 0; i < 360; i++)
                {
                    aspectTransformerLookupTable[i] = LogicAspect2ActorAspect(0, 0, i * Mathf.Deg2Rad);
                }
            }

            // The loop above made the angle non-negative, so truncation gives the lower whole
            // degree. Example: 45.3° gives intDegree 45 and fraction 0.3.
            float degree = angle * Mathf.Rad2Deg;
            int intDegree = (int)degree;
            float fraction = degree - intDegree;

            // Modulo folds angles of 360° or more back into the table, and d1 wraps 359 to 0.
            int d0 = intDegree % 360;
            int d1 = (intDegree + 1) % 360;

            float a0 = aspectTransformerLookupTable[d0];
            float a1 = aspectTransformerLookupTable[d1];

            // When the upper sample has wrapped below the lower one, as around 359° to 0°, a0 is
            // moved down by 2π so the blend crosses the wrap instead of sweeping the long way
            // round.
            if (a1 < a0)
                a0 -= Mathf.PI * 2;

            // Linear blend between neighbouring degrees: with fraction 0.3 the result is 0.7 × a0
            // + 0.3 × a1.
            return a0 * (1 - fraction) + a1 * fraction;
        }

        /// <summary>
        /// Null until the first call to LogicAspect2ActorAspectOptimized, then 360 entries indexed
        /// by whole degree.
        /// </summary>
        private static float[] aspectTransformerLookupTable;

        #endregion


        /// <summary>
        /// Logic position(2D,z is always zero) to UI position in battle scene's screen.
        /// </summary>
        public static Vector2 LogicPos2ScreenPos(float x, float y,float z)
        {
            Camera camera = SceneCameraMgr.Current.camera;

            Vector3 p0 = LogicPos2ActorPos(x, y,z);

            var battle = BattleViewNew.Instance;

            // Same path as LogicAspect2ActorAspect: actor-space point through ActorRoot to world
            // space, projected by the scene camera; the screen depth is dropped.
            Vector3 sp0 = camera.WorldToScreenPoint(battle.ActorRoot.TransformPoint(p0));

            return new Vector2(sp0.x, sp0.y);
        }

        #region squad & color
        /// <summary>
        /// In NORMAL the attacker is red and the defender blue; in the other supported types the
        /// side the local player commands is blue and a viewer on neither side sees one side
        /// orange. Any other watch type throws NotSupportedException. SquadUIColor uses the same
        /// branches and must be kept in step.
        /// </summary>
        public static float SquadHUE(bool isAttacker)
        {
            var battle = BattleViewNew.Instance;
            if (battle.WatchType == WatchType.NORMAL)
            {
                return isAttacker ? BattleConfig.HUE_RED : BattleConfig.HUE_BLUE;
            }
            else if (battle.WatchType == WatchType.PVE_WILD)
            {
                // In PVE_WILD the defender is always green; only the attacker's hue depends on
                // whether the local player is the attacker.
                var id = App.ProxyMgr.PlayerProxy.player.id;
                if (battle.BattleData.attacker.player_id == id)
                {
                    return isAttacker ? BattleConfig.HUE_BLUE : BattleConfig.HUE_GERRN;
                }
                else
                {
                    return isAttacker ? BattleConfig.HUE_ORANGE : BattleConfig.HUE_GERRN;
                }
            }
            else if (battle.WatchType == WatchType.PVP_CITY)
            {
                var id = App.ProxyMgr.PlayerProxy.player.id;
                if (battle.BattleData.attacker.player_id == id)
                {
                    return isAttacker ? BattleConfig.HUE_BLUE : BattleConfig.HUE_RED;
                }
                else if (battle.BattleData.defender.player_id == id
                    && !IsNPCTeam(battle.BattleData.defender_name))// in case of NPC as defender
                {
                    // Reached only when the local player is the defender and the defender name
                    // differs from the reinforcements team name; otherwise the neutral red/orange
                    // pair below applies.
                    return isAttacker ? BattleConfig.HUE_RED : BattleConfig.HUE_BLUE;
                }
                else
                {
                    return isAttacker ? BattleConfig.HUE_RED : BattleConfig.HUE_ORANGE;
                }
            }
            else if (battle.WatchType == WatchType.PVP_WILD)
            {
                var id = App.ProxyMgr.PlayerProxy.player.id;
                if (battle.BattleData.attacker.player_id == id)
                {
                    return isAttacker ? BattleConfig.HUE_BLUE : BattleConfig.HUE_RED;
                }
                else if (battle.BattleData.defender.player_id == id)
                {
                    return isAttacker ? BattleConfig.HUE_RED : BattleConfig.HUE_BLUE;
                }
                else
                {
                    // Viewer on neither side: attacker orange, defender red, the reverse of
                    // PVP_CITY's neutral pair.
                    return isAttacker ? BattleConfig.HUE_ORANGE : BattleConfig.HUE_RED;
                }
            }
            else if (battle.WatchType == WatchType.PVP_ARENA)
            {
                var id = App.ProxyMgr.PlayerProxy.player.id;
                if (battle.BattleData.attacker.player_id == id)
                {
                    return isAttacker ? BattleConfig.HUE_BLUE : BattleConfig.HUE_RED;
                }
                else if (battle.BattleData.defender.player_id == id)
                {
                    return isAttacker ? BattleConfig.HUE_RED : BattleConfig.HUE_BLUE;
                }
                else
                {
                    return isAttacker ? BattleConfig.HUE_ORANGE : BattleConfig.HUE_RED;
                }
            }
            else
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Mirrors SquadHUE branch for branch, returning the matching UI_COLOR constant instead of
        /// a hue, and throws NotSupportedException for the same unlisted watch types.
        /// </summary>
        public static Color SquadUIColor(bool isAttacker)
        {
            var battle = BattleViewNew.Instance;
            if (battle.WatchType == WatchType.NORMAL)
            {
                return isAttacker ? BattleConfig.UI_COLOR_RED : BattleConfig.UI_COLOR_BLUE;
            }
            else if (battle.WatchType == WatchType.PVE_WILD)
            {
                var id = App.ProxyMgr.PlayerProxy.player.id;
                if (battle.BattleData.attacker.player_id == id)
                {
                    return isAttacker ? BattleConfig.UI_COLOR_BLUE : BattleConfig.UI_COLOR_GERRN;
                }
                else
                {
                    return isAttacker ? BattleConfig.UI_COLOR_ORANG : BattleConfig.UI_COLOR_GERRN;
                }
            }
            else if (battle.WatchType == WatchType.PVP_CITY)
            {
                var id = App.ProxyMgr.PlayerProxy.player.id;
                if (battle.BattleData.attacker.player_id == id)
                {
                    return isAttacker ? BattleConfig.UI_COLOR_BLUE : BattleConfig.UI_COLOR_RED;
                }
                else if (battle.BattleData.defender.player_id == id
                    && !IsNPCTeam(battle.BattleData.defender_name))// in case of NPC as defender
                {
                    return isAttacker ? BattleConfig.UI_COLOR_RED : BattleConfig.UI_COLOR_BLUE;
                }
                else
                {
                    return isAttacker ? BattleConfig.UI_COLOR_RED : BattleConfig.UI_COLOR_ORANG;
                }
            }
            else if (battle.WatchType == WatchType.PVP_WILD)
            {
                var id = App.ProxyMgr.PlayerProxy.player.id;
                if (battle.BattleData.attacker.player_id == id)
                {
                    return isAttacker ? BattleConfig.UI_COLOR_BLUE : BattleConfig.UI_COLOR_RED;
                }
                else if (battle.BattleData.defender.player_id == id)
                {
                    return isAttacker ? BattleConfig.UI_COLOR_RED : BattleConfig.UI_COLOR_BLUE;
                }
                else
                {
                    return isAttacker ? BattleConfig.UI_COLOR_ORANG : BattleConfig.UI_COLOR_RED;
                }
            }
            else if (battle.WatchType == WatchType.PVP_ARENA)
            {
                var id = App.ProxyMgr.PlayerProxy.player.id;
                if (battle.BattleData.attacker.player_id == id)
                {
                    return isAttacker ? BattleConfig.UI_COLOR_BLUE : BattleConfig.UI_COLOR_RED;
                }
                else if (battle.BattleData.defender.player_id == id)
                {
                    return isAttacker ? BattleConfig.UI_COLOR_RED : BattleConfig.UI_COLOR_BLUE;
                }
                else
                {
                    return isAttacker ? BattleConfig.UI_COLOR_ORANG : BattleConfig.UI_COLOR_RED;
                }
            }
            else
            {
                throw new NotSupportedException();
            }
        }

        public static Color GetTroopColorByHue(float hue)
        {
            // Red and blue are fixed and the hue divided by 255 becomes the green channel.
            // Example: HUE_RED 10 gives green about 0.039.
            return new Color(242f / 255f, hue / 255f, 0.8988235f);
        }

        /// <summary>
        /// HSV-to-RGB conversion with h in degrees and s, v in 0..1; zero or negative saturation
        /// returns black.
        /// </summary>
        public static Color HUE2Color(float h, float s, float v)
        {
            if (s <= 0.0) return Color.black;

            h /= 60;
            // i is the 60° sector and f the position inside it. Example: h = 10 with s = v = 1
            // gives i = 0, f ≈ 0.167, p = 0, t ≈ 0.167, so case 0 returns (1, 0.167, 0).
            int i = (int)h;
            float f = h - i;
            float p = v * (1 - s);
            float q = v * (1 - s * f);
            float t = v * (1 - s * (1 - f));

            switch (i)
            {
                case 0: return new Color(v, t, p);
                case 1: return new Color(q, v, p);
                case 2: return new Color(p, v, t);
                case 3: return new Color(p, q, v);
                case 4: return new Color(t, p, v);
                case 5: return new Color(v, p, q);
                // h of 360 or more gives i = 6 and lands here, returning black rather than
                // wrapping to red.
                default: return Color.black;
            }
        }
        #endregion

        /// <summary>
        /// Substrings are checked in a fixed order, so a name containing both "infantry" and
        /// "archer" maps to 1; a name matching none returns -1, and a null name throws
        /// NullReferenceException.
        /// </summary>
        public static int UnitNameToIndex(string name)
        {
            int index = -1;
            if (name.Contains("infantry"))
            {
                index = 1;
            }
            else if (name.Contains("pikeman"))
            {
                index = 2;
            }
            else if (name.Contains("cavalry"))
            {
                index = 3;
            }
            else if (name.Contains("archer"))
            {
                index = 4;
            }
            return index;
        }

        /// <summary>
        /// Both out names are assigned on every path; a null battle yields the literal ATTACKER and
        /// DEFENDER labels.
        /// </summary>
        public static void FormatAttackerDefenderName(proto_structs.Battle battle, out string attackerName, out string defenderName)
        {
            if (battle != null)
            {
                if (battle.type == proto_structs.BattleType.BATTLE_TYPE_PRIVATE_RAID)
                {
                    attackerName = battle.attacker_name;
                    // The defender of a private raid is named from the map tile at the battle's
                    // coordinates, truncated to int: a PVE tile gets one localized name, any other
                    // tile type the other.
                    MapTileVO tile = App.ProxyMgr.MapProxy.GetTile(new Coord((int)battle.x, (int)battle.y), null);
                    if (tile.type == MapTileType.PVE)
                    {
                        defenderName = DI18n.T("pvetile.pvetile1.name");
                    }
                    else
                    {
                        defenderName = DI18n.T("pvetile.super_pve.name");
                    }
                }
                else if (battle.type == proto_structs.BattleType.BATTLE_TYPE_BOSS_SUMMON)
                {
                    attackerName = battle.attacker_name;
                    // Boss summon battles carry the boss configuration id in defender_name;
                    // Convert.ToInt32 throws FormatException on non-numeric text, and an id
                    // missing from the configuration leaves the defender name empty.
                    int defendId = System.Convert.ToInt32(battle.defender_name);
                    if (GDSKit.alliance_boss_configuration.HasInstance(defendId) == true)
                    {
                        string bossName = string.Empty;
                        string iconName = string.Empty;
                        AllianceBossProxy.GetMonsterIconAndName(GDSKit.alliance_boss_configuration.GetInstance(defendId), out iconName, out bossName);
                        defenderName = bossName;
                    }
                    else
                    {
                        defenderName = string.Empty;
                    }
                }
                else if (battle.type == proto_structs.BattleType.BATTLE_TYPE_ARENA)
                {
                    attackerName = battle.attacker_name;
                    if (string.IsNullOrEmpty(battle.defender_name))
                    {
                        defenderName = DI18n.T("dialog.arena.robot.name");
                    }
                    else
                    {
                        defenderName = battle.defender_name;
                    }
                }
                else if (battle.type == proto_structs.BattleType.BATTLE_TYPE_CITY_MASS)
                {
                    attackerName = battle.attacker_name + "[" + DI18n.T("common.mass") + "]";
                    defenderName = battle.defender_name;
                }
                else if (battle.type == proto_structs.BattleType.BATTLE_TYPE_PVE_BOSS)
                {
                    attackerName = battle.attacker_name;
                    // Same id-in-defender_name scheme as boss summon, but the localization key is
                    // built from the configuration's world_boss_name.
                    int worldBossId = System.Convert.ToInt32(battle.defender_name);
                    if (GDSKit.world_boss_configuration.HasInstance(worldBossId) == true)
                    {
                        GDSKit.world_boss_configuration config = GDSKit.world_boss_configuration.GetInstance(worldBossId);
                        defenderName = DI18n.T("pvetile." + config.world_boss_name + ".name");
                    }
                    else
                    {
                        defenderName = string.Empty;
                    }
                }
                else if (battle.type == proto_structs.BattleType.BATTLE_TYPE_CHALLENGE_MISSION)
                {
                    // A numeric attacker name marks a zombie level, and that number is passed to
                    // the localized text as its game_level argument.
                    if (IsChallengeZombie(battle.attacker_name) == true)
                    {
                        attackerName = DI18n.T("game_level.battle_zombie.name", new Dictionary<string, object>() { { "game_level", battle.attacker_name } });
                    }
                    else
                    {
                        attackerName = battle.attacker_name;
                    }
                    if (IsNPCTeam(battle.defender_name))
                    {
                        // The reinforcements team is shown by localizing "report." followed by the
                        // configured reinforcements name.
                        defenderName =DI18n.T("report." + GDSKit.parameter.GetInstance("reinforcements_name").parameter_value);
                    }
                    else
                    {
                        defenderName = battle.defender_name;
                    }
                }
                else
                {
                    attackerName = battle.attacker_name;
                    defenderName = battle.defender_name;
                }
            }
            else
            {
                attackerName = "ATTACKER";
                defenderName = "DEFENDER";
            }
        }

        #region team & unitName
        /// <summary>
        /// Private raids, world bosses and challenge missions count as PVE; boss summon is left to
        /// IsAllianceBoss and is not included here.
        /// </summary>
        public static bool IsPVE(BattleType battleType)
        {
            return battleType == proto_structs.BattleType.BATTLE_TYPE_PRIVATE_RAID
                || battleType == proto_structs.BattleType.BATTLE_TYPE_PVE_BOSS
                || BattleType.BATTLE_TYPE_CHALLENGE_MISSION == battleType;
        }

        public static bool IsAllianceBoss(BattleType battleType)
        {
            return proto_structs.BattleType.BATTLE_TYPE_BOSS_SUMMON == battleType;
        }

        /// <summary>
        /// True only in arena battles whose unit name starts with "pve" or "boss".
        /// </summary>
        public static bool IsArenaRobot(proto_structs.BattleType battleType, string unitName)
        {
            return battleType == proto_structs.BattleType.BATTLE_TYPE_ARENA &&
                (
                unitName.StartsWith("pve") || unitName.StartsWith("boss")
                );
        }
        /// <summary>
        /// Unlike IsHumanUnit, the "npc" prefix counts here, so by these two tests an npc unit is
        /// both a monster and human.
        /// </summary>
        public static bool IsMonsterUnit(string type)
        {
            return type.StartsWith("pve") || type.StartsWith("boss") || type.StartsWith("npc");
        }

        public static bool IsHumanUnit(string type)
        {
            return !(type.StartsWith("pve") || type.StartsWith("boss"));
        }

        /// <summary>
        /// Any text int.TryParse accepts, such as "12" or "-3", counts as a zombie level; null or
        /// empty text returns false.
        /// </summary>
        public static bool IsChallengeZombie(string playerName)
        {
            int value;
            return int.TryParse(playerName, out value);
        }

        public static bool IsNPCTeam(string playerName)
        {
            // Exact, case-sensitive string comparison against the configured reinforcements name.
            return playerName == GDSKit.parameter.GetInstance("reinforcements_name").parameter_value;
        }
        #endregion

        /// <summary>
        /// True when the local player is attacker or defender, or, only while the player has an
        /// alliance, when their alliance id equals either side's alliance id.
        /// </summary>
        public static bool ReleventToBattle(proto_structs.Battle battle)
        {
            var playerId = App.ProxyMgr.PlayerProxy.playerId;

            if (playerId == battle.attacker.player_id)
                return true;

            if (playerId == battle.defender.player_id)
                return true;

            if (App.ProxyMgr.AllianceProxy.HasAlliance())
            {
                var allianceId = App.ProxyMgr.PlayerProxy.player.allianceId;
                if (allianceId == battle.attackerAllianceId)
                    return true;

                if (allianceId == battle.defenderAllianceId)
                    return true;
            }
            return false;
        }
    }
}

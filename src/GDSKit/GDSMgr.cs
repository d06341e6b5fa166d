/*
 * Turns the CSV table files into the static data of the table classes in three coroutine steps
 * that must run in order: StartInit builds the _tableTypes list and the _tableTexts map,
 * InitGDSData reads both, and FinishInit releases the texts. Tables are found by reflection rather
 * than a fixed list, so adding a class with the right Initialize signature to this namespace is
 * enough to have it loaded. Read and parse failures are logged and recorded in one flag instead of
 * stopping the load, so IsDataCorrupted is only meaningful once the steps have finished. The typed
 * getters pass their keys straight to each table class's own GetInstance lookup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace GDSKit
{
    /// <summary>
    /// Loads the game data: one CSV file per table class, named after the class
    /// ("city_building.csv"), found through DefaultPathResolver where the file managers put it
    /// (server copy first, then the copy of the packaged file). StartInit reads the files,
    /// InitGDSData fills the table classes, FinishInit drops the read text. A file that cannot be
    /// read or parsed marks the data as corrupted; a table without a file stays not loaded.
    /// </summary>
    public class GDSMgr
    {
        /// <summary>
        /// Appended to the class name to form the file name, so a table class's name must match its
        /// file name exactly, including case on a case-sensitive file system.
        /// </summary>
        public const string FILE_EXTENSION = ".csv";

        /// <summary>
        /// Tables filled per frame in InitGDSData.
        /// </summary>
        private const int TABLES_PER_FRAME = 20;

        /// <summary>
        /// Set by StartInit or InitGDSData on any failing table and reset only when StartInit
        /// begins again, so it covers one whole load.
        /// </summary>
        private bool _isDataCorrupted = false;
        private DefaultPathResolver _pathResolver = new DefaultPathResolver();
        /// <summary>
        /// Null until StartInit runs, so StartInit must come before InitGDSData.
        /// </summary>
        private List<Type> _tableTypes;
        /// <summary>
        /// Maps a table type to its raw file text. Only tables whose file was found and read get an
        /// entry, which is how InitGDSData skips the rest.
        /// </summary>
        private Dictionary<Type, string> _tableTexts;

        public bool IsDataCorrupted
        {
            get { return _isDataCorrupted; }
        }

        /// <summary>
        /// All the work happens before the single yield, so the first MoveNext reads every file in
        /// one frame.
        /// </summary>
        public IEnumerator StartInit()
        {
            // Reset so that a repeated load reports only its own failures.
            _isDataCorrupted = false;
            _tableTypes = GetTableTypes();
            _tableTexts = new Dictionary<Type, string>();
            foreach (Type type in _tableTypes)
            {
                // A null or empty path means no copy of the file exists. Such a table is left out
                // of _tableTexts and stays not loaded without marking the data corrupted.
                string path = _pathResolver.ResolvePath(DefaultPathResolver.GDS_DIR, type.Name + FILE_EXTENSION);
                if (string.IsNullOrEmpty(path))
                {
                    Debug.LogWarning("GDS file not found: " + type.Name + FILE_EXTENSION);
                    continue;
                }
                try
                {
                    // The read error is caught per file so the remaining tables are still read.
                    // Add cannot meet a duplicate key here, because GetTypes lists each type once.
                    _tableTexts.Add(type, File.ReadAllText(path, Encoding.UTF8));
                }
                catch (Exception e)
                {
                    Debug.LogError("GDS file " + path + " can not be read: " + e.Message);
                    _isDataCorrupted = true;
                }
            }
            yield return null;
        }

        /// <summary>
        /// Parses and fills each table in discovery order, yielding after every TABLES_PER_FRAME
        /// tables that had text. With 45 such tables the work runs 20, then 20, then 5 per
        /// MoveNext.
        /// </summary>
        public IEnumerator InitGDSData()
        {
            int count = 0;
            foreach (Type type in _tableTypes)
            {
                string text;
                if (!_tableTexts.TryGetValue(type, out text))
                {
                    continue;
                }
                try
                {
                    List<string[]> rows = CSVParser.ParseRows(text);
                    // Looks up the same exact signature that GetTableTypes matched on. ParseRows
                    // has already dropped the header, so Initialize receives data rows only.
                    MethodInfo initialize = type.GetMethod("Initialize", BindingFlags.Public | BindingFlags.Static,
                        null, new Type[] { typeof(List<string[]>) }, null);
                    initialize.Invoke(null, new object[] { rows });
                }
                catch (Exception e)
                {
                    // Reflection wraps an exception thrown inside Initialize in a
                    // TargetInvocationException, so the inner exception is logged to show the
                    // table's own error. Errors from ParseRows arrive unwrapped and are logged as
                    // they are.
                    Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                    Debug.LogError("GDS file " + type.Name + FILE_EXTENSION + " is corrupted: " + inner);
                    _isDataCorrupted = true;
                }
                // The count is kept after the try, so a failed table still counts toward the
                // per-frame batch.
                if (++count % TABLES_PER_FRAME == 0)
                {
                    yield return null;
                }
            }
        }

        public IEnumerator FinishInit()
        {
            // Only the texts are released and _tableTypes is kept, so StartInit must run again
            // before another InitGDSData.
            _tableTexts = null;
            yield break;
        }

        /// <summary>
        /// Every class of this namespace with a static Initialize(List&lt;string[]&gt;) is a table.
        /// </summary>
        private static List<Type> GetTableTypes()
        {
            List<Type> types = new List<Type>();
            foreach (Type type in typeof(GDSMgr).Assembly.GetTypes())
            {
                // Skips nested, non-class and other-namespace types. Helper types in this
                // namespace therefore need no Initialize, and a nested class that has one is not
                // loaded.
                if (type.Namespace != typeof(GDSMgr).Namespace || !type.IsClass || type.IsNested)
                {
                    continue;
                }
                // Matches only a public static method whose single parameter is exactly
                // List<string[]>. An instance method or an overload with other parameters does not
                // make the class a table.
                if (type.GetMethod("Initialize", BindingFlags.Public | BindingFlags.Static,
                        null, new Type[] { typeof(List<string[]>) }, null) != null)
                {
                    types.Add(type);
                }
            }
            return types;
        }

        /// <summary>
        /// Each getter forwards its keys unchanged to the table class's static GetInstance. What it
        /// returns for a missing key or an unloaded table is decided there.
        /// </summary>
        public function_unlock Getfunction_unlock(string unlock_function)
        {
            return function_unlock.GetInstance(unlock_function);
        }

        public general_stats Getgeneral_stats(string general_name)
        {
            return general_stats.GetInstance(general_name);
        }

        public city_building Getcity_building(string name, int level)
        {
            return city_building.GetInstance(name, level);
        }

        public quest Getquest(int quest_id)
        {
            return quest.GetInstance(quest_id);
        }

        public city_block Getcity_block(int block)
        {
            return city_block.GetInstance(block);
        }

        public item Getitem(string item_name)
        {
            return item.GetInstance(item_name);
        }

        public super_pve_configuration Getsuper_pve_configuration(string pve_tile_name)
        {
            return super_pve_configuration.GetInstance(pve_tile_name);
        }

        public resource_tile Getresource_tile(string resource_tile_name, int resource_field_level)
        {
            return resource_tile.GetInstance(resource_tile_name, resource_field_level);
        }

        public general_fragment_state Getgeneral_fragment_state(string general_fragment_name)
        {
            return general_fragment_state.GetInstance(general_fragment_name);
        }

        public pve_configuration Getpve_configuration(string pve_tile_name)
        {
            return pve_configuration.GetInstance(pve_tile_name);
        }

        public player_level Getplayer_level(int player_lv)
        {
            return player_level.GetInstance(player_lv);
        }

        public parameter Getparameter(string parameter_name)
        {
            return parameter.GetInstance(parameter_name);
        }

        /// <summary>
        /// Both keys are ints, so passing growth level and quality in the wrong order still
        /// compiles and looks up other keys.
        /// </summary>
        public general_growth Getgeneral_growth(int generl_gowth_level, int general_quality)
        {
            return general_growth.GetInstance(generl_gowth_level, general_quality);
        }

        public general_evolve Getgeneral_evolve(int generl_revolution_level, int general_quality)
        {
            return general_evolve.GetInstance(generl_revolution_level, general_quality);
        }

        public world_boss_configuration Getworld_boss_configuration(int world_boss_id)
        {
            return world_boss_configuration.GetInstance(world_boss_id);
        }

        public troop_stats Gettroop_stats(string troop_name, int troop_level)
        {
            return troop_stats.GetInstance(troop_name, troop_level);
        }

        /// <summary>
        /// Tile level and squad order are both ints, so swapping them compiles and silently looks
        /// up another formation.
        /// </summary>
        public super_pve_unitformation Getsuper_pve_unitformation(string pve_tile_name, int pve_tile_level, int monster_squad_order)
        {
            return super_pve_unitformation.GetInstance(pve_tile_name, pve_tile_level, monster_squad_order);
        }

        public pve_unitformation Getpve_unitformation(string pve_tile_name, int pve_tile_level, int monster_squad_order)
        {
            return pve_unitformation.GetInstance(pve_tile_name, pve_tile_level, monster_squad_order);
        }

        public general_level Getgeneral_level(int general_lv)
        {
            return general_level.GetInstance(general_lv);
        }

        /// <summary>
        /// The building tables from here to the end are keyed by level alone.
        /// </summary>
        public building_archercamp Getbuilding_archercamp(int level)
        {
            return building_archercamp.GetInstance(level);
        }

        public building_cavalrycamp Getbuilding_cavalrycamp(int level)
        {
            return building_cavalrycamp.GetInstance(level);
        }

        public building_farm Getbuilding_farm(int level)
        {
            return building_farm.GetInstance(level);
        }

        public building_fortress Getbuilding_fortress(int level)
        {
            return building_fortress.GetInstance(level);
        }

        public building_hallofwar Getbuilding_hallofwar(int level)
        {
            return building_hallofwar.GetInstance(level);
        }

        public building_home Getbuilding_home(int level)
        {
            return building_home.GetInstance(level);
        }

        public building_infantrycamp Getbuilding_infantrycamp(int level)
        {
            return building_infantrycamp.GetInstance(level);
        }

        public building_loggingcamp Getbuilding_loggingcamp(int level)
        {
            return building_loggingcamp.GetInstance(level);
        }

        public building_market Getbuilding_market(int level)
        {
            return building_market.GetInstance(level);
        }

        public building_mass_center Getbuilding_mass_center(int level)
        {
            return building_mass_center.GetInstance(level);
        }

        public building_officerquarter Getbuilding_officerquarter(int level)
        {
            return building_officerquarter.GetInstance(level);
        }

        public building_pikemancamp Getbuilding_pikemancamp(int level)
        {
            return building_pikemancamp.GetInstance(level);
        }

        public building_rallypoint Getbuilding_rallypoint(int level)
        {
            return building_rallypoint.GetInstance(level);
        }

        public building_researchcenter Getbuilding_researchcenter(int level)
        {
            return building_researchcenter.GetInstance(level);
        }

        public building_secondary_archergeneralstatue Getbuilding_secondary_archergeneralstatue(int level)
        {
            return building_secondary_archergeneralstatue.GetInstance(level);
        }

        public building_secondary_cavalrygeneralstatue Getbuilding_secondary_cavalrygeneralstatue(int level)
        {
            return building_secondary_cavalrygeneralstatue.GetInstance(level);
        }

        public building_secondary_farm Getbuilding_secondary_farm(int level)
        {
            return building_secondary_farm.GetInstance(level);
        }

        public building_secondary_home Getbuilding_secondary_home(int level)
        {
            return building_secondary_home.GetInstance(level);
        }

        public building_secondary_infantrygeneralstatue Getbuilding_secondary_infantrygeneralstatue(int level)
        {
            return building_secondary_infantrygeneralstatue.GetInstance(level);
        }

        public building_secondary_loggingcamp Getbuilding_secondary_loggingcamp(int level)
        {
            return building_secondary_loggingcamp.GetInstance(level);
        }

        public building_secondary_marchcenter Getbuilding_secondary_marchcenter(int level)
        {
            return building_secondary_marchcenter.GetInstance(level);
        }

        public building_secondary_pikemangeneralstatue Getbuilding_secondary_pikemangeneralstatue(int level)
        {
            return building_secondary_pikemangeneralstatue.GetInstance(level);
        }

        public building_secondary_productionstatue Getbuilding_secondary_productionstatue(int level)
        {
            return building_secondary_productionstatue.GetInstance(level);
        }

        public building_secondary_robcenter Getbuilding_secondary_robcenter(int level)
        {
            return building_secondary_robcenter.GetInstance(level);
        }

        public building_secondary_storeroom Getbuilding_secondary_storeroom(int level)
        {
            return building_secondary_storeroom.GetInstance(level);
        }

        public building_secondary_trainingpitch Getbuilding_secondary_trainingpitch(int level)
        {
            return building_secondary_trainingpitch.GetInstance(level);
        }

        public building_secondary_transportfield Getbuilding_secondary_transportfield(int level)
        {
            return building_secondary_transportfield.GetInstance(level);
        }

        public building_secondary_turret Getbuilding_secondary_turret(int level)
        {
            return building_secondary_turret.GetInstance(level);
        }

        public building_sentry Getbuilding_sentry(int level)
        {
            return building_sentry.GetInstance(level);
        }

        public building_storehouse Getbuilding_storehouse(int level)
        {
            return building_storehouse.GetInstance(level);
        }

        public building_wall Getbuilding_wall(int level)
        {
            return building_wall.GetInstance(level);
        }
    }
}

/*
 * Builds a table from camp level to troop and training capacity for the building type T. The
 * constructor calls T's static Find method by reflection with the given filter. It then reads
 * three int fields from each returned object and keys the capacities by level.
 */
using UnityEngine;
using System.Collections.Generic;

public class TroopProps<T>
{
	private string _buildingName;
	private string _levelName = "camp_lv";
	private string _troopCapName = "troop_capacity";
	private string _trainCapName = "train_capacity";
	private string _campSuffix = "camp";

	private Dictionary<int, TroopProxy.TroopBuildingProp> _troopProps = new Dictionary<int, TroopProxy.TroopBuildingProp>();

	public string BuildingName { get { return _buildingName; } }
	public Dictionary<int, TroopProxy.TroopBuildingProp> Props { get { return _troopProps; } }
	public TroopProps(string troopName, object filter)
	{
		_buildingName = typeof(T).ToString() + _campSuffix;
		// Prefixes the level field name with the troop name, e.g. "infantry" reads the field
		// "infantrycamp_lv".
		_levelName = troopName + _levelName;

		var all = Utils.CallStaticFunc( typeof(T), "Find", new object[] { filter }) as List<T>;
		
		_troopProps.Clear();

		foreach(T camp in all)
		{
			var level = Utils.GetField<int>(camp, _levelName);
			var troopCap = Utils.GetField<int>(camp, _troopCapName);
			var trainCap = Utils.GetField<int>(camp, _trainCapName);

			var prop = new TroopProxy.TroopBuildingProp();
			prop.troopCap = troopCap;
			prop.trainCap = trainCap;

			// Dictionary.Add throws ArgumentException if two found objects share the same level.
			_troopProps.Add(level, prop);
		}
	}
}

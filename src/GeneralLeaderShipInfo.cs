/*
 * Plain data holder for a general's name, leadership value, troop display choices and available
 * troops.
 */
using System.Collections.Generic;
using UnityEngine;

public class GeneralLeadershipInfo
{
	public string name;
	public ulong leadership;
	public string recommendedTroop;
	public string showTroop;
	public int showTroopLevel;
	/// <summary>
	/// Nested map from troop type to an int key, then to a ulong count.
	/// </summary>
	public Dictionary<TroopProxy.TroopType,  Dictionary <int, ulong>> availableTroops;
	
	
}

/*
 * Holds fixed constants for an offline setup, with no logic of its own. They cover a player id,
 * building slot ids, a troop type and training count, stats for two generals, squad positions,
 * per-type troop counts and quest levels. Changing a value changes that setup's starting state
 * wherever these constants are read.
 */
using UnityEngine;

public class OfflineData{

	public const string playerId = "0100000";

	//--OfflineSetting start
	public const int farmSlotId = 29;

	public const int campSlotId = 12;

	public const string trainTroopType = "infantry";

	public const int trainCnt = 6;

	public const string initialGeneralNama = "Sagard";

	public const int initialGeneralLeadership = 46;

	public const int initialGeneralTeamCnt = 46;

	public const int secondGeneralLeadership = 46;
	
	public const int secondGeneralTeamCnt = 46;
	
	public const int SquadCenterTeamPos1 = 2;
	
	public const int SquadCenterTeamPos2 = 3;

	public const int infantryCount = 700;

	public const int cavalryCount = 400;

	public const int pikemanCount = 400;

	public const uint QuestGameLevel_1 = 1;

	public const uint QuestUpgradePlayerlevel_2	= 2;

	public const int gamelevelSlotId = 113;
	//--OfflineSetting end
}

/*
 * Holds the rank, player name and team power labels for one defender ranking row.
 */
using UnityEngine;

public class CityWarDefenderRankItem : MonoBehaviour 
{
	public UILabel lblRank;
	public UILabel lblPlayerName;
	public UILabel lblTeamPower;
}

/// <summary>
/// Seven named squad info kinds with explicit values 0 through 6.
/// </summary>
public enum SquadInfoType
{
	AllianceBoss = 0,
	CityWarBuffPoint = 1,
	CityWarSpot = 2,
	Pve = 3,
	SuperPve = 4,
	BossPve = 5,
	GameLevel = 6
}

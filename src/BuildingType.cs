/// <summary>
/// Enumerates building kinds; BuildingTypeCount, valued 16, equals the number of kinds before it.
/// </summary>
public enum BuildingType
{
	Fortress,
	Home,
	LoggingCamp,
	Farm,
	StoreHouse,
	ResearchCenter,
	OfficerQuarter,
	Sentry,
	RallyPoint,
	Market,
	Wall,
	HallofWar,
	ArcherCamp,
	InfantryCamp,
	PikemanCamp,
	CavalryCamp,
	BuildingTypeCount
}

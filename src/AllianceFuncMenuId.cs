/// <summary>
/// Enumerates alliance menu functions, with None as the zero default.
/// </summary>
public enum AllianceFuncMenuId
{
	None,
	Join,
	Recommend,
	Board,
	Search,
	Create,
	Info,
	Contribute,
	BattleReport,
	Boss,
	Territory,
	Members,
	Management,
	Quite
}

/// <summary>
/// Whether the squad screen's troop editing panel is shown (IN) or hidden (OUT).
/// </summary>
public enum SquadViewState
{
    EDIT_TROOPS_IN,
    EDIT_TROOPS_OUT,
}

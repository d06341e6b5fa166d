using proto_structs;

/// <summary>
/// The squad grid of a reinforcing march team (reinforce hall rows and reinforce reports): the
/// spy squad grid with every general of the team known.
/// </summary>
public class ReinforceUnitGroup : SpyMarchUnitGroup
{
    public void SetData(MarchTeam team)
    {
        SetData(team, false);
    }
}

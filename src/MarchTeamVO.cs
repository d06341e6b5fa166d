using System.Collections.Generic;

/// <summary>
/// A march team as the client asks the server to create or change it: the city, the team and its
/// position, and one configuration per general (as proto GeneralInMarchTeam).
/// </summary>
public class MarchTeamVO
{
    public class TeamConfiguration
    {
        public string generalId;
        public string unitType;
        public int unitLevel;
        public ulong unitQty;
        public uint teamPosition;
    }

    public string cityId;
    public string marchTeamId;
    public uint position;
    public List<TeamConfiguration> teamConfiguration = new List<TeamConfiguration>();
}

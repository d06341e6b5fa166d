using proto_structs;

/// <summary>
/// The fixed layout of one map tile (MapProxy reads it from the map layout file): its type, the
/// camp region and level it lies in, and for PVE, super PVE and super resource points their level
/// (pveLevel; camp1 holds a super resource's resource type). tileId names a stronghold's
/// border_fortress_rule row.
/// </summary>
public class MapTileVO
{
    public Coord coord;
    public MapTileType type;
    public int level;
    public int camp;
    public int camp1;
    public int pveLevel;
    public string tileId;

    public proto_structs.CampType campType
    {
        get { return (proto_structs.CampType)camp; }
    }

    /// <summary>
    /// The tile type as its number (MapTileType).
    /// </summary>
    public int GetTileType()
    {
        return (int)type;
    }

    public bool IsNeutral()
    {
        return camp == (int)proto_structs.CampType.CAMP_TYPE_NEUTRAL;
    }

    public bool IsSameCamp(int otherCamp)
    {
        return camp == otherCamp;
    }

    public bool IsSameCamp(proto_structs.CampType otherCamp)
    {
        return camp == (int)otherCamp;
    }

    public bool IsSameCamp(MapTileVO other)
    {
        return other != null && camp == other.camp;
    }

    /// <summary>
    /// The border fortress rule of a stronghold tile; null for other tiles.
    /// </summary>
    public GDSKit.border_fortress_rule GetStrongholdGDS()
    {
        if (type != MapTileType.Stronghold || string.IsNullOrEmpty(tileId)
            || !GDSKit.border_fortress_rule.HasInstance(tileId))
        {
            return null;
        }
        return GDSKit.border_fortress_rule.GetInstance(tileId);
    }

    public void CopyFrom(MapTileVO other)
    {
        coord = other.coord;
        type = other.type;
        level = other.level;
        camp = other.camp;
        camp1 = other.camp1;
        pveLevel = other.pveLevel;
        tileId = other.tileId;
    }

    static readonly string[] campNames = { "n", "w", "s", "e", "neutral" };

    /// <summary>
    /// Camp letter as used in tile ids and prefab names ("w" in "campsite_w1").
    /// </summary>
    public static string Camp2String(int camp)
    {
        return camp >= 0 && camp < campNames.Length ? campNames[camp] : string.Empty;
    }

    public static proto_structs.CampType String2Camp(string s)
    {
        int i = System.Array.IndexOf(campNames, (s ?? string.Empty).Trim().ToLowerInvariant());
        return i >= 0 ? (proto_structs.CampType)i : proto_structs.CampType.CAMP_TYPE_NEUTRAL;
    }
}

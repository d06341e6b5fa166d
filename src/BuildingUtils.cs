/// <summary>
/// The model level a building shows for its level: the models change every DISP_LEVEL_STEP
/// levels (levels 1-5 show model 1, 6-10 model 2, ...). On the world map a fortress shows at
/// least model 2 (the first model is not used there).
/// </summary>
public static class BuildingUtils
{
    public const int DISP_LEVEL_STEP = 5;
    private const string FORTRESS = "fortress";
    private const int MAP_FORTRESS_MIN_DISP_LEVEL = 2;

    /// <summary>
    /// The model level of a building on the world map.
    /// </summary>
    public static int BuildingLevel2DispLevel(string buildingName, uint level)
    {
        int disp = CityBuildingLevel2DispLevel(buildingName, level);
        if (buildingName == FORTRESS && disp < MAP_FORTRESS_MIN_DISP_LEVEL)
        {
            disp = MAP_FORTRESS_MIN_DISP_LEVEL;
        }
        return disp;
    }

    /// <summary>
    /// The model level of a building in the city scene.
    /// </summary>
    public static int CityBuildingLevel2DispLevel(string buildingName, uint level)
    {
        if (level < 1)
        {
            return 1;
        }
        return ((int)level - 1) / DISP_LEVEL_STEP + 1;
    }
}

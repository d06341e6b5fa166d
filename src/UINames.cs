/// <summary>
/// The prefab names of the report screens, as their mediators give them.
/// </summary>
public static class UINames
{
    public const string UISpyReport = "SpyReportView";
    public const string UISpiedReport = "SpiedReportView";
    public const string UIResourceReport = "ResourceReportView";
    public const string UITransportReport = "TransportReportView";
    public const string UITransportArmyReport = "TransportArmyReportView";
    public const string UITreasureReport = "TreasureReportView";
}

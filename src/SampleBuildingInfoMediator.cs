/// <summary>
/// Info menu of a building that needs nothing beyond the shared building info behaviour.
/// </summary>
public class SampleBuildingInfoMediator : BaseBuildingInfoMediator<BaseBuildingInfoView>
{
}

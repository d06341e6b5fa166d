/// <summary>
/// Alliance page of the recommended alliances to join.
/// </summary>
public class AllianceRecommendView : GUIView
{
    public AllianceListView allianceListView;
}

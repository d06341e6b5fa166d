/// <summary>
/// The preface part of a building info view, loaded under the basic view from a prefab that
/// names it.
/// </summary>
public interface IBuildingPrefaceView
{
}

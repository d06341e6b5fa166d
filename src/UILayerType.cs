/// <summary>
/// The layer of the UI a screen is shown in.
/// </summary>
public enum UILayerType
{
    Hud,
}

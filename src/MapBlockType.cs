/// <summary>
/// Map block terrain kinds numbered zero to three, Sea through Empty.
/// </summary>
public enum MapBlockType
{
    Sea,
    Mountain,
    Forest,
    Empty,
}

/// <summary>
/// The route drawn along its whole length (the player's own marches).
/// </summary>
public class MarchLineMeshLong : MarchLineMeshBase
{
}

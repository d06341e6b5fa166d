/// <summary>
/// The route drawn as dashes (other players' marches).
/// </summary>
public class MarchLineMeshShort : MarchLineMeshBase
{
}

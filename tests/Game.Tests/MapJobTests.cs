using UnityEngine;
using Xunit;

public class MapJobTests
{
    // A tile's block is the one whose sub-map holds it, and MapViewLod0 numbers sub-maps the same way.
    [Theory]
    [InlineData(0, 0, 0u)]
    [InlineData(16, 15, 1u)]
    [InlineData(37, 55, 98u)]
    [InlineData(511, 511, 1023u)]
    public void TileBlockAndSubMapAgree(int x, int y, uint block)
    {
        Assert.Equal(block, MapBlockData.TileCoord2BlockId(x, y));
        Coord sub = MapBlockData.BlockId2SubMapCoord(block);
        Assert.Equal(new Coord(x / 16, y / 16), sub);
    }

    // A point near a hexagon's edge still falls in that tile, in even and odd rows.
    [Theory]
    [InlineData(5, 7)]
    [InlineData(6, 8)]
    public void PointInAHexagonFindsItsTile(int x, int y)
    {
        var layout = new MapLayout(0.5f);
        var c = new Coord(x, y);
        Vector3 centre = layout.HexCenter(c);
        Assert.Equal(c, layout.WorldPos2Coord(centre + new Vector3(0.42f, 0f, 0f)));
        Assert.Equal(c, layout.WorldPos2Coord(centre + new Vector3(0f, 0f, -0.45f)));
        Assert.Equal(new Coord(x + 1, y), layout.WorldPos2Coord(centre + new Vector3(0.45f, 0f, 0f)));
    }

    // The near view (LOD0) over a tile asks for that tile's block and its neighbours only.
    [Fact]
    public void CameraOverATileSeesItsSubMap()
    {
        var layout = new MapLayout(0.5f);
        var camera = new GameObject("cam").AddComponent<Camera>();
        var c = new Coord(245, 460);
        camera.transform.position = layout.HexCenter(c) + new Vector3(0f, 12f, -7f);
        camera.transform.rotation = Quaternion.Euler(60f, 0f, 0f);
        var subs = layout.CalcVisibleSubMaps(camera);
        Assert.Contains(new Coord(15, 28), subs);
        Assert.InRange(subs.Count, 1, 9);
    }
}

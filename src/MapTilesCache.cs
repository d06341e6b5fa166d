/*
 * Fetches tiles from the map proxy and keeps each one in a coordinate-keyed dictionary until it is
 * dropped.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapTilesCache
{
    public const int kMapLod0 = 0;
    public const int kMapLod1 = 1;
    public const int kMapLod2 = 2;

    private Dictionary<Coord, MapTileVO> _tileCache = new Dictionary<Coord, MapTileVO>();

  


    public MapTileVO RequestTile(Coord coord)
    {
        MapTileVO tile = App.ProxyMgr.MapProxy.GetTile(coord, null);

        // Indexer assignment replaces any earlier entry for the same coordinate instead of
        // throwing.
        _tileCache[coord] = tile;

        return tile;
    }

    public void DropTile(Coord coord)
    {
        _tileCache.Remove(coord);
    }

  
}

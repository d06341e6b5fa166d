/*
 * Path-finding contract returning a list of Coord from source to destination.
 */
using System.Collections.Generic;

public interface IMapAStar
{
    List<Coord> CalcPath(Coord src, Coord dst);
}

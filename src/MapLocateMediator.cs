/*
 * Fills the locate dialog's inputs with the Coord passed on open.
 */
using UnityEngine;

public class MapLocateMediator : Mediator<MapLocateDialog> {

	public override void OnOpen(object param)
	{
        Coord c = (Coord)param;
        View.SetData(c);
    }
}

/// <summary>
/// Drives the city war spot panel. OnOpen expects an object array with the Coord at index 1 and the
/// MapCityWarCapital at index 2. SetTileData runs before SetMenuItems because the menu reads the
/// stored capital info. OnOpen also picks the available team for the spot and posts a nav-menu
/// request whose default position is that team's position, or -1 when there is none. A
/// MarchTeamSelected event with a true flag replaces the team, and the resume handler re-queries
/// the team for the stored coordinate.
/// </summary>
public class CityWarSpotInfoMediator : Mediator<CityWarSpotInfoView> {

    proto_structs.MarchTeam _playerTeam = null;
	Coord c;
	public CityWarSpotInfoMediator(){
	}

	public override void OnRegister () 
	{
		base.OnRegister();

		AddListener(EventId.MarchTeamSelected, (param) => {
			Tupple<uint,bool> tuple = param as Tupple<uint,bool>;
			if(tuple.Item2){
				_playerTeam = App.ProxyMgr.MarchTeamProxy.GetTeamAtPos(tuple.Item1, null);
				View.SetMarchTeamInfo(_playerTeam);
			}
		});
	}

	public override void OnOpen(object param)
	{
		base.OnOpen(param);

		View.initBanner();

		object[] p = param as object[];
		c = (Coord)p[1];
		View.SetPosition ((uint)c.x, (uint)c.y);
		View.SetTileData ((proto_structs.MapCityWarCapital)p [2]);
        _playerTeam = App.ProxyMgr.CityWarProxy.GetCityWarAvailableTeamBySpotPosition(c.x, c.y);
        if (_playerTeam != null)
        {
            View.SetMarchTeamInfo(_playerTeam);
        }

        View.SetMenuItems ();


		App.EventMgr.Post(EventId.RaiseMarchTeamNavMenu, new ConsoleMenuMediator.RaiseMarchTeamNavMenuRequest()
		{
			needShowTween = true
			,getDefaultPositionHandler = () =>
			{
				if(_playerTeam != null)
				{
					return (int)_playerTeam.position;
				}
				else
				{
					return -1;
				}
			}
			,resumeHandler = ReturnToConsole()
		});
	}

    System.Collections.IEnumerator ReturnToConsole()
    {
        _playerTeam = App.ProxyMgr.CityWarProxy.GetCityWarAvailableTeamBySpotPosition(c.x, c.y);
        yield break;
    }

}

/*
 * Drives the info popup for a city war buff point on the map. OnOpen reads the tile coordinate and
 * picks the player's available team and the tile's PVE defender team. It then raises the march
 * team menu and fills the view. Selecting a team in that menu replaces _playerTeam, and the attack
 * button opens the PVE squad dialog with both teams. Click-to-close is disabled on open and
 * re-enabled in BeforeRemove.
 */
using System.Collections;
using System.Collections.Generic;
using proto_structs;


public class CityWarBuffPointMediator : Mediator<CityWarBuffPointView>
{
	MarchTeam _playerTeam;
	Coord coord;
	MarchTeam _pveTeam;
	
	public CityWarBuffPointMediator()
	{
	}

	public override void OnRegister()
	{
		base.OnRegister();
		AddListener( EventId.MarchTeamSelected, OnMarchTeamSelect );
		AddListener( EventId.CityInfoViewBeforeRemove, BeforeRemove );

		// This handler is assigned at registration so that View.UpdateMenuItem, called in OnOpen,
		// passes it to the attack menu item.
		View.attackhandl = this.OnClickAttack;
	}

	public override void OnOpen(object param)
	{
		base.OnOpen(param);
		View.UpdateMenuItem();

		// The parameter must be an object array whose element at index 1 is the tile Coord.
		object[] args = (object[])param;
		coord = (Coord)args[1];
		_playerTeam = App.ProxyMgr.CityWarProxy.GetCityWarAvailableTeamBySpotPosition( coord.x, coord.y );
		
		// Turned off here and turned back on in BeforeRemove, so the two must stay paired.
		App.EventMgr.Post(EventId.EnableClickCloseAction, false);
		TileData data = App.ProxyMgr.MapProxy.GetTileData(coord);

		_pveTeam = App.ProxyMgr.CityWarProxy.GetBuffTilePveTeam(data.mapBuffData);

		OpenSquadMenu();

		View.SetData(data.mapBuffData, coord, _playerTeam, _pveTeam);
	}
	
	public override void OnRemove()
	{
		if(null != MapView.Current)
		{
			MapView.Current.HideHighlight(coord);
		}
	}
	
	void BeforeRemove(object param)
	{
		App.EventMgr.Post(EventId.LowerMarchTeamNavMenu, null);
		App.EventMgr.Post(EventId.CloseAllSubMenus, null);
		App.EventMgr.Post(EventId.EnableClickCloseAction, true);
	}
	
	void OnMarchTeamSelect(object param)
	{
		// Item1 is the chosen team position and Item2 whether a team is selected. A false
		// selection clears _playerTeam, so the attack dialog then receives null.
		Tupple<uint, bool> tuple = param as Tupple<uint, bool>;
		if( tuple.Item2 == false )
		{
			_playerTeam = null;
			return;
		}

		_playerTeam = App.ProxyMgr.MarchTeamProxy.GetTeamAtPos(tuple.Item1, null);
	}
	
	void OnClickAttack()
	{
		MapTileVO tile = App.ProxyMgr.MapProxy.GetTile(coord);

		App.EventMgr.Post (EventId.OpenNGUIEventListener, false);
		
		App.GUIMgr.MainChrome.HideInclude(new List<System.Type>()
		                                  {
			typeof(CityInfoMenu)
		});
		// ReturnToMenu() is an iterator, so calling it only builds the enumerator. Reposting the
		// NGUI listener and resuming the chrome happen only when the dialog steps through it.
		App.GUIMgr.OpenDialog(GUIDialogId.PVESquadInfo, new object[]{ SquadInfoType.CityWarBuffPoint, _playerTeam, _pveTeam, tile }, null, ReturnToMenu());
		
	}
	
	void OpenSquadMenu()
	{	
		ConsoleMenuMediator.RaiseMarchTeamNavMenuRequest req = new ConsoleMenuMediator.RaiseMarchTeamNavMenuRequest();
		req.needShowTween = true;
		// Reports the current team's position as the menu's default, or -1 when no team is set.
		req.getDefaultPositionHandler = () => { return _playerTeam != null ? (int)_playerTeam.position : -1; };
		// Like ReturnToMenu, this enumerator does nothing until it is stepped. At that point it
		// re-reads the available team for this spot.
		req.resumeHandler = ReturnToConsole();
		App.EventMgr.Post(EventId.RaiseMarchTeamNavMenu, req);
	}
	
	IEnumerator ReturnToConsole()
	{
		_playerTeam = App.ProxyMgr.CityWarProxy.GetCityWarAvailableTeamBySpotPosition(coord.x, coord.y);
		yield break;
	}
	
	public IEnumerator ReturnToMenu()
	{
		App.EventMgr.Post (EventId.OpenNGUIEventListener, true);
		App.GUIMgr.MainChrome.ResumeFromHide();
		yield break;
	}
}

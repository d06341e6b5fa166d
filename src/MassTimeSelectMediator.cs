/*
 * Drives the wait-time dialog for starting a mass march on a map tile. OnOpen takes the target
 * coordinate and march team id, closes at once if the tile is not loaded, and fills the dialog
 * with wait times from the "mass_wait_time" parameter. It starts a path calculation from the
 * player's city whose result sets the march time. Confirming closes the dialog and requests the
 * mass march with the chosen time. Opening also raises the march-team navigation menu.
 */
using EventKit;
using proto_structs;
using UnityEngine;
using System.Collections.Generic;

public class MassTimeSelectMediator : Mediator<MassTimeSelectDialog>
{
	private Coord mTargetCoord;
	private string mMarchTeamId;
	private MarchTeam playerTeam;

	public override void OnRegister()
	{
		base.OnRegister();
		View.Init ();

		View.hdlOnMassClicked += OnMassClicked;
		View.hdlOnQuitClicked += OnQuitClicked;
	}

	public override void OnOpen(object param)
	{
		base.OnOpen (param);
		// The parameter must be a Tupple of target coordinate and march team id; a different type
		// leaves p null.
		var p = param as Tupple<Coord,string>;
		mTargetCoord = p.Item1;
		mMarchTeamId = p.Item2;

		TileData tileData = App.ProxyMgr.MapProxy.GetTileData (mTargetCoord);
		if (tileData == null)
		{
			OnQuitClicked ();
			return;
		}
		List<uint> massTimes = new List<uint> ();
		string timeStr = GDSKit.parameter.GetInstance("mass_wait_time").parameter_value;
		// The parameter is a '|'-separated list of whole seconds, such as "300|600" giving two
		// options. Each part must parse as a uint, or uint.Parse throws.
		string[] timeArr = timeStr.Split ('|');
		for (int i = 0; i < timeArr.Length; i++)
		{
			massTimes.Add (uint.Parse (timeArr [i]));
		}
		View.SetData (tileData.cityData, massTimes);

		Coord cityCoord = VOExtension.Coord (App.ProxyMgr.CityProxy.city);
		App.ProxyMgr.MapProxy.StartCalcNewPath (cityCoord, mTargetCoord, CalcPathDone);

		RaiseUpConsoleSquad();
	}

	void CalcPathDone(List<Coord> coords,string key)
	{
		// The path arrives asynchronously, so the dialog may already be gone.
		if (View == null)
			return;

		MarchTeam team = App.ProxyMgr.MarchTeamProxy.GetMarchTeamById (mMarchTeamId);
		if (team == null)
			return;

		// Travel time is based on the number of path tiles, the team's stats and whether the
		// target is in the player's own camp.
		View.SetTime (App.ProxyMgr.MarchTeamProxy.GetMarchTime (coords.Count, team,
			MarchType.ATTACK_MARCH, MarchSubType.PVP_MARCH, Utils.IsMyCamp (mTargetCoord)));
	}

	void OnQuitClicked()
	{
		View.CloseSelf (GUIMgr.GUIDialogWaitOption.IfFailIgnore);
	}
	void OnMassClicked(uint time)
	{
		View.CloseSelf (GUIMgr.GUIDialogWaitOption.IfFailIgnore);
		Coord cityCoord = VOExtension.Coord (App.ProxyMgr.CityProxy.city);
		App.ProxyMgr.MarchProxy.RequestCreateMassMarch (cityCoord, mTargetCoord, mMarchTeamId, time,
			() => App.GUIMgr.ShowTextToaster(DI18n.T("toaster.mass_create")));
	}

	#region Raise Up Team Navigation Menu

	private void RaiseUpConsoleSquad()
	{
		playerTeam = App.ProxyMgr.MarchTeamProxy.GetMarchTeamById(mMarchTeamId);

		ConsoleMenuMediator.RaiseMarchTeamNavMenuRequest request = new ConsoleMenuMediator.RaiseMarchTeamNavMenuRequest();
		request.needShowTween = true;
		request.changeSortingOrder = false;
		request.getDefaultPositionHandler = () =>
		{
			// -1 is returned when no team was found.
			return playerTeam != null ? (int) playerTeam.position: -1;
		};
		// Calling an iterator method runs none of its body. The body, which swaps playerTeam for
		// an available team, runs only when whoever receives the enumerator first advances it.
		request.resumeHandler = ReturnToConsole();
		App.EventMgr.Post(EventId.RaiseMarchTeamNavMenu, request);
	}

	private System.Collections.IEnumerator ReturnToConsole()
	{
		playerTeam = App.ProxyMgr.MarchTeamProxy.GetAvailableTeam();
		yield break;
	}

	#endregion
}

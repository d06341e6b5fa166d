/*
 * Keeps the player info panel in step with the player proxy. On open it initializes the view,
 * fills it and registers the player head as a tutorial click target. Player updates and march team
 * arrivals refill it and refresh the glory unlock state. Each heartbeat rewrites the server clock
 * and date labels. Tutorial start and tutorial init register the head and VIP icon as click
 * targets.
 */
using UnityEngine;

public class PlayerInfoMenuMediator : Mediator<PlayerInfoMenu>
{
	public override void OnRegister ()
	{
		base.OnRegister ();
		AddListener(EventId.PlayerUpdate, OnPlayerUpdate);
		AddListener(EventId.HeartBeat, OnHeartBeat);
		AddListener(EventId.MarchTeamsReceived, OnPlayerUpdate);

		AddListener(EventId.FTENobilityStart, (object param) =>
		{
			FTEMask.AddTrigger( "NobilityClickPlayerHead", View.playerHead, -1);
		});
		AddListener(EventId.FTEInited,OnFTEInitFinished);
	}

	public override void OnOpen (object param)
	{
		base.OnOpen (param);
		View.Init();
		Refresh();

		FTEMask.AddTrigger( "NobilityClickPlayerHead", View.playerHead, -1);
	}

	void OnCanUnlockGlory(object param)
	{
		View.UpdateCanUnlockGloryUI();
	}

	void OnPlayerUpdate(object param)
	{
		Refresh();
		// Runs after Refresh so the glory unlock UI is updated against the freshly set player
		// data.
		OnCanUnlockGlory(param);
	}

	void OnHeartBeat(object param)
	{
		View.lblClock.text = App.ProxyMgr.ApplicationProxy.GetServerClock();
		View.lblDate.text = App.ProxyMgr.ApplicationProxy.GetServerDate();
	}
	
	private void Refresh()
	{
		const int maxPlayerLevel = 100;
		PlayerProxy pp = App.ProxyMgr.PlayerProxy;
		var level_diff = (int)pp.player.level;
		var pl1 = App.GDSMgr.Getplayer_level(level_diff);
		// The next level is capped at 100, so at level 100 both rows are the same and the view
		// gets equal current and next thresholds.
		var pl2 = App.GDSMgr.Getplayer_level(Mathf.Min(level_diff + 1, maxPlayerLevel));
		View.SetData(pp.player, pl1.player_exp, pl2.player_exp, App.ProxyMgr.VIPProxy.VIPLevel());
	}

	//新手引导
	void OnFTEInitFinished(object param)
	{
		FTEMask.AddTrigger( "mainChromePlayerInfoView", View.playerHead, -1);
		FTEMask.AddTrigger( "mainChromePlayerVipInfo", View.objVipIcon, -1);
	}
}

/*
 * Drives the fortress battle dialog. On open it starts the view and requests fortress detail and
 * logs. After that, DoUpdate decides each frame, from the fortress state and server time, whether
 * to request again. isRequestingData blocks new requests until the detail request answers.
 * Received detail and logs reach the view only when their fortress id matches the open one. The
 * dialog closes itself once the fortress reports CLOSED.
 */
using UnityEngine;
using proto_structs;

public class FortressBattleMediator : Mediator<FortressBattleDialog>
{
	protected string fortressId;
	private long timestamp;
	private bool isClosing;
	private bool isRequestingData;
	private readonly long intervalNoMatch = 5; // 每5s请求一次
	private readonly long intervalInBattle = 5; // 每5s请求一次

	public FortressBattleMediator ()
	{
	}

	public override void OnRegister ()
	{
		base.OnRegister ();
		AddListener (EventId.FortressDetailReceived, RefreshFortressDetail);
		AddListener (EventId.FortressLogsReceived, RefreshFortressLogs);
		AddListener (EventId.MarchTeamStatUpdated, OnMarchTeamStatUpdated);
		App.UpdateMgr.AddUpdate (DoUpdate);
		timestamp = (long)App.ProxyMgr.ApplicationProxy.CurrentServerTime;
	}

	public override void OnOpen (object param)
	{
		base.OnOpen (param);
		View.OnOpen ();
		fortressId = param as string;
		View.Init (fortressId, App.ProxyMgr.PlayerProxy.player.campType);

		RequestBattleData(true);
		DoUpdate ();
	}

	public override void OnOpened ()
	{
		base.OnOpened ();
		App.EventMgr.Post (EventId.CloseAllSubMenus, null);
	}

	public override void OnRemove ()
	{
		App.UpdateMgr.RmvUpdate (DoUpdate);
		base.OnRemove ();
	}

	void RefreshFortressDetail (object param)
	{
		if (fortressId != (param as string)) {
			return;
		}
		isRequestingData = false;
		var detail = App.ProxyMgr.BorderFortressProxy.GetFortressDetail (fortressId);
		View.RefreshDetailData (detail);
	}

	void RefreshFortressLogs (object param)
	{
		if (fortressId != (param as string)) {
			return;
		}
		var logs = App.ProxyMgr.BorderFortressProxy.GetFortressLogs (fortressId);
		View.RefreshLogData (logs);
	}

	void OnMarchTeamStatUpdated (object param)
	{
		// A march team change forces a refresh without the mask.
		RequestBattleData (false);
	}

	void DoUpdate ()
	{
		if (null == App.ProxyMgr || null == App.ProxyMgr.ApplicationProxy
			|| null == App.ProxyMgr.BorderFortressProxy) {
			return;
		}

		if (isClosing) {
			return;
		}

		// No new request goes out while one is pending or the connection is being restored; the
		// view still updates below.
		if (isRequestingData || AppEnv.Reconnecting) {
			// Wait for response
		} else {
			var bfProxy = App.ProxyMgr.BorderFortressProxy;
			var fortress = bfProxy.GetFortressDetail (fortressId);
			if (null == fortress) {
				RequestBattleData (false);
				View.RefreshDetailData (null);
			} else {
				FortressState state = fortress.GetFortressState ();
				if (state == FortressState.CLOSED) {
					// isClosing makes CloseSelf run once, and every later frame returns early.
					isClosing = true;
					View.CloseSelf (GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly, null);
				} else if (state == FortressState.UNKNOWN ||  
					state == FortressState.WAITING) {
					var curTime = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
					// The comparison is strictly greater: with timestamp 100 and interval 5, the
					// next request goes out once server time passes 105.
					if ((long)curTime > intervalNoMatch + timestamp) {
						timestamp = (long)curTime;
						RequestBattleData(false);
					}
				} else if (state == FortressState.FIGHTING) {
					var curTime = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
					// While fighting, the timing follows the fortress's last match time rather
					// than timestamp.
					if ((long)curTime > fortress.lastMatchAt + intervalInBattle) {
						RequestBattleData (false);
					}
				}
			}
		}

		View.OnUpdate ();
	}

	void RequestBattleData (bool showMask)
	{
		// Both callbacks of the detail request clear the flag; the logs request is not tracked by
		// it.
		isRequestingData = true;
		App.ProxyMgr.BorderFortressProxy.RqFortressDetails (
			fortressId, showMask,
			() => {
				isRequestingData = false;
			},
			() => {
				isRequestingData = false;
			});
		App.ProxyMgr.BorderFortressProxy.RqFortressLogs (fortressId, showMask);
	}
}

/*
 * Drives a march-detail dialog. OnOpen takes a MarchVO, stores its end time and fills the view,
 * and the listeners registered in OnRegister keep it current from then on. Each heartbeat redraws
 * the remaining time and closes the dialog once server time passes mEndAt. March updates fetch the
 * march again by id and close the dialog if it is gone or no longer marching. After that close,
 * isAbandoned stays set so later events leave the view alone. The buttons open the recall item
 * dialog, the speed-up dialog, or the clicked player's profile.
 */
using System;
using UnityEngine;

public class MarchInfoMediator : Mediator<MarchInfoDialog>
{
	private MarchVO mVO;
	private ulong mEndAt;
	/// <summary>
	/// Set when RefreshData finds the march gone. OnHeartbeat and RefreshData then return early, so
	/// a closing dialog is not initialised again.
	/// </summary>
	private bool isAbandoned = false;

	public override void OnRegister()
	{
		base.OnRegister();
		(App.GUIMgr.GetCurrentDialog().template as GUIDialogTemplateFadeInAndOut).HideBg();
		AddButtonListener();
		AddListener(EventId.HeartBeat, OnHeartbeat);
		AddListener(EventId.MyMarchUpdated, (obj) => {
			RefreshData();
		});
		AddListener(EventId.BlockMarchesReceived, (obj) => {
			RefreshData();
		});
		AddListener(EventId.MapCoordDataReceived, OnCoordDataReceived);
		View.hdlPlayerClicked = OnPlayerClicked;
	}

	void RefreshData()
	{
		if (isAbandoned)
		{
			return;
		}
		// Looks the march up again by the held VO's id, so the view shows the proxy's latest copy
		// rather than the object passed to OnOpen.
		mVO = App.ProxyMgr.MarchProxy.GetMarchByMarchId(mVO.MarchInfo.id);
		bool doesExist = mVO != null && mVO.IsMarching();
		if (!doesExist)
		{
			isAbandoned = true;
			View.CloseSelf();
		}
		else
		{
			mEndAt = mVO.MarchInfo.jobParams.endAt;
			View.Init(mVO, App.ProxyMgr.MarchProxy.IsMine(mVO.MarchInfo.id));
		}
	}

	public override void OnOpen(object param)
	{
		mVO = param as MarchVO;
		// The end time is read from jobParams below, so a march without it closes the dialog
		// straight away.
		if (mVO == null || mVO.MarchInfo.jobParams == null)
		{
			View.CloseSelf();
			return;
		}

		mEndAt = mVO.MarchInfo.jobParams.endAt;
		View.Init(mVO, App.ProxyMgr.MarchProxy.IsMine(mVO.MarchInfo.id));
		setRemainTime();

		App.GUIMgr.GetCurrentDialog().template.UpdateContentSize();
	}

	void AddButtonListener()
	{
		UIEventListener.Get(View.btnRecall.gameObject).onClick += Recall;
		UIEventListener.Get(View.btnSpeedup.gameObject).onClick += Speedup;
		View.dummyBg.onClickHandler = delegate {
			View.CloseSelf();
		};
		View.dummyBg.onDragHandler = delegate(Vector2 delta) {
			View.CloseSelf();
		};
	}

	void OnHeartbeat(object param)
	{
		if (isAbandoned)
		{
			return;
		}
		UpdateMarch();
	}

	public void OnCoordDataReceived(object param)
	{
		TileData data = param as TileData;
		string dstName = MarchVO.GetDestinationName(data);
		if (string.IsNullOrEmpty(dstName))
		{
			return;
		}
		View.SetDestinationName(dstName);
	}
	
	public void UpdateMarch()
	{
		// Example: with endAt 1000, a server time of 1001 closes the dialog, while 1000 stays open
		// and shows zero.
		if (App.ProxyMgr.ApplicationProxy.CurrentServerTime > mEndAt)
		{
			View.CloseSelf();
			return;
		}
		setRemainTime();
	}

	void setRemainTime()
	{
		// Example: endAt 1090 at server time 1000 gives 90 seconds, which TimeFormatter turns into
		// the label text.
		int remainTime = (int)(mEndAt - App.ProxyMgr.ApplicationProxy.CurrentServerTime);
		View.time.text = TimeFormatter.FormatH2M2S2Trim(remainTime);
	}

	void Recall(GameObject go)
	{
		if (mVO == null)
		{
			return;
		}
		// Looks the march up by its team id rather than its march id, and hands that VO to the
		// item consume dialog.
		MarchVO m = App.ProxyMgr.MarchProxy.GetMarchByMarchTeamId(mVO.MarchInfo.marchTeamId);
		if (m != null)
		{
			App.GUIMgr.OpenDialog(GUIDialogId.ItemConsumeDialog, m);
		}
	}

	void Speedup(GameObject go)
	{
		if (mVO.IsMarching())
		{
			// check job
			string jobId = App.ProxyMgr.JobProxy.GetJobIdByMarchId(mVO.MarchInfo.id);
			if (string.IsNullOrEmpty(jobId))
			{
				return;
			}
			// Copied before the dialogs close, so the delayed callback still has the destination.
			Coord marchDst = mVO.dst;
			// Every dialog is closed first. The instant-finish dialog then gets the job id and a
			// callback that moves the map to the destination, but only while the map scene is
			// shown.
			App.GUIMgr.CloseAllDialogs(delegate {
				App.GUIMgr.OpenDialog(GUIDialogId.InstantFinish
									, new Tupple<string, Action>(jobId
										, delegate {
											if (App.SceneMgr.IsInMapScene && MapView.Current != null)
											{
												MapView.Current.MoveTo(marchDst);
											}
										}
									));
			});
		}
	}

	void OnPlayerClicked()
	{
		// The player id is read only after the close finishes. It opens the own-info dialog when
		// the id matches the local player, and the other player's dialog otherwise.
		View.CloseSelf(GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly, delegate {
			string playerId = mVO.MarchInfo.playerInfo.rpPlayerInfo.playerId;
			App.GUIMgr.OpenDialog(App.ProxyMgr.PlayerProxy.playerId == playerId ? GUIDialogId.MyInfoDialog : GUIDialogId.PlayerInfoDialog
			                      , playerId);
		});
	}
}

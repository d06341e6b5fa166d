/*
 * Opens the treasure list dialog with the proxy's non-closed treasures and reloads it whenever
 * TreasureInfoUpdate is posted. A row's goto closes the dialog, restores the main chrome and moves
 * the map to that coordinate.
 */
using UnityEngine;

using GDSKit;
using proto_structs;
using common;

public class TreasureListMediator : Mediator<TreasureListDialog>
{
	public TreasureListMediator()
	{
		
	}

	public override void OnRegister()
	{
		base.OnRegister();
		AddListener(EventId.TreasureInfoUpdate, OnTreasureInfoUpdate);
	}

	public override void OnOpen(object param)
	{
		base.OnOpen(param);
		View.Init();
		View.gotoTreasureHandler = OnClickGotoHandler;
		var ss = App.ProxyMgr.TreasureProxy.GetTreasureList();
		View.SetData(ss);
	}

	public override void OnRemove()
	{
		base.OnRemove();
	}

	void OnTreasureInfoUpdate(object param)
	{
		var txs = App.ProxyMgr.TreasureProxy.GetTreasureList();
		View.SetData(txs);
	}

	private void OnClickGotoHandler(Coord c)
	{
		View.CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore);
		App.GUIMgr.MainChrome.ResumeFromHide();
		App.ProxyMgr.MapProxy.MoveTo(c);
	}
}

/*
 * Shows a dialog that lists glory exchange offers, built from the glory_exchange table, in a
 * pooled GridView and passes buy clicks on through onBuy. Init must run first to set the labels
 * and wire the grid callbacks. SetData then fills gloryGoodList, which the grid reads through
 * GetItemCount and UpdateItemData on each reload. After a purchase, ShowGetResource shows a
 * toaster and marks the bought row, and HideGetResource clears the mark after a delay. Closing can
 * reopen the dialog named in sourceDialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using proto_structs;

public class GloryBuyDialog : GUIDialog
{
	public UILabel title_label;
	public UILabel desc_label;
	public UILabel count_desc_label;
	public UILabel left_count_label;
	public GridView grid_view;
	public UILabel become_vip_label;
	public GameObject item_prefab;
	/// <summary>
	/// Dialog to reopen after this one closes; None means nothing is reopened.
	/// </summary>
	public GUIDialogId sourceDialog;
	public Action GotoPayment;
	/// <summary>
	/// Receives the grade of the offer the player chose; the mediator sets it.
	/// </summary>
	public hdlGloryBug onBuy;

	private List<GloryGood> gloryGoodList = new List<GloryGood>();
	/// <summary>
	/// Inactive row objects kept for reuse: ReturnItem fills the queue and GetItem drains it before
	/// instantiating item_prefab.
	/// </summary>
	private Queue<GameObject> _pool = new Queue<GameObject>();

	public void Init()
	{
		this.title_label.text = DI18n.T("dialog.exchange_glory.title");
		this.desc_label.text = DI18n.T("dialog.exchange_glory.desc");
		this.become_vip_label.text = DI18n.T("button.buy_vip");
		this.count_desc_label.text = DI18n.T("dialog.exchange_glory.reset_time");
		this.InitGridView();
	}

	public void SetData()
	{
		// Remaining buys are 1 minus featBuyTimes, so featBuyTimes 0 shows 1 and featBuyTimes 1
		// shows 0; each text part is wrapped in NGUI color tags.
		this.left_count_label.text = "[c4b596]" + DI18n.T("dialog.exchange_glory.times_left") + "[-]" + "[f0c067]" + (1 - App.ProxyMgr.PlayerProxy.featBuyTimes).ToString() + "[-]";
		// The list is rebuilt from scratch, so calling SetData again does not duplicate offers.
		this.gloryGoodList.Clear();
		List<GDSKit.glory_exchange> list = GDSKit.glory_exchange.Find((GDSKit.glory_exchange obj) => true);
		// Offers are ordered by ascending exchange_id, which also becomes grade, so the last entry
		// has the highest id.
		list.Sort((GDSKit.glory_exchange x, GDSKit.glory_exchange y) => x.exchange_id - y.exchange_id);
		for (int i = 0; i < list.Count; i++)
		{
			GDSKit.glory_exchange glory_exchange = list[i];
			GloryBuyDialog.GloryGood gloryGood = new GloryBuyDialog.GloryGood();
			gloryGood.showtimes = 0;
			gloryGood.resultShowStatus = GloryBuyDialog.GloryGood.ResultShowStatus.Ended;
			gloryGood.grade = glory_exchange.exchange_id;
			gloryGood.icon_name = "icon_honorexchange_" + glory_exchange.exchange_id.ToString();
			gloryGood.amount = glory_exchange.glory_amount;
			gloryGood.costType = glory_exchange.coin_id;
			// For costType 6 the price scales with player level: coin_cost 10 at level 20 gives 10
			// * 20 + 500 = 700. Other types use coin_cost as it is.
			if (gloryGood.costType == 6)
			{
				gloryGood.cost = glory_exchange.coin_cost * (int)App.ProxyMgr.PlayerProxy.player.level + 500;
			}
			else
			{
				gloryGood.cost = glory_exchange.coin_cost;
			}
			// Only the last, highest-id offer carries a VIP requirement; every other offer has
			// unlockVip 0.
			if (i == list.Count - 1)
			{
				gloryGood.unlockVip = App.ProxyMgr.PlayerProxy.GetGloryExchangeNeedVIP();
			}
			else
			{
				gloryGood.unlockVip = 0;
			}
			this.gloryGoodList.Add(gloryGood);
		}
	}

	public void UpdateAllDate()
	{
		this.left_count_label.text = "[c4b596]" + DI18n.T("dialog.exchange_glory.times_left") + "[-]" + "[f0c067]" + (1 - App.ProxyMgr.PlayerProxy.featBuyTimes).ToString() + "[-]";
		// Reloading re-runs UpdateItemData for the visible rows, so can_buy reflects the new
		// featBuyTimes.
		this.grid_view.ReloadData();
		this.grid_view.ResetPosition();
	}

	public void InitGridView()
	{
		// GridView pulls the row count, row objects and row data through these handlers; without
		// them the grid has nothing to show.
		this.grid_view.getItemHandler = new GridView.GetItem(this.GetItem);
		this.grid_view.getItemCountHandler = new GridView.GetItemCount(this.GetItemCount);
		this.grid_view.returnItemHandler = new GridView.ReturnItem(this.ReturnItem);
		this.grid_view.updateItemDataHandler = new GridView.UpdateItemData(this.UpdateItemData);
		this.grid_view.afterAddItemHandler = new GridView.AfterAddItem(this.AfterAddItem);
	}

	private int GetItemCount()
	{
		return this.gloryGoodList.Count;
	}

	private GameObject GetItem(int row, int col)
	{
		GameObject gameObject;
		if (this._pool.Count > 0)
		{
			gameObject = this._pool.Dequeue();
		}
		else
		{
			gameObject = (UnityEngine.Object.Instantiate(this.item_prefab) as GameObject);
		}
		Utils.SetActive(gameObject, true);
		return gameObject;
	}

	private void ReturnItem(GameObject item, int row, int col)
	{
		Utils.SetActive(item, false);
		this._pool.Enqueue(item);
	}

	private void UpdateItemData(GameObject item, int row, int col)
	{
		// Maps the grid cell back to a list index. The index must be in range, so gloryGoodList
		// has to be filled before the grid reloads.
		int index = this.grid_view.RowColToIndex(row, col);
		GloryBuyDialog.GloryGood good = this.gloryGoodList[index];
		GloryBuyItem component = item.GetComponent<GloryBuyItem>();
		// Buying is allowed only while featBuyTimes is below 1, which matches the remaining count
		// of 1 minus featBuyTimes.
		bool can_buy = App.ProxyMgr.PlayerProxy.featBuyTimes < 1;
		component.UpdateItem(good, can_buy);
		component.btnBuyClicked = new GloryBuyItem.hdlBuyClicked(this.OnItemClicked);
		// A row that ShowGetResource marked Waitting moves to Showing on its first redraw after
		// the mark.
		if (good.resultShowStatus == GloryBuyDialog.GloryGood.ResultShowStatus.Waitting)
		{
			this.gloryGoodList[index].resultShowStatus = GloryBuyDialog.GloryGood.ResultShowStatus.Showing;
		}
	}

	private void AfterAddItem(GameObject item, int row, int col)
	{
	}

	public void OnBtnBecomeVipClicked()
	{
		if (this.GotoPayment != null)
		{
			this.GotoPayment();
		}
	}

	public void OnItemClicked(GloryBuyDialog.GloryGood good)
	{
		// An offer with costType 7 is passed on only when IsEnoughGold accepts its cost; otherwise
		// the click is dropped. Other cost types go straight to onBuy.
		if (good.costType == 7)
		{
			if (App.ProxyMgr.PlayerProxy.IsEnoughGold(good.cost))
			{
				this.onBuy(good.grade);
			}
		}
		else if (this.onBuy != null)
		{
			this.onBuy(good.grade);
		}
	}

	public void OnBtnTipClicked()
	{
		App.GUIMgr.OpenDialog(GUIDialogId.CommonInfoTip, DI18n.T("hints.exchange_glory"), null, null, GUIMgr.GUIDialogWaitOption.Inherited);
	}

	public void ShowGetResource(int grade)
	{
		for (int i = 0; i < this.gloryGoodList.Count; i++)
		{
			if (this.gloryGoodList[i].grade == grade)
			{
				GloryBuyDialog.GloryGood gloryGood = this.gloryGoodList[i];
				Dictionary<string, object> dictionary = new Dictionary<string, object>();
				dictionary.Add("honor_quantity", gloryGood.amount.ToString());
				App.GUIMgr.ShowTextToaster(DI18n.T("toaster.exchange_glory", dictionary), -1f, false);
				// showtimes counts pending hides. Two buys of the same grade within the delay give
				// 2, and the row stays marked until both hides have run.
				this.gloryGoodList[i].resultShowStatus = GloryBuyDialog.GloryGood.ResultShowStatus.Waitting;
				this.gloryGoodList[i].showtimes++;
				this.grid_view.ReloadData();
				// HideGetResource(grade) is handed to a DelayTask with a delay of 2f.
				DelayTask task = new DelayTask(this.HideGetResource(grade), 2f);
				App.TaskMgr.Exec(task);
				break;
			}
		}
	}

	private IEnumerator HideGetResource(int grade)
	{
		// Unity's overloaded equality makes this false once the dialog object is destroyed, so
		// nothing is touched then.
		if (this != null)
		{
			for (int i = 0; i < this.gloryGoodList.Count; i++)
			{
				if (this.gloryGoodList[i].grade == grade)
				{
					this.gloryGoodList[i].showtimes--;
					// Only the last outstanding hide ends the mark and redraws the grid.
					if (this.gloryGoodList[i].showtimes == 0)
					{
						this.gloryGoodList[i].resultShowStatus = GloryBuyDialog.GloryGood.ResultShowStatus.Ended;
						this.grid_view.ReloadData();
					}
					break;
				}
			}
		}
		yield return null;
	}

	public override void CloseSelf(GUIMgr.GUIDialogWaitOption waitOption = GUIMgr.GUIDialogWaitOption.IfFailIgnore, Action afterClose = null)
	{
		GUIMgr.GUIDialogCloseRequest request = new GUIMgr.GUIDialogCloseRequest();
		request.dialogId = this.dialogId;
		request.waitOption = waitOption;
		// The caller's afterClose runs first. Then the source dialog, if there is one, is reopened
		// once all dialogs have closed.
		request.afterClosed = delegate()
		{
			if (afterClose != null)
			{
				afterClose();
			}
			if (this.sourceDialog != GUIDialogId.None)
			{
				App.GUIMgr.OpenDialog(this.sourceDialog, null, null, null, GUIMgr.GUIDialogWaitOption.WaitUntilAllClosed);
			}
		};
		App.GUIMgr.CloseDialog(request);
	}

	public class GloryGood
	{
		/// <summary>
		/// Tracks the bought-row mark: Waitting right after a buy, Showing once the row is redrawn,
		/// and Ended after the last hide.
		/// </summary>
		public enum ResultShowStatus
		{
			Waitting,
			Showing,
			Ended
		}

		public int grade;
		public string icon_name;
		public int amount;
		public int cost;
		public int costType;
		public int unlockVip;
		public GloryBuyDialog.GloryGood.ResultShowStatus resultShowStatus;
		public int showtimes;
	}

	public delegate void hdlGloryBug(int grade);
}

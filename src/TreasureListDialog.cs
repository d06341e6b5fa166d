/*
 * Lists the player's treasures in a recycled ListView, newest first, under a title that shows the
 * count against the configured limit. SetData copies and sorts the data, then reloads the view.
 * The ListView pulls rows through the handlers wired in InitListView, so Init must run before
 * SetData. Row GameObjects are pooled: a returned row is deactivated and queued, and a requested
 * row reuses the pool before the template is cloned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using proto_structs;

public class TreasureListDialog : GUIDialog
{
	#region UI

	public UILabel lbTtile; 
	public ListView treasureList;
	public TreasureListItem itemTemplete;

	public Color numNotFullColor;
	public Color numberMaxValueColor;
	public Color numFullColor;
	public Color titleColor;

	#endregion

	public float itemHeight = 180;
	/// <summary>
	/// Holds inactive rows handed back by the ListView, which are reused before any new clone is
	/// made.
	/// </summary>
	private Queue<GameObject> objPool = new Queue<GameObject>();
	private List<TreasureInfo> treasureDatas = new List<TreasureInfo>();
	public Action<Coord> gotoTreasureHandler;

	public void Init()
	{
		InitListView();
	}

	public void SetData(List<TreasureInfo> treasures)
	{
		treasureDatas.Clear();
		treasureDatas.AddRange(treasures);
		// Sorts by createdAt descending, so the newest treasure is row 0. Equal times compare as
		// 0, and List.Sort gives them no guaranteed order.
		treasureDatas.Sort(delegate(TreasureInfo x, TreasureInfo y) {
			if (x.createdAt > y.createdAt)
			{
				return -1;
			}
			else if (x.createdAt < y.createdAt)
			{
				return 1;
			}
			return 0;
		});
		treasureList.ReloadData();
		treasureList.ResetPosition();
		SetTitle();
	}

	

	private void InitListView()
	{
		treasureList.getItemHandler = delegate(int index)
		{
			GameObject newObj = null;
			if (objPool.Count > 0) {
				newObj = objPool.Dequeue();
			} else {
				newObj = GameObject.Instantiate(itemTemplete.gameObject) as GameObject;
			}
			newObj.SetActive(true);
			return newObj;
		};

		treasureList.returnItemHandler = delegate(GameObject item, int index)
		{
			item.SetActive(false);
			objPool.Enqueue(item);
		};

		treasureList.getItemHeightHandler = delegate(int index)
		{
			return itemHeight;
		};

		treasureList.updateItemDataHandler = delegate(GameObject item, int index)
		{
			TreasureListItem titem = item.GetComponent<TreasureListItem>();
			// The handler is read each time a row is bound, so a row picks up whatever
			// gotoTreasureHandler holds at that moment.
			titem.gotoHandler = gotoTreasureHandler;
			titem.SetData(treasureDatas[index]);
		};

		treasureList.getItemCountHandler = delegate() {
			return treasureDatas.Count;
		};
	}

	private void OnClickGoto(Coord c)
	{
		if (gotoTreasureHandler != null)
		{
			gotoTreasureHandler(c);
		}
	}

	private void SetTitle()
	{
		int currentCnt = treasureDatas == null ? 0 : treasureDatas.Count;
		int maxCnt = App.ProxyMgr.TreasureProxy.GetTreasureItemLimit();
		string cntStr = string.Empty;
		// An empty list shows the bare title. For example, 2 of 5 colors "2" and "/5" separately,
		// while 5 of 5 or more shows "5/5" entirely in numFullColor. A limit of 0 sends any count
		// to the full branch.
		if (currentCnt > 0)
		{
			if (currentCnt < maxCnt)
			{
				cntStr = Utils.Color2NGUIPrefix(numNotFullColor) + currentCnt.ToString() + "[-]" + Utils.Color2NGUIPrefix(numberMaxValueColor) + "/" + maxCnt.ToString() + "[-]";
			}
			else
			{
				cntStr = Utils.Color2NGUIPrefix(numFullColor) + currentCnt.ToString() + "/" + maxCnt.ToString() + "[-]";
			}
		}

		string title = string.Empty;
		if (!string.IsNullOrEmpty(cntStr))
		{
			title = Utils.Color2NGUIPrefix(titleColor) + DI18n.T("dialog.treasure.going_title") + "  " +  "(" + cntStr + ")" + "[-]";
		}
		else
		{
			title = Utils.Color2NGUIPrefix(titleColor) + DI18n.T("dialog.treasure.going_title") + "[-]";
		}

		lbTtile.text = title;
	}
}

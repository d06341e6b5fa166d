/*
 * Shows a read-only list of troops by type and level for one unit list, either a stronghold's pool
 * or the units from a single log entry. Init wires the list view and labels; SetData then builds
 * sorted rows through AllianceTerritoryProxy, reloads the list and scrolls back to the top. When
 * isFromLogDialog is set, each row is also given transType so it can show the change direction.
 */
using System;
using System.Collections.Generic;
using proto_structs;
using UnityEngine;

public class AllianceStrongHoldTroopDialog : GUIDialog
{
	public UILabel lbTitle;

	public GameObject armyPoolItemTemplate;

	public ListView troopListView;

	public UILabel lbNoTroop;

	public float itemHeight;

	public Color addColor;

	public Color reduceColor;

	public Color normalNumColor;

	public bool isFromLogDialog;

	private RpUnitList troopInfo;

	/// <summary>
	/// Read only when isFromLogDialog is true.
	/// </summary>
	public AllianceStrongHoldTroopTransitionType transType = AllianceStrongHoldTroopTransitionType.TRANSITION_ADD;

	private List<TroopVO> sortTroopList = new List<TroopVO>();

	private Queue<GameObject> objPool = new Queue<GameObject>();

	public void Init()
	{
		this.InitListView();
		this.InitStaticLabel();
	}

	public void SetData(RpUnitList troopList)
	{
		this.troopInfo = troopList;
		this.UpdateTroopInfo();
		this.troopListView.ReloadData();
		this.troopListView.ResetPosition();
	}

	private void InitListView()
	{
		this.troopListView.getItemCountHandler = delegate
		{
			// Reports zero rows until SetData supplies a unit list.
			if (this.troopInfo == null)
			{
				return 0;
			}
			return this.sortTroopList.Count;
		};
		this.troopListView.updateItemDataHandler = delegate(GameObject item, int index)
		{
			TroopArmyPoolItem component = item.GetComponent<TroopArmyPoolItem>();
			if (!this.isFromLogDialog)
			{
				component.SetData(this.sortTroopList[index]);
			}
			else
			{
				component.SetData(this.sortTroopList[index], this.transType);
			}
			// Dismiss is hidden on every row because this list only displays troops.
			component.HideDisMiss();
		};
		this.troopListView.getItemHandler = delegate(int index)
		{
			GameObject gameObject = null;
			if (this.objPool.Count > 0)
			{
				gameObject = this.objPool.Dequeue();
			}
			else
			{
				gameObject = UnityEngine.Object.Instantiate<GameObject>(this.armyPoolItemTemplate);
			}
			gameObject.SetActive(true);
			return gameObject;
		};
		this.troopListView.returnItemHandler = delegate(GameObject item, int index)
		{
			item.SetActive(false);
			this.objPool.Enqueue(item);
		};
		this.troopListView.getItemHeightHandler = delegate(int index)
		{
			return this.itemHeight;
		};
	}

	/// <summary>
	/// A null unit list leaves the previous rows and the empty-label state as they were.
	/// </summary>
	private void UpdateTroopInfo()
	{
		if (this.troopInfo == null)
		{
			return;
		}
		this.sortTroopList = App.ProxyMgr.AllianceTerritoryProxy.GetSortTroopListByUnitList(this.troopInfo);
		this.lbNoTroop.gameObject.SetActive(this.sortTroopList.Count <= 0);
	}

	private void InitStaticLabel()
	{
		this.lbTitle.text = DI18n.T("dialog.alliance_building.stronghold.troop_pond");
		this.lbNoTroop.text = DI18n.T("dialog.troop_pond.empty");
	}
}

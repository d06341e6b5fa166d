/*
 * Shows a list of rewards in a GridView as DropItem cells. Init connects the grid's callbacks to
 * voList and to a queue of reusable cell objects, and SetData refills voList from Reward entries
 * and reloads the grid.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using proto_structs;
using GDSKit;

public class DailyActivityCollectDialog : GUIDialog {
	public UIButton btnClickButton;
	public UILabel lblButtonText;
	public GridView gridRewards;
	public GameObject itemTmp;
	
	List<DropItemVO> voList = new List<DropItemVO>();

	/// <summary>
	/// Cells handed back by the grid wait here, so a new copy of itemTmp is made only when the
	/// queue is empty.
	/// </summary>
	Queue<GameObject> _pool = new Queue<GameObject>();

	public void Init() {
		this.gridRewards.getItemCountHandler = () => this.voList.Count;
		this.gridRewards.getItemHandler = delegate(int row, int col) {
			GameObject item;
			if (_pool.Count > 0) {
				item = _pool.Dequeue();
			} else {
				item = Instantiate(this.itemTmp) as GameObject;
			}
			// Cells taken from the pool are switched on here, because returnItemHandler only
			// queues them.
			Utils.SetActive(item, true);
			return item;
		};
		this.gridRewards.returnItemHandler = delegate(GameObject item, int row, int col) {
			_pool.Enqueue(item);
		};
		this.gridRewards.updateItemDataHandler = delegate(GameObject item, int row, int col) {
			// Turns the cell's row and column into the position in voList whose reward it
			// displays.
			int index = this.gridRewards.RowColToIndex(row, col);
			DropItem dropItem = item.GetComponent<DropItem>();
			dropItem.SetData(this.voList[index]);
		};
	}

	public void SetData(List<Reward> rewards)
	{
		// Replaces any earlier rewards, so each call shows only the given list.
		voList.Clear();
		for (int i = 0; i < rewards.Count; i++){
			voList.Add(DropItemVO.CreatDropItemVO(rewards[i], DropItemVO.DropStyle.CountBelowIcon, true, false));
		}
		
		this.gridRewards.ReloadData();
		this.gridRewards.ResetPosition();
	}
}

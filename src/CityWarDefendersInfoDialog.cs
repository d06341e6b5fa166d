/*
 * Shows the reinforcing teams defending a city war tile in a virtualized ListView of
 * CityWarDefenderItem rows. SetData stores the tile details and wires the list's callbacks, then
 * reloads. Rows scrolled out are hidden and queued in mPool, and later requests take from that
 * queue before instantiating the template.
 */
using System.Collections;
using System.Collections.Generic;
using proto_structs;
using UnityEngine;

public class CityWarDefendersInfoDialog : GUIDialog
{
	public UILabel lblTitle;

	public UILabel lblBuffTitle;

	public UIToggle tglBasic;
	public UILabel lblBasic;
	public UIToggle tglDetail;
	public UILabel lblDetail;

	public ListView listPowerRank;
	public ListView listTeamDetailInfo;
	public GameObject itemTemplate;

	RpTileDetailsInfo tileDetailsInfo;

	/// <summary>
	/// Holds rows the list has returned; they are inactive until getItemHandler reactivates them.
	/// </summary>
	Queue<GameObject> mPool = new Queue<GameObject>();

	public void SetData(RpTileDetailsInfo data)
	{
		tileDetailsInfo = data;
		listTeamDetailInfo.getItemHandler = (index) =>
		{
			GameObject item = null;
			if (mPool.Count > 0)
			{
				item = mPool.Dequeue();
			}
			else
			{
				item = Instantiate(itemTemplate) as GameObject;
				var script = item.GetComponent<CityWarDefenderItem>();
			}
			item.SetActive(true);
			return item;
		};

		listTeamDetailInfo.returnItemHandler = (item, index) =>
		{
			item.SetActive(false);
			mPool.Enqueue(item);
			var script = item.GetComponent<CityWarDefenderItem>();
		};

		listTeamDetailInfo.getItemCountHandler = () =>
		{
			// The row count follows reinforceTeams, so the list reads tileDetailsInfo again each
			// time it reloads.
			return tileDetailsInfo.reinforceTeams.Count;
		};

		listTeamDetailInfo.getItemHeightHandler = (index) =>
		{
			// Every row has the same height, taken from the template's GUIAnchor rather than from
			// the row at index.
			var script = itemTemplate.GetComponent<CityWarDefenderItem>();
			var anchor = script.GetComponent<GUIAnchor>();
			return anchor.Height;
		};

		listTeamDetailInfo.updateItemDataHandler = (item, index) =>
		{
			var script = item.GetComponent<CityWarDefenderItem>();
			script.SetData(tileDetailsInfo.reinforceTeams[index]);
		};

		// Reloads rows with the new handlers first, then scrolls back to the start.
		listTeamDetailInfo.ReloadData();
		listTeamDetailInfo.ResetPosition();
	}
}

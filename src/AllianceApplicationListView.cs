/*
 * Feeds a list of alliance applications to a ListView through callbacks and recycles row objects
 * through a queue. Row button clicks and throttled end-of-drag data requests are forwarded to
 * handlers set by the owner. SetData must run first, since it wires the callbacks before clearing
 * and reloading the view.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using proto_structs;

public class AllianceApplicationListView : MonoBehaviour
{
	public ListView listView;
	public float requestDataInterval = 0;
	public AllianceApplicationListItem itemTemplate;
	public Action<string> hdlOnBtnAgreeClicked;
	public Action<string> hdlOnBtnRefuseClicked;
	public Action hdlRequestData;

	/// <summary>
	/// Holds inactive rows handed back by the view, which getItem reuses before instantiating a new
	/// copy of the template.
	/// </summary>
	Queue<AllianceApplicationListItem> mPoll = new Queue<AllianceApplicationListItem>();
	List<AllianceApplication> mDataList = new List<AllianceApplication>();
	/// <summary>
	/// Starts far in the past, so the first drag to the end is not throttled by any interval under
	/// 9999 seconds.
	/// </summary>
	float mLastRequestTime = -9999;

	public void SetData(List<AllianceApplication> allianceInfoList)
	{
		mDataList.Clear();
		mDataList.AddRange(allianceInfoList);

		listView.getItemCountHandler = getItemCount;
		listView.getItemHeightHandler = getItemHeight;
		listView.getItemHandler = getItem;
		listView.returnItemHandler = returnItem;
		listView.updateItemDataHandler = updateItem;
		listView.dragEndFromBottom = dragToEnd;

		listView.Clear();
		listView.ReloadData();
	}

	int getItemCount()
	{
		return mDataList.Count;
	}

	float getItemHeight(int index)
	{
		// Every row uses a fixed height of 127.
		return 127;
	}

	GameObject getItem(int index)
	{
		GameObject item;
		if (mPoll.Count > 0)
		{
			item = mPoll.Dequeue().gameObject;
		}
		else
		{
			AllianceApplicationListItem template = (GameObject.Instantiate(itemTemplate.gameObject) as GameObject).GetComponent<AllianceApplicationListItem>();
			item = template.gameObject;
			// Click handlers are attached only when a row is created, and pooled rows keep them,
			// so reuse needs no rewiring.
			template.hdlBtnAgreeClicked = onBtnAgreeClicked;
			template.hdlBtnRefuseClicked = onBtnRefuseClicked;
		}
		Utils.SetActive(item, true);
		return item;
	}

	void returnItem(GameObject item, int index)
	{
		Utils.SetActive(item, false);
		mPoll.Enqueue(item.GetComponent<AllianceApplicationListItem>());
	}

	void updateItem(GameObject item, int index)
	{
		AllianceApplicationListItem listItem = item.GetComponent<AllianceApplicationListItem>();
		listItem.SetData(mDataList[index]);
	}

	void dragToEnd()
	{
		// For example, with an interval of 2 and the last request at 10, a drag at 11 returns
		// early and a drag at 12 requests again.
		if (mLastRequestTime + requestDataInterval > Time.realtimeSinceStartup)
			return;

		mLastRequestTime = Time.realtimeSinceStartup;
		if (hdlRequestData != null)
		{
			hdlRequestData();
		}
	}

	void onBtnAgreeClicked(string playerId)
	{
		if (hdlOnBtnAgreeClicked != null)
		{
			hdlOnBtnAgreeClicked(playerId);
		}
	}

	void onBtnRefuseClicked(string playerId)
	{
		if (hdlOnBtnRefuseClicked != null)
		{
			hdlOnBtnRefuseClicked(playerId);
		}
	}
}

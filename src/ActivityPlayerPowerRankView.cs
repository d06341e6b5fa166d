/*
 * Power-ranking activity panel that shows a description, the current rank, the remaining time and
 * a virtualized list of reward rows. InitStatic sets the fixed texts and the button hook, and
 * Dispose removes that hook. InitView wires the list's callbacks to mListData and a queue of
 * reusable rows. SetData then swaps the list and reloads it. RefreshView updates the countdown
 * text.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class ActivityPlayerPowerRankView : GUIView
{
	public UILabel lblActivityDesc;
	
	public UILabel lblStaticCurRank;
	public UILabel lblCurRank;
	
	public UIButton btnOpenRankList;
	public UILabel lblOpenRankList;
	
	public UILabel lblRemainTime;

	public ListView listView;
	public ActivityPlayerPowerRankListItem itemTemplate;

	/// <summary>
	/// Every row reports this same height to the list view.
	/// </summary>
	public float ITEM_HEIGHT = 256f;

    private List<ActivityPlayerPowerRankItemData> mListData;

	private string remainTimeStr;

	/// <summary>
	/// Rows the list view returns are parked here and handed out again before any new one is
	/// instantiated.
	/// </summary>
	private Queue<ActivityPlayerPowerRankListItem> cachedQueue = new Queue<ActivityPlayerPowerRankListItem>();

    public Action hdlOpenRankView;

	// static info
	public void InitStatic()
	{
		itemTemplate.gameObject.SetActive(false);

		lblActivityDesc.text = DI18n.T("dialog.new_tournament.player_power.desc");
		lblStaticCurRank.text = DI18n.T("dialog.new_tournament.my_rank");
		lblOpenRankList.text = DI18n.T("button.new_tournament.go_rank");
		// NGUI color markup colors the caption, then switches color for the time appended in
		// RefreshView.
		remainTimeStr = "[C4B596FF]" + DI18n.T("dialog.new_tournament.last_time") + "[FABB30FF]";

		UIEventListener.Get(btnOpenRankList.gameObject).onClick = OnBtnOpenRankClicked;
	}

	public void Dispose()
	{
		UIEventListener.Get(btnOpenRankList.gameObject).onClick = null;
	}

    public void InitView()
    {
        // These handlers read mListData lazily, so SetData must assign it before the list asks for
        // rows.
        listView.getItemCountHandler = () => { return mListData.Count; };
        listView.getItemHeightHandler = (int index) => { return ITEM_HEIGHT; };
        listView.getItemHandler = (index) =>
        {
            ActivityPlayerPowerRankListItem item = null;
            if (cachedQueue.Count == 0)
            {
                item = GameObject.Instantiate(itemTemplate) as ActivityPlayerPowerRankListItem;
                // Init runs only on fresh instances, because pooled rows already hold the static
                // caption.
                item.Init();
            }
            else
            {
                item = cachedQueue.Dequeue();
            }

            item.gameObject.SetActive(true);

            return item.gameObject;
        };
        listView.returnItemHandler = (GameObject item, int index) =>
        {
            var playerPowerItem = item.GetComponent<ActivityPlayerPowerRankListItem>();
            cachedQueue.Enqueue(playerPowerItem);
            // The row is deactivated here and reactivated in getItemHandler when it is reused.
            item.SetActive(false);
        };
        listView.updateItemDataHandler = new ListView.UpdateItemData((GameObject item, int index) =>
        {
            var playerPowerItem = item.GetComponent<ActivityPlayerPowerRankListItem>();
            // The index comes from the list view and must be below the count returned above.
            playerPowerItem.SetData(mListData[index]);
        });
    }

	public void SetData(List<ActivityPlayerPowerRankItemData> data)
	{
		mListData = data;
		listView.ReloadData();
	}

	public void RefreshView()
	{
		// Remaining seconds until the proxy's end time. The value is truncated to int before
		// formatting.
		var remainTime = App.ProxyMgr.ApplicationProxy.RemainTime(App.ProxyMgr.ActivityPlayerPowerRankProxy.EndTime);
		lblRemainTime.text = remainTimeStr + TimeFormatter.FormatH2M2S2Trim((int)remainTime, -1);
	}

	private void OnBtnOpenRankClicked(GameObject go)
	{
        // The click is ignored when no handler is set.
        if (hdlOpenRankView != null)
            hdlOpenRankView();
	}
}

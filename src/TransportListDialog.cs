using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's resource transports under way: one row per transport job with its description,
/// remaining time and progress, a button to locate it on the map and one to speed it up. The
/// mediator assigns the handlers.
/// </summary>
public class TransportListDialog : GUIDialog
{
    public UILabel lblTitle;
    public UILabel lblEmpty;
    public UIGrid grid;
    public TransportListItem itemTemplate;

    public Action<JobVO> hdlLocateClicked;
    public Action<JobVO> hdlSpeedUpClicked;

    readonly List<TransportListItem> _items = new List<TransportListItem>();

    public void SetData(List<JobVO> jobs)
    {
        lblTitle.text = DI18n.T("dialog.transport.title");
        Utils.SetActive(lblEmpty.gameObject, jobs.Count == 0);
        while (_items.Count < jobs.Count)
        {
            var item = GameObject.Instantiate(itemTemplate) as TransportListItem;
            Utils.AddChildAndReset(grid.gameObject, item.gameObject, true, true);
            item.hdlLocateClicked = job => { if (hdlLocateClicked != null) hdlLocateClicked(job); };
            item.hdlSpeedUpClicked = job => { if (hdlSpeedUpClicked != null) hdlSpeedUpClicked(job); };
            _items.Add(item);
        }
        for (int i = 0; i < _items.Count; i++)
        {
            bool used = i < jobs.Count;
            Utils.SetActive(_items[i].gameObject, used);
            if (used)
            {
                _items[i].SetData(jobs[i]);
            }
        }
        grid.Reposition();
    }

    public void UpdateTime()
    {
        foreach (var item in _items)
        {
            if (item.gameObject.activeSelf)
            {
                item.UpdateTime();
            }
        }
    }
}

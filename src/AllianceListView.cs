using System;
using System.Collections.Generic;
using proto_structs;
using UnityEngine;

/// <summary>
/// Paged list of alliances (recommended, searched or the board): rows are AllianceListItem and
/// pages are appended; dragging past the bottom asks for the next page through hdlRequestData.
/// With no alliance the empty label shows.
/// </summary>
public class AllianceListView : MonoBehaviour
{
    public ListView listView;
    public AllianceListItem itemTemplate;
    public float itemHeight = 200f;
    public UILabel lblNoData;

    public Action hdlRequestData;
    public Action<string> hdlBtnJoinDirectlyClicked;
    public Action<string> hdlBtnApplyClicked;

    readonly List<AllianceSummary> _data = new List<AllianceSummary>();
    AllianceListType _listType;
    readonly Queue<GameObject> _pool = new Queue<GameObject>();

    public void Init()
    {
        listView.getItemHandler = GetItem;
        listView.returnItemHandler = ReturnItem;
        listView.getItemCountHandler = () => _data.Count;
        listView.getItemHeightHandler = idx => itemHeight;
        listView.updateItemDataHandler = (go, idx) => go.GetComponent<AllianceListItem>().SetData(_data[idx], _listType);
        listView.dragEndFromBottom = () => { if (hdlRequestData != null) hdlRequestData(); };
    }

    GameObject GetItem(int index)
    {
        GameObject go;
        if (_pool.Count > 0)
        {
            go = _pool.Dequeue();
        }
        else
        {
            var item = GameObject.Instantiate(itemTemplate) as AllianceListItem;
            item.hdlBtnJoinDirectlyClicked = id => { if (hdlBtnJoinDirectlyClicked != null) hdlBtnJoinDirectlyClicked(id); };
            item.hdlBtnApplyClicked = id => { if (hdlBtnApplyClicked != null) hdlBtnApplyClicked(id); };
            go = item.gameObject;
        }
        go.SetActive(true);
        return go;
    }

    void ReturnItem(GameObject go, int index)
    {
        go.SetActive(false);
        _pool.Enqueue(go);
    }

    public void ClearData()
    {
        _data.Clear();
        listView.ReloadData();
        listView.ResetPosition();
    }

    /// <summary>
    /// The empty state shown until the first page arrives.
    /// </summary>
    public void SetNullData()
    {
        Utils.SetActive(lblNoData.gameObject, _data.Count == 0);
    }

    /// <summary>
    /// Appends a page; an alliance already listed is replaced by its newer entry.
    /// </summary>
    public void SetData(List<AllianceSummary> alliances, AllianceListType listType)
    {
        _listType = listType;
        foreach (var alliance in alliances)
        {
            int idx = _data.FindIndex(a => a.id == alliance.id);
            if (idx >= 0)
            {
                _data[idx] = alliance;
            }
            else
            {
                _data.Add(alliance);
            }
        }
        Utils.SetActive(lblNoData.gameObject, _data.Count == 0);
        listView.ReloadData();
    }

    /// <summary>
    /// Marks an alliance as applied to, so its row shows the application.
    /// </summary>
    public void RefreshApplyInfo(string allianceId, ulong appliedTime)
    {
        var alliance = _data.Find(a => a.id == allianceId);
        if (alliance == null)
        {
            return;
        }
        alliance.appliedTime = appliedTime;
        listView.ReloadData();
    }
}

using System;
using System.Collections.Generic;
using proto_structs;
using UnityEngine;

/// <summary>
/// Paged list of the alliance's members, ordered by title and then power: head icon, name,
/// level, power and title of each. A click on a row hands its player id to hdlMemberClicked;
/// dragging past the bottom asks for the next page.
/// </summary>
public class AllianceMemberListView : MonoBehaviour
{
    public ListView listView;
    public GameObject itemTemplate;
    public float itemHeight = 120f;

    public Action hdlRequestData;
    public Action<string> hdlMemberClicked;

    readonly List<AllianceMember> _data = new List<AllianceMember>();
    readonly Queue<GameObject> _pool = new Queue<GameObject>();

    public void Init()
    {
        listView.getItemHandler = GetItem;
        listView.returnItemHandler = (go, idx) => { go.SetActive(false); _pool.Enqueue(go); };
        listView.getItemCountHandler = () => _data.Count;
        listView.getItemHeightHandler = idx => itemHeight;
        listView.updateItemDataHandler = UpdateItem;
        listView.dragEndFromBottom = () => { if (hdlRequestData != null) hdlRequestData(); };
    }

    GameObject GetItem(int index)
    {
        GameObject go = _pool.Count > 0 ? _pool.Dequeue() : GameObject.Instantiate(itemTemplate) as GameObject;
        go.SetActive(true);
        return go;
    }

    void UpdateItem(GameObject go, int index)
    {
        AllianceMember member = _data[index];
        go.GetComponent<AllianceMemberListItem>().SetData(member);
        UIEventListener.Get(go).onClick = obj => { if (hdlMemberClicked != null) hdlMemberClicked(member.playerId); };
    }

    public void ClearData()
    {
        _data.Clear();
        listView.ReloadData();
        listView.ResetPosition();
    }

    public void SetData(List<AllianceMember> members)
    {
        _data.Clear();
        _data.AddRange(members);
        _data.Sort((a, b) =>
        {
            int byTitle = ((int)a.title).CompareTo((int)b.title);
            return byTitle != 0 ? byTitle : b.power.CompareTo(a.power);
        });
        listView.ReloadData();
    }
}

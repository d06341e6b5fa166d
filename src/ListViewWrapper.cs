using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Drives a ListView from an array of data with rows of one height: rows are copies of one
/// template, reused as they scroll, and DataAssignFunc fills a row from its datum.
/// </summary>
public class ListViewWrapper
{
    public System.Action<GameObject, object> DataAssignFunc;
    /// <summary>
    /// Run when a drag ends at the bottom of the list (to fetch more).
    /// </summary>
    public System.Action DragEndFromBottom;

    private ListView _listView;
    private GameObject _template;
    private int _itemHeight;
    private object[] _dataArray = new object[0];
    private Queue<GameObject> _pool = new Queue<GameObject>();

    public ListViewWrapper(ListView listView, GameObject itemTemplate, int itemHeight)
    {
        _listView = listView;
        _template = itemTemplate;
        _itemHeight = itemHeight;
        if (_template != null)
        {
            _template.SetActive(false);
        }

        _listView.getItemCountHandler = () => _dataArray.Length;
        _listView.getItemHeightHandler = index => _itemHeight;
        _listView.getItemHandler = index =>
        {
            GameObject go = _pool.Count > 0 ? _pool.Dequeue() : Object.Instantiate(_template) as GameObject;
            go.SetActive(true);
            return go;
        };
        _listView.returnItemHandler = (go, index) =>
        {
            go.SetActive(false);
            _pool.Enqueue(go);
        };
        _listView.updateItemDataHandler = (go, index) =>
        {
            if (DataAssignFunc != null && index < _dataArray.Length)
            {
                DataAssignFunc(go, _dataArray[index]);
            }
        };
        _listView.dragEndFromBottom = () =>
        {
            if (DragEndFromBottom != null)
            {
                DragEndFromBottom();
            }
        };
    }

    /// <summary>
    /// Setting the data shows it from the top of the list.
    /// </summary>
    public object[] DataArray
    {
        get { return _dataArray; }
        set
        {
            _dataArray = value ?? new object[0];
            ApplyGrid(false);
        }
    }

    /// <summary>
    /// Fills the rows again from the data; keepPosition leaves the list where it is scrolled.
    /// </summary>
    public void ApplyGrid(bool keepPosition)
    {
        _listView.ReloadData();
        if (!keepPosition)
        {
            _listView.ResetPosition();
        }
    }

    public void ClearAll()
    {
        _dataArray = new object[0];
        _listView.Clear();
    }
}

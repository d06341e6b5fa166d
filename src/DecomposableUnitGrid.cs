using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Grid of the generals and general fragments that can be decomposed: icon, count (fragments
/// only) and a tick for the chosen ones. A click flips the unit's chosen flag and is then passed
/// on.
/// </summary>
public class DecomposableUnitGrid : MonoBehaviour
{
    public GridView gridView;
    public GameObject itemTemplate;

    public List<GeneralFragmentProxy.DecomposableUnitVO> unitsList = new List<GeneralFragmentProxy.DecomposableUnitVO>();

    Action<GeneralFragmentProxy.DecomposableUnitVO> _onClick;
    readonly Queue<GameObject> _pool = new Queue<GameObject>();

    public void InitGridView(Action<GeneralFragmentProxy.DecomposableUnitVO> onClick)
    {
        _onClick = onClick;
        gridView.getItemCountHandler = () => unitsList.Count;
        gridView.getItemHandler = (row, col) =>
        {
            GameObject go = _pool.Count > 0 ? _pool.Dequeue() : GameObject.Instantiate(itemTemplate) as GameObject;
            go.SetActive(true);
            return go;
        };
        gridView.updateItemDataHandler = (go, row, col) =>
        {
            var unit = unitsList[gridView.RowColToIndex(row, col)];
            var item = go.GetComponent<DecomposableUnitItem>();
            item.SetData(unit);
            UIEventListener.Get(go).onClick = obj =>
            {
                unit.chosen = !unit.chosen;
                item.SetData(unit);
                if (_onClick != null)
                    _onClick(unit);
            };
        };
        gridView.returnItemHandler = (go, row, col) =>
        {
            go.SetActive(false);
            _pool.Enqueue(go);
        };
    }

    public void SetData(List<GeneralFragmentProxy.DecomposableUnitVO> units)
    {
        unitsList = units;
        gridView.ReloadData();
    }
}

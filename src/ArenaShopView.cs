/*
 * Shows the arena score and the wares in a GridView that pulls cells through handlers Init
 * installs. SetData copies the wares sorted by ware_order with the score and reloads the grid;
 * cells come from a pool of hidden template instances, are filled by grid index, and return to the
 * pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Arena shop: the player's arena score and a grid of the wares in table order; a buy click hands
/// the ware to hdlOnClickBuyItem.
/// </summary>
public class ArenaShopView : GUIView
{
    public UILabel lblScore;
    public GridView gridView;
    public GameObject itemTemplate;

    public Action<ArenaShopItemVo> hdlOnClickBuyItem;

    readonly List<ArenaShopItemVo> _items = new List<ArenaShopItemVo>();
    readonly Queue<GameObject> _pool = new Queue<GameObject>();
    int _score;

    public void Init()
    {
        gridView.getItemCountHandler = () => _items.Count;
        gridView.getItemHandler = (row, col) =>
        {
            // A cell given back earlier is reused before a new copy of the template is made.
            GameObject go = _pool.Count > 0 ? _pool.Dequeue() : GameObject.Instantiate(itemTemplate) as GameObject;
            go.SetActive(true);
            return go;
        };
        gridView.updateItemDataHandler = (go, row, col) =>
        {
            var item = go.GetComponent<ArenaShopItem>();
            item.hdlBuy = vo => { if (hdlOnClickBuyItem != null) hdlOnClickBuyItem(vo); };
            item.SetData(_items[gridView.RowColToIndex(row, col)], _score);
        };
        gridView.returnItemHandler = (go, row, col) =>
        {
            go.SetActive(false);
            _pool.Enqueue(go);
        };
    }

    public void Clear()
    {
        _items.Clear();
        lblScore.text = string.Empty;
        gridView.ReloadData();
    }

    public void SetData(List<ArenaShopItemVo> items, int score)
    {
        _items.Clear();
        _items.AddRange(items);
        // Ascending order: wares with ware_order 3, 1, 2 show as 1, 2, 3.
        _items.Sort((a, b) => a.gdsItem.ware_order.CompareTo(b.gdsItem.ware_order));
        // Cells compare this score with each price to enable their buy buttons.
        _score = score;
        lblScore.text = score.ToString();
        gridView.ReloadData();
    }
}

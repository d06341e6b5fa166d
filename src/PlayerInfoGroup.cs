/*
 * Fills a titled panel with one row per data entry, then resizes its box collider to the rows'
 * height. SetData rebuilds the grid from the item template, and GetHeight supplies the collider
 * height.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerInfoGroup : MonoBehaviour{
    public UILabel lblTitle;
    public GUIAnchor headAnchor;
    public UIGrid detailInfoGrid;
    public BoxCollider boxCol;
    public PlayerInfoGroupItem itemTemplate;

    public void SetData(string titleName, List<PlayerInfoGroupItem.PlayerInfoData> dataList){
        lblTitle.text = DI18n.T(titleName);

        // Clearing old rows first stops repeated SetData calls from stacking rows.
        Utils.DestroyAllChildren(detailInfoGrid.gameObject);
        for (int i = 0; i < dataList.Count; ++i){
            GameObject templateObj = itemTemplate.gameObject;
            GameObject itemObj = UnityEngine.Object.Instantiate(templateObj);
            Utils.AddChildAndReset(detailInfoGrid.gameObject, itemObj);
            Utils.SetActive(itemObj, true);
            // Zero-padded names keep name order equal to list order, e.g. "02" before "10".
            itemObj.name = i.ToString("D2");

            PlayerInfoGroupItem infoItem = itemObj.GetComponent<PlayerInfoGroupItem>();
            infoItem.SetData(dataList[i]);
        }
        detailInfoGrid.Reposition();

        // Set BoxCollider size
        Vector3 bColSize = boxCol.size;
        bColSize.y = GetHeight(dataList.Count);
        boxCol.size = bColSize;

        Vector3 bColCenter = boxCol.center;
        // A negative center of half the height makes the collider hang down from the top edge.
        bColCenter.y = -bColSize.y/2;
        boxCol.center = bColCenter;
    }

    public float GetHeight(int itemCount){
        // The last row adds its own height rather than a full cell, e.g. header 40, cell 50,
        // template 30, 3 items: 40 + 150 - 20 = 170.
        return headAnchor.Height + itemCount * detailInfoGrid.cellHeight
        	- (detailInfoGrid.cellHeight - itemTemplate.GetComponent<GUIAnchor>().Height);
    }
}

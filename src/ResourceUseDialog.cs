/*
 * Lists usable items in a recycled list view, or shows an empty-state background when there are
 * none. Init must run before SetData, because it wires the list view handlers that read the voList
 * field SetData later assigns. Rows are cloned from a hidden template, parked in itemPool when the
 * list view returns them, and reused on the next request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResourceUseDialog : GUIDialog
{
    public System.Action<ItemVO> CallbackUse;
    public UILabel labelTitle;
    public GameObject noItemBg;
    public UILabel labelEmpty;
    public GameObject btnComfirm;
    public ResourceUseItem itemTemplate;
    public ListView listView;

    private List<ItemVO> voList;
    private Queue<ResourceUseItem> itemPool = new Queue<ResourceUseItem>();
    public float ITEM_HEIGHT = 100;

    public void Init()
    {
        labelTitle.text = DI18n.T("common.use_item");
        labelEmpty.text = DI18n.T("dialog.item_bag.no_item");
        itemTemplate.gameObject.SetActive(false);
        // Reads the field at call time, so a new list from SetData is seen without rewiring.
        listView.getItemCountHandler = () =>
        {
            return voList.Count;
        };

        listView.getItemHandler = (index) =>
        {
            ResourceUseItem itemRenderer = null;
            if (itemPool.Count > 0)
            {
                itemRenderer = itemPool.Dequeue();
            }
            else
            {
                GameObject render = GameObject.Instantiate(itemTemplate.gameObject) as GameObject;
                itemRenderer = render.GetComponent<ResourceUseItem>();
            }
            // CallbackUse is copied on every fetch, so a change to it reaches each row the next
            // time that row is handed out.
            itemRenderer.CallbackUse = CallbackUse;
            itemRenderer.gameObject.SetActive(true);
            itemRenderer.Init();
            return itemRenderer.gameObject;
        };

        listView.getItemHeightHandler = (index) =>
        {
            return ITEM_HEIGHT;
        };

        listView.returnItemHandler = (go, index) =>
        {
            go.SetActive(false);
            ResourceUseItem itemRenderer = go.GetComponent<ResourceUseItem>();
            itemPool.Enqueue(itemRenderer);
        };

        listView.updateItemDataHandler = (go, index) =>
        {
            ResourceUseItem itemRenderer = go.GetComponent<ResourceUseItem>();
            ItemVO vo = voList[index];
            itemRenderer.SetData(vo);
        };
    }

   

    public void SetData(List<ItemVO> voList)
    {
        if (voList == null)
        {
            Debug.Log("ResourceUseDialog SetData voList is null");
        }
        if(listView == null)
        {
            Debug.Log("ResourceUseDialog SetData listView is null");
        }
        if(listView.gameObject == null)
        {
            Debug.Log("ResourceUseDialog SetData listView.gameObject is null");
        }
        this.voList = voList;
        if (voList.Count == 0)
        {
            //没有物品
            listView.gameObject.SetActive(false);
            Utils.SetActive(noItemBg, true);
        }
        else
        {
            //显示物品
            listView.gameObject.SetActive(true);
            // ReloadData goes back through the handlers set up in Init, pulling the count, the
            // rows and their data.
            listView.ReloadData();
            Utils.SetActive(noItemBg, false);
        }
    }

    public void Dispose()
    {
        // Only rows sitting in the pool are disposed here; rows still shown by the list view are
        // not in itemPool.
        foreach (var cell in itemPool)
        {
            cell.Dispose();
        }
        itemPool.Clear();
        voList.Clear();
    }
}

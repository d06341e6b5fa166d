/*
 * Feeds a virtualized ListView with item rows. SetData stores the items and filter type, shows the
 * empty-tips label when there are no items, wires the list callbacks, destroys pooled rows and
 * reloads. Rows come from the pool queue or a clone of the template and are filled by
 * UpdateItemData with the item and the filter type. Buy and use clicks on any row are relayed to
 * hdlBtnBuyClicked and hdlBtnUseClicked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GDSKit;

public class ItemListView : MonoBehaviour
{
	private Queue<ItemListItem> mPool = new Queue<ItemListItem>();
	private List<ItemVO> mList;
	private ItemFilterType mFilterType;
	
	public ListView listView;
	public UILabel lblEmptyTips;
	public ItemListItem itemListItemTmp;
	
	public Action<ItemVO> hdlBtnBuyClicked;
    public Action<ItemVO> hdlBtnUseClicked;

    private void Start ()
    {
        lblEmptyTips.text = DI18n.T ( "dialog.item_bag.no_item" );
    }


	public void SetData ( List<ItemVO> items, ItemFilterType filterType )
	{
		mList = items;
		mFilterType = filterType;
		itemListItemTmp.gameObject.SetActive ( false );
		// items must not be null here; an empty list shows the tips label and produces no rows.
		lblEmptyTips . gameObject . SetActive ( mList.Count == 0 );
		listView . getItemHandler = GetItem;
		listView . returnItemHandler = ReturnItem;
		listView . updateItemDataHandler = UpdateItemData;
		listView . getItemCountHandler = GetItemCount;
		listView . getItemHeightHandler = GetItemHeight;

		    listView . Clear ();

		ClearPool ();

		listView . ReloadData ();
	}

	private void ClearPool ()
	{
		listView.Clear();
		// Rows pooled for the previous data are destroyed, so each SetData starts with an empty
		// pool and fresh clones.
		foreach ( ItemListItem item in mPool )
		{
			NGUITools . Destroy ( item.gameObject );
		}

		mPool.Clear ();
	}

	private GameObject GetItem ( int index )
	{
		ItemListItem item = null;
		if ( mPool.Count > 0 )
		{
			item = mPool.Dequeue();
		}
		else
		{
			item = GameObject.Instantiate(itemListItemTmp);
		}

		item . gameObject . SetActive ( true );
		// The handlers are reassigned on every checkout, so reused and new rows both report to
		// this view.
		item . hdlBtnBuyClicked = OnBtnBuyClicked;
        item . hdlBtnUseClicked = OnBtnUseClicked;
		return item.gameObject;
	}

	private void ReturnItem ( GameObject item, int index )
	{
		item.SetActive ( false );
		mPool.Enqueue ( item.GetComponent<ItemListItem>() );
	}

	private void UpdateItemData ( GameObject itemGo, int index )
	{
		ItemListItem item = itemGo.GetComponent<ItemListItem>();
		// The filter type goes with each item so the row can render according to the current
		// filter.
		item . SetData ( mList[index], mFilterType );
		item . hdlBtnBuyClicked = OnBtnBuyClicked;
        item . hdlBtnUseClicked = OnBtnUseClicked;
	}

	private int GetItemCount()
	{
		return mList != null ? mList.Count : 0;
	}

	private float GetItemHeight( int index )
	{
		// Every row is 180 units tall regardless of index.
		return 180f;
    }

    /// <summary>
    /// The row calls this private relay, which forwards to the public handler.
    /// </summary>
    private void OnBtnBuyClicked ( ItemVO itemVO )
    {
        hdlBtnBuyClicked ( itemVO );
    }

    private void OnBtnUseClicked ( ItemVO itemVO )
    {
        hdlBtnUseClicked ( itemVO );
    }
}

/*
 * Drives a virtualized ListView of filter entries. SetData points the list's callbacks at this
 * class, clears the list and reloads it from the given filters. The list gets rows from GetItem,
 * which reuses rows that ReturnItem queued in the pool, and refreshes visible rows through
 * UpdateItemData, which uses mSelectIndex to mark focus. A click on an entry, or a call to
 * SetSelectIndex, records the new index, reloads so the visible rows restyle, and passes the
 * filter on through hdlFilterClicked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemFilterView : MonoBehaviour
{
    /// <summary>
    /// Hidden rows handed back by the list; GetItem takes from here before it clones the template.
    /// </summary>
    private Queue<ItemFilterItem> mPool = new Queue<ItemFilterItem>();
    private List<ItemFilterVO> mFilters;
    /// <summary>
    /// Starts at 0, so the first entry shows as focused until something else is chosen.
    /// </summary>
    private int mSelectIndex;

    public UILabel lblInventory;
    public UISprite sprInventoryFocus;
    public UILabel lblStore;
    public UISprite sprStoreFocus;
    public ListView filterList;
	public float filterItemHeight;
    public ItemFilterItem filterItemTmp;
    
    public Action<ItemFilterVO> hdlFilterClicked;

    public void SetData ( List<ItemFilterVO> filters )
    {
        // The template stays hidden; only its clones appear in the list.
        filterItemTmp . gameObject . SetActive ( false );


		// The handlers are assigned before Clear and ReloadData because the list calls them while
		// it rebuilds.
		filterList . getItemHandler = GetItem;

		filterList . returnItemHandler = ReturnItem;

		filterList . updateItemDataHandler = UpdateItemData;

		filterList . getItemCountHandler = GetItemCount;
	
		filterList . getItemHeightHandler = GetItemHeight;

		
		filterList . Clear ();
		ClearPool ();

        // Set before ReloadData so GetItemCount and UpdateItemData read the new filters.
        mFilters = filters;
		filterList . ReloadData ();
		filterList . ResetPosition ();
    }

	private void ClearPool()
	{
		filterList . Clear();
	}

    public void SetSelectIndex ( int index )
    {
        // The index must lie within the current filters, or the list lookup throws.
        OnFilterClicked ( mFilters[index], index );
    }

	private GameObject GetItem( int index )
	{
		GameObject itemGo = null;
		if ( mPool . Count > 0 )
		{
			// Reused rows keep the click handler from when they were created; their content is
			// refreshed by UpdateItemData.
			itemGo = mPool.Dequeue().gameObject;
		}
		else
		{
			ItemFilterItem item = GameObject.Instantiate( filterItemTmp.gameObject ) . GetComponent<ItemFilterItem>();
			itemGo = item.gameObject;
			itemGo.transform.parent = filterList.transform;
			item.hdlFilterClicked = OnFilterClicked;
            item . SetData ( mFilters[index], index == mSelectIndex, index );
		}
		itemGo.SetActive ( true );
		
		return itemGo;
	}

	private void ReturnItem( GameObject itemGo, int index )
	{
		itemGo.SetActive ( false );
		mPool.Enqueue ( itemGo.GetComponent<ItemFilterItem>() );
	}

	private void UpdateItemData( GameObject itemGo, int index )
	{
		ItemFilterItem tempItem = itemGo.GetComponent<ItemFilterItem>();
        tempItem . SetData ( mFilters[index], index == mSelectIndex, index );
        // General-sort rows are also registered with FTEMask under a fixed key whenever they are
        // refreshed.
        if ( mFilters[index] . item_sort . Equals ( ItemSort . general) )
        {
            FTEMask.AddTrigger("eventMenuIncentoryCommon", itemGo, -1, Vector3.zero, Vector3.zero);
        }

	}

	private int GetItemCount()
	{
		// Returns 0 before any SetData, so an unset view shows no rows.
		return mFilters != null ? mFilters.Count : 0;
	}

	private float GetItemHeight( int index )
	{
		return filterItemHeight;
	}

    public void OnFilterClicked ( ItemFilterVO filter, int index )
    {
        // Updated before the reload so UpdateItemData focuses the new row and unfocuses the old
        // one; for example, a click on index 3 restyles row 3 as focused and row 0 as not.
        mSelectIndex = index;
		filterList . ReloadData ();
        hdlFilterClicked ( filter );
    }
}

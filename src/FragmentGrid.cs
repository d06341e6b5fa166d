/*
 * Feeds a list of fragment view objects into a recycling GridView and tracks which item is
 * selected. Init must run first: it installs the handlers through which the grid asks for the
 * count, spawns pooled items, refreshes them with data and returns them to the pool. activeItems
 * mirrors the items these handlers hand out, so SetSelection can change highlights without a
 * reload. SetData replaces the list and reloads the grid.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class FragmentGrid : MonoBehaviour
{
	#region UI binding
	public GridView gridView;
	public FragmentGridItem itemTemplate; 
	#endregion

    /// <summary>
    /// Copied onto each item whenever the grid spawns or refreshes it, so a change only shows after
    /// the next refresh.
    /// </summary>
    public bool needUpgradeFlag { get; set; }

	// data
	List<GameObject> activeItems = new List<GameObject>();						// 目前生成的items
    private List<FragmentGridItem.FragmentVO> _fragmentList = new List<FragmentGridItem.FragmentVO>();		// data
	/// <summary>
	/// Remembered so that items refreshed later are highlighted when their general_fragment_name
	/// matches.
	/// </summary>
	private string selectedFrag = string.Empty;	// 目前鼠标选中的fragment item id

	public System.Action<string> hdlGridItemClick = null;
	
	public void Init()
	{
		gridView.getItemCountHandler = delegate() { 
		    return _fragmentList.Count; 
		};
		
		gridView.getItemHandler = delegate(int row, int col) {
		    FragmentGridItem item = null;
		    // Items come from the shared pool. They are reactivated here because returned items
		    // are deactivated before recycling.
		    item = App.GameObjectPool.SpawnGo(itemTemplate.gameObject).GetComponent<FragmentGridItem>();
		    item.gameObject.SetActive(true);
		    item.needUpgradeFlag = needUpgradeFlag;
		    item.hdlClick = hdlGridItemClick;
		    int index = this.gridView.RowColToIndex(row, col);
		    string fragId = this._fragmentList[index].fragmentGDS.general_fragment_name;
		    activeItems.Add(item.gameObject);
		    return item.gameObject;
		};
		
		// Clears the click handler and highlight so a pooled item carries no stale state into its
		// next use.
		gridView.returnItemHandler = delegate(GameObject go, int row, int col) {
		    FragmentGridItem item = go.GetComponent<FragmentGridItem>();
		    item.hdlClick = null;
		    item.SetSelected (false);
		    activeItems.Remove(item.gameObject);
		    go.SetActive(false);
		    App.GameObjectPool.RecycleGo(itemTemplate.name, go);
		};
		
		gridView.updateItemDataHandler = delegate(GameObject go, int row, int col) {
		    FragmentGridItem item = go.GetComponent<FragmentGridItem>();
		    item.needUpgradeFlag = needUpgradeFlag;
		    // Refresh
		    int index = this.gridView.RowColToIndex(row, col);
		    FragmentGridItem.FragmentVO vo = _fragmentList[index];
		    // The Contains check adds a refreshed item that is not yet tracked without creating a
		    // duplicate entry.
		    if (!activeItems.Contains(go))
		    {
		        activeItems.Add(go);
		    }
		    item.SetData(vo);
		    item.SetSelected(vo.fragmentGDS.general_fragment_name == selectedFrag);
		};
	}
	
	public void SetData(List<FragmentGridItem.FragmentVO> vos)
	{
	    _fragmentList.Clear ();
        _fragmentList.AddRange(vos);
		
		// Cleared so that only items the grid spawns or refreshes after this reload are tracked.
		activeItems.Clear();
		
		gridView.ReloadData();
	}

	public void SetSelection(string selectedFragmentName)
	{
        // Only tracked items are touched. selectedFrag changes only when one of them matches, so
        // an unknown name unhighlights every item and keeps the old name recorded.
        foreach (GameObject item in activeItems)
        {
	        if (item.GetComponent<FragmentGridItem>().vo.fragmentGDS.general_fragment_name == selectedFragmentName)
			{
                selectedFrag = selectedFragmentName;
                item.GetComponent<FragmentGridItem>().SetSelected(true);
			}
			else
			{
                item.GetComponent<FragmentGridItem>().SetSelected(false);
			}
        }
	}
}

/*
 * Shows a dialog listing locales in a recycling grid, and forwards the locale picked on a row to
 * the ChangeLanguage callback. InitGridView wires the grid's handlers. SetData then stores the
 * list and reloads the grid, whose handlers read local_list by index. Rows the grid hands back are
 * hidden and queued for reuse.
 */
using UnityEngine;
using System.Collections.Generic;
using proto_structs;
public class AllianceChangeLanguageDialog : GUIDialog
{
	public UILabel title_label;
	public UILabel btn_confirm_label;
	public GridView grid_view;
    public GameObject item_prefab;

	/// <summary>
	/// Inactive item objects returned by the grid, reused before new ones are instantiated from
	/// item_prefab.
	/// </summary>
	private Queue<GameObject> _pool = new Queue<GameObject>();

	public ScrollView scroll_view;

	List<Locale> local_list;

	public void SetData(List<Locale> lsit) 
	{
		local_list = lsit;

		title_label.text = DI18n.T("dialog.change_alliance_language.title");
		btn_confirm_label.text = DI18n.T("button.confirm");

		grid_view.ReloadData();
		scroll_view.ResetPosition();
	}
	public void InitGridView() {
		grid_view.getItemHandler = new GridView.GetItem(GetItem);
		grid_view.getItemCountHandler = new GridView.GetItemCount(GetItemCount);
		grid_view.returnItemHandler = new GridView.ReturnItem(ReturnItem);
		grid_view.updateItemDataHandler = new GridView.UpdateItemData(UpdateItemData);
		grid_view.afterAddItemHandler = new GridView.AfterAddItem(AfterAddItem);
	}
	private int GetItemCount() {
		// SetData must run first, because local_list is null until then.
		return local_list.Count;
	}
	private GameObject GetItem(int row, int col) {
		GameObject ret;
		if (_pool.Count > 0) {
			ret = _pool.Dequeue();
		} else {
            ret = (GameObject)GameObject.Instantiate(item_prefab);
		}
		Utils.SetActive(ret, true);
		return ret;
	}
	private void ReturnItem(GameObject item, int row, int col) {
		Utils.SetActive(item, false);
		_pool.Enqueue(item);
	}
	private void UpdateItemData(GameObject item, int row, int col) {
		// Converts the grid position to a flat list index, then rebinds the reused item to that
		// locale and this dialog's click handler.
		int index = grid_view.RowColToIndex(row, col);
		AllianceLanguageItem nitem = item.GetComponent<AllianceLanguageItem>();
		nitem.SetData (local_list[index]);
		// Assigned rather than added, so a pooled item keeps only this one handler however often
		// it is rebound.
		nitem.BtnChangeClick = OnBtnChangeLanguageClick;
	}
	private void AfterAddItem(GameObject item, int row, int col) {
	}

	public delegate void OnChangeLanguage(Locale local);
	public OnChangeLanguage ChangeLanguage;
	public void OnBtnChangeLanguageClick(Locale local) {
		// Clicks are dropped when no ChangeLanguage listener is set.
		if (ChangeLanguage != null) {
			ChangeLanguage(local);
		}
	}

	public void OnBtnComfirmClick() {

		// Confirm only closes the dialog, because the chosen locale was already reported when its
		// row was clicked.
		CloseSelf ();
	}
}

/*
 * Shows one selectable boss drop entry: an icon cloned from a template, a quality-colored name and
 * a quantity. SetData can be called again on the same row; the icon clone is made once and reused.
 * A click reports the stored index to selectHandler.
 */
using System;

using UnityEngine;
using proto_structs;

public class AllianceBossDropItemTemp : MonoBehaviour
{
	public GameObject dropRoot;
	public DropItem   dropItemTemp;
	public UILabel    lbItem;
	public UILabel    lbItemNum;
	public GameObject sprChoose;
	public Color      itemNumColor;
	public Action<int> selectHandler;

	private DropItem myItem;
	/// <summary>
	/// Stays -1 until SetData runs, so a click before that reports -1.
	/// </summary>
	private int      index = -1;



	public void SetData(BossDropItem dropItem, int index, bool isSelect)
	{
		sprChoose.SetActive(isSelect);
		this.index = index;
		if (myItem == null)
		{
			myItem = GameObject.Instantiate(dropItemTemp) as DropItem;
			myItem.gameObject.SetActive(true);
			Utils.AddChildAndReset(dropRoot, myItem.gameObject, false, false);
		}
		 
		DropItemVO info = App.ProxyMgr.AllianceBossProxy.GetDropVo(dropItem);
		// Without drop info the icon and labels keep the text from the previous call.
		if (info != null)
		{
			info.isShowCount = false;
			myItem.SetData(info);
			string itemName = info.name;
			Color c = Utils.getQualityColor(info.quality);
			itemName = Utils.Color2NGUIPrefix(c) + itemName + "[-]";

			string itemNumText = Utils.Color2NGUIPrefix(itemNumColor) + "x" + dropItem.qty + "[-]";
			lbItem.text = itemName;
			lbItemNum.text = itemNumText;
		
		}
		sprChoose.SetActive(isSelect);
	}

	private void OnClick()
	{
		if (selectHandler != null)
		{
			selectHandler(index);
		}
	}
}

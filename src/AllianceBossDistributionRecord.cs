/*
 * Shows one boss-loot distribution record as a colored NGUI label. SetData colors the item by its
 * quality and both player names by inspector colors, puts them into a localized template, and
 * wraps the whole line in normalColor. GetHeight adds the interval spacing to the label height.
 */
using System.Collections.Generic;

using UnityEngine;

public class AllianceBossDistributionRecord : MonoBehaviour
{
	public UILabel lbrecord;
	public Color operatePlayerColor;
	public Color toPlayerColor;
	public Color normalColor;
	public float interval = 15;


	//label的高度加上间隔
	public float GetHeight()
	{
		return lbrecord.height+interval;
	}
 
	public void SetData(AllianceBossDistributeRecordVO record)
	{
		Color itemColor = Utils.getQualityColor(record.quality);
		// Each [-] closes its own color prefix, so the text after it goes back to the surrounding
		// normalColor.
		string itemName = Utils.Color2NGUIPrefix(itemColor) + record.itemName + "[-]";
		string distributePlayer = Utils.Color2NGUIPrefix(operatePlayerColor) + record.operatePlayer + "[-]";
		string toPlayer = Utils.Color2NGUIPrefix(toPlayerColor) + record.toPlayer + "[-]";


		Dictionary<string, object> dic = new Dictionary<string, object>();
		dic.Add("distribute_player_name", distributePlayer);
		dic.Add("item_name", itemName);
		dic.Add("player_name", toPlayer);
		lbrecord.text = Utils.Color2NGUIPrefix(normalColor) + DI18n.T("dialog.alliance_boss_distribute_record", dic) + "[-]";
    }

}

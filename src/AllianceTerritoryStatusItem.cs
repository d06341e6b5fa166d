/*
 * Fills one territory status row: Status entries get a tan colour-tagged description, Buff entries
 * a green one, and any other type leaves both labels unchanged.
 */
using UnityEngine;

public class AllianceTerritoryStatusItem : MonoBehaviour
{
	public UILabel desc;

	public UILabel value;

	public void UpdateItem(AllianceTerritoryView.TerritoryStatusListData data)
	{
		if (data.data_type == AllianceTerritoryView.TerritoryStatusListDataType.Status)
		{
			desc.text = "[c4b596]" + data.desc + "[-]";
			value.text = data.value;
		}
		else if (data.data_type == AllianceTerritoryView.TerritoryStatusListDataType.Buff)
		{
			desc.text = "[00ff00]" + data.desc + "[-]";
			value.text = data.value;
		}
	}
}

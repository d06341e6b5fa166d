using System.Collections.Generic;
using UnityEngine;
using proto_structs;

/// <summary>
/// One side of the fortress battle dialog: the camp's name and power and a row per unit (name and
/// power). A null camp shows the name only.
/// </summary>
public class FortressBattleInfoList : MonoBehaviour
{
	public UILabel lblCampName;
	public UILabel lblPower;
	public UIGrid gridUnits;
	public UILabel pfbUnitItem;

	private Color campColor = Color.white;
	private FFortressCamp mCamp;
	private List<UILabel> mRows = new List<UILabel>();

	public void Init(Color color)
	{
		campColor = color;
	}

	/// <summary>
	/// Clears what an earlier opening showed.
	/// </summary>
	public void OnOpen()
	{
		mCamp = null;
		lblCampName.text = string.Empty;
		lblPower.text = string.Empty;
		ShowRows(0);
	}

	public void SetData(CampType camp, FFortressCamp data)
	{
		mCamp = data;
		lblCampName.text = Utils.Color2NGUIPrefix(campColor) + DI18n.T("common.camp" + ((int)camp).ToString()) + "[-]";
		lblPower.text = data == null ? string.Empty : data.power.ToString();

		int count = data == null ? 0 : data.units.Count;
		for (int i = mRows.Count; i < count; i++)
		{
			UILabel row = (Instantiate(pfbUnitItem.gameObject) as GameObject).GetComponent<UILabel>();
			Utils.AddChildAndReset(gridUnits.gameObject, row.gameObject);
			mRows.Add(row);
		}
		ShowRows(count);
		DoUpdate();
		gridUnits.Reposition();
	}

	/// <summary>
	/// Called every frame while fighting: a unit in battle shows its power moving from power to
	/// endPower between startAt and endAt (server seconds).
	/// </summary>
	public void DoUpdate()
	{
		if (mCamp == null)
		{
			return;
		}
		long now = (long)App.ProxyMgr.ApplicationProxy.CurrentServerTime;
		for (int i = 0; i < mCamp.units.Count && i < mRows.Count; i++)
		{
			FFortressUnit unit = mCamp.units[i];
			long power = unit.power;
			if (!unit.isWait && unit.endAt > unit.startAt)
			{
				float t = Mathf.Clamp01((float)(now - unit.startAt) / (float)(unit.endAt - unit.startAt));
				power = unit.power + (long)((unit.endPower - unit.power) * t);
			}
			mRows[i].text = unit.name + "  " + power.ToString();
		}
	}

	private void ShowRows(int count)
	{
		for (int i = 0; i < mRows.Count; i++)
		{
			Utils.SetActive(mRows[i].gameObject, i < count);
		}
	}
}

using System;

using UnityEngine;
using proto_structs;

/// <summary>
/// One member row of the boss loot distribution page: rank, name, level and damage of a boss
/// damage-rank entry; a click reports the row index to selectHandler.
/// </summary>
public class AllianceBossPlayerTemp : MonoBehaviour
{
	public UILabel    lbRank;
	public UILabel    lbName;
	public UILabel    lbLevel;
	public UILabel    lbDps;
	public GameObject sprChoose;
	public Action<int> selectHandler;

	/// <summary>
	/// Stays -1 until SetData runs, so an earlier click reports -1.
	/// </summary>
	private int      index = -1;

	public void SetData(BossSummonRank rank, int index, bool isSelect)
	{
		this.index = index;
		lbRank.text = rank.rank.ToString();
		lbName.text = rank.name;
		lbLevel.text = rank.playerLevel.ToString();
		lbDps.text = rank.dps.ToString();
		sprChoose.SetActive(isSelect);
	}

	/// <summary>
	/// NGUI sends this when the row's collider is clicked.
	/// </summary>
	private void OnClick()
	{
		if (selectHandler != null)
		{
			selectHandler(index);
		}
	}
}

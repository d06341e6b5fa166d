/*
 * Fills one row of the stronghold troop log with the player's icon, alliance title icon, level and
 * name, an icon and color picked by the transition type, the signed troop total and the time
 * elapsed since the entry. The owning list sets viewTroopHandler before SetData, and
 * OnClickViewTroop hands the stored log back through it.
 */
using System;
using proto_structs;
using UnityEngine;

public class AllianceStrongHoldLogItem : MonoBehaviour
{
	private const string addPrefix = "+";

	private const string reducePrefix = "-";

	public UISprite sprLogIcon;

	public UISprite sprPlayerIcon;

	public UILabel lbLevel;

	public UISprite sprAlliance;

	public UILabel lbPlayerName;

	public UILabel lbTroopLogInfo;

	public UILabel lbTime;

	public Color addTroopColor;

	public Color loseTroopColor;

	public Color dismissColor;

	public Action<TransitionTroopLog> viewTroopHandler;

	private TransitionTroopLog logData;

	/// <summary>
	/// Only TRANSITION_ADD gets "+"; reduce and dismiss both show "-". Example: an add entry with
	/// 10 infantry and 5 archers shows "+15" in addTroopColor.
	/// </summary>
	public void SetData(TransitionTroopLog log)
	{
		this.logData = log;
		this.sprPlayerIcon.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Head, log.playerInfo.playerIcon);
		this.sprAlliance.spriteName = AllianceProxy.getTitleIcon(log.playerInfo.allianceTitle);
		this.sprLogIcon.spriteName = this.GetlogIcon(this.logData.transType);
		ulong num = this.CountTotalTroop(this.logData.unitList);
		Color operationTexColor = this.GetOperationTexColor(this.logData.transType);
		string text = string.Empty;
		if (this.logData.transType == AllianceStrongHoldTroopTransitionType.TRANSITION_ADD)
		{
			text = "+";
		}
		else
		{
			text = "-";
		}
		this.lbTroopLogInfo.text = Utils.Color2NGUIPrefix(operationTexColor) + text + num + "[-]";
		// createdAt is turned into seconds elapsed since then before being formatted.
		this.lbTime.text = TimeFormatter.FormatForMailDisplay(App.ProxyMgr.ApplicationProxy.SecondsSince((ulong)this.logData.createdAt));
		this.lbLevel.text = this.logData.playerInfo.playerLevel.ToString();
		this.lbPlayerName.text = this.logData.playerInfo.playerName;
	}

	public void OnClickViewTroop()
	{
		if (this.logData != null && this.viewTroopHandler != null && this.logData != null)
		{
			this.viewTroopHandler(this.logData);
		}
	}

	/// <summary>
	/// Sums Quantity over every level of all four unit types; a null list counts as zero.
	/// </summary>
	private ulong CountTotalTroop(RpUnitList unitList)
	{
		if (unitList == null)
		{
			return 0UL;
		}
		ulong num = 0UL;
		for (int i = 0; i < unitList.Infantry.LevelList.Count; i++)
		{
			num += unitList.Infantry.LevelList[i].Quantity;
		}
		for (int j = 0; j < unitList.Pikeman.LevelList.Count; j++)
		{
			num += unitList.Pikeman.LevelList[j].Quantity;
		}
		for (int k = 0; k < unitList.Cavalry.LevelList.Count; k++)
		{
			num += unitList.Cavalry.LevelList[k].Quantity;
		}
		for (int l = 0; l < unitList.Archer.LevelList.Count; l++)
		{
			num += unitList.Archer.LevelList[l].Quantity;
		}
		return num;
	}

	/// <summary>
	/// A type not listed here gets default(Color), with every component zero.
	/// </summary>
	private Color GetOperationTexColor(AllianceStrongHoldTroopTransitionType operType)
	{
		Color result = default(Color);
		switch (operType)
		{
		case AllianceStrongHoldTroopTransitionType.TRANSITION_ADD:
			result = this.addTroopColor;
			break;
		case AllianceStrongHoldTroopTransitionType.TRANSITION_DISMISS:
			result = this.dismissColor;
			break;
		case AllianceStrongHoldTroopTransitionType.TRANSITION_REDUCE:
			result = this.loseTroopColor;
			break;
		}
		return result;
	}

	/// <summary>
	/// A type not listed here gets an empty sprite name.
	/// </summary>
	public string GetlogIcon(AllianceStrongHoldTroopTransitionType operType)
	{
		string result = string.Empty;
		switch (operType)
		{
		case AllianceStrongHoldTroopTransitionType.TRANSITION_ADD:
			result = "icon_troopincrease";
			break;
		case AllianceStrongHoldTroopTransitionType.TRANSITION_DISMISS:
			result = "icon_troopdeath";
			break;
		case AllianceStrongHoldTroopTransitionType.TRANSITION_REDUCE:
			result = "icon_troopreduce";
			break;
		}
		return result;
	}
}

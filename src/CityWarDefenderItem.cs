/*
 * Fills one defender row from a reinforce team. It hides the general icon, general level, unit
 * icon and unit count slots, then re-enables one slot per general in list order. Each enabled slot
 * gets the general's portrait, level, troop sprite and troop count.
 */
using System;
using UnityEngine;
using proto_structs;
using GDSKit;

public class CityWarDefenderItem : MonoBehaviour 
{
	public UISprite sprPlayerImage;
	public UILabel lblPlayerName;
	public UILabel lblAllianceName;
	public UILabel lblTeamPower;
	public UILabel lblPlayerLevel;
	public GameObject[] objGeneralRoot;
	public UISprite[] sprGeneralIcon;
	public UILabel[] lblGeneralLevel;
	public UISprite[] sprGeneralQuality;
	public GameObject[] objUnitRoot;
	public LoadTexture[] sprUnitIcon;
	public UISprite[] lblUnitLevel;
	public UILabel[] lblUnitCount;

	/// <summary>
	/// Precondition: sprGeneralIcon, lblGeneralLevel, sprUnitIcon and lblUnitCount each need at
	/// least as many entries as generalList has generals, since index is used on all four without a
	/// bound check.
	/// </summary>
	public void SetData(SpyReinforceTeam teamData)
	{
		foreach (var sprite in sprGeneralIcon)
		{
			sprite.transform.gameObject.SetActive(false);
		}

		foreach (var sprite in lblGeneralLevel)
		{
			sprite.transform.gameObject.SetActive(false);
		}

		foreach (var sprite in sprUnitIcon)
		{
			sprite.transform.gameObject.SetActive(false);
		}

		foreach (var sprite in lblUnitCount)
		{
			sprite.transform.gameObject.SetActive(false);
		}

		int index = 0;
		foreach (var general in teamData.team.generalList)
		{
			sprGeneralIcon[index].transform.gameObject.SetActive(true);
			lblGeneralLevel[index].transform.gameObject.SetActive(true);
			sprUnitIcon[index].transform.gameObject.SetActive(true);
			lblUnitCount[index].transform.gameObject.SetActive(true);

			// The portrait sprite is "gnr_icon_" followed by the general's icon name in lower
			// case.
			sprGeneralIcon[index].spriteName = "gnr_icon_" + GDSKit.general_stats.GetInstance(general.name).general_icon.ToLower();
			lblGeneralLevel[index].text = general.level.ToString();

			var ut = troop_stats.GetInstance( general.unitType, general.unitLevel );
			// The troop sprite is the lower-cased troop name, an underscore and the troop level. A
			// troop named "Archer" at level 3 gives "archer_3".
			string str = ut.troop_name.ToLower() +  "_" + ut.troop_level;
			sprUnitIcon[index].spriteName = str;
			lblUnitCount[index].text = general.unitQty.ToString();

			index += 1;
		}
	}
}

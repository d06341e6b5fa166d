/*
 * Shows one general of a mass squad. With detail it shows the portrait, quality frame, level,
 * stars, troop type and tier, and unit count. Without detail it shows a placeholder head, the base
 * quality colour, zero stars and "???" for level and count.
 */
using UnityEngine;
using proto_structs;
using GDSKit;
public class MassSquadInfoItem : MonoBehaviour {
	public UISprite head;
	public UISprite headUnknown;
	public UISprite sprFrame;
	public UILabel lblLevel;
	public GeneralStars generalStars;
	public UISprite sprTroopLeve;
	public UISprite sprTroopType;

	public UILabel labelUnitQuantity; // 统帅力

	public void Init()
	{

	}
	public void SetData(bool showDetail, General general)
	{
		

		// Turns the real and unknown heads and the troop sprites on or off according to the detail
		// flag before any data is read.
		head.gameObject.SetActive (showDetail);
		headUnknown.gameObject.SetActive (!showDetail);
		sprTroopType.gameObject.SetActive (showDetail);
		sprTroopLeve.gameObject.SetActive (showDetail);
		if(showDetail)
		{
			// A null general hides the whole item only in detail mode. In hidden mode the general
			// is never read, so null is accepted there.
			if(general == null)
			{
				gameObject.SetActive(false);
				return;
			}
			// The icon name is built from the general's stats entry, lower-cased and given a fixed
			// prefix.
			head.spriteName = "gnr_icon_"+(general_stats.GetInstance(general.name).general_icon.ToLower( ));
			sprFrame.color = Utils.getQualityColor(App.GDSMgr.Getgeneral_stats(general.name).general_quality);
				lblLevel.text = general.level.ToString();
				generalStars.SetData(general.evolveTimes);
				Utils.SetActive(sprTroopType.gameObject,true);
				Utils.SetActive(sprTroopLeve.gameObject,true);
				sprTroopType.spriteName = "icon_"+general.unitType.ToString().ToLower();
				sprTroopLeve.spriteName = TroopProxy.GetTroopSpritename(general.unitLevel);
				sprTroopLeve.MakePixelPerfect();
			labelUnitQuantity.text = general.unitQty.ToString ();
		}else{
			// Quality 0 gives the neutral frame colour, so hidden generals do not reveal their
			// quality.
			sprFrame.color = Utils.getQualityColor(0);
			lblLevel.text = "???";
			generalStars.SetData(0);
			labelUnitQuantity.text = "???";
		}
	}

	public void Dispose()
	{

	}
}

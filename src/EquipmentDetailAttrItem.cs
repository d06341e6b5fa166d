/*
 * Sets up one row of an equipment detail list in one of three modes: a base attribute with its
 * current value and pending gain, a special buff description, or a tip naming the star level that
 * unlocks the next buff. Each setter switches the same labels, background and arrow on or off, so
 * whichever setter ran last decides what the row shows.
 */
using UnityEngine;
using System.Collections.Generic;
using proto_structs;

//装备详情属性

public class EquipmentDetailAttrItem : MonoBehaviour {

	
	public UILabel attrDesc;
	public UILabel attrValue;
	public UILabel specialBuff;
	public GameObject unlockBg;
	//底部解锁背景
	public GameObject upArrow;
	//属性上涨箭头
	public Animator buffUnlockEffect;
	
	public void SetBaseData(EquipmentPropertyType type, int currValue, int aimValue, bool showUpArrow = false) {
		Utils.SetActive (attrDesc.gameObject, true);
		Utils.SetActive (attrValue.gameObject, true);
		Utils.SetActive (specialBuff.gameObject, false);
		Utils.SetActive (unlockBg, false);
		Utils.SetActive (upArrow, showUpArrow);
		attrDesc.text = DI18n.T ("common."+type.ToString().ToLower());

		if (aimValue > 0) {
			// Shows the gain as a difference, so current 120 and aim 150 give "120 [00FF00]+ 30";
			// an aim of zero or below shows only the current value.
			attrValue.text = currValue.ToString() + " [00FF00]+ " + (aimValue - currValue).ToString ();
		} else {
			attrValue.text = currValue.ToString ();
		}
	}

	public void SetSpecialBuff (EquipmentCacheData.EquipmentSpecialBuffCache buff, bool newGet = false) {
		Utils.SetActive (attrDesc.gameObject, false);
		Utils.SetActive (attrValue.gameObject, false);
		Utils.SetActive (specialBuff.gameObject, true);
		Utils.SetActive (unlockBg, false);
		Utils.SetActive (upArrow, false);
		// The row may have run the unlock tip before, so the effect that tip enabled is switched
		// off here.
		buffUnlockEffect.enabled = false;
		Dictionary<string, object> param = new Dictionary<string, object> ();
		// Value type 0 is shown as a one-decimal percentage (0.125 becomes 12.5%); any other type
		// is truncated to an integer.
		param.Add("number", "[00ff00]" + (buff.valueType == 0 ? buff.value.ToString("P1") : ((int)buff.value).ToString()));
		if (newGet) {
			specialBuff.text = "[00ff00]" + DI18n.T ("equipment." + buff.desc + ".desc", param);
		} else {
			specialBuff.text = "[F0C067]" + DI18n.T ("equipment." + buff.desc + ".desc", param);
		}
		// The label tint is reset to white so the inline color tag sets the text color.
		specialBuff.color = Color.white;
	}

	public void SetUnlockNextSpecialBuffTip(int star, bool willUnlock){
		Utils.SetActive (attrDesc.gameObject, false);
		Utils.SetActive (attrValue.gameObject, false);
		Utils.SetActive (specialBuff.gameObject, true);
		Utils.SetActive (unlockBg, true);
		Utils.SetActive (upArrow, false);
		Dictionary<string, object> param = new Dictionary<string, object> ();
		param.Add("star", star);

		specialBuff.text = "[C4B596]" + DI18n.T ("dialog.equipment.next_property", param);
		specialBuff.color = Color.white;
		buffUnlockEffect.enabled = willUnlock;
	}

	public float GetItemHeight ()
	{
		// Reports only the buff label's height, whichever mode the row is in.
		return specialBuff.height;
	}
}

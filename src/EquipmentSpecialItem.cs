using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using proto_structs;

/// <summary>
/// The equipment being smelted, shown large on the smelt screen: icon, quality frame and ten stars
/// (GetStar is 1-based). Stars 1 to 5 use the silver sprite, higher stars the gold one.
/// </summary>
public class EquipmentSpecialItem : MonoBehaviour
{
	public UISprite spriteEquipIcon;
	public UISprite spriteEquipFrame;
	public List<UISprite> stars;
	public GameObject effectSmelt;

	string starNormal = "icon_equipmentstar_L_silver";
	string starGood = "icon_equipmentstar_L";

	public void SetData(Equipment equipment)
	{
		spriteEquipIcon.spriteName = EquipmentProxy.GetEquipmentIconName(equipment.quality, equipment.position);
		spriteEquipFrame.color = Utils.getQualityColor(equipment.quality);
		for (int i = 0; i < stars.Count; i++)
		{
			stars[i].spriteName = (i < 5) ? starNormal : starGood;
			Utils.SetActive(stars[i].gameObject, i < equipment.star);
		}
	}

	public GameObject GetStar(int star)
	{
		return stars[star - 1].gameObject;
	}

	/// <summary>
	/// Plays the new star's animation from its start; a second later the smelt is over, so the
	/// smelt screen takes input again (SetData leaves IsSmelting set when the star changed).
	/// </summary>
	public void PlayUpgradeStar(int star)
	{
		GameObject go = GetStar(star);
		Utils.SetActive(go, true);
		Animator animator = go.GetComponent<Animator>();
		animator.enabled = false;
		animator.enabled = true;
		StartCoroutine(StopUpgradeStar());
	}

	private IEnumerator StopUpgradeStar()
	{
		yield return new WaitForSeconds(1f);

		EquipmentSmeltView smeltView = GetComponentInParent<EquipmentSmeltView>();
		if (smeltView != null)
		{
			smeltView.IsSmelting = false;
		}
	}

	public void ShowSmeltEffect(bool show)
	{
		Utils.SetActive(effectSmelt, show);
	}
}

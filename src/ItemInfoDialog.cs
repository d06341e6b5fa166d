/*
 * Fills an item tooltip panel from a DropItemVO with the item's name, description, owned count, an
 * icon made from a template and a localized how-to-get line picked by drop type. Init must run
 * once before SetData, because SetData writes into the icon component that Init creates. After
 * filling the labels, SetData stacks the description and how-to-get labels downward from the
 * description's starting y and sizes the background sprite to reach just below the lowest one.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemInfoDialog : GUIDialog
{
	public GameObject parentItem;
	public UILabel lblName;
	public UILabel lblCount;
	public UILabel lblDesc;
	public UILabel lblHowtoget;
	public UISprite sprBackgroud;
	public float lbVertGap = 10f;
	public float bottom_gap = 15f;
	public GUIAnchor selfAnchor;
	public GUIAnchor sizeWithoutSource;
	public GameObject itemTmp;
	/// <summary>
	/// Icon component of the instance that Init creates; it stays null until Init runs.
	/// </summary>
	private DropItem imgIcon;

	public ItemInfoDialog ()
	{
	}

	public void Init ()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject> (this.itemTmp);
		Utils.AddChildAndReset (this.parentItem, gameObject, true, true);
		this.imgIcon = gameObject.GetComponent<DropItem> ();
	}

	public void SetData (DropItemVO dropItemVO, bool showSource = true)
	{
		// A max line count of zero lets both labels wrap onto as many lines as their text needs,
		// so the heights read during layout below cover the whole text.
		this.lblDesc.maxLineCount = 0;
		this.lblHowtoget.maxLineCount = 0;
		// The description's top y is read before any layout change; every later height is
		// subtracted from it.
		Vector3 localPosition = this.lblDesc.transform.localPosition;
		this.lblName.text = dropItemVO.name;
		this.lblDesc.text = dropItemVO.desc;
		switch (dropItemVO.mDropType) {
		case DropItemVO.DropType.ITEM:
			if (showSource) {
				this.lblHowtoget.gameObject.SetActive (true);
				this.lblHowtoget.text = DI18n.T ("item." + dropItemVO.mItemInfo.itemName + ".howtoget");
			} else {
				this.lblHowtoget.gameObject.SetActive (false);
			}
			break;
		case DropItemVO.DropType.EQUIPMENT: {
			// The key joins the quality and the part enum's name with an underscore, so all
			// equipment with the same quality and part shares one how-to-get text.
			string property = "" + dropItemVO.quality + "_" + ((proto_structs.EquipmentPostion)dropItemVO.mEquipmentInfo.mEquipment.equipment_part);
			if (showSource) {
				this.lblHowtoget.gameObject.SetActive (true);
				this.lblHowtoget.text = DI18n.T ("general.equipment." + property + ".howtoget");
			} else {
				this.lblHowtoget.gameObject.SetActive (false);
			}
			break;
		}
		case DropItemVO.DropType.FRAGMENT:
			if (showSource) {
				this.lblHowtoget.gameObject.SetActive (true);
				this.lblHowtoget.text = DI18n.T ("general_fragment." + dropItemVO.mGeneralInfo.name + ".howtoget");
			} else {
				this.lblHowtoget.gameObject.SetActive (false);
			}
			break;
		case DropItemVO.DropType.EQUIPMENT_FRAGMENT: {
			Dictionary<string, object> dictionary = new Dictionary<string, object> ();
			dictionary.Add ("piece_number", GDSKit.equipment_stats.GetInstance (dropItemVO.mEquipmentInfo.mEquipment.equipment_quality).equipment_exchange_fragment);
			string property = "" + dropItemVO.quality + "_" + ((proto_structs.EquipmentPostion)dropItemVO.mEquipmentInfo.mEquipment.equipment_part);
			if (showSource) {
				this.lblHowtoget.gameObject.SetActive (true);
				this.lblHowtoget.text = DI18n.T ("general.equipment_fragment." + property + ".howtoget");
			} else {
				this.lblHowtoget.gameObject.SetActive (false);
			}
			break;
		}
		case DropItemVO.DropType.ALLIANCE_CONTRIBUTION:
			if (showSource) {
				this.lblHowtoget.gameObject.SetActive (true);
				this.lblHowtoget.text = DI18n.T ("item." + dropItemVO.mItemInfo.itemName + ".howtoget");
			} else {
				this.lblHowtoget.gameObject.SetActive (false);
			}
			break;
		}
		// A count of zero or less hides the owned label instead of showing a zero.
		if (dropItemVO.GetOwnCount () <= 0) {
			Utils.SetActive (this.lblCount.gameObject, false);
		} else {
			Utils.SetActive (this.lblCount.gameObject, true);
			this.lblCount.text = DI18n.T ("common.own") + ": " + Utils.ToHtmlColor (this.lblName.color) + UILabel.FormateNumberText (dropItemVO.GetOwnCount ().ToString (), UILabel.NumShowType.Full);
		}
		// This sets NoCount on the caller's own VO object before the icon reads it, so the caller
		// sees the changed style after this call.
		dropItemVO.style = DropItemVO.DropStyle.NoCount;
		this.imgIcon.SetData (dropItemVO);
		this.imgIcon.showItemToaster = false;
		if (!showSource) {
			// Without the source line, the background ends bottom_gap below the description alone.
			float curY = localPosition.y;
			curY -= (float)this.lblDesc.height;
			this.sprBackgroud.height = (int)Mathf.Abs (curY - this.bottom_gap);
		} else {
			// Example: a description at y -40 with height 60 and a gap of 10 puts the how-to-get
			// label at -110. With a label height of 30 the bottom is at -140, so the background
			// height is |-140 - 15| = 155.
			float curY = localPosition.y;
			curY -= (float)this.lblDesc.height;
			curY -= this.lbVertGap;
			this.lblHowtoget.transform.SetLocalY (curY);
			curY -= (float)this.lblHowtoget.height;
			this.sprBackgroud.height = (int)Mathf.Abs (curY - this.bottom_gap);
		}
	}
}

/*
 * Fills one mail attachment slot. Gold shows a localized label and the gold sprite. Normal items
 * show the icon, name and quality color found by the attachment's name. Every type gets its
 * quantity.
 */
using UnityEngine;
using proto_structs;
using GDSKit;

public class AttachmentItem : MonoBehaviour 
{
	public LoadTexture texItemIcon;
	public UISprite sprQuality;
	public UILabel lblName;
	public UILabel lblCount;
	public UISprite sprGold;
	public GameObject item;
	private MailAttachment _attachment;

	public void SetData(MailAttachment vo)
	{
		_attachment = vo;
		if (vo.type == proto_structs.ItemType.ITEM_GOLD) 
		{
			lblName.text = DI18n.T("common.gold");
			sprGold.gameObject.SetActive (true);
			item.SetActive (false);
		}
		else if (vo.type == proto_structs.ItemType.ITEM_NORMAL) 
		{
			sprGold.gameObject.SetActive (false);
			item.SetActive (true);
			// If this lookup returns null, the item stays visible but keeps the icon, name and
			// colors it showed before.
			GDSKit.item itemData = GDSKit.item.GetInstance (_attachment.name);
			if (itemData != null) 
			{
				texItemIcon.spriteName = itemData.item_icon;
				lblName.text = ItemVO.getName(itemData);
				lblName.color = Utils.getQualityColor(itemData.item_quality);
				sprQuality.color = Utils.getQualityColor(itemData.item_quality);
			}
		}
		// Other types skip both branches, so only the count changes.
		lblCount.text = _attachment.quantity.ToString();
		lblCount.GetComponent<GUIAnchor> ().SetDirty ();
	}

	public proto_structs.MailAttachment VO
	{
		get{ return _attachment;}

	}
}

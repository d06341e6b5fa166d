/*
 * Shows the toast for a claimed online gift. The caller builds an OnlineGiftToasterInfo, and Init
 * reads its item name and amount back into the labels and the icon.
 */
using UnityEngine;

/// <summary>
/// The online gift just claimed: the item's icon, name and amount.
/// </summary>
public class OnlineGiftToaster : Toaster
{
    public class OnlineGiftToasterInfo : ToasterInfo
    {
        public string itemName;
        public uint amount;

        public OnlineGiftToasterInfo(string itemName, uint amount)
        {
            this.itemName = itemName;
            this.amount = amount;
            toasterType = ToasterType.OnlineGift;
        }
    }

    public UILabel lblName;
    public UILabel lblAmount;
    public UISprite sprIcon;

    public override void Init(ToasterInfo info)
    {
        base.Init(info);
        // Init expects an OnlineGiftToasterInfo. For the item name "x", the name key is
        // "item.x.name" and the sprite is "x".
        OnlineGiftToasterInfo gift = (OnlineGiftToasterInfo)info;
        lblName.text = DI18n.T("item." + gift.itemName + ".name");
        lblAmount.text = "x" + gift.amount;
        sprIcon.spriteName = gift.itemName;
    }
}

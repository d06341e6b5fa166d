/*
 * Builds display records for reward and drop icons from game data rows and localized text.
 * CreatDropItemVO is the main path: it maps an ItemType to a DropType, the constructor allocates
 * the matching info object, and the chosen branch fills it from the item, general, fragment or
 * equipment tables plus DI18n strings. Display flags and itemType are applied last, and
 * GetOwnCount later reads itemType to ask the right proxy how many the player holds. Comparer
 * orders lists of these records, and the smaller builders make icon-only or player-experience
 * entries without the ItemType switch.
 */
using System.Collections.Generic;
using proto_structs;
using GDSKit;

public class DropItemVO
{
    /// <summary>
    /// Stored in style by the builders; no code in this class branches on it.
    /// </summary>
    public enum DropStyle
    {
        CountBelowIcon,
        CountBesidesIcon,
        Cost,
        LuckyDraw,
        NoCount,
        CountBesidesIconNoScale,
        CountRightBottom,
        SmallIconWithCountAtRight
    }

    /// <summary>
    /// Decides which one of the three info objects the constructor allocates; every value maps to
    /// exactly one of them.
    /// </summary>
    public enum DropType
    {
        ITEM,
        GENERAL,
        FRAGMENT,
        RESOURCE,
        GENERAL_EXP,
        GENERAL_EXPLOIT,
        GENERAL_SOUL,
        VIP_EXP,
        ALLIANCE_CONTRIBUTION,
        EQUIPMENT,
        EQUIPMENT_FRAGMENT,
        ARENA_SCORE
    }

    /// <summary>
    /// Set only by CreatDropItemVO; records from the bare constructor, GetItemIconDropItemVO or
    /// GreatPlayerExp keep the enum's default value, and GetOwnCount switches on this field.
    /// </summary>
    public ItemType itemType;
    public DropType mDropType;
    public GeneralInfo mGeneralInfo;
    /// <summary>
    /// Starts at 1; builders overwrite it from data rows and resource branches set 0, while
    /// experience, exploit, growth, VIP, contribution and arena entries keep the 1.
    /// </summary>
    public int quality = 1;
    public ItemInfo mItemInfo;
    public EquipmentInfo mEquipmentInfo;
    public int count;
    public bool isShowName;
    public bool isShowCount = true;
    /// <summary>
    /// Localized texts; left empty when a branch does not fill them, as with desc for resources and
    /// experience.
    /// </summary>
    public string name = string.Empty;
    public string desc = string.Empty;
    public DropStyle style;

    /// <summary>
    /// Filled for GENERAL and FRAGMENT; for a fragment, name holds the general the fragment belongs
    /// to, not the fragment key.
    /// </summary>
    public class GeneralInfo
    {
        public string name;
        public bool isTransmuted;
    }

    /// <summary>
    /// Filled for item-like types; order feeds Comparer and is set only for normal items and
    /// alliance contribution, and itemName starts empty rather than null.
    /// </summary>
    public class ItemInfo
    {
        public string iconName;
        public int order;
        public string itemName;

        public ItemInfo()
        {
            itemName = string.Empty;
        }
    }

    /// <summary>
    /// Filled for both equipment types; mEquipment is the full equipment row, and fragmentName
    /// keeps the fragment key that GetOwnCount passes to the equipment proxy.
    /// </summary>
    public class EquipmentInfo
    {
        public equipment_list mEquipment;
        public string fragmentName = string.Empty;
    }

    /// <summary>
    /// Allocates only the info object this type needs and leaves the other two null; Comparer and
    /// ItemInfoMediator test those nulls to tell kinds apart, so later writes to an info object
    /// depend on the type passed here.
    /// </summary>
    public DropItemVO(DropType dropType)
    {
        switch (dropType)
        {
            case DropType.GENERAL:
            case DropType.FRAGMENT:
                mGeneralInfo = new GeneralInfo();
                break;
            case DropType.ITEM:
            case DropType.RESOURCE:
            case DropType.GENERAL_EXP:
            case DropType.GENERAL_EXPLOIT:
            case DropType.GENERAL_SOUL:
            case DropType.VIP_EXP:
            case DropType.ALLIANCE_CONTRIBUTION:
            case DropType.ARENA_SCORE:
                mItemInfo = new ItemInfo();
                break;
            case DropType.EQUIPMENT:
            case DropType.EQUIPMENT_FRAGMENT:
                mEquipmentInfo = new EquipmentInfo();
                break;
        }

        mDropType = dropType;
    }

    /// <summary>
    /// Sorts by general name first, using the current culture's string comparison, then by item
    /// order. Records without general info use the empty name, which precedes any non-empty name;
    /// records without item info use int.MaxValue and fall last among equal names. Example: two
    /// items with orders 3 and 5 both have empty names, so the result comes from 3.CompareTo(5),
    /// which is negative and puts the order-3 item first.
    /// </summary>
    public static int Comparer(DropItemVO lhr, DropItemVO rhr)
    {
        string lhrName = lhr.mGeneralInfo != null ? lhr.mGeneralInfo.name : string.Empty;
        string rhrName = rhr.mGeneralInfo != null ? rhr.mGeneralInfo.name : string.Empty;

        if (lhrName != rhrName)
            return lhrName.CompareTo(rhrName);

        int lhrOrder = lhr.mItemInfo != null ? lhr.mItemInfo.order : int.MaxValue;
        int rhrOrder = rhr.mItemInfo != null ? rhr.mItemInfo.order : int.MaxValue;

        return lhrOrder.CompareTo(rhrOrder);
    }

    /// <summary>
    /// Builds an icon-only ITEM entry; if the lookup returns null, the icon stays null, itemName
    /// empty and quality 1. The count is always hidden and itemType is not set.
    /// </summary>
    public static DropItemVO GetItemIconDropItemVO(string name)
    {
        DropItemVO resultItem = new DropItemVO(DropItemVO.DropType.ITEM);
        item property = item.GetInstance(name);
        if (property != null)
        {
            resultItem.mItemInfo.iconName = property.item_icon;
            resultItem.mItemInfo.itemName = property.item_name;
            resultItem.quality = property.item_quality;
        }
        resultItem.isShowCount = false;
        return resultItem;
    }

    /// <summary>
    /// Lowercases the general name to form the key, e.g. "Abc" looks up general.abc.name, then
    /// inserts that text as general_name into the general.piece.name template.
    /// </summary>
    public static string GetFragmentText(string generalName)
    {
        var genName = DI18n.T("general." + generalName.ToLower() + ".name");
        var arg = new Dictionary<string, object> { { "general_name", genName} };
        return DI18n.T("general.piece.name", arg);
    }

    public void GetQuality()
    {
        quality = 0;
    }

    /// <summary>
    /// Every branch dereferences its table row directly, so name must exist in the table for that
    /// type.
    /// </summary>
    public static DropItemVO CreatDropItemVO(ItemType type, string name, int num, DropStyle dropStyle = DropStyle.CountBelowIcon, bool isShowCount=true, bool isShowName = false)
    {
        DropItemVO resultItem = null;
		switch(type)
		{
			case ItemType.ITEM_NORMAL:
                resultItem = new DropItemVO(DropType.ITEM);
                // name is localized from the name parameter, desc from the row's item_name.
                item normalItem = item.GetInstance(name);
				resultItem.mItemInfo.itemName = normalItem.item_name;
                resultItem.mItemInfo.iconName = normalItem.item_icon;
				resultItem.mItemInfo.order = normalItem.item_order;
                resultItem.quality = normalItem.item_quality;
                resultItem.count = num;
                resultItem.style = dropStyle;
                resultItem.name = DI18n.T("item." + name + ".name");
				resultItem.desc = DI18n.T("item." + normalItem.item_name + ".desc");
				break;
			case ItemType.ITEM_GENERAL:
                resultItem = new DropItemVO(DropType.GENERAL);
                resultItem.mGeneralInfo.name = name;
                resultItem.count = num;
                // Quality comes from the player's general data in GeneralProxy keyed by name, not
                // from a static table.
                resultItem.quality = App.ProxyMgr.GeneralProxy.GeneralFinalInfos[name].quality;
                resultItem.style = dropStyle;
                resultItem.name = DI18n.T("general." + name.ToLower() + ".name");
				break;
			case ItemType.ITEM_GENERAL_FRAGMENTS:
                resultItem = new DropItemVO(DropType.FRAGMENT);
                // The fragment row gives fragment_matching_general, whose general row supplies
                // name and quality; generl_exchange_fragment goes into the description as
                // piece_number.
                general_fragment_state property = general_fragment_state.GetInstance(name);
                general_stats generalProperty = general_stats.GetInstance(property.fragment_matching_general);
                resultItem.mGeneralInfo.name = generalProperty.general_name;
                resultItem.quality = generalProperty.general_quality;
                resultItem.count = num;
                resultItem.style = dropStyle;
                var genName = DI18n.T("general." + generalProperty.general_name.ToLower() + ".name");
                var arg = new Dictionary<string, object> { { "general_name", genName }, { "piece_number", property.generl_exchange_fragment } };
                resultItem.desc = DI18n.T("general.piece.desc", arg);
                resultItem.name = GetFragmentText(generalProperty.general_name);
			    break;
            case ItemType.ITEM_FOOD:
                // Food, wood, silver, gold and glory all become RESOURCE entries that differ only
                // in a fixed icon key and localized name, with quality set to 0.
                resultItem = new DropItemVO(DropType.RESOURCE);
                resultItem.count = num;
                resultItem.mItemInfo.iconName = "item_less_food";
                resultItem.style = dropStyle;
                resultItem.quality = 0;
                resultItem.name = DI18n.T("common.food");
                break;
			case ItemType.ITEM_WOOD:
                resultItem = new DropItemVO(DropType.RESOURCE);
                resultItem.count = num;
                resultItem.mItemInfo.iconName = "item_less_wood";
                resultItem.style = dropStyle;
                resultItem.quality = 0;
                resultItem.name = DI18n.T("common.wood");
                break;
			case ItemType.ITEM_SILVER:
                resultItem = new DropItemVO(DropType.RESOURCE);
                resultItem.count = num;
                resultItem.mItemInfo.iconName = "item_less_silver";
                resultItem.style = dropStyle;
                resultItem.quality = 0;
                resultItem.name = DI18n.T("common.silver");
                break;
			case ItemType.ITEM_GOLD:
                resultItem = new DropItemVO(DropType.RESOURCE);
                resultItem.mItemInfo.iconName = "item_gold";
                resultItem.count = num;
                resultItem.style = dropStyle;
                resultItem.quality = 0;
                resultItem.name = DI18n.T("common.gold");
				break;
			case ItemType.ITEM_GENERAL_EXP:
                resultItem = new DropItemVO(DropType.GENERAL_EXP);
                resultItem.mItemInfo.iconName = "general_exp";
                resultItem.style = dropStyle;
                resultItem.count = num;
                resultItem.name = DI18n.T("common.general_exp");
				break;
			case ItemType.ITEM_GENERAL_EXPLOIT:
                resultItem = new DropItemVO(DropType.GENERAL_EXPLOIT);
                resultItem.mItemInfo.iconName = "general_exploit";
				resultItem.style = dropStyle;
                resultItem.count = num;
                resultItem.name = DI18n.T("common.honor");
                break;
			case ItemType.ITEM_GENERAL_GROWTH_POINT:
                resultItem = new DropItemVO(DropType.GENERAL_SOUL);
                resultItem.mItemInfo.iconName = "general_soul";
                resultItem.style = dropStyle;
                resultItem.count = num;
                resultItem.name = DI18n.T("common.general_enhance_value");
				break;
			case ItemType.ITEM_VIP_EXP:
                resultItem = new DropItemVO(DropType.VIP_EXP);
                // VIP experience reuses the general_exp icon key.
                resultItem.mItemInfo.iconName = "general_exp";
                resultItem.count = num;
                resultItem.name = DI18n.T("common.vip_exp");
                break;
			case ItemType.ITEM_ALLIANCE_CONTRIBUTION:
                resultItem = new DropItemVO(DropType.ALLIANCE_CONTRIBUTION);
                // Reads the fixed "contribution" row for item name, order and description key.
                item normalItem2 = item.GetInstance("contribution");
                resultItem.mItemInfo.itemName = normalItem2.item_name;
                resultItem.mItemInfo.iconName = normalItem2.item_icon;
                resultItem.mItemInfo.order = normalItem2.item_order;
                resultItem.mItemInfo.iconName = "item_alliance_contribution";
                resultItem.count = num;
                resultItem.name = DI18n.T("alliance.fund");
                resultItem.desc = DI18n.T("item." + normalItem2.item_name + ".desc");
				break;
			case ItemType.ITEM_ARENA_SCORE:
				resultItem = new DropItemVO(DropType.ARENA_SCORE);
				resultItem.mItemInfo.iconName = "item_arena_token";
				resultItem.count = num;
				resultItem.name = DI18n.T("arena_token");
				break;
            case ItemType.ITEM_TREASURE:
                // Built like a normal item but without order or description; itemType still
                // records ITEM_TREASURE, so GetOwnCount returns 0 for it.
                resultItem = new DropItemVO(DropType.ITEM);
                item property2 = item.GetInstance(name);
                resultItem.mItemInfo.itemName = property2.item_name;
                resultItem.mItemInfo.iconName = property2.item_icon;
                resultItem.count = num;
                resultItem.quality = property2.item_quality;
				resultItem.style = dropStyle;
                resultItem.name = DI18n.T("item." + name + ".name");
                break;
            case ItemType.ITEM_EQUIPMENT:
                resultItem = new DropItemVO(DropType.EQUIPMENT);
                equipment_list property3 = equipment_list.GetInstance(name);
                resultItem.mEquipmentInfo.mEquipment = property3;
                resultItem.count = num;
                resultItem.quality = property3.equipment_quality;
				resultItem.style = dropStyle;
                // Name and description come from EquipmentProxy by quality and the row's
                // equipment_part cast to EquipmentPostion.
                resultItem.name = EquipmentProxy.GetEquipmentName(property3.equipment_quality, (EquipmentPostion)property3.equipment_part);
                resultItem.desc = EquipmentProxy.GetEquipmentDesc(property3.equipment_quality, (EquipmentPostion)property3.equipment_part);
                break;
            case ItemType.ITEM_EQUIPMENT_FRAGMENT:
                resultItem = new DropItemVO(DropType.EQUIPMENT_FRAGMENT);
                // Resolves the fragment to its equipment row; quality and texts come from that
                // equipment, while fragmentName keeps the original fragment key.
                equipment_list_fragment property4 = equipment_list_fragment.GetInstance(name);
                equipment_list property5 = equipment_list.GetInstance(property4.equipment_fragment_corresponding_equipment_name);
                resultItem.mEquipmentInfo.mEquipment = property5;
                resultItem.mEquipmentInfo.fragmentName = name;
                resultItem.count = num;
                resultItem.quality = property5.equipment_quality;
				resultItem.style = dropStyle;
                resultItem.name = EquipmentProxy.GetEquipmentFragmentName(property5.equipment_quality, (EquipmentPostion)property5.equipment_part);
                resultItem.desc = EquipmentProxy.GetEquipmentFragmentDesc(property5.equipment_quality, (EquipmentPostion)property5.equipment_part);
                break;
			case ItemType.ITEM_GLORY:
				resultItem = new DropItemVO(DropType.RESOURCE);
				resultItem.count = num;
				resultItem.mItemInfo.iconName = "general_exploit";
				resultItem.style = dropStyle;
				resultItem.quality = 0;
				resultItem.name = DI18n.T("common.honor");
				break;
			default:
				// Unknown types only log; resultItem stays null and the method returns null, so
				// callers must handle a null result.
				DebugLogger.LogError("未处理过的新的道具类型" + type.ToString(), DebuggerType.Common);
				break;
		}

        if (resultItem != null)
        {
            resultItem.itemType = type;
            resultItem.isShowName = isShowName;
            resultItem.isShowCount = isShowCount;
        }

        return resultItem;
    }

    public static DropItemVO CreatDropItemVO(Reward reward, DropStyle dropStyle = DropStyle.CountBelowIcon, bool isShowCount = true, bool isShowName = false)
    {
        // Forwards the reward's type and name, num converted with an int cast, and the display
        // options unchanged.
        return CreatDropItemVO(reward.type, reward.name, (int)reward.num, dropStyle, isShowCount, isShowName);
    }

    public static DropItemVO GreatPlayerExp(int exp, DropStyle dropStyle)
    {
        // The nested initializer sets iconName on the ItemInfo the RESOURCE constructor already
        // created, so it relies on that allocation; itemType stays default and quality stays 1.
        return new DropItemVO(DropType.RESOURCE) {mItemInfo = {iconName = "item_exp_player"}, count = exp, style = dropStyle};
    }

    /// <summary>
    /// Only normal items, general fragments and equipment fragments query a proxy; other listed
    /// types return 0, and an unlisted type logs an error and also returns 0.
    /// </summary>
    public int GetOwnCount()
    {
        var num = 0;
        switch (itemType)
        {
            case ItemType.ITEM_NORMAL:
                num = App.ProxyMgr.PlayerItemProxy.GetItemCount(mItemInfo.itemName);
                break;
            case ItemType.ITEM_GENERAL:
                break;
            case ItemType.ITEM_GENERAL_FRAGMENTS:
                num = App.ProxyMgr.GeneralFragmentProxy.GetFragmentNumberByGeneralName(mGeneralInfo.name);
                break;
            case ItemType.ITEM_FOOD:
            case ItemType.ITEM_WOOD:
            case ItemType.ITEM_SILVER:
            case ItemType.ITEM_GOLD:
            case ItemType.ITEM_GENERAL_EXP:
            case ItemType.ITEM_GENERAL_EXPLOIT:
            case ItemType.ITEM_GENERAL_GROWTH_POINT:
            case ItemType.ITEM_VIP_EXP:
            case ItemType.ITEM_ALLIANCE_CONTRIBUTION:
            case ItemType.ITEM_ARENA_SCORE:
            case ItemType.ITEM_TREASURE:
            case ItemType.ITEM_EQUIPMENT:
                break;
            case ItemType.ITEM_EQUIPMENT_FRAGMENT:
                num = App.ProxyMgr.EquipmentProxy.GetOwnEquipmentFragmentNumber(mEquipmentInfo.fragmentName);
                break;
            case ItemType.ITEM_GLORY:
                break;
            default:
                DebugLogger.LogError("未处理过的新的道具类型" + itemType.ToString(), DebuggerType.Common);
                break;
        }

        return num;
    }
}

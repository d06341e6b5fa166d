/// <summary>
/// Holds one item filter entry (filter type, sort and hot flag) and builds its display strings: the
/// entry's label via DI18n.T keys derived from the sort enum name, a static label per filter type,
/// and an icon sprite name.
/// </summary>
public class ItemFilterVO
{
    public ItemFilterType filterType;
    public bool isHot;
    public ItemSort item_sort;

    public ItemFilterVO(ItemFilterType filterType, ItemSort itemSort)
    {
        this.filterType = filterType;
        this.item_sort = itemSort;
    }

    public string GetDispName()
    {
        // isHot is not set by the constructor, so it stays false until assigned; when true it
        // replaces the sort-based label.
        if(isHot)
        {
            return DI18n.T("common.item_special");
        }
        return DI18n.T("common.item_" + item_sort.ToString());
    }

    public static string GetFilterTypeName(ItemFilterType inFilterType)
    {
        // Filter types without a case below return this empty string.
        string key = string.Empty;

        switch(inFilterType)
        {
            case ItemFilterType.Inventory:
                key = DI18n.T("common.item");
                break;

            case ItemFilterType.Store:
                key = DI18n.T("common.store");
                break;

            case ItemFilterType.AllianceShop:
                key = DI18n.T("dialog.alliance_shop.title");
                break;

            case ItemFilterType.MysteryShop:
                key = DI18n.T("dialog.blackmarket.title");
                break;

            case ItemFilterType.ArenaShop:
                key = DI18n.T("button.arena_shop");
                break;
        }

        return key;
    }

    /// <summary>
    /// For example, a sort value named Food yields "icon_shop_Food".
    /// </summary>
    public string GetSpriteName()
    {
        return "icon_shop_" + item_sort.ToString();
    }
}

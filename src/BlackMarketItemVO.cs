using proto_structs;

/// <summary>
/// One ware of the black market (mystery shop) as its screen shows it: the server's entry (key =
/// mystery_shop ware_id, units bought, selling price), the ware's table row (what it is, the
/// stock ware_quantity, the list price coin_price and its currency coin_price_type), and its
/// index in the server's list, which a purchase sends back.
/// </summary>
public class BlackMarketItemVO
{
    public BlackMarketItem item;
    public GDSKit.mystery_shop itemShopGDS;
    public ShopItemVO shopVo;
    public int position;

    public BlackMarketItemVO(BlackMarketItem item)
    {
        this.item = item;
        itemShopGDS = GDSKit.mystery_shop.GetInstance(int.Parse(item.key));
        shopVo = ShopItemGenerate.CreateShopItemVo(itemShopGDS.ware_content.ware_type, itemShopGDS.ware_content.ware_name);
    }

    public uint price
    {
        get { return item.price; }
    }

    /// <summary>
    /// Units left to buy: the stock less what has been bought.
    /// </summary>
    public int canBuyCount
    {
        get
        {
            int left = itemShopGDS.ware_content.ware_quantity - (int)item.currentBuyQuantity;
            return left > 0 ? left : 0;
        }
    }

    public bool CanBuy
    {
        get { return canBuyCount > 0; }
    }
}

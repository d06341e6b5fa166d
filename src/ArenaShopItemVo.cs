/// <summary>
/// One ware of the arena shop: its table row, what it gives, its description and how many more
/// the player may buy.
/// </summary>
public class ArenaShopItemVo
{
    public GDSKit.arena_shop gdsItem;
    public ShopItemVO shopItemVo;
    public string desc;
    public int canBuyCount;
}

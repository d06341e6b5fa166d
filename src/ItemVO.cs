/*
 * Builds an item's name and description by passing keys derived from item_name to DI18n.T.
 */
using GDSKit;

public class ItemVO
{
	public shop shop;
	public item item;
	public int ownCnt;

	public ItemVO ()
	{
	}

	public string name {
		get {
			return getName (item);
		}
	}

	public string desc {
		get {
			return getDesc (item);
		}
	}

	/// <summary>
	/// For example, item_name "potion" produces the key "item.potion.name".
	/// </summary>
	public static string getName (GDSKit.item _item)
	{
		return DI18n.T ("item." + _item.item_name + ".name");
	}

	public static string getDesc (GDSKit.item _item)
	{
		return DI18n.T ("item." + _item.item_name + ".desc");
	}
}

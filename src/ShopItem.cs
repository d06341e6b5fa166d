/*
 * Shows one shop entry: SetData builds a single DropItem from the template under parentItem the
 * first time, reuses it on later calls, and fills the name and owned-count labels; SetCanBuyText
 * fills the buyable-count label separately.
 */
using UnityEngine;





public class ShopItemVO
{
	public DropItemVO dropItemVo;
}

public class ShopItem:MonoBehaviour
{
	public UILabel nameLb;
	public UILabel canBuyNumLb;
	public UILabel ownNumLb;
	public GameObject parentItem;
	public GameObject dropItemTmp;


	public Color ownNumColor;
	public Color buyNumColor;

	private ShopItemVO _shopVo;

	private DropItem dropItem;

	public void SetData(ShopItemVO vo)
	{
		Color myColor = Color.white;
		_shopVo = vo;

		// Created only once, so calling SetData again on this row refills the same child instead
		// of adding copies.
		if(dropItem == null)
		{
			GameObject di = Instantiate(dropItemTmp) as GameObject;
			di.SetActive(true);
			Utils.AddChildAndReset(parentItem, di,true,true);
			dropItem = di.GetComponent<DropItem>();
		}

		dropItem.SetData(_shopVo.dropItemVo);
		// The name label takes the item's quality color; both count labels use the colors set on
		// the component.
		myColor = Utils.getQualityColor(_shopVo.dropItemVo.quality);

		nameLb.color = myColor;
		canBuyNumLb.color = buyNumColor;
		ownNumLb.color = ownNumColor;

		ownNumLb.text = DI18n.T ("common.own") + ": " + vo.dropItemVo.GetOwnCount();
		nameLb.text = vo.dropItemVo.name;
	}

	public void SetCanBuyText(int num)
	{
		canBuyNumLb.text = DI18n.T ("dialog.alliance_shop.buy_enable") + ":" + num.ToString();
	}

}

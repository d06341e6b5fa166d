using System;
using UnityEngine;

/// <summary>
/// A cell of the arena shop: the ware shown as a shop item, its price in arena score and the buy
/// button, disabled when none may be bought or the score is short.
/// </summary>
public class ArenaShopItem : MonoBehaviour
{
    public ShopItem shopItem;
    public UILabel lblPrice;
    public UIButton btnBuy;
    public UILabel lblBuy;

    public Action<ArenaShopItemVo> hdlBuy;

    ArenaShopItemVo _vo;

    void Awake()
    {
        UIEventListener.Get(btnBuy.gameObject).onClick = go =>
        {
            if (hdlBuy != null && _vo != null)
                hdlBuy(_vo);
        };
    }

    public void SetData(ArenaShopItemVo vo, int score)
    {
        _vo = vo;
        shopItem.SetData(vo.shopItemVo);
        shopItem.SetCanBuyText(vo.canBuyCount);
        lblPrice.text = vo.gdsItem.ware_price.ToString();
        lblBuy.text = DI18n.T("button.buy");
        btnBuy.isEnabled = vo.canBuyCount > 0 && score >= vo.gdsItem.ware_price;
    }
}

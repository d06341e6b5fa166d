/*
 * Gives a product's display price: the platform store's price string when productItem is set,
 * otherwise the localized money sign followed by PaymentProxy's price for gds.price_rmb.
 */
using UnityEngine;
using GDSKit;
using GamePlatform;

public class ProductInfo
{
    public PlatformProductInfo productItem;
    public payment gds;

    public string PriceStr
    {
        get
        {
            if (productItem != null)
            {
                return productItem.PriceStr;
            }
            else
            {
                return Utils.GetStrFromUnicode(DI18n.T("common.moneysign")) + PaymentProxy.GetCommodityPrice(gds.price_rmb);
            }
        }
    }
}

/*
 * Shows one black market offer and reports a purchase request upward. SetData builds the embedded
 * ShopItem on the first call only, then fills the buy button, the current and original prices, the
 * currency icon and the squad badge from one BlackMarketItemVO. Each click listener carries that
 * VO as its parameter. ClickBuy hands it to buyHandle, which the owner assigns. OnClickMoney only
 * opens a "not enough" dialog when the player lacks the currency.
 */
using UnityEngine;
using System;

public class BlackMarketShopItem : MonoBehaviour
{
    public UIButton buyBtn;
    public UILabel buyLb;
    public UISprite moneyIcon;
    public UISprite line;
    public UILabel originPriceLb;
    public UILabel priceLb;

    public GameObject objectTeamInfo;
    public UISprite sprTeamIcon;

    public GameObject shopItemTmp;
    public GameObject parentShopItem;

    BlackMarketItemVO vo;
    ShopItem shopItem;

    public Action<BlackMarketItemVO> buyHandle;

    public void SetData(BlackMarketItemVO vo)
    {
        // The ShopItem child is cloned from shopItemTmp only once and reused on every later
        // SetData call, so shopItemTmp and parentShopItem must be set before the first call.
        if (shopItem == null)
        {
            var go = (GameObject)GameObject.Instantiate(shopItemTmp);
            go.SetActive(true);
            Utils.AddChildAndReset(parentShopItem, go, true, true);
            shopItem = go.GetComponent<ShopItem>();
        }
   
        this.vo = vo;

        if (vo.CanBuy)
        {
            buyBtn.isEnabled = true;
            buyLb.text = DI18n.T("button.buy");
        }
        else
        {
            buyBtn.isEnabled = false;
            buyLb.text = DI18n.T("button.bought");
        }

        shopItem.SetData(vo.shopVo);
        priceLb.text = vo.price.ToString();
        originPriceLb.text = vo.itemShopGDS.coin_price.ToString();
        // The line sprite takes the width of the original price label and is shown or hidden
        // together with it.
        line.width = originPriceLb.width;

        // Both are shown only for a real discount: price 80 against coin_price 100 shows them,
        // while 100 against 100 hides them.
        bool isOriginPrice = vo.price < vo.itemShopGDS.coin_price;
        line.gameObject.SetActive(isOriginPrice);
        originPriceLb.gameObject.SetActive(isOriginPrice);

        // Type 2 is paid with gold, matching the gold checks in OnClickMoney; every other type
        // uses the growth value icon.
        if(vo.itemShopGDS.coin_price_type == 2)
        {
            moneyIcon.spriteName = "icon_gold";
        }
        else
        {
            moneyIcon.spriteName = "com_growthvalue";
        }

        // onClick is assigned with "=", so calling SetData again replaces the handlers instead of
        // stacking them, and the parameter always holds the latest VO.
        UIEventListener listener = UIEventListener.Get(buyBtn.gameObject);
        listener.parameter = vo;
        listener.onClick = ClickBuy;
        
        listener = UIEventListener.Get(moneyIcon.gameObject);
        listener.parameter = vo;
        listener.onClick = OnClickMoney;

        SetTeamInfo(vo);

        shopItem.SetCanBuyText(vo.canBuyCount);
    }

    void SetTeamInfo(BlackMarketItemVO vo)
    {
        // Only generals and general fragments can show a squad badge; every other item type hides
        // it.
        if ((vo.shopVo.dropItemVo.itemType != proto_structs.ItemType.ITEM_GENERAL_FRAGMENTS)
            && (vo.shopVo.dropItemVo.itemType != proto_structs.ItemType.ITEM_GENERAL))
        {
            Utils.SetActive(objectTeamInfo, false);
            return;
        }
        string name = vo.shopVo.dropItemVo.mGeneralInfo.name;
        // Zero means the general is in no march team; positions are zero-based, so position 2
        // becomes teamIndex 3 and the sprite "squad_3".
        uint teamIndex = 0;
        var general = App.ProxyMgr.GeneralProxy.GetGeneralByName(name);
        if(general != null)
        {
            var list = App.ProxyMgr.MarchTeamProxy.GetAllMarchTeam();
            for (int i = 0; i < list.Count; i++)
            {
                var team = list[i];
                for (int j = 0; j < team.generalList.Count; j++)
                {
                    var generalItem = team.generalList[j];
                    if (generalItem.id == general.id)
                    {
                        teamIndex = (team.position + 1);
                        // Setting i to the count ends the outer loop once the inner break runs, so
                        // the first matching team wins.
                        i = list.Count;
                        break;
                    }
                }
            }

            Utils.SetActive(objectTeamInfo, teamIndex != 0);
            if (teamIndex > 0)
            {
                sprTeamIcon.spriteName = "squad_" + teamIndex;
            }
        }
        else
        {
            Utils.SetActive(objectTeamInfo, false);
        }
    }

    void ClickBuy(GameObject go)
    {
        // The VO is read back from the listener parameter that SetData stored, not from the vo
        // field.
        var listener = UIEventListener.Get(go);
        if (listener.parameter != null && buyHandle != null)
        {
            buyHandle((BlackMarketItemVO)listener.parameter);
        }
    }

    void OnClickMoney(GameObject go)
    {
        var listener = UIEventListener.Get(go);
        if (listener.parameter != null)
        {
            BlackMarketItemVO vo = (BlackMarketItemVO)listener.parameter;
            if (vo == null)
            {
                return;
            }

            // Nothing happens when the player already has enough; the icon click only opens the
            // shortage dialogs.
            if (vo.itemShopGDS.coin_price_type == 2)
            {
                ulong g = App.ProxyMgr.PlayerProxy.player.gold;
                if (g < vo.price)
                {
                    App.GUIMgr.OpenGoldNotEnough();
                }
            }
            else
            {
                long growthValue = (long)App.ProxyMgr.PlayerProxy.player.growthPoint;
                if (growthValue < (long)vo.price)
                {
                    // Confirming closes the city info view, opens the general view with "fragment"
                    // as the first tuple item, and then opens the fragment decompose dialog.
                    App.GUIMgr.OpenDialog(GUIDialogId.Confirmation, new Tupple<string, string, Action>(DI18n.T("errors.blackmarket.lack"), DI18n.T("button.go_to"), delegate ()
                    {
                        App.GUIMgr.MainChrome.CloseCityInfoView();

                        Tupple<string, string, string> tup2 = new Tupple<string, string, string>();
                        tup2.Item1 = "fragment";

                        App.GUIMgr.MainChrome.OpenEventMenu(GUIViewId.GeneralView, tup2);

                        App.GUIMgr.OpenDialog(GUIDialogId.FragmentDecompose, null, null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
                    }), null, null, GUIMgr.GUIDialogWaitOption.Inherited);
                }
            }
        }
    }
}

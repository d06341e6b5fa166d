/*
 * Static helpers that build shop display data from a ware type and name. One returns a DropItemVO
 * of quantity 1 with its count under the icon. The other returns a localized description, choosing
 * the table and translation key by ware type and returning an empty string for types it does not
 * describe.
 */
using UnityEngine;
using System.Collections.Generic;
using proto_structs;

public class ShopItemGenerate
{
    public static ShopItemVO CreateShopItemVo(int wareType, string wareName)
    {
        ShopItemVO shopItemVo = new ShopItemVO();
        shopItemVo.dropItemVo = DropItemVO.CreatDropItemVO((ItemType)wareType, wareName, 1, DropItemVO.DropStyle.CountBelowIcon);
        return shopItemVo;
    }


    public static string GetDesc(int wareType, string wareName)
    {
        string itemDesc = string.Empty;
        // Types 2 and 4 to 7, and any unlisted type, leave the description empty; type 1 also
        // stays empty when the item row is missing.
        switch(wareType)
        {
            case 1:
            {
                GDSKit.item gds_Item = GDSKit.item.GetInstance(wareName);
                if (gds_Item != null)
                {
                    itemDesc = DI18n.T("item." + gds_Item.item_name + ".desc");
                }
                 break;
            }
            case 2:
                {
                    break;
                }
            case 3:
                {
                    // The fragment row gives the matching general and the number of fragments
                    // needed, and both are inserted into the general piece text.
                    GDSKit.general_fragment_state generalFragment = App.GDSMgr.Getgeneral_fragment_state(wareName);
                    GDSKit.general_stats gds_General = App.GDSMgr.Getgeneral_stats(generalFragment.fragment_matching_general);
                    Dictionary<string, object> param = new Dictionary<string, object>();
                    string generalName = DI18n.T("general." + gds_General.general_name + ".name");
                    param.Add("general_name", generalName);
                    param.Add("piece_number", generalFragment.generl_exchange_fragment);
                    itemDesc = DI18n.T("general.piece.desc", param);
                    break;
                }
            case 4:
            case 5:
            case 6:
            case 7:
                break;
            case 16:
                {
                    GDSKit.equipment_list_fragment gds_EquipmentListFragment = GDSKit.equipment_list_fragment.GetInstance(wareName);
                    GDSKit.equipment_list gds_EquipmentList = GDSKit.equipment_list.GetInstance(gds_EquipmentListFragment.equipment_fragment_corresponding_equipment_name);
					
                    // The key joins the equipment quality and the EquipmentPostion member name of
                    // the part with an underscore, so each quality and slot pair gets its own
                    // description.
                    string key = "" + gds_EquipmentList.equipment_quality + "_" + (EquipmentPostion)gds_EquipmentList.equipment_part;
                    Dictionary<string, object> param = new Dictionary<string, object>();
                    param.Add("piece_number", GDSKit.equipment_stats.GetInstance(gds_EquipmentList.equipment_quality).equipment_exchange_fragment);
                    itemDesc = DI18n.T("general.equipment_fragment." + key + ".desc", param);
                    break;
                }
        }
        return itemDesc;
    }
}

/*
 * Turns each kind of item use into a request to the player item proxy. Most methods build a
 * protobuf args object (city id, map coordinates, march team id, target player id, or an empty
 * args type), serialize it to bytes and send it with an item key and count through UseItem, or
 * through BuyAndUseItem when isBuyAndUse is set. Several public entry points first run client-side
 * checks and show a confirmation or dialog instead of sending, notably shields, random relocation,
 * alliance relocation and treasure limits. Success callbacks format localized toasters from the
 * item's parameter values multiplied by the count, or move the map to the city and play a relocate
 * effect. GetItemName maps an ItemType to a display name and sends nothing.
 */
using UnityEngine;
using GDSKit;
using System.Collections.Generic;
using System.IO;
using System;
using proto_structs;
using ProtoBuf;
using System.Linq;

public static class ItemUseFunc
{
    public const string SilverSpriteName = "item_less_silver";
    public const string FoodSpriteName = "item_less_food";
    public const string WoodSpriteName = "item_less_wood";
    public const string GeneralExpSpriteName = "item_exp_general";
    public const string PlayerExpSpriteName = "item_exp_player";
    public const string GoldSpriteName = "item_gold";
    public const string GloryIconName = "general_exploit";
    public const string VIPIconName = "general_exp";
    public const string AllianceContributionName = "item_alliance_contribution";
    public const string ArenaScoreName = "item_arena_token";

    /// <summary>
    /// Item keys sent as the item name to UseItem/BuyAndUseItem by the methods below;
    /// RANDOM_RELOCATE_CITY_ITEM is also looked up in the item table to fill the toaster's item
    /// name.
    /// </summary>
    public const string RecallMarchItem = "marchcallback";
    public const string RecallMassMarchItem = "mass_marchcallback";
    public const string AllianceContributionItem = "contribution";
    public const string ReBuildOutCityItem = "rebuild_secondary_city";
    public const string RELOCATE_CITY_ITEM = "advancedmovecity";
    public const string RANDOM_RELOCATE_CITY_ITEM = "randommovecity";
    public const string ALLIANCE_MOVECITY_ITEM = "alliance_movecity";

    /// <summary>
    /// Maps a resource item's parameter_1, the ResourceType as an int, to the suffix of a
    /// "common.*" localization key, e.g. RES_WOOD gives "wood" and then "common.wood".
    /// OnUseResourceItemSuccess indexes it directly, so a parameter_1 outside these four types
    /// throws KeyNotFoundException inside the success callback.
    /// </summary>
    private static Dictionary<int, string> ItemResourceName = new Dictionary<int, string>
    {
        { Convert.ToInt32(ResourceType.RES_FOOD), "food" },
        { Convert.ToInt32(ResourceType.RES_GOLD), "gold" },
        { Convert.ToInt32(ResourceType.RES_WOOD), "wood" },
        { Convert.ToInt32(ResourceType.RES_SILVER), "silver" },
    };

    /// <summary>
    /// Sends one rebuild_secondary_city item carrying the current city id, the satellite slot index
    /// and the requested city type; both callbacks are handed to the proxy unchanged.
    /// </summary>
    public static void DoRebuildOuterCity(int outerCityIndex, SatelliteCityType targetType, bool isBuyAndUse, SocketMgr.SuccessCallback sc, SocketMgr.FailCallbak fc)
    {
        var args = new RebuildSatelliteCityItemArgs();
        // The city id is read from CityProxy when the method runs, so the request targets
        // whichever city is current at that moment.
        args.cityId = App.ProxyMgr.CityProxy.city.id;
        args.satelliteCityPos = outerCityIndex;
        args.satelliteCityType = targetType;

        // ToArray copies the serialized bytes into a new array, so the proxy keeps valid data
        // after the stream is disposed at the end of the using block.
        using (var ms = new MemoryStream())
        {
            Serializer.Serialize(ms, args);
            if (isBuyAndUse)
            {
                App.ProxyMgr.PlayerItemProxy.BuyAndUseItem(ReBuildOutCityItem, 1, ms.ToArray(), sc, fc);
            }
            else
            {
                App.ProxyMgr.PlayerItemProxy.UseItem(ReBuildOutCityItem, 1, ms.ToArray(), sc, fc);
            }
        }
    }

    /// <summary>
    /// Same pattern as DoRebuildOuterCity, but for advancedmovecity with the target map coordinates
    /// x and y; the count is always 1.
    /// </summary>
    public static void DoRelocateCity(uint x, uint y, bool isBuyAndUse, SocketMgr.SuccessCallback sc, SocketMgr.FailCallbak fc)
    {
        var args = new RelocateItemArgs();
        args.cityId = App.ProxyMgr.CityProxy.city.id;
        args.x = x;
        args.y = y;

        using (var ms = new MemoryStream())
        {
            Serializer.Serialize(ms, args);
            if (isBuyAndUse)
            {
                App.ProxyMgr.PlayerItemProxy.BuyAndUseItem(RELOCATE_CITY_ITEM, 1, ms.ToArray(), sc, fc);
            }
            else
            {
                App.ProxyMgr.PlayerItemProxy.UseItem(RELOCATE_CITY_ITEM, 1, ms.ToArray(), sc, fc);
            }
        }
    }
    /// <summary>
    /// Always a plain use with no buy path, and only the city id is sent; the public
    /// DoRandomRelocateCity runs the checks before calling this.
    /// </summary>
    private static void doRandomRelocateCity(SocketMgr.SuccessCallback sc, SocketMgr.FailCallbak fc)
    {
        var args = new RandomLocateItemArgs();
        args.cityId = App.ProxyMgr.CityProxy.city.id;
        using (var ms = new MemoryStream())
        {
            Serializer.Serialize(ms, args);
            App.ProxyMgr.PlayerItemProxy.UseItem(RANDOM_RELOCATE_CITY_ITEM, 1, ms.ToArray(), sc, fc);
        }
    }



    /// <summary>
    /// Checks CanDoRandomRelocate first; on failure it shows the localized reason and sends
    /// nothing. On success the caller's scb runs before the camera move and toaster, and the fail
    /// callback is empty, so a failed request shows nothing from here.
    /// </summary>
    public static void DoRandomRelocateCity(SocketMgr.SuccessCallback scb)
    {
        string reasonKey = string.Empty;

        // CanDoRandomRelocate fills reasonKey through its out parameter, and that key is only used
        // when the check fails.
        if (!GameUtils.CanDoRandomRelocate(out reasonKey))
        {
            App.GUIMgr.OpenConfirmation(DI18n.T(reasonKey));
            return;
        }

        SocketMgr.SuccessCallback sc = new SocketMgr.SuccessCallback(() =>
        {
            if (scb != null)
            {
                scb();
            }

            // The coordinate is read when the success callback runs, not when the request is sent.
            var city_coord = App.ProxyMgr.CityProxy.city.Coord();
            Dictionary<string, object> param = new Dictionary<string, object>();

            // item_name is added only when the item table returns an entry; otherwise the toaster
            // is formatted without it.
            var itemInfo = item.GetInstance(ItemUseFunc.RANDOM_RELOCATE_CITY_ITEM);
            if (itemInfo != null)
            {
                param.Add("item_name", ItemVO.getName(itemInfo));
            }
            var toasterCon = DI18n.T("toaster.item_randommovecity_used", param);

            // toasterCon is built before the move, while the effect and the toaster wait for
            // MoveTo's completion callback.
            App.ProxyMgr.MapProxy.MoveTo(city_coord, () =>
            {
                //保证视野在城市上
                App.TaskMgr.Exec(MapView.Current.RelocateEffectCor(city_coord));
                App.GUIMgr.ShowTextToaster(toasterCon);
            });
        });

        SocketMgr.FailCallbak fc = new SocketMgr.FailCallbak(() =>
        {
        });

        doRandomRelocateCity(sc, fc);
    }


    /// <summary>
    /// Without an alliance nothing is ever sent. If server time is still at or before
    /// canJoinAllianceAt an error dialog opens; otherwise the alliance guide check runs and the
    /// same error appears only when it returns false. With an alliance, AllianceMoveCityDialog
    /// opens and sends the request once it reports a chosen player.
    /// </summary>
    public static void DoBeginAllianceMoveCity(SocketMgr.SuccessCallback scb)
    {

        var allianceProxy = App.ProxyMgr.AllianceProxy;
        if (!allianceProxy.HasAlliance())
        {
            var serverTime = App.ProxyMgr.ApplicationProxy.CurrentServerTime;//服务器时间
            var canJoinAllianceTime = (ulong)App.ProxyMgr.PlayerProxy.player.canJoinAllianceAt;

            // Example: serverTime 1000 and canJoinAllianceAt 1200 block the item, and equal values
            // block it too; only a later server time moves on to the guide check.
            if (serverTime <= canJoinAllianceTime)
            {
                string toasterCon = DI18n.T("errors.not_in_alliance.cannot_use_item");

                App.GUIMgr.OpenDialog(GUIDialogId.Confirmation, toasterCon);
                return;
            }

            if (!allianceProxy.checkAllianceGuideWhenMoveCityFail())
            {
                string toasterCon = DI18n.T("errors.not_in_alliance.cannot_use_item");

                App.GUIMgr.OpenDialog(GUIDialogId.Confirmation, toasterCon);
                return;
            }

            // Even when the guide check returns true, this path returns without sending a request.
            return;
        }

        SocketMgr.SuccessCallback sc = new SocketMgr.SuccessCallback(() =>
        {
            // Unlike DoRandomRelocateCity, the coordinate is read before the caller's scb runs.
            var city_coord = App.ProxyMgr.CityProxy.city.Coord();
            if (scb != null)
                scb();

            App.ProxyMgr.MapProxy.MoveTo(city_coord, () =>
            {
                //保证视野在城市上
                App.TaskMgr.Exec(MapView.Current.RelocateEffectCor(city_coord));
                string toasterCon = DI18n.T("toaster.alliance_movecity");
                App.GUIMgr.ShowTextToaster(toasterCon);
            });
        });

        SocketMgr.FailCallbak fc = new SocketMgr.FailCallbak(() =>
        {
        });

        // The dialog decides when the request is made: it calls btnCb with the selected player id,
        // which is then sent with sc and fc.
        Action<string> btnCb = (player_id) =>
        {
            OnAllianceMoveCityBegin(player_id, sc, fc);
        };
        App.GUIMgr.OpenDialog(GUIDialogId.AllianceMoveCityDialog, btnCb);
    }

    /// <summary>
    /// Sends alliance_movecity with only the target player id, count 1, as a plain use.
    /// </summary>
    private static void OnAllianceMoveCityBegin(string player_id, SocketMgr.SuccessCallback sc, SocketMgr.FailCallbak fc)
    {
        var args = new AllianceMoveCityItemArgs();
        args.playerId = player_id;

        using (var ms = new MemoryStream())
        {
            Serializer.Serialize(ms, args);
            App.ProxyMgr.PlayerItemProxy.UseItem(ALLIANCE_MOVECITY_ITEM, 1, ms.ToArray(), sc, fc);
        }
    }

    /// <summary>
    /// Runs blocking checks in order, and the first one that fails shows a confirmation and
    /// returns: an existing shield at least as long as the item's, any own massing march, then any
    /// own PvP march that is out or waiting. Then it decides whether to confirm through a
    /// DoubleConfirm dialog or send the request right away.
    /// </summary>
    public static void DoUseDefenseItem(string itemName)
    {
        var item = GDSKit.item.GetInstance(itemName);
        var voItemName = ItemVO.getName(item);
        var curServerTime = Convert.ToInt64(App.ProxyMgr.ApplicationProxy.CurrentServerTime);
        // Remaining protection is defenseUntil minus the current server time; it is zero or
        // negative when no shield is active.
        var protectionLeftTime = App.ProxyMgr.CityProxy.city.defenseUntil - curServerTime;

        // Example: a remaining protection of 5000 against a parameter_1 of 3,600,000 (3600 after
        // dividing by 1000) is rejected because the current shield already lasts longer; a
        // remaining value of 1000 passes and later sets dfMatchReplaceTip.
        if (protectionLeftTime > 0 && protectionLeftTime >= item.parameter_1 / 1000)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("item_name", voItemName);

            App.GUIMgr.OpenConfirmation(DI18n.T("popup.protection_rejection", param));
            return;
        }

        var myMarches = App.ProxyMgr.MarchProxy.Marches;

        // For each march the massing check runs before the PvP check, and the first march that
        // matches either one ends the method.
        foreach (var march in myMarches)
        {
            MarchVO marchVO = march.Value;
            if (marchVO.IsMassing())
            {
                Dictionary<string, object> param = new Dictionary<string, object>();
                param.Add("item_name", voItemName);

                App.GUIMgr.OpenConfirmation(DI18n.T("mass.participant.prompt.shield", param));
                return;
            }

            // PvP means an ATTACK_MARCH with the PVP_MARCH subtype, or any march whose subtype is
            // RES_ATTACK_MARCH regardless of its main type.
            bool isPvP = (marchVO.MarchInfo.marchType == MarchType.ATTACK_MARCH && (marchVO.MarchInfo.subMarchType == MarchSubType.PVP_MARCH))
                || marchVO.MarchInfo.subMarchType == MarchSubType.RES_ATTACK_MARCH;

            // Only these six statuses count as active; a PvP march in any other status does not
            // block the shield.
            bool isMovingMarch = marchVO.MarchInfo.marchStatus == MarchStatus.MARCH_STATUS_MARCHING
                || marchVO.MarchInfo.marchStatus == MarchStatus.MARCH_STATUS_BATTLE
                || marchVO.MarchInfo.marchStatus == MarchStatus.MARCH_STATUS_WAITING || marchVO.MarchInfo.marchStatus == MarchStatus.MARCH_STATUS_ENCAMP  ||
                marchVO.MarchInfo.marchStatus == MarchStatus.MARCH_STATUS_WAIT_MASS || marchVO.MarchInfo.marchStatus == MarchStatus.MARCH_STATUS_JOIN_MASS;

            if (isPvP && isMovingMarch)
            {
                Dictionary<string, object> param = new Dictionary<string, object>();
                param.Add("item_name", voItemName);
                App.GUIMgr.OpenConfirmation(DI18n.T("popup.cannot_use_protection", param));
                return;
            }
        }


        // 检查是否有敌对目标的行军，如果有，弹窗提示
        var attackerMarches = App.ProxyMgr.MarchProxy.AttackerMarches;
        // Only whether one hostile incoming march exists matters, so the loop stops at the first
        // match.
        bool hasHostileMarch = false;

        foreach (var attackerMarch in attackerMarches)
        {
            MarchVO marchVO = attackerMarch.Value;
            if (marchVO.IsHostileToCityMarch())
            {
                hasHostileMarch = true;
                break;
            }
        }

        bool dfMatchReplaceTip = false;

        // Set when a shorter shield is already active and would be replaced; it is only used when
        // there is no hostile march.
        if (protectionLeftTime > 0 && protectionLeftTime < item.parameter_1 / 1000)
        {
            dfMatchReplaceTip = true;
        }

        // The send is wrapped in an action so it can either run immediately or be passed to the
        // DoubleConfirm dialog as its confirm action. It carries the city id, and its fail
        // callback is null.
        Action btnYesFunction = () =>
        {
            var reqArgs = new DefenseItemArgs();
            reqArgs.cityId = App.ProxyMgr.CityProxy.city.id;
            using (var ms = new MemoryStream())
            {
                Serializer.Serialize(ms, reqArgs);
                App.ProxyMgr.PlayerItemProxy.UseItem(itemName, 1, ms.ToArray(), () =>
                {
                    Dictionary<string, object> param = new Dictionary<string, object>();
                    param.Add("item_name", voItemName);
                    var toasterCon = DI18n.T("toaster.item_protection_used", param);
                    App.GUIMgr.ShowTextToaster(toasterCon);
                },
                null
                );
            }
        };

        // The hostile-march prompt takes precedence over the replace prompt, so only one dialog
        // ever opens; with neither condition the request is sent without asking.
        if (hasHostileMarch)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("item_name", voItemName);
            var subTip = DI18n.T("popup.end_enemy_march", param);

            Tupple<string, Action> con = new Tupple<string, Action>(subTip, btnYesFunction);
            App.GUIMgr.OpenDialog(GUIDialogId.DoubleConfirm, con);
        }
        else if (dfMatchReplaceTip)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("item_name", voItemName);
            var subTip = DI18n.T("popup.item_proteciton.replace", param);

            Tupple<string, Action> con = new Tupple<string, Action>(subTip, btnYesFunction);
            App.GUIMgr.OpenDialog(GUIDialogId.DoubleConfirm, con);
        }
        else
        {
            btnYesFunction();
        }
    }

    /// <summary>
    /// The amount shown is parameter_2 times the count, e.g. 1000 per item with a count of 5 gives
    /// 5000. The resource label comes from parameter_1 through ItemResourceName.
    /// </summary>
    private static void OnUseResourceItemSuccess(GDSKit.item item, int itemCnt)
    {
        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("item_quantity", itemCnt);
        param.Add("item_name", ItemVO.getName(item));
        param.Add("parameter_2", item.parameter_2 * itemCnt);
        var itemResourceName = ItemResourceName[item.parameter_1];
        var resourceType = DI18n.T("common." + itemResourceName);

        param.Add("resourceType", resourceType);
        var toasterCon = DI18n.T("toaster.item_resource.used", param);
        App.GUIMgr.ShowTextToaster(toasterCon);
    }


    /// <summary>
    /// Sends the chosen count, cast to uint, with the city id; the toaster is shown only on
    /// success.
    /// </summary>
    public static void UseResourceItem(item item, int itemCnt)
    {
        var itemName = item.item_name;
        var args = new ResourceItemArgs();
        args.cityId = App.ProxyMgr.CityProxy.city.id;

        using (MemoryStream ms = new MemoryStream())
        {
            Serializer.Serialize(ms, args);
            App.ProxyMgr.PlayerItemProxy.UseItem(itemName, (uint)itemCnt, ms.ToArray(), () =>
            {
                OnUseResourceItemSuccess(item, itemCnt);
            });
        }
    }

    /// <summary>
    /// The total shown is parameter_1 times the count, e.g. 500 per item used 3 times gives 1500.
    /// </summary>
    private static void OnUseGeneralExpItemSuccess(GDSKit.item item, int itemCnt)
    {
        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("item_quantity", itemCnt);
        param.Add("item_name", ItemVO.getName(item));
        param.Add("parameter_1", item.parameter_1 * itemCnt);

        var toasterCon = DI18n.T("toaster.item_generalexp.used", param);
        App.GUIMgr.ShowTextToaster(toasterCon);
    }
    /// <summary>
    /// EmptyItemArgs carries no target, so the request is just the item key and the count.
    /// </summary>
    public static void UseGeneralExpItem(GDSKit.item item, int itemCnt)
    {
        var itemName = item.item_name;
        var args = new EmptyItemArgs();
        using (MemoryStream ms = new MemoryStream())
        {
            Serializer.Serialize(ms, args);
            App.ProxyMgr.PlayerItemProxy.UseItem(itemName, (uint)itemCnt, ms.ToArray(), () =>
            {
                OnUseGeneralExpItemSuccess(item, itemCnt);
            });
        }
    }

    /// <summary>
    /// Same calculation as the general exp toaster, parameter_1 times the count, with the general
    /// enhance key.
    /// </summary>
    private static void OnUseGeneralGrowthPointItemSuccess(GDSKit.item item, int itemCnt)
    {
        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("item_quantity", itemCnt);
        param.Add("item_name", ItemVO.getName(item));
        param.Add("parameter_1", item.parameter_1 * itemCnt);

        var toasterCon = DI18n.T("toaster.item_generalenhance.used", param);
        App.GUIMgr.ShowTextToaster(toasterCon);
    }

    /// <summary>
    /// Same request shape as UseGeneralExpItem; only the success toaster differs.
    /// </summary>
    public static void UseGeneralGrowthPointItem(GDSKit.item item, int itemCnt)
    {
        var itemName = item.item_name;
        var args = new EmptyItemArgs();
        using (MemoryStream ms = new MemoryStream())
        {
            Serializer.Serialize(ms, args);
            App.ProxyMgr.PlayerItemProxy.UseItem(itemName, (uint)itemCnt, ms.ToArray(), () =>
            {
                OnUseGeneralGrowthPointItemSuccess(item, itemCnt);
            });
        }
    }

    /// <summary>
    /// Recalls one march team by its id. Null callbacks mean the caller receives no success or
    /// failure notice from this call.
    /// </summary>
    public static void DoCallBackMarchTeam(string marchTeamId, bool isBuyAndUse)
    {
        var args = new RecallMarchItemArgs();
        args.marchTeamId = marchTeamId;

        using (MemoryStream ms = new MemoryStream())
        {
            Serializer.Serialize(ms, args);

            if (isBuyAndUse)
            {
                App.ProxyMgr.PlayerItemProxy.BuyAndUseItem(RecallMarchItem, 1, ms.ToArray(), null, null);
            }
            else
            {
                App.ProxyMgr.PlayerItemProxy.UseItem(RecallMarchItem, 1, ms.ToArray(), null, null);
            }
        }
    }

    /// <summary>
    /// Uses the same RecallMarchItemArgs as DoCallBackMarchTeam but sends the mass recall item key.
    /// </summary>
    public static void DoCallBackMassMarchTeam(string marchTeamId, bool isBuyAndUse)
    {
        var args = new RecallMarchItemArgs();
        args.marchTeamId = marchTeamId;

        using (MemoryStream ms = new MemoryStream())
        {
            Serializer.Serialize(ms, args);

            if (isBuyAndUse)
            {
                App.ProxyMgr.PlayerItemProxy.BuyAndUseItem(RecallMassMarchItem, 1, ms.ToArray(), null, null);
            }
            else
            {
                App.ProxyMgr.PlayerItemProxy.UseItem(RecallMassMarchItem, 1, ms.ToArray(), null, null);
            }
        }
    }
    /// <summary>
    /// Sends the count with empty args; on success the only reaction here is the reward sound.
    /// </summary>
    public static void UseChestAndGiftItem(GDSKit.item item, int itemCnt)
    {
        var itemName = item.item_name;
        var args = new EmptyItemArgs();

        using (MemoryStream ms = new MemoryStream())
        {
            Serializer.Serialize(ms, args);
            App.ProxyMgr.PlayerItemProxy.UseItem(itemName, (uint)itemCnt, ms.ToArray(), () =>
            {
                // 发送成功，播放宝箱界面的奖励领取音效
                App.SoundMgr.Play("se_other_reward");
            });
        }
    }

    /// <summary>
    /// Nothing is written to the stream, so ToArray yields an empty byte array and the request
    /// carries no args. The count is passed as uint to UseItem but cast to int for BuyAndUseItem.
    /// </summary>
    private static void DoUseTreasureItem(string itemName, uint cnt, bool isBuyAndUse, SocketMgr.SuccessCallback scb, SocketMgr.FailCallbak fcb)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            if (isBuyAndUse)
            {
                App.ProxyMgr.PlayerItemProxy.BuyAndUseItem(itemName, (int)cnt, ms.ToArray(), scb, fcb);
            }
            else
            {
                App.ProxyMgr.PlayerItemProxy.UseItem(itemName, cnt, ms.ToArray(), scb, fcb);
            }
        }
    }

    /// <summary>
    /// The use limit is checked before anything else, the item type is asserted, and the request is
    /// always a plain use. Success opens the treasure dialog for this item name, and failure does
    /// nothing.
    /// </summary>
    public static void UseTreasureItem(string itemName, uint cnt)
    {
        if (App.ProxyMgr.TreasureProxy.IsTreasureItemUseLimit())
        {
            App.GUIMgr.OpenConfirmation(DI18n.T("popup.treasure.limit"));
            return;
        }
        var itemInfo = item.GetInstance(itemName);
        Utils.Assert(itemInfo.item_type == (int)ItemType.ITEM_TREASURE, string.Format("Item : {0} is not treasure item type!!!", itemName));

        DoUseTreasureItem(itemName, cnt, false, () =>
        {
            App.GUIMgr.OpenDialog(GUIDialogId.TreasureItemDilog, itemName);

        }, () =>
        {

        });
    }

    /// <summary>
    /// The toaster takes the item name straight from the "item.&lt;name&gt;.name" key, and its
    /// numbers are passed as strings, e.g. parameter_1 of 200 with cnt 3 gives "600".
    /// </summary>
    public static void UseGloryItem(item item, uint cnt, bool isBuyAndUse = false)
    {
        Utils.Assert(item.item_type == (int)ItemType.ITEM_GLORY, string.Format("item : {0} is not glory item!!!", item.item_name));

        DoUseGloryItem(item.item_name, cnt, isBuyAndUse, () =>
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("item_quantity", cnt.ToString());
            param.Add("item_name", DI18n.T("item." + item.item_name + ".name"));
            param.Add("parameter_1", (item.parameter_1 * (int)cnt).ToString());
            var toasterCon = DI18n.T("toaster.item_glory.used", param);
            App.GUIMgr.ShowTextToaster(toasterCon);
        });
    }

    /// <summary>
    /// Like DoUseTreasureItem, the args bytes are empty; both callbacks default to null.
    /// </summary>
    private static void DoUseGloryItem(string itemName, uint cnt, bool isBuyAndUse, SocketMgr.SuccessCallback scb = null, SocketMgr.FailCallbak fcb = null)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            if (isBuyAndUse)
            {
                App.ProxyMgr.PlayerItemProxy.BuyAndUseItem(itemName, (int)cnt, ms.ToArray(), scb, fcb);
            }
            else
            {
                App.ProxyMgr.PlayerItemProxy.UseItem(itemName, cnt, ms.ToArray(), scb, fcb);
            }
        }
    }

    /// <summary>
    /// Serializes the CityEnduranceItemArgs built by the caller as they are, then sends through the
    /// buy-and-use or the plain-use path.
    /// </summary>
    public static void DoUseCityDefenseItem(string itemName, uint cnt, bool isBuyAndUse, CityEnduranceItemArgs args, SocketMgr.SuccessCallback scb = null, SocketMgr.FailCallbak fcb = null)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            Serializer.Serialize(ms, args);
            if (isBuyAndUse)
            {
                App.ProxyMgr.PlayerItemProxy.BuyAndUseItem(itemName, (int)cnt, ms.ToArray(), scb, fcb);
            }
            else
            {
                App.ProxyMgr.PlayerItemProxy.UseItem(itemName, cnt, ms.ToArray(), scb, fcb);
            }
        }
    }
    //统帅幸运石
    public static void UseluckyStone(string itemName, uint cnt, SocketMgr.SuccessCallback scb = null)
    {
        // Sends empty args and passes only the success callback, which may be null.
        var args = new EmptyItemArgs();
        using (MemoryStream ms = new MemoryStream())
        {
            Serializer.Serialize(ms, args);
            App.ProxyMgr.PlayerItemProxy.UseItem(itemName, cnt, ms.ToArray(), scb);
        }
    }
    /// <summary>
    /// The toaster value is parameter_1 times the count, e.g. 20 per item with a count of 3 gives
    /// 60.
    /// </summary>
    public static void UseStaminaItem(GDSKit.item item, int itemCnt)
    {
        var itemName = item.item_name;
        var args = new EmptyItemArgs();
        using (MemoryStream ms = new MemoryStream())
        {
            Serializer.Serialize(ms, args);
            App.ProxyMgr.PlayerItemProxy.UseItem(itemName, (uint)itemCnt, ms.ToArray(), () =>
                {
                    Dictionary<string, object> param = new Dictionary<string, object>();
                    param.Add("item_quantity", itemCnt);
                    param.Add("item_name", ItemVO.getName(item));
                    param.Add("value", item.parameter_1 * itemCnt);
                    var toasterCon = DI18n.T("toaster.item_stamina_used", param);
                    App.GUIMgr.ShowTextToaster(toasterCon);
                });
        }
    }

    /// <summary>
    /// Chooses a localization key or a table lookup by type; name is used only by the normal,
    /// general, fragment, treasure and equipment cases. Unhandled types log an error and return an
    /// empty string.
    /// </summary>
    public static string GetItemName(ItemType type, string name = "")
    {
        string itemName = string.Empty;
        switch (type)
        {
            case ItemType.ITEM_NORMAL:
                {
                    var item = GDSKit.item.GetInstance(name);
                    itemName = DI18n.T("item." + name + ".name");
                    break;
                }

            case ItemType.ITEM_GENERAL:
                {
                    // General keys use the lowercased name, e.g. "ABC" becomes "general.abc.name".
                    itemName = DI18n.T("general." + name.ToLower() + ".name");
                    break;
                }

            case ItemType.ITEM_GENERAL_FRAGMENTS:
                {
                    // Resolves the fragment row to its matching general, then builds the fragment
                    // text from that general's name.
                    var fragment = GDSKit.general_fragment_state.GetInstance(name);
                    var general = GDSKit.general_stats.GetInstance(fragment.fragment_matching_general);
                    itemName = DropItemVO.GetFragmentText(general.general_name);
                    break;
                }

            case ItemType.ITEM_FOOD:
                {
                    itemName = DI18n.T("common.food");
                    break;
                }

            case ItemType.ITEM_WOOD:
                {
                    itemName = DI18n.T("common.wood");
                    break;
                }

            case ItemType.ITEM_SILVER:
                {
                    itemName = DI18n.T("common.silver");
                    break;
                }

            case ItemType.ITEM_GOLD:
                {
                    itemName = DI18n.T("common.gold");
                    break;
                }

            case ItemType.ITEM_GENERAL_EXP:
                {
                    itemName = DI18n.T("common.general_exp");
                    break;
                }

            // Exploit items share the "common.honor" key with ITEM_GLORY below.
            case ItemType.ITEM_GENERAL_EXPLOIT:
                {
                    itemName = DI18n.T("common.honor");
                    break;
                }

            case ItemType.ITEM_GENERAL_GROWTH_POINT:
                {
                    itemName = DI18n.T("common.general_enhance_value");
                    break;
                }

            case ItemType.ITEM_VIP_EXP:
                {
                    itemName = DI18n.T("common.vip_exp");
                    break;
                }

            case ItemType.ITEM_ALLIANCE_CONTRIBUTION:
                {
                    itemName = DI18n.T("alliance.fund");
                    break;
                }

            case ItemType.ITEM_ARENA_SCORE:
                {
                    itemName = DI18n.T("arena_token");
                    break;
                }

            case ItemType.ITEM_TREASURE:
                {
                    itemName = DI18n.T("item." + name + ".name");
                    break;
                }

            case ItemType.ITEM_EQUIPMENT:
                {
                    // The name comes from the equipment's quality and slot, so two pieces with the
                    // same quality and slot get the same name.
                    var equip = GDSKit.equipment_list.GetInstance(name);
                    itemName = EquipmentProxy.GetEquipmentName(equip.equipment_quality, (EquipmentPostion)equip.equipment_part);
                    break;
                }

            case ItemType.ITEM_EQUIPMENT_FRAGMENT:
                {
                    // The fragment row gives the corresponding equipment name, and that
                    // equipment's quality and slot then choose the fragment name.
                    var fragment = GDSKit.equipment_list_fragment.GetInstance(name);
                    var equip = GDSKit.equipment_list.GetInstance(fragment.equipment_fragment_corresponding_equipment_name);
                    itemName = EquipmentProxy.GetEquipmentFragmentName(equip.equipment_quality, (EquipmentPostion)equip.equipment_part);
                    break;
                }

            case ItemType.ITEM_GLORY:
                {
                    itemName = DI18n.T("common.honor");
                    break;
                }

            default:
                {
                    // itemName stays string.Empty, so callers get an empty name for this type.
                    DebugLogger.LogError("未处理过的新的道具类型" + type.ToString(), DebuggerType.Common);
                    break;
                }
        }

        return itemName;
    }
}

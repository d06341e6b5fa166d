/*
 * Turns shared chat payloads into NGUI rich text with clickable links, and acts on those links
 * when they are clicked. ShareToChat hands a share to the chat proxy for sending.
 * AnalyzeChatMessage reads a received message's proto and writes message.text. For every [url=N]
 * tag it emits, it appends one ShareInfo to message.shareInfos, so N is that link's index in the
 * list. ClickShare takes one of those entries and, by its type and by whether its id, equipment or
 * reward is filled in, moves the map, opens a dialog, requests a battle replay or opens the lucky
 * draw.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using proto_structs;

public class ChatShareUtils 
{
    /// <summary>
    /// Forwards the share to ChatProxy.SendMessage, which takes the arguments in a different order:
    /// bcb third, a null after shareInfo, then scb before fcb.
    /// </summary>
    public static void ShareToChat(ChatMsgType type,ChatShareInfo shareInfo, string message, ChatChannelType channel,Action<RpChatMessage> bcb = null,Action fcb = null,Action scb = null)
    {
        App.ProxyMgr.ChatProxy.SendMessage(channel, message, bcb, type, shareInfo, null, scb, fcb);
    }

    /// <summary>
    /// Fills message.text and message.shareInfos from message.proto. Each branch emits a link tag
    /// and adds the matching ShareInfo in the same order, because a [url=N] tag is resolved by
    /// index into shareInfos: the first link is url=0 and the second is url=1. A message type with
    /// no branch gets only the coordinate scan of the typed text at the end.
    /// </summary>
    public static void AnalyzeChatMessage(ChatMessageTrans message)
    {
        // Only localized shares are handled here; a non-i18n SHARE_GENERAL leaves the text
        // unchanged before the trailing text scan.
        if (message.proto.msgType == ChatMsgType.SHARE_GENERAL)//发送武将/好友支援/武将碎片
        {
            if (message.proto.messageInfo.useI18n)
            {
                string generalID = string.Empty;
                Dictionary<string, object> args = new Dictionary<string, object>();
                var pairs = message.proto.messageInfo.messageI18nInfo.replaces;
                for (int i = 0; i < pairs.Count; i++)
                {
                    var pair = pairs[i];
                    if (pair.key == "player_name")
                    {
                        // The sender name is escaped so that NGUI markup typed into a name is
                        // shown literally rather than parsed.
                        args.Add(pair.key, "[3688C0FF]" + NGUIText.EscapeSymbols(pair.value) + "[-]");
                    }
                    else if (pair.key == "general_name")
                    {
                        generalID = pair.value;
                        // The general id is lowercased to build the name key, so an id of ABC
                        // looks up general.abc.name. Replace keys other than player_name and
                        // general_name are dropped from args.
                        args.Add(pair.key, "[u][FA7800FF][url=0]" + DI18n.T("general." + generalID.ToLower() + ".name") + "[/url][-][/u]");
                    }
                }
                message.text = "[FFF8CAFF]" + DI18n.T(message.proto.messageInfo.messageI18nInfo.key, args) + "[-]";
                // Without a general_name pair, no links or share entries are added and the text
                // stays plain.
                if (!string.IsNullOrEmpty(generalID))
                {
                    ShareInfo info = new ShareInfo();
                    info.sharePlayerId = message.proto.senderPlayerInfo.playerId;
                    info.type = ChatMsgType.SHARE_GENERAL;
                    info.id = generalID;
                    message.shareInfos.Add(info);

                    // This second link, url=1, points at info2 below, which has no id. ClickShare
                    // treats a SHARE_GENERAL entry with an empty id as a request to open the lucky
                    // draw.
                    message.text += "[u][url=1]" + DI18n.T("dialog.turntable.notification3") + "[/url][-][/u]";

                    ShareInfo info2 = new ShareInfo();
                    info2.sharePlayerId = message.proto.senderPlayerInfo.playerId;
                    info2.type = ChatMsgType.SHARE_GENERAL;
                    message.shareInfos.Add(info2);
                }
            }
        }
        else if (message.proto.msgType == ChatMsgType.SHARE_BATTLEREPORT)//战报
        {
            // The whole link text is the escaped share description; ClickShare later requests the
            // report content by shareId.
            message.text = "[u][00FF00FF][url=0]" + NGUIText.EscapeSymbols(message.proto.messageInfo.shareInfo.shareDesc) + "[/url][-][/u]";
                        
            ShareInfo info = new ShareInfo();
            info.sharePlayerId = message.proto.senderPlayerInfo.playerId;
            info.type = ChatMsgType.SHARE_BATTLEREPORT;
            info.id = message.proto.messageInfo.shareInfo.shareId;
            message.shareInfos.Add(info);
        }
        else if (message.proto.msgType == ChatMsgType.SHARE_COORD)//坐标
        {
            // shareId carries a coordinate packed as x*10000+y, so 1230456 splits into (123,456).
            // Convert.ToInt32 throws on an id that is not an integer.
            int val = Convert.ToInt32(message.proto.messageInfo.shareInfo.shareId);
            // Unlike the other share branches, this one appends to the existing text, and the
            // description follows the link as plain escaped text.
            message.text = message.text + "[u][00FF00FF][url=0](" + Mathf.FloorToInt(val / 10000f) + "," + Mathf.FloorToInt(val % 10000) + ")[/url][-][/u]";
            message.text = message.text + NGUIText.EscapeSymbols(message.proto.messageInfo.shareInfo.shareDesc);

            ShareInfo info = new ShareInfo();
            info.sharePlayerId = message.proto.senderPlayerInfo.playerId;
            info.type = ChatMsgType.SHARE_COORD;
            info.id = message.proto.messageInfo.shareInfo.shareId;
            message.shareInfos.Add(info);
        }
        else if (message.proto.msgType == ChatMsgType.SHARE_ARENAREPORT)//竞技场战报
        {
            message.text = "[u][00FF00FF][url=0]" + NGUIText.EscapeSymbols(message.proto.messageInfo.shareInfo.shareDesc) + "[/url][-][/u]";

            ShareInfo info = new ShareInfo();
            info.sharePlayerId = message.proto.senderPlayerInfo.playerId;
            info.type = ChatMsgType.SHARE_ARENAREPORT;
            info.id = message.proto.messageInfo.shareInfo.shareId;
            message.shareInfos.Add(info);
        }
        else if (message.proto.msgType == ChatMsgType.TEXT)
        {
            // Localized plain text passes every replace value through unescaped and unstyled; a
            // repeated key makes Dictionary.Add throw.
            if (message.proto.messageInfo.useI18n)
            {
                Dictionary<string, object> args = new Dictionary<string, object>();
                var pairs = message.proto.messageInfo.messageI18nInfo.replaces;
                for (int i = 0; i < pairs.Count; i++)
                {
                    var pair = pairs[i];
                    args.Add(pair.key, pair.value);
                }
                message.text = "[FFF8CAFF]" + DI18n.T(message.proto.messageInfo.messageI18nInfo.key, args) + "[-]";
            }
        }
        else if (message.proto.msgType == ChatMsgType.SHARE_WHEEL_BIG_REWARD) //幸运转盘大奖分享
        {
            if (message.proto.messageInfo.useI18n)
            {
                Dictionary<string, object> args = new Dictionary<string, object>();
                var pairs = message.proto.messageInfo.messageI18nInfo.replaces;
                for (int i = 0; i < pairs.Count; i++)
                {
                    var pair = pairs[i];
                    if (pair.key == "player_name")
                    {
                        // Only player_name is taken from the replaces; unlike the general branch,
                        // it is escaped but not given a colour tag.
                        args.Add(pair.key, NGUIText.EscapeSymbols(pair.value));
                    }
                }
                Reward reward = message.proto.messageInfo.shareInfo.rewardInfo;
                // gift_name is built locally from the reward as the item name, then " X", then the
                // count, so a count of 3 ends in " X3". A gift_name already present in the
                // replaces would make this Add throw.
                args.Add("gift_name", "[u][url=0]" + ItemUseFunc.GetItemName(reward.type, reward.name) + " X" + reward.num + "[/url][-][/u]");
    
                message.text = DI18n.T(message.proto.messageInfo.messageI18nInfo.key, args);

                ShareInfo info = new ShareInfo();
                info.sharePlayerId = message.proto.senderPlayerInfo.playerId;
                info.type = ChatMsgType.SHARE_WHEEL_BIG_REWARD;
                // The first entry carries the reward so that ClickShare can open its detail. info2
                // below has no reward, and ClickShare turns that case into the Lua lucky turntable
                // event.
                info.rewardInfo = reward;
                message.shareInfos.Add(info);

                message.text += "[u][url=1]" + DI18n.T("dialog.turntable.notification3") + "[/url][-][/u]";

                ShareInfo info2 = new ShareInfo();
                info2.sharePlayerId = message.proto.senderPlayerInfo.playerId;
                info2.type = ChatMsgType.SHARE_WHEEL_BIG_REWARD;
                message.shareInfos.Add(info2);
            }

        }
        else if (message.proto.msgType == ChatMsgType.SHARE_EQUIPMENT) //装备分享
        {
            if (message.proto.messageInfo.useI18n)
            {
                // The cache data supplies the prefix and name keys. Without a prefix, the shown
                // name is the translated nameKey alone; otherwise it is prefix, a space, then
                // name.
                EquipmentCacheData data = App.ProxyMgr.EquipmentProxy.GenEquipmentCacheData(message.proto.messageInfo.shareInfo.equipmentInfo);
           
                Dictionary<string, object> args = new Dictionary<string, object>();
                var pairs = message.proto.messageInfo.messageI18nInfo.replaces;
                for (int i = 0; i < pairs.Count; i++)
                {
                    var pair = pairs[i];
                    if (pair.key == "player_name")
                    {
                        args.Add(pair.key, "[3688C0FF]" + NGUIText.EscapeSymbols(pair.value) + "[-]");
                    }
                }

                string str = string.Empty;
                if (string.IsNullOrEmpty(data.prefixKey))
                {
                    str = DI18n.T(data.nameKey);
                }
                else
                {
                    str = DI18n.T(data.prefixKey) + " " + DI18n.T(data.nameKey);
                }

                args.Add("equipment", "[u][FA7800FF][url=0]" + str + "[/url][-][/u]");

                message.text = "[FFF8CAFF]" + DI18n.T(message.proto.messageInfo.messageI18nInfo.key, args) + "[-]";

                ShareInfo info = new ShareInfo();
                info.sharePlayerId = message.proto.senderPlayerInfo.playerId;
                info.type = ChatMsgType.SHARE_EQUIPMENT;
                info.equipment = message.proto.messageInfo.shareInfo.equipmentInfo;
                message.shareInfos.Add(info);

                // As with generals, url=1 maps to an entry without equipment, which ClickShare
                // routes to the lucky draw.
                message.text += "[u][url=1]" + DI18n.T("dialog.turntable.notification3") + "[/url][-][/u]";

                ShareInfo info2 = new ShareInfo();
                info2.sharePlayerId = message.proto.senderPlayerInfo.playerId;
                info2.type = ChatMsgType.SHARE_EQUIPMENT;
                message.shareInfos.Add(info2);
            }
            else
            {
                EquipmentCacheData data = App.ProxyMgr.EquipmentProxy.GenEquipmentCacheData(message.proto.messageInfo.shareInfo.equipmentInfo);
                string str = string.Empty;
                if (string.IsNullOrEmpty(data.prefixKey))
                {
                    str = DI18n.T(data.nameKey);
                }
                else
                {
                    str = DI18n.T(data.prefixKey) + " " + DI18n.T(data.nameKey);
                }

                // The non-localized form appends to the text already set and colours the link by
                // the equipment's quality instead of a fixed colour.
                message.text = message.text + "[u]" + Utils.GetQualityColorString(message.proto.messageInfo.shareInfo.equipmentInfo.quality) + "[url=0]" + str + "[/url][-][/u]";

                ShareInfo info = new ShareInfo();
                info.sharePlayerId = message.proto.senderPlayerInfo.playerId;
                info.type = ChatMsgType.SHARE_EQUIPMENT;
                info.equipment = message.proto.messageInfo.shareInfo.equipmentInfo;
                message.shareInfos.Add(info);
            }
        }

        // Whichever message type was handled, the transHelper text is escaped, scanned for
        // coordinates and appended after a space. Its links get url indices after every entry
        // added above.
        string textString = message.transHelper.Text;
        if (!string.IsNullOrEmpty(textString))
        {
            textString = NGUIText.EscapeSymbols(textString);
            //把全角替换为半角，正则匹配用来匹配坐标
            string pattern = "(（)";
            string str = "(";
            textString = Regex.Replace(textString, pattern, str);    // 执行替换操作。

            pattern = "(）)";
            str = ")";
            textString = Regex.Replace(textString, pattern, str);    // 执行替换操作。

            //坐标格式：(x,y)
            pattern = @"\({1}\d+\W{1}\d+\){1}";
            MatchCollection mc = Regex.Matches(textString, pattern);
            if (mc.Count != 0)
            {
                // Matches word-bounded runs of one to four digits. In a match like (12345,6) the
                // five-digit run is not found, so fewer than two numbers come back.
                Regex numreg = new Regex(@"\b\d{1,4}\b");  // 只匹配数字。
                foreach (Match ma in mc)
                {
                    MatchCollection mc2 = numreg.Matches(ma.Value);
                    // A match that fails either the count check or the range check ends the whole
                    // loop, so it and any later matches in the message stay plain text.
                    if (mc2.Count != 2)
                    {
                        break;
                    }
                    int x = Convert.ToInt32(mc2[0].Value);
                    int y = Convert.ToInt32(mc2[1].Value);
                    if (x < 0 || y < 0 || x > 511 || y > 511)
                    {
                        break;
                    }

                    ShareInfo info = new ShareInfo();
                    info.sharePlayerId = message.proto.senderPlayerInfo.playerId;
                    info.type = ChatMsgType.SHARE_COORD;
                    // Packs the pair the same way SHARE_COORD ids are read: (12,345) becomes
                    // 12*10000+345 = 120345.
                    info.id = (x * 10000 + y).ToString();
                    message.shareInfos.Add(info);

                    // The link index is the position of the entry just added; with two entries
                    // already present, it is url=2. Replace swaps every occurrence of the matched
                    // text.
                    str = "[u][00FF00FF][url=" + (message.shareInfos.Count - 1) + "]" + ma.Value + "[/url][-][/u]";
                    textString = textString.Replace(ma.Value, str);
                }
            }
            message.text += ' ' + textString;
        }
    }

    /// <summary>
    /// Acts on one ShareInfo built by AnalyzeChatMessage. The branch is chosen by type, then by
    /// whether the entry carries an id, equipment or reward, since the url=1 entries leave those
    /// empty.
    /// </summary>
    public static void ClickShare(ShareInfo info)
    {
        if (info.type == ChatMsgType.SHARE_COORD)
        {
            int val = Convert.ToInt32(info.id);
            // Unpacks x*10000+y with integer division, so id 120345 gives Coord(12,345).
            Coord co = new Coord(Mathf.FloorToInt(val / 10000), Mathf.FloorToInt(val % 10000));

            if (App.SceneMgr.IsInMapScene)
            {
                // At Lod1 the view first switches to Lod0 around the tile, and the highlight waits
                // for that switch's callback.
                if (MapView.Current.State == MapView.LodState.Lod1)
                {
                    MapView.Current.SwithToLod0ByCoord(co, () =>
                    {
                        MapView.Current.ShowHighLight(co);
                    });
                }
                else
                {
                    MapView.Current.MoveTo(co);
                    MapView.Current.ShowHighLight(co);
                }
            }
            else
            {
                // Outside the map, the scene is entered with FocusOnTile, and the highlight runs
                // in the last callback passed to SwitchToMapScene.
                GameUtils.SwitchToMapScene(
                new SceneMap.EnterArg() { action = SceneMap.EnterArg.Action.FocusOnTile, coord = co },
                null,
                () =>
                {
                    MapView.Current.ShowHighLight(co);
                });
            }

            App.EventMgr.Post(EventId.ChatFullMenuClose);
        }
        else if (info.type == ChatMsgType.SHARE_GENERAL)
        {
            if (!string.IsNullOrEmpty(info.id))
            {
                App.GUIMgr.OpenDialog(GUIDialogId.GeneralDetail, GeneralProxy.CreateOriginalGeneral(info.id));
            }
            else
            {
                if (GameUtils.CheckLuckyDrawUnlockWithToaster())
                {
                    App.EventMgr.Post(EventId.ChatFullMenuClose);
                    GameUtils.ShowLuckDraw();
                }
            }
        }
        else if (info.type == ChatMsgType.SHARE_BATTLEREPORT)
        {
            RqGetReportContent rq = RequestVO.Create<RqGetReportContent>();
            rq.reportNotificationId = string.Empty;
            rq.reportId = info.id;
            rq.isShare = true;
            // The proxy is reset and given the sharer's id before the request is sent.
            App.ProxyMgr.BattleShareProxy.Reset();
            BattleShareInfo info2 = new BattleShareInfo();
            info2.sharePlayerId = info.sharePlayerId;
            App.ProxyMgr.BattleShareProxy.battleShareInfo = info2;
            App.SocketMgr.SendProto(common.RequestId.H_GET_REPORT_CONTENT, rq.rqData.seqNum, rq, true);
        }
        else if (info.type == ChatMsgType.SHARE_ARENAREPORT)
        {
            RqArenaBattleInfo rq = RequestVO.Create<RqArenaBattleInfo>();
            rq.id = info.id;
            // Here the share state is set only once the request succeeds, and the replay uses
            // ArenaProxy.arenaFightInfo as it stands at that point.
            SocketMgr.SuccessCallback onSuccess = () =>
            {
                App.ProxyMgr.BattleShareProxy.Reset();
                BattleShareInfo info2 = new BattleShareInfo();
                info2.sharePlayerId = info.sharePlayerId;
                App.ProxyMgr.BattleShareProxy.battleShareInfo = info2;
                GameUtils.PlaybackArenaBattle(App.ProxyMgr.ArenaProxy.arenaFightInfo, true);
            };
            App.SocketMgr.SendProto(common.RequestId.H_GET_ARENA_BATTLE_INFO, rq.rqData.seqNum, rq, true, onSuccess, null);
        }
        else if (info.type == ChatMsgType.SHARE_EQUIPMENT)
        {
            if (info.equipment != null)
            {
                App.GUIMgr.OpenDialog(GUIDialogId.EquipmentShareShow, info.equipment);
            }
            else
            {
                if (GameUtils.CheckLuckyDrawUnlockWithToaster())
                {
                    App.EventMgr.Post(EventId.ChatFullMenuClose);
                    GameUtils.ShowLuckDraw();
                } 
            }
        }
        else if (info.type == ChatMsgType.SHARE_WHEEL_BIG_REWARD)
        {
            if (info.rewardInfo != null)
            {
                DropItemVO dropItemVo = DropItemVO.CreatDropItemVO(info.rewardInfo, DropItemVO.DropStyle.NoCount, true, false);
                if (dropItemVo.mDropType == DropItemVO.DropType.GENERAL && !string.IsNullOrEmpty(dropItemVo.mGeneralInfo.name))
                {
                    // If the general dialog is already open, it is closed and reopened with the
                    // new general, waiting only for the animation lock.
                    GUIMgr.GUIDialogItem guiDialogItem = App.GUIMgr.GetDialog(GUIDialogId.GeneralDetail);
                    if (guiDialogItem == null)
                    {
                        App.GUIMgr.OpenDialog(GUIDialogId.GeneralDetail, GeneralProxy.CreateOriginalGeneral(dropItemVo.mGeneralInfo.name));
                    }
                    else
                    {
                        App.GUIMgr.CloseDialog(GUIDialogId.GeneralDetail);
                        App.GUIMgr.OpenDialog(GUIDialogId.GeneralDetail, GeneralProxy.CreateOriginalGeneral(dropItemVo.mGeneralInfo.name), null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
                    }
                }
                else if ((dropItemVo.mDropType == DropItemVO.DropType.FRAGMENT && !string.IsNullOrEmpty(dropItemVo.mGeneralInfo.name))
                    || (dropItemVo.mDropType == DropItemVO.DropType.ITEM && !string.IsNullOrEmpty(dropItemVo.mItemInfo.itemName))
                    || dropItemVo.mDropType == DropItemVO.DropType.EQUIPMENT
                    || dropItemVo.mDropType == DropItemVO.DropType.EQUIPMENT_FRAGMENT)
                {
                    // Fragments and items need a non-empty name. Other drop types, or a general
                    // without a name, open nothing.
                    App.GUIMgr.OpenDialog(GUIDialogId.ItemInfo, dropItemVo);
                }
            }
            else
            {
                // An entry without a reward is the url=1 link; it hands off to Lua to open the
                // turntable and closes the full chat menu.
                App.EventMgr.PostLuaEvent("gotoLuckyTurnTable");
                App.EventMgr.Post(EventId.ChatFullMenuClose);
            }
        }
    }
}

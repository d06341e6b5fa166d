/*
 * Builds NGUI-coloured strings for chat lines: a one-line summary with channel, alliance tag,
 * sender and content; a coloured sender name; and the colour tag for a channel. Messages from the
 * local player take the SELF colour in place of their channel's.
 */
using UnityEngine;
using proto_structs;
using System.Text;
using System;

public class ChatUtil{

	public static UILabel simpleMsgLable;
	public static UILabel chatLable;
	public static UILabel systemLable;

	public static bool IsSystem(RpChatMessage proto)
	{
        return  proto.isSystem || proto.chatChannelType == ChatChannelType.CH_SYSTEM;
	}
	
	public static bool IsMine(RpChatMessage proto)
	{
        // System messages never count as the player's own, even if their sender id matches.
        return !proto.isSystem && proto.senderPlayerInfo.playerId == App.ProxyMgr.PlayerProxy.playerId;
	}

    public static string GetSimpleMsg(ChatMessageTrans msg)
    {
        StringBuilder builder = new StringBuilder();
        if (IsMine(msg.proto))
        {
            builder.Append(GetColor("SELF"));
        }
        else
        {
            builder.Append(GetColor(msg.proto.chatChannelType.ToString()));
        }
        // The channel label key comes from the lowercased enum name, so CH_REALM gives
        // chat.channel.ch_realm.
        builder.Append(DI18n.T("chat.channel." + msg.proto.chatChannelType.ToString().ToLower()));

        if (msg.proto.chatChannelType != ChatChannelType.CH_SYSTEM && !string.IsNullOrEmpty(msg.proto.senderPlayerInfo.allianceTag))
        {
            // [[] puts a literal opening bracket in NGUI text, so the tag shows as [TAG]; the
            // closing bracket needs no escape.
            builder.Append("[[]");
            builder.Append(NGUIText.EscapeSymbols(msg.proto.senderPlayerInfo.allianceTag));
            builder.Append("]");
        }
        if (msg.proto.chatChannelType != ChatChannelType.CH_SYSTEM)
        {
            builder.Append(NGUIText.EscapeSymbols(msg.proto.senderPlayerInfo.playerName)).Append(":");
        }
        /****************面板记录玩家姓名以后跟的聊天内容****************/
        if (msg.proto.chatChannelType != ChatChannelType.CH_SYSTEM && !IsMine(msg.proto))
        {
            builder.Append("[FFF8CA]");
        }
        // Voice messages show a localized voice label in brackets. The first part of chatMessage
        // is appended only when it splits on '|' into exactly two parts.
        if (msg.proto.msgType == ChatMsgType.VOICE)
        {
            string[] messageArr = msg.proto.messageInfo.chatMessage.Split('|');
            builder.Append("[");
            builder.Append(DI18n.T("dialog.voice.chat_text") + " ");
            if (messageArr.Length == 2)
            {
                builder.Append(NGUIText.EscapeSymbols(messageArr[0]));
                builder.Append("\"");
            }
            builder.Append("]");
        }
        else
        {
            builder.Append(msg.Text);
        }
		return builder.ToString();
	}
    public static string GetColoredName(ChatMessageTrans msg)
    {
        StringBuilder builder = new StringBuilder();
        if (IsMine(msg.proto))
        {
            builder.Append(GetColor("SELF"));
        }
        else
        {
            builder.Append(GetColor(msg.proto.chatChannelType.ToString()));
        }
        if (!string.IsNullOrEmpty(msg.proto.senderPlayerInfo.allianceTag))
        {
            builder.Append("[[]");
            builder.Append(NGUIText.EscapeSymbols(msg.proto.senderPlayerInfo.allianceTag));
            builder.Append("]");
        }
        builder.Append(NGUIText.EscapeSymbols(msg.proto.senderPlayerInfo.playerName));

        return builder.ToString();
    }

    /// <summary>
    /// Keys are ChatChannelType names plus SELF and FULL_WORDS. Any other key returns an empty
    /// string, which leaves the label's default colour.
    /// </summary>
    public static string GetColor(string key)
    {
        switch (key)
        {
            case "CH_SYSTEM":
                return "[F91700]";
            case "CH_REALM":
                return "[2C7FC5]";
            case "CH_CAMP":
                return "[C65B2E]";
            case "CH_ALLIANCE":
                return "[29B844]";
            case "SELF":
                return "[C6B036]";
            case "FULL_WORDS":
                return "[F91700]";
            default:
                return string.Empty;
        }

    }
}

/*
 * Data for one item shared in a chat message, typed by ChatMsgType.
 */
using UnityEngine;
using proto_structs;

public class ShareInfo
{
    public ChatMsgType type;
    public string id;
    public Equipment equipment;
    public Reward rewardInfo;

    public string sharePlayerId = string.Empty;
}

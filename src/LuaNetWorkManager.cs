using System;
using SLua;
using common;

/// <summary>
/// What Lua uses to send requests it has serialized itself (bound by Lua_LuaNetWorkManager).
/// </summary>
public class LuaNetWorkManager
{
    public static void SendProto(int requestId, uint seqNum, ByteArray data, bool showMask,
        SocketMgr.SuccessCallback successCallback, SocketMgr.FailCallbak failCallback)
    {
        App.SocketMgr.LuaSendProto((RequestId)requestId, seqNum, data, showMask, successCallback, failCallback);
    }

    /// <summary>
    /// A fresh sequence number for a request Lua builds, from the same counter as RequestVO.
    /// </summary>
    public static uint GetRequestVOSeqNum()
    {
        return RequestVO.NextSeqNum();
    }
}

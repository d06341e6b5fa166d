using System;

namespace NetKit
{
    /// <summary>
    /// One request waiting in SocketConnection.pb_send_: either a C# proto object or, when it comes
    /// from Lua, bytes Lua has already serialized.
    /// </summary>
    public class PBMsg
    {
        public short handle_id_;
        public object obj_;
        public SLua.ByteArray byteArray;
        public bool comeFromLua;
    }
}

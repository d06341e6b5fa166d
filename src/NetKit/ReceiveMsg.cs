using System;

namespace NetKit
{
    /// <summary>
    /// One received frame queued for routing; resolvedObj is set when the frame was already
    /// deserialized on arrival (RC and ERROR).
    /// </summary>
    public class ReceiveMsg
    {
        public SocketData data;
        public object resolvedObj;
    }
}

/*
 * Lifecycle of a SocketConnection; Closed follows connect failure, loss or Close.
 */
using System;

namespace NetKit
{
    public enum SocketConnectionState
    {
        UnInit,
        Connecting,
        Connected,
        Closed,
    }
}

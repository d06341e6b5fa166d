using System;

/// <summary>
/// Why a connection ended; travels as Item1 of the Tupple posted with EventId.ConnectionLost.
/// </summary>
public enum SocketReason
{
    Null,
}

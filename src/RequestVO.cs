using System;
using System.Reflection;
using System.Threading;
using proto_structs;

/// <summary>
/// Builds outgoing requests. Every request carries an RqData header whose seqNum is unique for the
/// run of the program, so SocketMgr can match the RC or ERROR to its callbacks.
/// </summary>
public static class RequestVO
{
    private static int lastSeqNum;

    /// <summary>
    /// The next sequence number, starting at 1.
    /// </summary>
    public static uint NextSeqNum()
    {
        return (uint)Interlocked.Increment(ref lastSeqNum);
    }

    /// <summary>
    /// A bare header, sent as is by requests that have no fields of their own.
    /// </summary>
    public static RqData CreateEmpty()
    {
        RqData rqData = new RqData();
        rqData.seqNum = NextSeqNum();
        return rqData;
    }

    /// <summary>
    /// A new request of type T with its RqData header (rqData, in one message rpData) filled in.
    /// </summary>
    public static T Create<T>() where T : new()
    {
        T rq = new T();
        foreach (PropertyInfo header in typeof(T).GetProperties())
        {
            if (header.PropertyType == typeof(RqData) && header.CanWrite)
            {
                header.SetValue(rq, CreateEmpty(), null);
                return rq;
            }
        }
        throw new ArgumentException(typeof(T).Name + " has no RqData header");
    }
}

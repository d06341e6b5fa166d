/*
 * Owns one TCP connection and moves data between the main thread and worker threads. Connect
 * starts a connect thread that, on success, stores the client and stream, switches to Connected
 * and starts a send and a receive thread, both looping only while Connected. Requests go from
 * pb_send_ to the main thread to be serialized and framed, then into a private frame queue the
 * send thread writes out; received batches wait for RecvSocketDataList. Any failure, end of stream
 * or Close sets Closed and closes the socket, and ConnectionLost fires at most once per instance.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

namespace NetKit
{
    /// <summary>
    /// The TCP connection SocketMgr drives. Connecting, sending and receiving run on their own
    /// threads; the three events are raised on those threads. Queued requests are serialized on
    /// the main thread, go out in the format of BytesWrapper.Wrap and come in as BytesWrapper
    /// batches.
    /// </summary>
    public class SocketConnection
    {
        public event EventHandler ConnectionSuccess;
        public event EventHandler ConnectionFailed;
        public event EventHandler ConnectionLost;

        /// <summary>
        /// Requests waiting to be sent; whoever touches it locks on the queue itself.
        /// </summary>
        public Queue<PBMsg> pb_send_ = new Queue<PBMsg>();

        private Queue<byte[]> sendFrames = new Queue<byte[]>();
        private Queue<List<SocketData>> recvLists = new Queue<List<SocketData>>();
        private RecvBuffer recvBuffer = new RecvBuffer();
        private TcpClient client;
        private NetworkStream stream;
        private Thread sendThread;
        private Thread recvThread;
        /// <summary>
        /// Volatile because the connect, send, receive and main threads all read it; every loop and
        /// guard here tests it without a lock.
        /// </summary>
        private volatile SocketConnectionState state = SocketConnectionState.UnInit;
        /// <summary>
        /// Set to 1 by RaiseLost through Interlocked.Exchange and never reset, so ConnectionLost
        /// fires at most once for this object.
        /// </summary>
        private int lostRaised;

        public SocketConnectionState State
        {
            get { return state; }
        }

        public void Connect(string ip, int port)
        {
            // Set before the thread starts so that a Close in the meantime is noticed:
            // ConnectThread checks for Connecting after both failure and success.
            state = SocketConnectionState.Connecting;
            Thread connectThread = new Thread(() => ConnectThread(ip, port));
            connectThread.IsBackground = true;
            connectThread.Name = "SocketConnect";
            connectThread.Start();
        }

        private void ConnectThread(string ip, int port)
        {
            TcpClient tcp = null;
            try
            {
                tcp = new TcpClient();
                tcp.NoDelay = true;
                tcp.Connect(ip, port);
            }
            catch (Exception e)
            {
                if (tcp != null)
                {
                    tcp.Close();
                }
                DebugLogger.LogError("connect " + ip + ":" + port + " failed: " + e.Message, DebuggerType.Socket);
                // A failure after Close has moved the state on is only logged; ConnectionFailed is
                // raised only while still Connecting.
                if (state == SocketConnectionState.Connecting)
                {
                    state = SocketConnectionState.Closed;
                    if (ConnectionFailed != null)
                    {
                        ConnectionFailed(this, EventArgs.Empty);
                    }
                }
                return;
            }

            // tcp.Connect blocks, so Close may have run meanwhile; the new socket is then dropped
            // without starting threads or raising events.
            if (state != SocketConnectionState.Connecting)
            {
                // Closed while connecting.
                tcp.Close();
                return;
            }
            client = tcp;
            stream = tcp.GetStream();
            // Client and stream are set before Connected so the threads started next, and a later
            // CloseSocket, find them.
            state = SocketConnectionState.Connected;

            sendThread = new Thread(SendThread);
            sendThread.IsBackground = true;
            sendThread.Name = "SocketSend";
            recvThread = new Thread(RecvThread);
            recvThread.IsBackground = true;
            recvThread.Name = "SocketRecv";
            sendThread.Start();
            recvThread.Start();

            if (ConnectionSuccess != null)
            {
                ConnectionSuccess(this, EventArgs.Empty);
            }
        }

        private void SendThread()
        {
            try
            {
                while (state == SocketConnectionState.Connected)
                {
                    PBMsg msg = null;
                    lock (pb_send_)
                    {
                        if (pb_send_.Count > 0)
                        {
                            msg = pb_send_.Dequeue();
                        }
                    }
                    if (msg != null)
                    {
                        // Serializing posts EventId.SocketRequest, so it runs on the main thread,
                        // in the order the requests were queued.
                        App.TaskMgr.AddMainThreadTasks(() => QueueFrame(msg));
                        // Going straight back hands off every waiting request before the next
                        // frame is written.
                        continue;
                    }

                    byte[] frame = null;
                    lock (sendFrames)
                    {
                        if (sendFrames.Count > 0)
                        {
                            frame = sendFrames.Dequeue();
                        }
                        else
                        {
                            // With nothing to write, waits up to 20 ms or until QueueFrame or
                            // CloseSocket pulses, then rechecks both queues and the state; new
                            // pb_send_ entries are noticed only through this timeout.
                            Monitor.Wait(sendFrames, 20);
                        }
                    }
                    if (frame != null)
                    {
                        // Written outside the lock so QueueFrame can keep queuing during a
                        // blocking write; a write error ends the loop through OnLost.
                        stream.Write(frame, 0, frame.Length);
                    }
                }
            }
            catch (Exception e)
            {
                OnLost(e);
            }
        }

        private void QueueFrame(PBMsg msg)
        {
            // Runs later on the main thread, so the connection may have closed since the request
            // was dequeued; such requests are discarded.
            if (state != SocketConnectionState.Connected)
            {
                return;
            }
            SocketData data = SocketMgr.ConvertToSocketData(msg);
            if (data.data == null)
            {
                return;
            }
            byte[] frame = BytesWrapper.Wrap(data);
            lock (sendFrames)
            {
                sendFrames.Enqueue(frame);
                // Wakes the send thread from its timed wait so the frame goes out at once.
                Monitor.Pulse(sendFrames);
            }
        }

        private void RecvThread()
        {
            byte[] readBuf = new byte[64 * 1024];
            try
            {
                while (state == SocketConnectionState.Connected)
                {
                    int n = stream.Read(readBuf, 0, readBuf.Length);
                    // A read of zero means the peer closed the stream; it is handled like an
                    // error.
                    if (n <= 0)
                    {
                        OnLost(null);
                        return;
                    }
                    recvBuffer.Write(readBuf, n);
                    while (true)
                    {
                        // Called until it returns null, so every list it can return is queued
                        // before the next blocking Read.
                        List<SocketData> list = recvBuffer.ReadList();
                        if (list == null)
                        {
                            break;
                        }
                        lock (recvLists)
                        {
                            recvLists.Enqueue(list);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                OnLost(e);
            }
        }

        /// <summary>
        /// The next received batch, or null when none is ready.
        /// </summary>
        public List<SocketData> RecvSocketDataList()
        {
            lock (recvLists)
            {
                if (recvLists.Count == 0)
                {
                    return null;
                }
                return recvLists.Dequeue();
            }
        }

        /// <summary>
        /// Ends the connection. An open connection reports ConnectionLost, as a dropped one does.
        /// </summary>
        public void Close()
        {
            SocketConnectionState old = state;
            // Closed is set first so the worker loops stop and a pending connect or a late OnLost
            // sees a non-Connected state.
            state = SocketConnectionState.Closed;
            CloseSocket();
            // Only a Connected connection reports loss; closing while Connecting or UnInit raises
            // nothing.
            if (old == SocketConnectionState.Connected)
            {
                RaiseLost();
            }
        }

        private void OnLost(Exception e)
        {
            // Errors arriving after the state left Connected are ignored; two threads passing this
            // check together are still reduced to one event by RaiseLost.
            if (state != SocketConnectionState.Connected)
            {
                return;
            }
            if (e != null)
            {
                DebugLogger.LogError("socket lost: " + e.Message, DebuggerType.Socket);
            }
            state = SocketConnectionState.Closed;
            CloseSocket();
            RaiseLost();
        }

        private void RaiseLost()
        {
            // Exchange returns the old value, so only the first call, from OnLost or Close on any
            // thread, raises the event.
            if (Interlocked.Exchange(ref lostRaised, 1) == 0 && ConnectionLost != null)
            {
                ConnectionLost(this, EventArgs.Empty);
            }
        }

        private void CloseSocket()
        {
            lock (sendFrames)
            {
                // Wakes a waiting send thread so it re-tests the state and exits without waiting
                // out its timeout.
                Monitor.PulseAll(sendFrames);
            }
            try
            {
                if (client != null)
                {
                    client.Close();
                }
            }
            catch (Exception)
            {
            }
            recvBuffer.Clear();
        }
    }
}

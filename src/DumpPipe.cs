using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Named outputs for log text. A FILE_SYSTEM pipe is named by its file path and appends to that
/// file; REMOTE and SCREEN pipes keep the latest messages in memory for sending and showing.
/// Dumps to a pipe that is not connected are dropped. Any thread may dump.
/// </summary>
public class DumpPipe
{
    public enum PipeType
    {
        FILE_SYSTEM,
        REMOTE,
        SCREEN,
    }

    private const int MAX_KEPT_MESSAGES = 100;

    private class Pipe
    {
        public PipeType type;
        public string name;
        public Queue<string> kept = new Queue<string>();
    }

    private readonly object _lock = new object();
    private Dictionary<string, Pipe> _pipes = new Dictionary<string, Pipe>();

    public void ConnectToPipe(PipeType type, string name)
    {
        lock (_lock)
        {
            Pipe pipe = new Pipe();
            pipe.type = type;
            pipe.name = name;
            _pipes[name] = pipe;
        }
    }

    public void ClosePipe(string name)
    {
        if (name == null)
        {
            return;
        }
        lock (_lock)
        {
            _pipes.Remove(name);
        }
    }

    public void Dump(string msg, string pipeName)
    {
        if (pipeName == null)
        {
            return;
        }
        lock (_lock)
        {
            Pipe pipe;
            if (_pipes.TryGetValue(pipeName, out pipe))
            {
                Write(pipe, msg);
            }
        }
    }

    public void DumpBatch(string msg, string[] pipeNames)
    {
        foreach (string name in pipeNames)
        {
            Dump(msg, name);
        }
    }

    private void Write(Pipe pipe, string msg)
    {
        if (pipe.type == PipeType.FILE_SYSTEM)
        {
            try
            {
                File.AppendAllText(pipe.name, msg, Encoding.UTF8);
            }
            catch (Exception)
            {
                // Logging must not fail the caller: a file that cannot be written loses the text.
            }
            return;
        }

        pipe.kept.Enqueue(msg);
        while (pipe.kept.Count > MAX_KEPT_MESSAGES)
        {
            pipe.kept.Dequeue();
        }
    }
}

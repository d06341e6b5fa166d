/*
 * Abstract base for one HTTP download that runs as a Task. Derived types supply the progress, the
 * byte count, the state, the content bytes, stopping and disposal; the base class only stores the
 * URL and an error string.
 */
using System;
using Network;
using UnityEngine;

public abstract class HttpDownloadTask : Task, IDisposable
{
    public enum DownloadStatus
    {
        Error,
        NotStart,
        Downloading,
        Cancelled,
        Done,
    };

    public abstract float Progress { get; }
    public abstract UInt64 BytesDownloaded { get; }

    protected string url = string.Empty;
    protected string error = string.Empty;

    public HttpDownloadTask(string url)
    {
        this.url = url;
    }

    public abstract void Stop();

    public virtual string Url
    {
        get { return url; }
    }

    public virtual string Error
    {
        get { return error; }
    }

    public abstract DownloadStatus State { get; }

    public abstract byte[] GetContent();

    public abstract void Dispose();
}

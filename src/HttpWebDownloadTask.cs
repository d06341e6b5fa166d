/*
 * A GET runs on a background thread that writes the shared fields (state, content,
 * bytesDownloaded, contentLength) while Exec's coroutine checks a captured flag once per frame.
 * The other thread reads them through the volatile fields and Interlocked calls. Stop sets a flag
 * that is checked between chunk reads and cancels the token the header request waits on, so the
 * download ends as Cancelled instead of Done or Error.
 */
using System;
using System.Collections;
using System.IO;
using System.Net.Http;
using System.Threading;

/// <summary>
/// Downloads one URL with an HTTP GET as a Task. The transfer runs on a worker thread while Exec
/// yields each frame; Progress and BytesDownloaded follow it, and when Exec ends State is Done,
/// Error (with Error set) or Cancelled after Stop.
/// </summary>
public class HttpWebDownloadTask : HttpDownloadTask
{
    /// <summary>
    /// One client is shared by every instance of this class.
    /// </summary>
    private static readonly HttpClient client = new HttpClient();

    private volatile DownloadStatus state = DownloadStatus.NotStart;
    private long bytesDownloaded;
    /// <summary>
    /// -1 means the length is unknown.
    /// </summary>
    private long contentLength = -1;
    private byte[] content;
    private volatile bool stopRequested;
    private CancellationTokenSource cancel = new CancellationTokenSource();

    public HttpWebDownloadTask(string url)
        : base(url)
    {
    }

    public override float Progress
    {
        get
        {
            if (state == DownloadStatus.Done)
            {
                return 1f;
            }
            long total = Interlocked.Read(ref contentLength);
            // Example: 4096 of 16384 bytes gives 0.25. With no Content-Length, total is -1 and
            // Progress stays 0 until Done makes it 1.
            return total > 0 ? (float)Interlocked.Read(ref bytesDownloaded) / total : 0f;
        }
    }

    public override ulong BytesDownloaded
    {
        get { return (ulong)Interlocked.Read(ref bytesDownloaded); }
    }

    public override DownloadStatus State
    {
        get { return state; }
    }

    public override IEnumerator Exec()
    {
        state = DownloadStatus.Downloading;
        bool finished = false;
        Thread worker = new Thread(() =>
        {
            try
            {
                content = Download();
                // A stop can end the read loop early and still return the partial buffer, so the
                // flag decides the state, not the result.
                state = stopRequested ? DownloadStatus.Cancelled : DownloadStatus.Done;
            }
            catch (Exception e)
            {
                // A cancelled token surfaces as an exception from the waited task. With the flag
                // set, that counts as Cancelled, not Error.
                if (stopRequested)
                {
                    state = DownloadStatus.Cancelled;
                }
                else
                {
                    error = e.GetBaseException().Message;
                    state = DownloadStatus.Error;
                }
            }
            finally
            {
                finished = true;
            }
        });
        worker.IsBackground = true;
        worker.Start();

        while (!finished)
        {
            yield return null;
        }
    }

    private byte[] Download()
    {
        // ResponseHeadersRead returns once the headers arrive, so the body can be read and counted
        // chunk by chunk. The .Result call blocks only this worker thread.
        using (HttpResponseMessage response = client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, cancel.Token).Result)
        {
            response.EnsureSuccessStatusCode();
            long? length = response.Content.Headers.ContentLength;
            Interlocked.Exchange(ref contentLength, length.HasValue ? length.Value : -1);
            using (Stream stream = response.Content.ReadAsStreamAsync().Result)
            using (MemoryStream buffer = new MemoryStream())
            {
                byte[] chunk = new byte[16 * 1024];
                int n;
                // The flag is checked only between reads. A read that is already blocked goes on
                // until data arrives or the stream ends.
                while (!stopRequested && (n = stream.Read(chunk, 0, chunk.Length)) > 0)
                {
                    buffer.Write(chunk, 0, n);
                    Interlocked.Add(ref bytesDownloaded, n);
                }
                return buffer.ToArray();
            }
        }
    }

    public override void Stop()
    {
        stopRequested = true;
        cancel.Cancel();
    }

    public override byte[] GetContent()
    {
        // Partial bytes from a cancelled download are kept but never returned.
        return state == DownloadStatus.Done ? content : null;
    }

    public override void Dispose()
    {
        Stop();
        content = null;
    }
}

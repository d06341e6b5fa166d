/*
 * The form is URL-encoded once and passed to the base constructor. Exec runs the POST on a
 * background thread that writes only locals captured by the lambda, while the coroutine checks a
 * flag once per frame. State, error and the callback are set after the loop on the coroutine's
 * side, so the callback runs where Exec is driven, not on the worker.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;

/// <summary>
/// Posts a form (application/x-www-form-urlencoded) over HTTP as a Task. The request runs on a
/// worker thread while Exec yields each frame; when Exec ends, State is Succeeded or Failed (with
/// Error set), and on success the response body has been handed to the callback.
/// </summary>
public class HttpWebUploadFormTask : HttpUploadTask
{
    private static readonly HttpClient client = new HttpClient();

    private Action<byte[]> onResponse;
    private TaskState state = TaskState.NotStart;

    public HttpWebUploadFormTask(string url, Dictionary<string, string> form, Action<byte[]> onResponse = null)
        : base(url, EncodeForm(form))
    {
        this.onResponse = onResponse;
    }

    public TaskState State
    {
        get { return state; }
    }

    public override IEnumerator Exec()
    {
        state = TaskState.Running;
        // These locals are written by the worker and read only after finished is seen as true.
        byte[] response = null;
        string failure = null;
        bool finished = false;

        Thread worker = new Thread(() =>
        {
            try
            {
                response = Post();
            }
            catch (Exception e)
            {
                failure = e.GetBaseException().Message;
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

        // Any exception lands here as its innermost message, including a non-success status from
        // EnsureSuccessStatusCode.
        if (failure != null)
        {
            error = failure;
            state = TaskState.Failed;
            yield break;
        }

        state = TaskState.Succeeded;
        if (onResponse != null)
        {
            onResponse(response);
        }
    }

    private byte[] Post()
    {
        using (StringContent content = new StringContent(postDataStr, Encoding.UTF8, "application/x-www-form-urlencoded"))
        using (HttpResponseMessage response = client.PostAsync(url, content).Result)
        {
            response.EnsureSuccessStatusCode();
            return response.Content.ReadAsByteArrayAsync().Result;
        }
    }

    /// <summary>
    /// Example: {a: "x y", b: null} gives "a=x%20y&amp;b=". A null form gives an empty body. Pairs
    /// follow the dictionary's enumeration order.
    /// </summary>
    private static string EncodeForm(Dictionary<string, string> form)
    {
        StringBuilder builder = new StringBuilder();
        if (form != null)
        {
            foreach (KeyValuePair<string, string> pair in form)
            {
                if (builder.Length > 0)
                {
                    builder.Append('&');
                }
                builder.Append(Uri.EscapeDataString(pair.Key));
                builder.Append('=');
                builder.Append(Uri.EscapeDataString(pair.Value ?? string.Empty));
            }
        }
        return builder.ToString();
    }
}

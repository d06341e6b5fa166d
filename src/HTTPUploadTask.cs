/*
 * Describes an upload task as a target URL plus a string body to post, with an error string that
 * starts empty and a status enum; Dispose does nothing here and is virtual for derived types.
 */
using System;
using Network;

public class HttpUploadTask : Task, IDisposable
{
    public enum UploadStatus
    {
        Error,
        NotStart,
        Uploading,
        Done,
    };

    protected string postDataStr;
    protected string url = string.Empty;
    protected string error = string.Empty;

    public HttpUploadTask(string url, string postDataStr)
    {
        this.url = url;
        this.postDataStr = postDataStr;
    }

    public string Url
    {
        get { return url; }
    }

    public string Error
    {
        get { return error; }
    }

    public string PostDataStr
    {
        get { return postDataStr; }
    }

    public virtual void Dispose()
    {
    }
}

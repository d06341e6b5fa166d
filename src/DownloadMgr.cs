/*
 * Holds a single HttpDownloader, created in the constructor and exposed through a read-only
 * property.
 */
using Network;

public class DownloadMgr
{
    private HttpDownloader httpDownloader;

    public HttpDownloader HttpDownloader
    {
        get { return httpDownloader; }
    }

    public DownloadMgr()
    {
        httpDownloader = new HttpDownloader();
    }
}

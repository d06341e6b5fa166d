/// <summary>
/// Proxy的基类，由各系统继承实现
/// </summary>
public abstract class Proxy {

    protected bool isInited = false;

    protected Proxy()
    {
    }

    public abstract void DoInit();

    public abstract void DoDestroy();

    public void Init()
    {
        // DoInit runs only on the first call, and further calls log an error until Destroy clears
        // the flag.
        if (!isInited)
        {
            DoInit();
            isInited = true;
        }else
        {
            DebugLogger.LogError(this.GetType() + " Proxy inited mutiple times!",DebuggerType.Common );
        }
    }

    public void Destroy()
    {
        // Does nothing unless Init has run, so DoDestroy only follows a DoInit, and Init may be
        // called again afterwards.
        if (isInited)
        {
            DoDestroy();
            isInited = false;
        }
    }
}

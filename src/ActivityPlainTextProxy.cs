/*
 * Holds the server's custom text activity and exposes it under PlainText. A CUSTOM_ACTIVITY_INFO
 * response replaces the stored info, with title and content passed through DI18n.T. The activity
 * counts as open only while that info exists and the server time has not passed its endAt. Views
 * read the translated text through CustomInfo. There is no notify marker, start time or countdown.
 */
using proto_structs;
using System;

public class ActivityPlainTextProxy : Proxy, IActivityProxy
{
    private RpCustomActivityInfo customInfo;

    public ActivityPlainTextProxy()
    {
    }

    public override void DoInit()
    {
        ActivityDataManager.GetInstance().RegisterActivityProxy(ActivityType.PlainText, this);
        App.SocketMgr.AddListener(common.ResponseId.CUSTOM_ACTIVITY_INFO, new Action<object>(this.OnRecvCustomInfo));
    }

    public override void DoDestroy()
    {
        App.SocketMgr.RmListener(common.ResponseId.CUSTOM_ACTIVITY_INFO, new Action<object>(this.OnRecvCustomInfo));
    }

    public bool IsOpen()
    {
        return this.HasCustomInfo();
    }

    public bool HasNotify()
    {
        return false;
    }

    public ActivityData GetActivityData()
    {
        return new ActivityData(ActivityType.PlainText)
        {
            icon = "icon_activity_plaintext",
            name = !this.HasCustomInfo() ? string.Empty : this.CustomInfo.title,
            subViewID = GUIViewId.ActivityPlainTextView
        };
    }

    public ulong GetStartTime()
    {
        return 0;
    }

    public bool IsShowCountDown()
    {
        return false;
    }

    public int GetRemainingTime()
    {
        return 0;
    }

    public RpCustomActivityInfo CustomInfo
    {
        get
        {
            return this.customInfo;
        }
    }

    private void OnRecvCustomInfo(object param)
    {
        this.customInfo = param as RpCustomActivityInfo;
        // The received title and content are used as localisation keys, and the stored info keeps
        // the translated text in their place.
        this.customInfo.title = DI18n.T(this.customInfo.title);
        this.customInfo.content = DI18n.T(this.customInfo.content);
    }

    public bool HasCustomInfo()
    {
        // The bound is inclusive: with endAt 500 the activity is open at server time 500 and
        // closed at 501.
        return (this.customInfo != null) && (((long) App.ProxyMgr.ApplicationProxy.CurrentServerTime) <= this.customInfo.endAt);
    }
}

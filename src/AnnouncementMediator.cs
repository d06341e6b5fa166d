/*
 * Shows the announcement dialog either for a realm-validation failure or for an ordinary
 * announcement. On confirm it closes the dialog and posts one event, whose flag tells the two
 * cases apart.
 */
using System;
using proto_structs;

public class AnnouncementMediator : Mediator<AnnouncementDialog>
{
    public enum AnnouncementShowType
    {
        Announcement,
        LoginError
    }

    AnnouncementShowType mCurType;

    public AnnouncementMediator()
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();
        View.hdlBtnConfirmClicked = new Action(OnBtnConfirmClicked);
        View.Init();
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.AnnounceShow);
        // Picks the case by exact runtime type. param must not be null. Any other type is treated
        // as an announcement and cast with as.
        if (param.GetType() == typeof(RpRealmValidateFailed))
        {
            mCurType = AnnouncementShowType.LoginError;
            RpRealmValidateFailed rp = param as RpRealmValidateFailed;
            View.SetData(rp);
        }
        else
        {
            mCurType = AnnouncementShowType.Announcement;
            Announcement rp = param as Announcement;
            View.SetData(rp);
        }
    }

    public void OnBtnConfirmClicked()
    {
        switch (mCurType)
        {
            case AnnouncementShowType.Announcement:
            case AnnouncementShowType.LoginError:
                App.GUIMgr.CloseDialog(GUIDialogId.Announcement, null, GUIMgr.GUIDialogWaitOption.IfFailIgnore);
                // True tells listeners that the dialog showed a login error rather than an
                // announcement.
                bool isLoginError = mCurType == AnnouncementShowType.LoginError;
                App.EventMgr.Post(EventId.OnAnnounceOkClick, isLoginError);
                break;
        }
    }
}

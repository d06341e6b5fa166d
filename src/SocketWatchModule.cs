/*
 * Reacts to server errors and connection timeouts posted as events. OnRegister adds both
 * listeners. OnRpErrorReceived switches on the RpError's errorId: a kick-off or missing user gets
 * a restart confirmation, other known ids get gold, ban, bookmark or phone-binding messages or an
 * SDK logout, and the rest show the server's own message. A timeout closes App.SocketMgr.
 */
using System.Collections;
using UnityEngine;
using common;
using proto_structs;

public class SocketWatchModule : Module {
    private bool reconnect = true;

    public SocketWatchModule() {
    }

    public override void OnRegister() {
        base.OnRegister();

        AddListener(EventId.RpErrorReceived, OnRpErrorReceived);
        AddListener(EventId.Timeout, OnConnectTimeOut);
    }

    private void OnRpErrorReceived( object param ) {
        RpError rpErrorReceived = param as RpError;
        switch ((ErrorId)rpErrorReceived.errorId) {
            case ErrorId.E_KICK_OFF_BY_ANOTHER_DEV:
                reconnect = false;
                App.EventMgr.Post(EventId.OnShowRestartDialog, null);
                // Calling ForceRestartGame here only creates the iterator. App.Restart runs when
                // whatever receives it starts enumerating it, not when the dialog opens.
                App.GUIMgr.OpenDialog( GUIDialogId.Confirmation, rpErrorReceived.message, null, ForceRestartGame( LoadingLogProxy.RestartReason.KickoutByOther ), GUIMgr.GUIDialogWaitOption.Inherited);
                break;
            case ErrorId.E_USER_NOT_EXIST_FOR_ID:
                reconnect = false;
                App.EventMgr.Post(EventId.OnShowRestartDialog, null);
                App.GUIMgr.OpenDialog( GUIDialogId.Confirmation, rpErrorReceived.message, null, ForceRestartGame( LoadingLogProxy.RestartReason.UserNotExist ), GUIMgr.GUIDialogWaitOption.Inherited);
                break;
            case ErrorId.E_GOLD_NOT_SATISFIED:
                App.GUIMgr.OpenGoldNotEnough();
                break;
            case ErrorId.E_BAN_TO_POST:
                App.GUIMgr.OpenStreamConfirm(DI18n.T("dialog.ban_to_post") , null);
                break;
            // This error id gets no dialog, toaster or log, unlike the default branch.
            case ErrorId.E_FALIED_AUTH_MIDDLEWARE:
                break;
            case ErrorId.E_OVER_BOOKMARK_LIMIT_ERROR:
                App.GUIMgr.OpenDialog(GUIDialogId.BookMarkFail, null, null, null, GUIMgr.GUIDialogWaitOption.Inherited);
                break;
            case ErrorId.E_POST_SEND_VALIDATION_SMS:
                App.GUIMgr.ShowTextToaster(DI18n.T("toaster.wrong_phone_number"));
                break;
            case ErrorId.E_POST_BIND_MOBILE:
                App.GUIMgr.ShowTextToaster(DI18n.T("toaster.wrong_identify_code"));
                break;
            case ErrorId.E_LOGIN_SDK_ERROR:
            UnityEngine.Debug.Log("E_LOGIN_SDK_ERRORE_LOGIN_SDK_ERROR");
                PlatformManager.Instance.PlatformSDK.Logout();
                break;
            default:
                // Unlisted error ids show their message only when it is non-empty; a null or empty
                // message shows nothing.
                if ( !string.IsNullOrEmpty( rpErrorReceived.message ) ) {
                    App.GUIMgr.OpenStreamConfirm(rpErrorReceived.message,null );
                }
                break;
        }
    }

    private void OnConnectTimeOut( object param ) {	
        App.SocketMgr.Close();
    }

    /// <summary>
    /// The body runs App.Restart on the first MoveNext and then ends, so it yields no frames.
    /// </summary>
    private IEnumerator ForceRestartGame( LoadingLogProxy.RestartReason reason ) {
        App.Restart(reason);
        yield break;
    }
}

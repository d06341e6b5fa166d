/*
 * Runs game-data setup as a coroutine: it starts the data manager, loads the data, and stops with
 * a restart prompt if the data is corrupted. Otherwise it finishes setup, starts the proxies that
 * depend on the data, and announces GdsInitFinish.
 */
using System.Collections;
using UnityEngine;

public class InitGDSTask : Task
{
    public override IEnumerator Exec()
    {
        yield return App.GDSMgr.StartInit();
        yield return App.GDSMgr.InitGDSData();
        if (App.GDSMgr.IsDataCorrupted)
        {
            // Dialogs are closed first, and the scene switcher is hidden inside that callback, so
            // the confirmation is the only thing left to act on.
            App.GUIMgr.CloseAllDialogs(() =>
            {
                GameObject.Find("SceneSwitcher").SetActive(false);
                App.GUIMgr.OpenConfirmation(
                    "数据文件错误!",
                    () =>
                    {
                        App.Restart(
                            LoadingLogProxy.RestartReason.GDSFileError
                        );
                    }
                );
            });
            // Leaving here skips FinishInit and all dependent proxy setup, so GdsInitFinish is
            // never posted for corrupted data.
            yield break;
        }
        yield return App.GDSMgr.FinishInit();
        App.ProxyMgr.InitGDSDependentProxys();
        App.ProxyMgr.PaymentProxy.OnGDSInitFinish();
        App.EventMgr.Post(EventId.GdsInitFinish, null);
    }
}

/*
 * Handles the camp-choice dialog while a user is being created in a realm. On confirm it stores
 * the chosen or recommended camp on LoginProxy and posts an event for either the skipped or the
 * full first-time flow. Static helpers keep a random-choice flag and a selected camp in
 * PlayerPrefs, one entry per mobile id and realm.
 */
using proto_structs;
using UnityEngine;

public class ChooseCampMediator : Mediator<ChooseCampDialog>
{
    /// <summary>
    /// Key prefix joined with the mobile id and realm id; mobile id abc and realm 3 give
    /// RandomChooseCampFlag_abc_3.
    /// </summary>
    const string RandomChooseCampFlag = "RandomChooseCampFlag";

    CampStatus _campChosen;
    uint _realmChosen;

    public ChooseCampMediator()
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.ChooseCampShow);
        // param must be a boxed uint; any other type throws on this cast.
        _realmChosen = (uint)param;
        View.Init();
        // The handler is attached after Init, so confirmations from the initialised view reach
        // OnCampConfirm.
        View.confirmHandler = new ChooseCampDialog.CampSelectconfirmHandler(OnCampConfirm);
    }

    public override void OnBeforeRemove()
    {
        View.Dispose();
        base.OnBeforeRemove();
    }

    /// <summary>
    /// A random choice takes the recommended camp from LoginProxy.CampList. Camp preferences are
    /// written only when the first-time flow is not skipped, and the random flag is written only
    /// for random choices.
    /// </summary>
    private void OnCampConfirm(bool is_random, CampType camp)
    {
        View.CloseSelf(GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
        if (is_random)
        {
            App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.ChooseCampClickRandom);
            CampType recommendedCamp = App.ProxyMgr.LoginProxy.CampList.recommended;
            uint selectRealmId = App.ProxyMgr.LoginProxy.CurrentCreatingRealmId;
            if (App.ProxyMgr.LoginProxy.SkipFTE)
            {
                App.ProxyMgr.LoginProxy.CurrentCampType = recommendedCamp;
                App.EventMgr.Post(EventId.SkipFTECreateUser);
            }
            else
            {
                SetRandomChooseFlag(true, App.ProxyMgr.ApplicationProxy.mobileId, selectRealmId);
                SetCurrentSelectedCamp((int)recommendedCamp, App.ProxyMgr.ApplicationProxy.mobileId, selectRealmId);
                App.ProxyMgr.LoginProxy.CurrentCampType = recommendedCamp;
                App.EventMgr.Post(EventId.FteChooseCampFinish);
            }
        }
        else
        {
            App.ProxyMgr.LoginProxy.CurrentCampType = camp;
            if (App.ProxyMgr.LoginProxy.SkipFTE)
            {
                App.EventMgr.Post(EventId.SkipFTECreateUser);
            }
            else
            {
                SetCurrentSelectedCamp((int)camp, App.ProxyMgr.ApplicationProxy.mobileId, App.ProxyMgr.LoginProxy.CurrentCreatingRealmId);
                App.EventMgr.Post(EventId.FteChooseCampFinish);
            }
        }
    }

    public static void SetRandomChooseFlag(bool flag, string mobileId, uint realmId)
    {
        PlayerPrefs.SetInt(RandomChooseCampFlag + "_" + mobileId + "_" + realmId, flag ? 1 : 0);
    }

    /// <summary>
    /// Only a stored 1 reads as true; a missing key defaults to 0 and reads as false.
    /// </summary>
    public static bool GetRandomChooseFlag(string mobileId, uint realmId)
    {
        int tmp = PlayerPrefs.GetInt(RandomChooseCampFlag + "_" + mobileId + "_" + realmId, 0);
        return tmp == 1;
    }

    // -1 表示不存在自己选的阵营
    public static int GetCurrentSelectedCamp(string mobileId, uint realmId)
    {
        string key = CurrentSelectedCampKey(mobileId, realmId);
        return PlayerPrefs.GetInt(key, -1);
    }

    public static void SetCurrentSelectedCamp(int camp, string mobileId, uint realmId)
    {
        string key = CurrentSelectedCampKey(mobileId, realmId);
        PlayerPrefs.SetInt(key, camp);
    }

    /// <summary>
    /// Keys take the form CurrentSelectedCamp_abc_3 for mobile id abc and realm 3.
    /// </summary>
    static string CurrentSelectedCampKey(string mobileId, uint realmId)
    {
        return "CurrentSelectedCamp" + "_" + mobileId + "_" + realmId;
    }
}

/*
 * Opens the camp-choice dialog with the mask lifted and restores the mask once the choose-camp
 * finish event arrives.
 */
using System.Collections;

public class FTEStepChooseCamp : FTEStepBase
{
    public FTEStepChooseCamp() :
        base()
    {
    }


    public override IEnumerator Exec()
    {
        // The wait is registered before the dialog opens, so a finish event raised while it opens
        // still counts.
        SetWaitEventId(EventId.FteChooseCampFinish);
        SingleInstanceComponent<FTEMask>.Get().SetMask(false);
		App.GUIMgr.OpenDialog(GUIDialogId.ChooseCamp, App.ProxyMgr.LoginProxy.CurrentCreatingRealmId, null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
        yield return WaitEventId();
        SingleInstanceComponent<FTEMask>.Get().SetMask(true);
    }
}

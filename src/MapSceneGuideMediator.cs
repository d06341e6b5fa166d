/*
 * Registration adds the close button to FTEMask as a named trigger, and opening initialises the
 * view and makes that button close the dialog.
 */
using UnityEngine;

public class MapSceneGuideMediator : Mediator<MapSceneGuideView>
{

    public MapSceneGuideMediator()
    {
    }
    public override void OnRegister()
    {
        base.OnRegister();
        FTEMask.AddTrigger("MapGuideSceneViewCloseButton", View.btn_close.gameObject);
    }

    public override void OnOpen(object param)
    {
        View.Init();
        UIEventListener.Get(View.btn_close.gameObject).onClick = delegate(GameObject go)
        {
            View.CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore, null);
        };
    }
}

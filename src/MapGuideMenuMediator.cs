/*
 * Calls the view's Init on every open. Once FTE is initialised, registers this menu's GameObject
 * as the trigger mainChromeMapGuideMenu.
 */
using UnityEngine;

public class MapGuideMenuMediator : Mediator<MapGuideMenu>
{
    public override void OnRegister()
    {
        base.OnRegister();

        AddListener(EventId.FTEInited, delegate(object param) {
            FTEMask.AddTrigger("mainChromeMapGuideMenu", gameObject);
        });
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        View.Init();
    }
}

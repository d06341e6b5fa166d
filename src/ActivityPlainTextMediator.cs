/*
 * On open, reads the custom title and content from the plain-text activity proxy, asserts they
 * exist and passes both strings to the view.
 */
using UnityEngine;
using proto_structs;

public class ActivityPlainTextMediator : Mediator<ActivityPlainTextView>
{
    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);

        var customInfo = App.ProxyMgr.ActivityPlainTextProxy.CustomInfo;
        Utils.AssertNotNull(customInfo);
        View.SetData(customInfo.title, customInfo.content);
    }
}

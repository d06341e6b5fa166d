/*
 * Opens the general detail dialog from a parameter that is either a General or an object array
 * holding a General and an alliance boss id. It looks up the general's final info by name, passes
 * it to the dialog's Init, and runs the dialog's open animation once the dialog is open.
 */
using proto_structs;
using GDSKit;

public class GeneralDetailMediator: Mediator<GeneralDetailDialog>
{
    public override void OnRegister()
    {
        base.OnRegister();

    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override void OnOpen(object param)
    {
        proto_structs.General ge = param as proto_structs.General;
        var allianceBossId = string.Empty;
        // A parameter that is not a General is cast to object[], with the General at index 0 and
        // the boss id string at index 1.
        if (ge == null)
        {
            var p = (object[])param;
            ge = (proto_structs.General)p[0];
            allianceBossId = (string)p[1];
        }

        GeneralProxy.GeneralFinalInfo generalFinalInfo = App.ProxyMgr.GeneralProxy.GetGeneralFinalInfo(ge.name);
        
        general_stats generalCfg = general_stats.GetInstance(ge.name);
        // When the config's general_name differs from general_icon, the dialog gets a new info
        // object holding only the name, avatar, quality, recommended troop and skills from the
        // looked-up info.
        if (generalCfg.general_name != generalCfg.general_icon)
        {
            GeneralProxy.GeneralFinalInfo saveFinalInfo = new GeneralProxy.GeneralFinalInfo();
            saveFinalInfo.name = generalFinalInfo.name;
            saveFinalInfo.avatar = generalFinalInfo.avatar;
            saveFinalInfo.quality = generalFinalInfo.quality;
            saveFinalInfo.recommendedTroop = generalFinalInfo.recommendedTroop;
            saveFinalInfo.skills = generalFinalInfo.skills;
           
            View.Init(ge, saveFinalInfo, allianceBossId);
        }
        else
        {
            View.Init(ge, generalFinalInfo, allianceBossId);
        }
    }

    public override void OnOpened()
    {
        View.ShowOpenAnimation();
    }
}

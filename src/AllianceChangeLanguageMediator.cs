/*
 * Lets the user choose the alliance's working language from every language in the
 * language_settings table plus an all-languages entry. Picking one sends the set-language request
 * for the current alliance. On success a toaster names the new language and the dialog closes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using EventKit;
using proto_structs;
using GDSKit;

//联盟工作语言界面
public class AllianceChangeLanguageMediator : Mediator<AllianceChangeLanguageDialog>
{
    public AllianceChangeLanguageMediator() { }

    public override void OnRegister()
    {
        base.OnRegister();
        View.InitGridView();
        View.ChangeLanguage = ChangeLanguage;
    }
    public override void OnOpen(object param)
    {
        base.OnOpen(param);
    
        // A predicate that always returns true loads every row, and each lang_id is cast to
        // Locale.
        List<language_settings> languageList = language_settings.Find(g => { return true; });
        List<Locale> localeList = new List<Locale>();
        for (int i = 0; i < languageList.Count; i++)
        {
            var locale = (Locale)languageList[i].lang_id;
            localeList.Add(locale);
        }

        localeList.Add(Locale.ALL_LANG);

        View.SetData(localeList);
    }

    public void ChangeLanguage(Locale local)
    {
        // 更改联盟工作语言
        var rq = RequestVO.Create<RqAllianceLanuage>();
        // The request targets the alliance currently held by the proxy.
        rq.allianceId = App.ProxyMgr.AllianceProxy.allianceInfo.id;
        rq.lang = local;
        App.SocketMgr.SendProto(common.RequestId.H_POST_ALLIANCE_SET_LANGUAGE, rq.rqData.seqNum, rq, true, () =>
        {
            var dict = new Dictionary<string, object>();
            // The language name key is built from the lowercased enum name.
            dict.Add("source_language", DI18n.T("dialog.setting.translate." + local.ToString().ToLower()));
            App.GUIMgr.ShowTextToaster(DI18n.T("toaster.alliance_language_changed", dict));

            this.View.CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore);

        });
    }
}

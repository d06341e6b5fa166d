/*
 * One language row shows its translated locale name, marks itself when it matches the alliance
 * language, and passes its locale to BtnChangeClick on tap.
 */
using System;
using UnityEngine;
using proto_structs;

public class AllianceLanguageItem : MonoBehaviour 
{
    public UILabel lanuage_label;
    public GameObject selected;
    private proto_structs.Locale _local;
    public delegate void OnBtnChangeClick(Locale local);
    public OnBtnChangeClick BtnChangeClick;
    public void SetData(Locale local)
    {
        _local = local;
        lanuage_label.text = DI18n.T("dialog.setting.translate." + local.ToString().ToLower());
        Utils.SetActive(selected, App.ProxyMgr.AllianceProxy.allianceInfo.lang == _local);
    }
    public void OnBtnChangeLanuageClick()
    {
        // BtnChangeClick must be assigned first, since invoking a null delegate throws.
        BtnChangeClick(_local);
        
    }
}

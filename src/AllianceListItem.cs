/*
 * Fills one row of an alliance list from a server AllianceSummary and passes the row's button
 * clicks, with the alliance id, to handlers set by the owner. SetData stores the id and flag
 * string, then runs three checks that decide whether the visible button is enabled: member count
 * against the level template's cap, the player's level against the requirement, and whether an
 * application already exists. It then shows either the join or the apply button and fills the
 * labels. The banner prefab loads asynchronously in initBanner, and UpdateBanner is called both
 * from SetData and from the load callback, so the flag is applied by whichever of the two finishes
 * second. OnDestroy unloads the prefab resource only when a banner was created.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;


public class AllianceListItem : MonoBehaviour
{
    // Private data
    private string mAllianceId = string.Empty;
    /// <summary>
    /// Empty until SetData sets it; UpdateBanner does nothing while it is empty.
    /// </summary>
    private string mBannerStr = string.Empty;

    // Unity Inspector
    public GameObject bannerRoot;
    /// <summary>
    /// Replaced by the instance created in initBanner; whether it is non-null also decides whether
    /// OnDestroy unloads the resource.
    /// </summary>
    public AllianceBanner banner;

    public UILabel lblSummary;      // 简介
    public UILabel lblName;         // 简称和全名
    public UILabel lblFixLevel;      // 等级
    public UILabel lblLevel;
    public UILabel lblFixPower;      // 实力
    public UILabel lblPower;
    public UILabel lblFixLeader;     // 首领
    public UILabel lblLeader;
    public UILabel lblFixReqLevel;
    public UILabel lblReqLevel;      // 要求等级 
    public UILabel lblFixMembers;    // 成员
    public UILabel lblMembers;
    public UILabel lblFixLanguage;
    public UILabel lblLanguage;

    public UIButton btnJoin;
    public UILabel lblJoin;
    public UIButton btnApply;
    public UILabel lblApply;

    public Color colReqLevelNotMeet;
    public Color colReqLevelMeet;
    public Color colMembersNotMeet;
    /// <summary>
    /// Front colors the current member count and End colors the rest of the text; both are inserted
    /// as color codes through Utils.ToHtmlColor.
    /// </summary>
    public Color colMembersMeetFront;
    public Color colMembersMeetEnd;

    // Action
    public Action<string> hdlBtnJoinDirectlyClicked;
    public Action<string> hdlBtnApplyClicked;


    public void SetData(proto_structs.AllianceSummary data, proto_structs.AllianceListType listType)
    {
        mAllianceId = data.id;

        // The template for the alliance's level supplies the member cap; without one, the row
        // keeps its previous labels and buttons even though the id has already changed.
        var ntmpl = GDSKit.alliance.GetInstance((int)data.level);
        if (ntmpl == null)
        {
            return;
        }

        // Banner
        mBannerStr = data.flag;
        UpdateBanner();

        Color reqLevelCol;

        // btnEnable starts true and any failed check turns it off: a full alliance, a player below
        // the required level, or an existing application (appliedTime above zero). For example, 50
        // members against a cap of 50 disables it, because the >= test counts a full alliance.
        bool btnEnable = true;
        bool meetsMembers = false;
        if (data.memberCount >= ntmpl.quantity_limit)
        {
            meetsMembers = false;
            btnEnable = false;
        }
        else
        {
            meetsMembers = true;
        }
        if (data.requiredLevel > App.ProxyMgr.PlayerProxy.player.level)
        {
            reqLevelCol = colReqLevelNotMeet;
            btnEnable = false;
        }
        else
        {
            reqLevelCol = colReqLevelMeet;
        }

        if (data.appliedTime > 0)
        {
            btnEnable = false;
        }

        // Set button status
        UIButton btn = null;
        UILabel btnLable = null;
        // Only one button is shown: join for open enrollment, apply otherwise. btn and btnLable
        // point at the visible one so the enable state goes to it.
        if (data.openEnrollment)
        {
            Utils.SetActive(btnJoin.gameObject, true);
            Utils.SetActive(btnApply.gameObject, false);
            btn = btnJoin;
            btnLable = lblJoin;
        }
        else
        {
            Utils.SetActive(btnJoin.gameObject, false);
            Utils.SetActive(btnApply.gameObject, true);
            btn = btnApply;
            btnLable = lblApply;
        }
        btn.isEnabled = btnEnable;
        // The label color is changed only when the button is enabled; a disabled row keeps
        // whatever color the label already had.
        if (btnEnable)
        {
            btnLable.color = Utils.getBtnColor(btnEnable);
        }
       

        lblSummary.text = data.desc;
        lblSummary.GetComponent<GUIAnchor>().SetDirty();

        // The tag goes in brackets before the full name, e.g. tag ABC and name Wolves give
        // [ABC]Wolves.
        lblName.text = "[" + data.tag + "]" + data.name;

        lblFixLevel.text = DI18n.T("alliance.level");
        lblFixLevel.GetComponent<GUIAnchor>().SetDirty();
        lblLevel.text = data.level.ToString();
        lblLevel.GetComponent<GUIAnchor>().SetDirty();

        lblFixPower.text = DI18n.T("alliance.power");
        lblFixPower.GetComponent<GUIAnchor>().SetDirty();
        lblPower.text = data.power.ToString();
        lblPower.GetComponent<GUIAnchor>().SetDirty();

        lblFixLeader.text = DI18n.T("alliance.rank_1");
        lblFixLeader.GetComponent<GUIAnchor>().SetDirty();
        lblLeader.text = data.leaderName;
        lblLeader.GetComponent<GUIAnchor>().SetDirty();

        lblFixReqLevel.text = DI18n.T("alliance.join_level_limit") + ":";
        lblFixReqLevel.GetComponent<GUIAnchor>().SetDirty();
        lblReqLevel.text = data.requiredLevel.ToString();
        lblReqLevel.GetComponent<GUIAnchor>().SetDirty();
        lblReqLevel.color = reqLevelCol;

        lblFixMembers.text = DI18n.T("alliance.member") + ":";
        lblFixMembers.GetComponent<GUIAnchor>().SetDirty();
        // Under the cap, the count and the " / cap" part get separate colors, e.g. 30 / 50. At or
        // over the cap, the whole text takes the not-met color, e.g. 50 / 50.
        if (meetsMembers)
        {
            lblMembers.text = Utils.ToHtmlColor(colMembersMeetFront) + data.memberCount + Utils.ToHtmlColor(colMembersMeetEnd) + " / " + ntmpl.quantity_limit;
            
        }
        else
        {
            lblMembers.text = Utils.ToHtmlColor(colMembersNotMeet) + data.memberCount + " / " + ntmpl.quantity_limit;
        }
        lblMembers.GetComponent<GUIAnchor>().SetDirty();

        lblFixLanguage.text = DI18n.T("dialog.alliance.language");
        lblFixLanguage.GetComponent<GUIAnchor>().SetDirty();
        // The language key is the translate prefix plus the lower-cased name of the lang value.
        lblLanguage.text = DI18n.T("dialog.setting.translate." + data.lang.ToString().ToLower());
        lblLanguage.GetComponent<GUIAnchor>().SetDirty();

        lblJoin.text = DI18n.T("button.join");
        // This fixed color overrides the one set at the button step whenever the join button is
        // the visible one.
        lblJoin.color = new Color(1.0f, 248 / 255.0f, 202 / 255.0f);
        lblJoin.GetComponent<GUIAnchor>().SetDirty();
        // Shows the applied text when an application time exists, the same condition that disabled
        // the button above.
        lblApply.text = DI18n.T(data.appliedTime > 0 ? "button.applied" : "button.apply");
        lblApply.GetComponent<GUIAnchor>().SetDirty();
    }

    public void onJoinDirectlyClicked()
    {
        if (hdlBtnJoinDirectlyClicked != null)
        {
            hdlBtnJoinDirectlyClicked(mAllianceId);
        }
    }

    public void onApplyClicked()
    {
        if (hdlBtnApplyClicked != null)
        {
            hdlBtnApplyClicked(mAllianceId);
        }
    }

    public void initBanner()
    {
        // Loads the shared banner prefab with this component as owner. On success it instantiates
        // the prefab under bannerRoot and applies any flag already stored; on failure it only
        // logs.
        App.ResMgr.LoadAsync<GameObject>(this, "AllianceBanner",
                                         (GameObject obj) =>
                                         {
                                             var go = Object.Instantiate(obj) as GameObject;
                                             banner = go.GetComponent<AllianceBanner>();
                                             Utils.AddChildAndReset(bannerRoot, banner.gameObject, true, true);
                                             UpdateBanner();
                                         },
                                         (string err) =>
                                         {
                                             Debug.LogError("###Load AllianceBanner failed: " + err); 
                                         });
    }

    private void UpdateBanner()
    {
        if (banner == null || string.IsNullOrEmpty(mBannerStr))
        {
            return;
        }
        banner.SetFlagStr(mBannerStr);
    }

    void OnDestroy()
    {
        // Only a row that created a banner releases the resource, so a row whose load failed or
        // never started unloads nothing.
        if (banner != null) 
        {
            App.ResMgr.Unload("AllianceBanner", typeof(GameObject));
        }
    }

}

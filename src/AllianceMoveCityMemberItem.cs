/*
 * Fills one alliance member row from a member record and marks the row as selected when the
 * member's player id equals the id passed in. A row is flagged as exiled from the member's map
 * coordinates. Clicking the row hands the stored record to whatever handler the owner assigned.
 */
using UnityEngine;


public class AllianceMoveCityMemberItem : MonoBehaviour
{
    public delegate void OnClickDelegate(proto_structs.AllianceMember memberData);
    public UILabel GenralLevel;
    public UISprite GeneralIcon;
    public UILabel GeneralName;
    public UISprite TitleIcon;
    public UILabel TitleName;
    public UILabel Power;
    public UISprite HighlightSpr;
    public GameObject exileBg;
    public UILabel exileLabel;

    /// <summary>
    /// Kept from SetData so OnItemClick can return the same record the row displays.
    /// </summary>
    proto_structs.AllianceMember mMemberData;
    public OnClickDelegate mOnClickHandle;
    public void SetData(proto_structs.AllianceMember memberData, string selectPlayerId) 
    {
        mMemberData = memberData;
        GenralLevel.text = memberData.playerLevel.ToString();
        GeneralIcon.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Head,memberData.playerIcon);
        GeneralName.text = memberData.playerName;
        Power.text = memberData.power.ToString();
        TitleName.text = AllianceProxy.getTitle(memberData.title);
        TitleIcon.spriteName = AllianceProxy.getTitleIcon(memberData.title);
        HighlightSpr.gameObject.SetActive(memberData.playerId == selectPlayerId);

        // Either coordinate alone can trigger the marker, so x = 600 with y = 10 still shows the
        // exile background.
        if (memberData.x > 512u || memberData.y > 512u)
        {
            exileBg.SetActive(true);
            exileLabel.text = DI18n.T("dialog.exile");
        }
        else
        {
            exileBg.SetActive(false);
        }
    }

    public void OnItemClick()
    {
        // With no handler assigned, a click does nothing.
        if (mOnClickHandle != null) 
        {
            mOnClickHandle(mMemberData);
        }
    }
}

/*
 * Fills a member row of AllianceMemberListView from an AllianceMember; SetData writes all six
 * labels and sprites, so a pooled row reused for another member keeps nothing of the old one.
 */
using proto_structs;
using UnityEngine;

/// <summary>
/// One row of the alliance member list.
/// </summary>
public class AllianceMemberListItem : MonoBehaviour
{
    public UISprite sprIcon;
    public UILabel lblName;
    public UILabel lblLevel;
    public UILabel lblPower;
    public UILabel lblTitle;
    public UISprite sprTitle;

    public void SetData(AllianceMember member)
    {
        // The head sprite is looked up by the member's icon id; the title text and icon below both
        // come from AllianceProxy by title.
        sprIcon.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Head, member.playerIcon);
        lblName.text = member.playerName;
        lblLevel.text = member.playerLevel.ToString();
        lblPower.text = member.power.ToString();
        lblTitle.text = AllianceProxy.getTitle(member.title);
        sprTitle.spriteName = AllianceProxy.getTitleIcon(member.title);
    }
}

/*
 * Fills one treasure map entry from a MapTreasure record and shows one of two panels: coordinates
 * alone while the treasure is not being mined, or the mining player's coordinates, name, level,
 * icon, camp and alliance.
 */
using System;
using UnityEngine;
using proto_structs;

public class TreasureInfoItem : MonoBehaviour
{
    public UISprite sprIcon;
    public AllianceBanner banner;
    public UILabel lbPlayerName;
    public UILabel lbAllianceName;
    public UILabel lbCoord1;
    public UILabel lbCoord2;
    public UILabel lbPlayerLevel;

    public UISprite campIcon;

    public GameObject enableObj;
    public GameObject unEnableObj;

    public void SetData(MapTreasure mapData, TreasureInfo info = null)
    {
        // Any status other than mining sets only the second coordinate label and leaves the player
        // fields as they were.
        if (mapData.status != TreasureStatus.TREASURE_MINING)
        {
            unEnableObj.SetActive(true);
            enableObj.SetActive(false);
            lbCoord2.text = "(" + mapData.x + "," + mapData.y + ")";
        }

        else
        {
            unEnableObj.SetActive(false);
            enableObj.SetActive(true);
            lbCoord1.text = "(" + mapData.x + "," + mapData.y + ")";
            lbPlayerName.text = mapData.playerName;
            // Only the name is checked, so a tag without a name still gives an empty label; tag
            // "W" with name "Wolves" shows "[W]Wolves".
            if (String.IsNullOrEmpty(mapData.allianceName))
            {
                lbAllianceName.text = string.Empty;                
            }
            else
            {
                lbAllianceName.text = "[" + mapData.allianceTag + "]" + mapData.allianceName;                
            }
            // The camp enum's integer value indexes the CampIcon table directly.
            campIcon.spriteName = RankListProxy.CampIcon[(int)mapData.playerCamp];
            sprIcon.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Head, mapData.playerIcon);
            banner.SetFlagStr(mapData.allianceFlag);
            lbPlayerLevel.text = mapData.playerLevel.ToString();
        }
   }
}

/*
 * Shows one side of a mass attack report: the leader's name, level, portrait, camp and coordinate
 * at the top, and below it a ListView with one BattleReportMassListItem per member. The row items
 * come from a pool and are created and set up on first use. Init must run before SetData, because
 * SetData reloads the list through the handlers registered in Init. Dispose passes disposal on to
 * every item and drops the member list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 战报 联合进攻 所有参战玩家军队列表
/// </summary>
public class BattleReportMassListView : GUIView
{
    public UILabel labelName;
    public UISprite spritePortrait;
    public UISprite spriteCamp;
    public UILabel labelLevel;
    public GUIAnchor coordAnchor;
    public Color colCoord;
    public BattleReportMassListItem itemTemplate;
    public ListView listView;

    BattleReportCoord coordItem;
    List<proto_structs.MassMarchMember> massMemberList;
    Queue<BattleReportMassListItem> itemPool = new Queue<BattleReportMassListItem>();
    List<BattleReportMassListItem> itemList = new List<BattleReportMassListItem>();

    /// <summary>
    /// Every row is given this same height, whatever the member's number of generals.
    /// </summary>
    public float LIST_ITEM_HEIGHT = 400;

    public void Init()
    {
        itemTemplate.gameObject.SetActive(false);

        // massMemberList is null until SetData runs, so the list must not be reloaded before then.
        listView.getItemCountHandler = () => { return massMemberList.Count; };
        listView.getItemHandler = (index) => 
        {
            BattleReportMassListItem item = null;
            if (itemPool.Count > 0)
            {
                item = itemPool.Dequeue();
            }
            else
            {
                var go = GameObject.Instantiate(itemTemplate.gameObject);
                item = go.GetComponent<BattleReportMassListItem>();
                item.Init();

                itemList.Add(item);
            }
            item.gameObject.SetActive(true);
            return item.gameObject;
        };
        listView.getItemHeightHandler = (index)=> { return LIST_ITEM_HEIGHT; };
        listView.returnItemHandler = (go, index) => 
        {
            go.SetActive(false);

            var item = go.GetComponent<BattleReportMassListItem>();
            itemPool.Enqueue(item);
        };
        listView.updateItemDataHandler = (go, index) =>
        {
            var item = go.GetComponent<BattleReportMassListItem>();
            var massMember = massMemberList[index];
            item.SetData(massMember);
        };
    }

    public void SetData(BattleReportSideInfo sideInfo, List<proto_structs.MassMarchMember> massMemberList, GameObject coordModel)
    {
        this.massMemberList = massMemberList;

        // Prefixes the alliance tag and the player name with inline colour codes, which the label
        // renders as two colours.
        string allianceTag = "[C4B596FF][" + sideInfo.allianceTag + "]";
        labelName.text = allianceTag + "[F0C067FF]" + sideInfo.playerName;
        labelLevel.text = sideInfo.playerLvl.ToString();
        spritePortrait.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Head, sideInfo.playerIcon);
        // The camp value is used directly as the key into CampIcon.
        spriteCamp.spriteName = RankListProxy.CampIcon[sideInfo.playerCamp];

        // The coordinate widget is built only on the first call, and filled on every call.
        if (coordItem == null)
        {
            coordItem = BattleReportCoord.CreateCoord(coordModel, coordAnchor);
            coordItem.SetFontSize(false);
        }
        coordItem.SetData(sideInfo.coord, colCoord);

        listView.ReloadData();
        listView.ResetPosition();
    }

    /// <summary>
    /// Pooled items also sit in itemList, so those receive Dispose twice: once from each loop.
    /// </summary>
    public void Dispose()
    {
        foreach (var item in itemPool)
        {
            item.Dispose();
        }

        itemPool.Clear();

        foreach (var item in itemList)
        {
            item.Dispose();
        }
        itemList.Clear();

        massMemberList = null;
    }
}

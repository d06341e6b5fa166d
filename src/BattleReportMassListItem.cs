/*
 * Shows one member of a mass march: player header fields, power, and a GridView of that member's
 * generals. The GridView cells are pooled MassSquadInfoItem objects. Init registers the grid
 * handlers and must run before SetData, which stores the member and reloads the grid. The grid's
 * collider is disabled, so the grid does not scroll.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家军队列表Item
/// </summary>
public class BattleReportMassListItem : MonoBehaviour
{
    public LoadTexture texPlayerHead;
    public UILabel labelName;
    public UILabel labelLevel;
    public UISprite spriteCamp;
    public UILabel labelAllianceName;
    public UILabel labelPower;
    public UILabel labelPowerValue;
    public MassSquadInfoItem itemTemplate;
    public GridView gridView;

    proto_structs.MassMarchMember massMember;
    /// <summary>
    /// itemPool holds cells that are free for reuse, while itemList keeps every cell ever created.
    /// </summary>
    Queue<MassSquadInfoItem> itemPool = new Queue<MassSquadInfoItem>();
    List<MassSquadInfoItem> itemList = new List<MassSquadInfoItem>();

	public void Init()
	{
        labelPower.text = DI18n.T("common.power") + ": ";
        itemTemplate.gameObject.SetActive(false);

        // The cell count comes from the stored member, so these handlers depend on SetData having
        // set massMember first.
        gridView.getItemCountHandler = () =>
        {
            return massMember.marchTeam.generalList.Count;
        };
        gridView.getItemHandler = (row, col) =>
        {
            MassSquadInfoItem item = null;
            if (itemPool.Count > 0)
            {
                item = itemPool.Dequeue();
            }
            else
            {
                var go = GameObject.Instantiate(itemTemplate.gameObject);
                item = go.GetComponent<MassSquadInfoItem>();
                item.Init();

                itemList.Add(item);
            }
            item.gameObject.SetActive(true);
            return item.gameObject;
        };
        gridView.returnItemHandler = (go, row, col) =>
        {
            go.SetActive(false);

            var item = go.GetComponent<MassSquadInfoItem>();
            itemPool.Enqueue(item);
        };
        gridView.updateItemDataHandler = (go, row, col) =>
        {
            // Turns the grid row and column into a flat index into generalList.
            int index = gridView.RowColToIndex(row, col);
            var item = go.GetComponent<MassSquadInfoItem>();
            var g = massMember.marchTeam.generalList[index];
            item.SetData(true, g);
        };
	}

    public void SetData(proto_structs.MassMarchMember massMember)
    {
        this.massMember = massMember;
        texPlayerHead.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Middle, massMember.playerInfo.rpPlayerInfo.playerIcon);
        labelName.text = massMember.playerInfo.rpPlayerInfo.playerName;
        labelLevel.text = massMember.playerInfo.rpPlayerInfo.playerLevel.ToString();
        spriteCamp.spriteName = PlayerInfoProxy.GetCampSmallIcon(massMember.playerInfo.rpPlayerInfo.camp);
        labelAllianceName.text = massMember.playerInfo.rpPlayerInfo.allianceName;
        labelPowerValue.text = massMember.marchTeam.power.ToString();
        gridView.ReloadData();
        gridView.GetComponentInChildren<BoxCollider>().enabled = false;  // 列表无滑动功能
    }

    /// <summary>
    /// Only drops the references held by the pool and list; the cell objects themselves are not
    /// destroyed here.
    /// </summary>
    public void Dispose()
    {
        itemPool.Clear();
        itemList.Clear();
    }
}

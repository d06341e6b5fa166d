/*
 * Shows who occupies a super resource tile and how far their gathering has gone. SetData wires the
 * player info panel once and fills it. It then lays out ten troop slots, which are built only the
 * first time, and gives each slot the general at its team position. Slots whose positions are
 * locked are hidden. HeatBeat is meant to be called after SetData, because it relies on the stored
 * owner, detail and config. It works out the owner's collectable total and the amount gathered,
 * and pushes both to the panel's progress bar.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using proto_structs;

public class SuperResourceMineTeam : MonoBehaviour
{
#region variable
    private SuperResourceTileOwner mOwner = null;
    private GDSKit.super_resource_tile tileConf;
    private RpSuperResourceDetail resourceDetail;
    public SuperResourceTroopItem teamTemplete;     // 采集队伍出征的英雄
    public SuperResourcePlayerInfo mplayerInfo;     // 采集成就模块

    public float troopWidth = 140f;
    public float troopHeight = 240f;
    public GameObject troopUnitAnchor;
    private bool mInit = false;
    private Queue<GameObject> itemPool = new Queue<GameObject>();
    private Transform gridDragContent;
    private Dictionary<int, int> troopsIndexDic = new Dictionary<int, int>();			// 阵型编排key 是位置，value是排布索引
    private List<SuperResourceTroopItem> troopList = new List<SuperResourceTroopItem>();

    public Action<string> hdlOnPlayerIconClicked;
#endregion

#region public function
    /// <summary>
    /// The mInit flag keeps the click handler hookup and the panel Init to the first call, so
    /// repeated SetData calls skip them.
    /// </summary>
    void Init()
    {
        if (!mInit)
        {
            mplayerInfo.hdlOnPlayerIconClicked = OnPlayerIconClicked;
            mplayerInfo.Init();
            mInit = true;
        }
    }

    /// <summary>
    /// The config may be null. It is stored and later passed to the proxy by HeatBeat.
    /// </summary>
    public void SetData(SuperResourceTileOwner owner, RpSuperResourceDetail detaiInfo, GDSKit.super_resource_tile conf = null)
    {
        Init();
        tileConf = conf;
        mOwner = owner;
        resourceDetail = detaiInfo;

        mplayerInfo.SetData(owner);
        SetUnitTroop();
    }

#endregion

#region private function
    private void SetUnitTroop()
    {
        if (mOwner == null)
            return;

        // Ten slots in columns of five gives Row = 10/5 + 0 = 2.
        int TotalCount = 10;

        List<int> lock_squad_positons = App.ProxyMgr.MarchTeamProxy.GetLockedSquadPosition();

        // Slots are instantiated only while the anchor has no children. Later calls reuse
        // troopList and troopsIndexDic and only refresh the slot contents.
        if (troopUnitAnchor.transform.childCount == 0)
        {
            int ColumNum = 5;

            int Row = TotalCount / ColumNum + (TotalCount % ColumNum > 0 ? 1 : 0);
            int CurRow = 0;
            troopsIndexDic.Clear();
            troopList.Clear();
            for (int i = 0; i < TotalCount; i++)
            {
                // i是从排布的角度出发，从上到下，从左到右的编排
                CurRow = (i + 1) / ColumNum + ((i + 1) % ColumNum > 0 ? 1 : 0);

                SuperResourceTroopItem item = Instantiate(teamTemplete) as SuperResourceTroopItem;
                GameObject go = item.gameObject;
                Utils.AddChildAndReset(troopUnitAnchor, go, false, true);

                // Tracing the loop: i=0 gives CurRow 1, local position (0,0) and pos 5. i=4 gives
                // CurRow 1, x=560 and pos 9. i=5 gives CurRow 2, (0,-240) and pos 0. So the top
                // row shows positions 5–9 and the bottom row shows 0–4.
                float OffSetY = -(CurRow - 1) * troopHeight;
                float OffSetX = (i - (CurRow - 1) * ColumNum) * troopWidth;
                Utils.SetActive(go, true);
                go.transform.localPosition = new Vector3(OffSetX, OffSetY, 0);


                // pos是从实际队伍编排出发，从下到上，从左到右
                int pos = (Row - CurRow) * ColumNum + i % ColumNum;
                troopsIndexDic.Add(pos, i);
                troopList.Add(item);
            }
        }

        for (int pos = 0; pos < TotalCount; pos++)
        {
            // After the build, the dictionary holds all ten positions from 0 to 9.
            var index = troopsIndexDic[pos];

            if (lock_squad_positons.Contains(pos))
            {
                Utils.SetActive(troopList[index].gameObject, false);
            }
            else
            {
                // List.Find returns null when no general sits at this position, so the slot
                // receives null.
                General targetGeneral = mOwner.marchTeamInfo.generalList.Find(
                    g => g.teamPosition == pos
                    );

                troopList[index].SetData(targetGeneral);
            }
        }
    }

    /// <summary>
    /// A negative gathered count is clamped to 0 before it reaches the progress bar.
    /// </summary>
    public void HeatBeat()
    {
        if (mOwner == null) return;
        int total = CountPlayerCanCollect(resourceDetail, tileConf, mOwner);
        int DistanceMoved = App.ProxyMgr.SuperResourceProxy.CountPlayerGatherNum(mOwner,tileConf);
        if (DistanceMoved < 0) DistanceMoved = 0;
        mplayerInfo.UpdateProgress(DistanceMoved, total);
    }

    /// <summary>
    /// With no members on the tile, the whole remaining resource counts as collectable.
    /// </summary>
    private int CountPlayerCanCollect(RpSuperResourceDetail detailInfo, GDSKit.super_resource_tile conf, SuperResourceTileOwner owner)
    {
        ulong totalOtherCollected = 0;

        // 无人采集，开始采集
        if (detailInfo.members.Count <= 0)
        {
            return (int)detailInfo.resourceRemain;
        }

        bool isContainSelf = false;
        for (int i = 0; i < detailInfo.members.Count; ++i)
        {
            SuperResourceTileOwner m = detailInfo.members[i];
            if (m.playerId.Equals(owner.playerId))
            {
                isContainSelf = true;
            }
            else
            {
                totalOtherCollected += m.canCollect;
            }
        }
        int remain = (int)Math.Ceiling((double)detailInfo.resourceRemain - (double)totalOtherCollected);
        // An owner who is among the members gets their own canCollect plus startTaken. Otherwise
        // the owner gets what the other members leave: a remain of 1000 with others holding 300
        // and 200 gives 500. Any result below 0 becomes 0.
        if (isContainSelf)
        {
            remain = (int)owner.canCollect + (int)owner.startTaken;
        }
        else
        {
            remain = (int)detailInfo.resourceRemain - (int)totalOtherCollected;
        }

        if (remain < 0) remain = 0;

        return remain;
    }

    /// <summary>
    /// Forwards the player id from the panel's icon click to whoever set hdlOnPlayerIconClicked.
    /// </summary>
    private void OnPlayerIconClicked(string playerId)
    {
        if (hdlOnPlayerIconClicked != null)
        {
            hdlOnPlayerIconClicked(playerId);
        }
    }
#endregion
}

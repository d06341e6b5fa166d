/*
 * Keeps the raid records for map tiles, keyed by tile position, and tracks the highest level
 * raided for each of the two PVE kinds. Records arrive in RAID_RECORD_LIST replies, which add to
 * or overwrite the stored entries and then post RaidRecordUpdated. Queries look up a tile's record
 * and work out when its cooldown ends. The dictionary is created in DoInit, so queries need DoInit
 * to have run first.
 */
using System.Collections.Generic;
using proto_structs;
using GDSKit;
using common;
public class RaidRecordProxy : Proxy
{
    private Dictionary<int, RaidRecord> _raidRecList;
    /// <summary>
    /// Highest record level seen so far for each kind; these values only ever rise when records
    /// arrive.
    /// </summary>
    private int m_currPveRaidProcess;
    private int m_currSuperPveRaidProcess;

    public int PveRaidProcess { get { return m_currPveRaidProcess; } }
    public int SuperPveRaidProcess { get { return m_currSuperPveRaidProcess; } }

    public RaidRecordProxy()
    {
    }

    public override void DoInit()
    {
        _raidRecList = new Dictionary<int, RaidRecord>();
        RegisterNetworkHandlers();
    }

    public override void DoDestroy()
    {
        UnRegisterNetworkHandlers();
    }

    public void RegisterNetworkHandlers()
    {
        App.SocketMgr.AddListener(ResponseId.RAID_RECORD_LIST, OnRpRaidRecordList);
    }

    public void UnRegisterNetworkHandlers()
    {
        App.SocketMgr.RmListener(ResponseId.RAID_RECORD_LIST, OnRpRaidRecordList);
    }

    private int PosToKey(uint x, uint y)
    {
        // Packs a tile position into one int, x * 10000 + y. For example, (12, 345) becomes
        // 120345.
        int key = (int)x * 10000 + (int)y;
        return key;
    }

    /// <summary>
    /// Works out when a raided tile's cooldown ends. The refresh time comes from the tile config
    /// for its level, and endAt is the record's createdAt plus that refresh time. For example,
    /// createdAt 1000 and refresh 300 give endAt 1300, and the tile is in cooldown while server
    /// time is below 1300. With no record, endAt is 0 and the result is false.
    /// </summary>
    public bool IsInCoolDown(MapTileType type, uint x, uint y, int level, out ulong endAt)
    {
        bool inCD = false;
        ulong coolDown = 0;
        if (type == MapTileType.PVE)
        {
            coolDown = (ulong)pve_configuration.GetInstance("pvetile"+level).refresh_time;
        }
        else if (type == MapTileType.SuperPVE)
        {
            // Any other tile type keeps a cooldown of 0, so endAt is just createdAt.
            coolDown = (ulong)super_pve_configuration.GetInstance("super_pvetile"+level).refresh_time;
        }
        int posKey = PosToKey(x, y);
        if (!_raidRecList.ContainsKey(posKey))
        {
            endAt = 0;
            return inCD;
        }
        var record = _raidRecList[posKey];
        if (record == null)
        {
            endAt = 0;
            return inCD;
        }
        endAt = record.createdAt + coolDown;
        return endAt > App.ProxyMgr.ApplicationProxy.CurrentServerTime;
    }

    public RaidRecord GetRaidRecord(uint x, uint y)
    {
        int posKey = PosToKey(x, y);
        if (!_raidRecList.ContainsKey(posKey))
        {
            return null;
        }
        return _raidRecList[posKey];
    }

    private void OnRpRaidRecordList(object vo)
    {
        var rp = vo as RpRaidRecordList;
        for(int i = 0; i < rp.recList.Count; ++i)
        {
            var rec = rp.recList[i];
            int key = PosToKey(rec.x, rec.y);
            // A later record for the same tile replaces the earlier one.
            _raidRecList[key] = rec;
            if (rec.type == PveType.COMMON_PVE)
            {
                if (rec.level > m_currPveRaidProcess)
                {
                    m_currPveRaidProcess = rec.level;
                }
            }
            else if (rec.type == PveType.SUPER_PVE)
            {
                if (rec.level > m_currSuperPveRaidProcess)
                {
                    m_currSuperPveRaidProcess = rec.level;
                }
            }
        }
        // Posted once, after the whole list has been merged.
        App.EventMgr.Post(EventId.RaidRecordUpdated, null);
    }
}

/*
 * Handles PVE boss team data. It requests a boss team for a tile by its coordinates, re-posts the
 * socket response as a PveBossTeamReceived event, and combines that response with the
 * world_boss_configuration table to build a MarchTeam of generals.
 */
using proto_structs;
using GDSKit;

public class PveBossProxy : Proxy
{
    #region Override Methods
    public PveBossProxy()
    {

    }
    public override void DoInit()
    {
        AddListenr();
    }
    public override void DoDestroy()
    {
        RmListenr();
    }
    #endregion //Override Method

    #region Method Listener
    public void AddListenr()
    {
        App.SocketMgr.AddListener(common.ResponseId.PVE_BOSS_TEAM_LIST, OnRecvPveBossTeam);
    }
    public void RmListenr()
    {
        App.SocketMgr.RmListener(common.ResponseId.PVE_BOSS_TEAM_LIST, OnRecvPveBossTeam);
    }
    #endregion //Method Listener


    public void RequestPveBossTeam(int x, int y)
    {
        var rq = RequestVO.Create<RqTile>();
        rq.x = (uint)x;
        rq.y = (uint)y;
        App.SocketMgr.SendProto(common.RequestId.H_GET_PVE_BOSS_TEAM_LIST, rq.rqData.seqNum, rq, true, null, null);
    }
    public void OnRecvPveBossTeam(object param)
    {
        RpPveBossTeam rp = param as RpPveBossTeam;
        App.EventMgr.Post(EventId.PveBossTeamReceived, rp);
    }
    /// <summary>
    /// Returns null for an unknown boss id. Each squad is matched to its quantity by using
    /// bossInfo.positions[i] as the index into unitQty, and squads whose quantity is zero are left
    /// out of the team.
    /// </summary>
    public MarchTeam GetBossMarchTeam(int bossId, RpPveBossTeam quantityInfo)
    {
        if (!world_boss_configuration.HasInstance(bossId))
            return null;

        world_boss_configuration bossInfo = world_boss_configuration.GetInstance(bossId);
        MarchTeam ret = new MarchTeam();
        for (int i = 0; i < bossInfo.squad.Length; i++)
        {
            world_boss_configuration.composed_squad squadInfo = bossInfo.squad[i];
            uint qty = quantityInfo.unitQty[bossInfo.positions[i]];
            if (qty == 0)
                continue;

            General general = new General();
            general.name = squadInfo.general_name;
            general.level = squadInfo.general_level;
            general.unitType = squadInfo.pvetroop_name;
            general.unitQty = qty;
            general.teamPosition = bossInfo.positions[i];

            ret.generalList.Add(general);
        }

        // Power is computed while unitType still holds the full troop name; the loop below then
        // rewrites it.
        ret.power = App.ProxyMgr.MarchTeamProxy.GetPowerByMarchTeam(ret, true);

        for (int i = 0; i < ret.generalList.Count; i++)
        {
            General general = ret.generalList[i];
            string troopName = general.unitType;
            // Drops the first four characters and the last one, and parses that last character as
            // the unit level; for example, "pve_archer3" (11 characters) gives unitType "archer"
            // and unitLevel 3. If the last character is not a digit, int.Parse throws.
            general.unitType = troopName.Substring(4, troopName.Length - 5);
            general.unitLevel = int.Parse(troopName.Substring(troopName.Length - 1, 1));
        }

        return ret;
    }

    public string GetBossIcon(string bossName)
    {
        return "gnr_icon_" + bossName;
    }
}

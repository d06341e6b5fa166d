using System.Collections.Generic;
using proto_structs;

/// <summary>
/// One row of the alliance boss screen: a boss that can be (or has been) summoned, with its
/// unlock state, or a past fight from the summon history.
/// </summary>
public class AllianceBossPageItem
{
    public string bossId;
    public GDSKit.alliance_boss bossGds;
    public bool canSummon;
    public bool isSummoned;
    public bool isHistory;
    /// <summary>
    /// One entry per unlock requirement of the boss: whether it is met.
    /// </summary>
    public List<bool> needStatus = new List<bool>();
    public int allianceSummonBossNum;
    public string rankId;
    public ulong creatTimeStamp;
    public ulong bossHp;
    public bool isWin;
    public long killedTime;
    public bool distributeStatus;

    public AllianceBossPageItem(string bossId, bool canSummon, bool isSummoned)
    {
        this.bossId = bossId;
        this.canSummon = canSummon;
        this.isSummoned = isSummoned;
        bossGds = GDSKit.alliance_boss.GetInstance(bossId);
    }

    public AllianceBossPageItem(BossDefeatRecord record)
        : this(record.allianceBossId, false, false)
    {
        isHistory = true;
        isWin = record.victory;
        killedTime = record.defeatTime;
        rankId = record.rankId;
        distributeStatus = record.distributedStatus;
    }
}

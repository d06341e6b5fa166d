using proto_structs;

/// <summary>
/// State of a battle played back from a chat share: whether the playback is a share, who shared
/// it and on which side, and the arena result to show at the end.
/// </summary>
public class BattleShareProxy : Proxy
{
    public bool isShareBattle;
    public bool sharerIsAttacker;
    public BattleShareInfo battleShareInfo;
    public AraneBattleResult araneBattleResult;

    public override void DoInit()
    {
        Reset();
    }

    public override void DoDestroy()
    {
        Reset();
    }

    public void Reset()
    {
        isShareBattle = false;
        sharerIsAttacker = false;
        battleShareInfo = null;
        araneBattleResult = null;
    }

    public void SetSharerIsAttacker(BattleReportContent report)
    {
        sharerIsAttacker = report.battleList.Count > 0 && IsSharer(report.battleList[0]);
    }

    public void SetSharerIsAttacker(RpArenaFightInfo fightInfo)
    {
        sharerIsAttacker = fightInfo.battleList.Count > 0 && IsSharer(fightInfo.battleList[0]);
    }

    bool IsSharer(Battle battle)
    {
        return battleShareInfo != null && battle.attacker != null
            && battle.attacker.player_id == battleShareInfo.sharePlayerId;
    }
}

using System.Collections.Generic;
using proto_structs;

/// <summary>
/// What a battle scene hands to the battle UI when it starts: the players on both sides, how many
/// did not take part, the round, and whether the playback controls show.
/// </summary>
public class BattleUIData
{
    public int absentAttackerNum;
    public int absentDefenderNum;
    public List<PlayerBattleStatus> attackers;
    public List<PlayerBattleStatus> defenders;
    public int roundIndex;
    public bool lastBattle = true;
    public bool showBattleCtrlWhenPlayBack = true;
}

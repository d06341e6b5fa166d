/// <summary>
/// The outcome of an arena fight shown in the battle result dialog: ranks before and after, the
/// winner, and the gold reward.
/// </summary>
public class AraneBattleResult
{
    public int beforeRank;
    public int lastRank;
    public uint winner;
    public uint rewardGold;
}

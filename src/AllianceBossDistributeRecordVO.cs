/// <summary>
/// One line of the boss drop distribution record: who gave which item (with its quality) to whom.
/// </summary>
public class AllianceBossDistributeRecordVO
{
    public string operatePlayer;
    public string toPlayer;
    public string itemName;
    public int quality;
}

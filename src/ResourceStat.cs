/// <summary>
/// One row of the resource statistics dialog: the row's text key and its silver, food and wood
/// values; isPercent marks bonuses (stored in thousandths), isRate hourly amounts.
/// </summary>
public class ResourceStat
{
    public string key;
    public ulong silver;
    public ulong food;
    public ulong wood;
    public bool isPercent;
    public bool isRate;

    public ResourceStat(string key, ulong silver, ulong food, ulong wood, bool isPercent, bool isRate)
    {
        this.key = key;
        this.silver = silver;
        this.food = food;
        this.wood = wood;
        this.isPercent = isPercent;
        this.isRate = isRate;
    }
}

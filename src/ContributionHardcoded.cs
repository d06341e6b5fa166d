using GDSKit;

/// <summary>
/// The fixed rows of the alliance donation table (1 food, 2 wood, 3 silver, 4 the contribution
/// item, the ids AllianceProxy.DonateWhat is built with) and the text helpers of the donation
/// screen.
/// </summary>
public static class ContributionHardcoded
{
    public const int FOOD_ID = 1;
    public const int WOOD_ID = 2;
    public const int SILVER_ID = 3;
    public const int ITEM_ID = 4;

    public static alliance_contribute FoodGDS() { return alliance_contribute.GetInstance(FOOD_ID); }
    public static alliance_contribute WoodGDS() { return alliance_contribute.GetInstance(WOOD_ID); }
    public static alliance_contribute SilverGDS() { return alliance_contribute.GetInstance(SILVER_ID); }
    public static alliance_contribute ItemGDS() { return alliance_contribute.GetInstance(ITEM_ID); }

    /// <summary>
    /// The most of one resource a donation can take besides the player's stock: the table sets
    /// no such cap, so the stock alone limits it.
    /// </summary>
    public static ulong MaxDonateResourceNumber()
    {
        return ulong.MaxValue;
    }

    /// <summary>
    /// The unit written after a donation input, which counts bundles of num: "x1000".
    /// </summary>
    public static string PoorNamedSuffix(int num)
    {
        return "x" + num;
    }
}

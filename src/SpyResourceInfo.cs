using UnityEngine;
using proto_structs;

/// <summary>
/// The resource part of a scout report: food, silver and wood in the city, and how much of each
/// can be plundered. showSilver reveals the amounts, showAvailable the plunderable ones; what is
/// not revealed shows as "?".
/// </summary>
public class SpyResourceInfo : MonoBehaviour
{
    private const string UNKNOWN = "?";

    public UILabel lblFood;
    public UILabel lblSilver;
    public UILabel lblWood;
    public UILabel lblFoodCanHijack;
    public UILabel lblSilverCanHijack;
    public UILabel lblWoodCanHijack;

    public void SetData(SpyReportContent content, MarchProxy.SpyLevelInfo levelInfo)
    {
        lblFood.text = Format(content.food, levelInfo.showSilver);
        lblSilver.text = Format(content.silver, levelInfo.showSilver);
        lblWood.text = Format(content.wood, levelInfo.showSilver);
        lblFoodCanHijack.text = Format(content.food_can_hijack, levelInfo.showAvailable);
        lblSilverCanHijack.text = Format(content.silver_can_hijack, levelInfo.showAvailable);
        lblWoodCanHijack.text = Format(content.wood_can_hijack, levelInfo.showAvailable);
    }

    private string Format(ulong value, bool show)
    {
        return show ? UILabel.FormateNumberText(value.ToString(), UILabel.NumShowType.Full) : UNKNOWN;
    }
}

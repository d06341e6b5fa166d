/// <summary>
/// Holds one building's display data: name, slot, level, handler names and an optional custom menu
/// entry, with the menu flag defaulting to true.
/// </summary>
public class BuildingInfoDisplayVO
{
    public string name;
    public string customMenuName;
    public string customMenuImg;
    public GUIViewId customMenuUIID;
    public GUIDialogId customMenuDID;
    public string handler;
    public string centerBtnName;
    public string centerBtnHandler;
    public uint slot;
    public uint lv;
    public bool isOpenCityInfoMenu = true;
}

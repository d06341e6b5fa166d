/*
 * Shows one world-map illustration entry in a list. SetData sets the localized name from the
 * entry's name key and stores that name for the Name getter, and SetSelected toggles the highlight
 * objects and swaps the label and icon colours.
 */
using UnityEngine;

public class MapSceneGuideItem : MonoBehaviour
{
    public UILabel lbl_name;
    public UISprite spr_icon;
    public GameObject obj_select_item;
    public GameObject obj_select_outline;
    public Color select_color;
    public Color icon_normal_color;
    private string item_name;

    public string Name
    {
        get { return item_name; }
    }

    public void SetData(GDSKit.world_map_illustration data,bool ifSelect)
    {
        lbl_name.text = DI18n.T("dialog.world_map_illustration."+ data.world_map_illustration_name+".name");
        item_name = data.world_map_illustration_name;
        SetSelected(ifSelect);
    }

    public void SetSelected(bool state)
    {
        Utils.SetActive(obj_select_item, state);
        Utils.SetActive(obj_select_outline, state);
        lbl_name.color = state ? select_color : Color.white;
        spr_icon.color = state ? Color.white : icon_normal_color;
    }
}

/*
 * Shows a list of world map illustration entries beside a detail panel of tips and an image for
 * the selected entry. Init loads the illustration records once and takes the order-1 record as the
 * first selection. It sorts the records by order and wires ListView callbacks that recycle row
 * objects through a pool. Clicking a row sets current_guide_name, which SetGuideInfo uses to
 * rebuild the tip lines and sprite. The list is then reloaded so each row recomputes its selected
 * state from that name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GDSKit;

public class MapSceneGuideView : GUIDialog
{
    /// <summary>
    /// Tip rows created so far. They are reused across selections and only ever added to; rows
    /// beyond the current text are hidden.
    /// </summary>
    private List<MapSceneTipsInfo> tips_info_list = new List<MapSceneTipsInfo>();
    /// <summary>
    /// Rows handed back by the list view wait here, inactive, until the list asks for another row.
    /// </summary>
    private Queue<MapSceneGuideItem> item_pool = new Queue<MapSceneGuideItem>();
    private List<world_map_illustration> guide_item_list;
    /// <summary>
    /// Name of the selected illustration. Each row's name is compared against it to decide which
    /// row shows as selected.
    /// </summary>
    private string current_guide_name = string.Empty;

    public UILabel lbl_title;
    public UISprite spr_illustrate;
    public UIButton btn_close;
    public ListView guide_list_view;
    public MapSceneGuideItem guide_item_template;
    public MapSceneTipsInfo tips_info_template;
    public GameObject tips_anchor;

    public void Init()
    {
        lbl_title.text = DI18n.T("button.world_map_illustration.name");

        // Records are fetched only on the first Init; later calls reuse the cached list and keep
        // the current selection.
        if(guide_item_list == null)
        {
            // The predicate accepts every record. Its only other effect is to record the order-1
            // record's name as the default selection while no name is set yet.
            guide_item_list = world_map_illustration.Find(obj =>
                {
                    if(string.IsNullOrEmpty(current_guide_name) && obj.world_map_illustration_order == 1)
                    {
                        current_guide_name = obj.world_map_illustration_name;
                    }

                    return true;
                });
        }

        // Sorts ascending by order, e.g. orders 3,1,2 become 1,2,3, so a row index maps straight
        // to display position.
        guide_item_list.Sort((x,y) => x.world_map_illustration_order - y.world_map_illustration_order);

        guide_list_view.getItemHandler = delegate(int index) {
            MapSceneGuideItem item = null;

            if(item_pool.Count > 0)
            {
                item = item_pool.Dequeue();
            }
            else
            {
                GameObject item_obj = GameObject.Instantiate(guide_item_template.gameObject);
                item = item_obj.GetComponent<MapSceneGuideItem>();
                // The click listener is attached only when a row is first created; pooled rows
                // keep it, so reuse doesn't add it again.
                UIEventListener.Get(item_obj).onClick = OnItemClick;
            }
                
            item.gameObject.SetActive(true);

            return item.gameObject;
        };
        
        guide_list_view.returnItemHandler = delegate(GameObject item, int index) {
            item.SetActive(false);
            item_pool.Enqueue(item.GetComponent<MapSceneGuideItem>());
        };

        guide_list_view.getItemCountHandler = delegate() {
            return guide_item_list.Count;
        };

        guide_list_view.getItemHeightHandler = delegate(int index) {
            return 115;
        };

        guide_list_view.updateItemDataHandler = delegate(GameObject item, int index) {
            MapSceneGuideItem data = item.GetComponent<MapSceneGuideItem>();
            world_map_illustration guide_item = guide_item_list[index];

            // The selected flag is worked out again on every data update, so a ReloadData after a
            // click moves the highlight.
            data.SetData(guide_item, current_guide_name == guide_item.world_map_illustration_name);

            if(AppEnv.IsTriggerFTE)
            {
                // Only the gather_resource row gets the trigger key, and only while
                // AppEnv.IsTriggerFTE is set.
                if(guide_item.world_map_illustration_name == "gather_resource")
                {
                    FTEMask.AddTrigger("MapGuideViewGatherResourseButton",item,-1);
                }
            }
        };

        SetGuideInfo(current_guide_name);

        guide_list_view.ReloadData();
    }

    void OnItemClick(GameObject go)
    {
        MapSceneGuideItem item = go.GetComponent<MapSceneGuideItem>();

        // Clicking the row that is already selected changes nothing.
        if(current_guide_name == item.Name) return;

        item.SetSelected(true);

        current_guide_name = item.Name;

        SetGuideInfo(current_guide_name);

        guide_list_view.ReloadData();
    }

    void SetGuideInfo(string content)
    {
        // The localized description for the entry is split on newlines, one tip row per line.
        string str = DI18n.T(string.Format("dialog.world_map_illustration.{0}.desc", content));
        string[] arr = str.Split('\n');

        for(int i = 0; i < arr.Length; ++i)
        {
            // Rows are created only when the text has more lines than existing rows. Row i sits 70
            // units below row i-1, e.g. the third line at y = -140.
            if(i + 1 > tips_info_list.Count)
            {
                var tips_info = GameObject.Instantiate(tips_info_template) as MapSceneTipsInfo;

                Utils.AddChild(tips_anchor, tips_info.gameObject, true);

                tips_info.transform.localPosition = new Vector3(0, -70 * i, 0);
                tips_info.transform.localScale = Vector3.one;

                tips_info_list.Add(tips_info);
            }

            Utils.SetActive(tips_info_list[i].gameObject, true);
            tips_info_list[i].SetData(arr[i]);
        }

        // Rows left over from a longer earlier description are hidden, not destroyed.
        for(int i = arr.Length; i < tips_info_list.Count; ++i)
        {
            Utils.SetActive(tips_info_list[i].gameObject, false);
        }

        // The sprite name is the illustration name with the "subicon_" prefix.
        spr_illustrate.spriteName = "subicon_" + content;
    }
}

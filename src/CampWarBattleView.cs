/*
 * Fills the battle tab from the war info, reusing row objects across calls. Rows are only ever
 * added: the list grows to the fortress count and surplus rows are hidden rather than destroyed.
 */
using System.Collections.Generic;
using proto_structs;
using UnityEngine;

/// <summary>
/// Battle tab of the camp war dialog: one row per border fortress with its position and the camp
/// holding it (or that it is unoccupied).
/// </summary>
public class CampWarBattleView : MonoBehaviour
{
    public UIGrid grid;
    public CampWarDescItem itemTemplate;
    public UILabel lblEmpty;

    readonly List<CampWarDescItem> _items = new List<CampWarDescItem>();

    public void SetData(RpFrontierFortressWarfareInfo warInfo)
    {
        // A null info counts as no fortresses, so the empty label shows and every row is hidden.
        List<FrontierFortress> fortresses = warInfo == null ? new List<FrontierFortress>() : warInfo.frontierFortress;
        Utils.SetActive(lblEmpty.gameObject, fortresses.Count == 0);
        // For example, 5 existing rows and 3 fortresses add none and hide rows 3 and 4.
        while (_items.Count < fortresses.Count)
        {
            var item = GameObject.Instantiate(itemTemplate) as CampWarDescItem;
            Utils.AddChildAndReset(grid.gameObject, item.gameObject, true, true);
            _items.Add(item);
        }
        for (int i = 0; i < _items.Count; i++)
        {
            bool used = i < fortresses.Count;
            Utils.SetActive(_items[i].gameObject, used);
            if (!used)
            {
                continue;
            }
            FrontierFortress fortress = fortresses[i];
            // A fortress with no position gets a blank tip.
            _items[i].lbTip.text = fortress.ffPos == null ? string.Empty : string.Format("X:{0} Y:{1}", fortress.ffPos.x, fortress.ffPos.y);
            if (fortress.takenBy == CampType.CAMP_TYPE_NEUTRAL)
            {
                _items[i].lbInfo.text = DI18n.T("border_fortress.tile.unoccupied");
            }
            else
            {
                var param = new Dictionary<string, object>();
                // The camp's name key ends in the camp enum's number.
                param.Add("campName", DI18n.T("common.camp" + ((int)fortress.takenBy).ToString()));
                _items[i].lbInfo.text = DI18n.T("border_fortress.tile.occupied", param);
            }
        }
        // Lays out again after rows were shown, hidden or added.
        grid.Reposition();
    }
}

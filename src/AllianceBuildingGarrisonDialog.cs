/*
 * Shows the reinforcement teams stationed at an alliance building in a recycling ListView, or a
 * localized "no garrison" message when no list arrives. InitView sets the title and wires the list
 * callbacks, and SetData then stores the team list and reloads the rows. The count and update
 * callbacks read team_list without a null check, so they rely on SetData having stored a non-null
 * list before the list asks for rows.
 */
using System.Collections.Generic;
using UnityEngine;
using proto_structs;

public class AllianceBuildingGarrisonDialog : GUIDialog
{
    private const int ListItemHeight = 170;

    public UILabel title_label;
    public UILabel no_army_label;
    public ListView garrison_list;
    public GameObject item_temp;

    private RpAllianceTerritoryReinforceTeamList team_list;
    /// <summary>
    /// Holds hidden row objects handed back by the list. They are reused before any new copy of
    /// item_temp is instantiated.
    /// </summary>
    private Queue<GameObject> item_poll = new Queue<GameObject>();

    public void InitView()
    {
        title_label.text = DI18n.T("dialog.spec_garrison.title");
        InitGarrisonListView();
    }

    private void InitGarrisonListView()
    {
        garrison_list.getItemHandler = index =>
        {
            GameObject obj = null;
            if (item_poll.Count > 0)
            {
                obj = item_poll.Dequeue();
            }
            else
            {
                obj = GameObject.Instantiate(item_temp) as GameObject;
            }
            Utils.SetActive(obj, true);
            return obj;
        };

        garrison_list.getItemCountHandler = () =>
        {
            return team_list.list.Count;
        };

        garrison_list.getItemHeightHandler = index =>
        {
            return ListItemHeight;
        };

        garrison_list.updateItemDataHandler = (item, index) =>
        {
            AllianceTerritoryReinforceTeam team = team_list.list[index];
            item.GetComponent<AllianceBuildingGarrisonItem>().UpdateItem(team);
        };

        // Returned rows are deactivated and queued for reuse rather than destroyed.
        garrison_list.returnItemHandler = (item, index) =>
        {
            Utils.SetActive(item, false);
            item_poll.Enqueue(item);
        };
    }

    public void SetData(RpAllianceTerritoryReinforceTeamList list)
    {
        // A null list only shows the message and returns. team_list is left unchanged and the list
        // is not reloaded.
        if (list == null)
        {
            Utils.SetActive(no_army_label.gameObject, true);
            no_army_label.text = DI18n.T("dialog.alliance_building.no_garrison");
            return;
        }

        Utils.SetActive(no_army_label.gameObject, false);
        team_list = list;
        garrison_list.ReloadData();
        // The scroll position is reset after the reload so a new list starts at its top.
        garrison_list.ResetPosition();
    }
}

/*
 * Shows the owners of one super resource tile in a scrolling list and a count-over-limit title.
 * The list view calls back into this dialog for item count, items, heights and data binding, which
 * reads the `owners` list filled by `SetData`. Row objects come from a pool of recycled rows or
 * are cloned from the template. The `teams` list tracks the rows currently bound to data so
 * `HeatBeat` reaches only those. `Init` must run before `SetData`, because the list view's
 * handlers are only installed in `InitListView`.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using proto_structs;
using GDSKit;

public class SuperResourceTeamInfoDialog : GUIDialog
{
    public UILabel lbTitle;
    public ListView listView;
    public GameObject teamTemplete;

    public float itemHeight = 560f;

    public Color numPrefix1Color;
    public Color numPrefix2Color;
    public Color maxValueColor;

    private List<SuperResourceTileOwner> owners;
    /// <summary>
    /// Rows handed back by the list view are kept here inactive and reused before any new clone of
    /// the template is made.
    /// </summary>
    private Queue<GameObject> objectPool = new Queue<GameObject>();
    private RpSuperResourceDetail detailInfo;
    private super_resource_tile tileConf;
    /// <summary>
    /// Rows currently showing an owner: added when bound, removed when the list view returns them.
    /// </summary>
    private List<SuperResourceMineTeam> teams = new List<SuperResourceMineTeam>();

    private void InitListView()
    {
        this.listView.getItemCountHandler = delegate ()
        {
            // Until the first `SetData`, `owners` is null and the list shows no rows.
            return owners == null ? 0 : owners.Count;
        };
        this.listView.getItemHandler = delegate (int index)
        {
            GameObject retGo = null;
            if (objectPool.Count > 0)
            {
                retGo = objectPool.Dequeue();
            }
            else
            {
                retGo = GameObject.Instantiate(teamTemplete) as GameObject;
            }
            // Pooled rows were deactivated on return, so every handed-out row is switched back on.
            retGo.SetActive(true);

            return retGo;
        };
        this.listView.returnItemHandler = delegate (GameObject item, int index)
        {
            item.SetActive(false);
            SuperResourceMineTeam teamItem = item.GetComponent<SuperResourceMineTeam>();
            if (teams.Contains(teamItem))
            {
                teams.Remove(teamItem);
            }
            objectPool.Enqueue(item);

        };

        this.listView.getItemHeightHandler = delegate (int index)
        {
            return itemHeight;
        };
        this.listView.updateItemDataHandler = delegate (GameObject item, int index)
        {
            SuperResourceMineTeam team = item.GetComponent<SuperResourceMineTeam>();
            // A recycled row can be rebound to another index without being returned first; the
            // check keeps it from being listed twice.
            if (!teams.Contains(team))
            {
                teams.Add(team);
            }
            team.hdlOnPlayerIconClicked = this.OnPlayerClick;
            // Each row reads its own owner plus the shared detail and tile config saved by
            // `SetData`.
            team.SetData(owners[index], detailInfo, tileConf);
        };
    }

    public void Init()
    {
        InitListView();
    }

    public void SetData(RpSuperResourceDetail detail)
    {
        List<SuperResourceTileOwner> members = detail.members;
        this.detailInfo = detail;
        this.tileConf = super_resource_tile.GetInstance((int)detail.resourceLevel, (int)detail.resourceType);

        // The list is created once and then refilled in place, so the count handler keeps reading
        // the same object.
        if (owners == null)
        {
            owners = new List<SuperResourceTileOwner>();
        }

        owners.Clear();
        owners.AddRange(members);
        // Reloading after `owners` is refilled lets the list view read the new count and rebind
        // every row.
        listView.ReloadData();

        super_resource_tile conf = super_resource_tile.GetInstance((int)detail.resourceLevel, (int)detail.resourceType);
        int max = conf.collect_player_limit;

        // With 3 members and a limit of 5, the count and "/5" get separate colours; at 5 of 5 or
        // more, the whole "5/5" uses `maxValueColor`. "[-]" closes each NGUI colour span.
        if (max > members.Count)
        {
            lbTitle.text = Utils.Color2NGUIPrefix(numPrefix1Color) + members.Count.ToString() + "[-]" + Utils.Color2NGUIPrefix(numPrefix2Color) + "/" + max.ToString() + "[-]";
        }
        else
        {
            lbTitle.text = Utils.Color2NGUIPrefix(maxValueColor) + members.Count.ToString() + "/" + max.ToString() + "[-]";
        }
    }

    public void HeatBeat()
    {
        // Forwards the tick to each bound row only; pooled rows get nothing.
        for (int i = 0; i < teams.Count; i++)
        {
            SuperResourceMineTeam team = teams[i];
            team.HeatBeat();
        }
    }

    private void OnPlayerClick(string playerId)
    {
        App.GUIMgr.OpenDialog(GUIDialogId.PlayerOperate, playerId, null, null, GUIMgr.GUIDialogWaitOption.Inherited);
    }
}

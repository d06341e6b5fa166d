/*
 * Feeds a list of generals into a recycling GridView made of GeneralItem cells. InitGridView
 * installs four callbacks: one counts items, one creates a cell by reusing a pooled object or
 * instantiating the template, one fills a cell with a general's info, new flag and team slot, and
 * one hides a cell, unregisters it and pools it. activeItems maps general ids to visible cells and
 * is cleared whenever the list changes. SetData, AddGeneral and RmvGeneral edit the list, reload
 * and notify hdlOnGeneralDataChanged, while UpdateGeneral only replaces an entry.
 */
using UnityEngine;
using System.Collections.Generic;
using proto_structs;
using System;
using GDSKit;

public class GeneralItemGrid : MonoBehaviour
{
    public GridView gridView;
    public GameObject itemTemplate;
	public bool displayNew;
    public Action hdlOnGeneralDataChanged;
    /// <summary>
    /// Holds hidden cells handed back by the grid; these are reused before a new one is
    /// instantiated.
    /// </summary>
    private Queue<GameObject> _pool = new Queue<GameObject>();

    public float itemScale = 1f;
    public Dictionary<string, GeneralItem> activeItems = new Dictionary<string, GeneralItem>();
    public bool needUpgradeFlag { get; set; }

    public bool isShowTeamPos = true;

    private List<General> _generalList = new List<General>();

    /// <summary>
    /// The handlers capture the click handler and the drag flag, so calling this again replaces all
    /// four callbacks. It ends with a reload.
    /// </summary>
    public void InitGridView(Action<General> onGeneralClickHandler, bool drag = false)
    {
        gridView.getItemCountHandler = () =>
        {
            return _generalList == null ? 0 : _generalList.Count;
        };

        gridView.getItemHandler = (row, col) =>
        {
            GameObject gameObj = null;
            if (_pool.Count > 0)
            {
                gameObj = _pool.Dequeue();
            }
            else
            {
                gameObj = Instantiate(itemTemplate) as GameObject;
            }

            gameObj.name = "GeneralItem_" + row + "_" + col;
            // The name carries the row and column and is registered with FTEMask under that name.
            FTEMask.AddTrigger(gameObj.name, gameObj.gameObject);

            General general = _generalList[gridView.RowColToIndex(row, col)];
            GeneralItem item = gameObj.GetComponent<GeneralItem>();
            // Dictionary.Add throws if the id is already mapped, which is why every list change
            // clears activeItems before reloading.
            if (general != null)
                activeItems.Add(general.id, item);

            item.onClickHdl = onGeneralClickHandler;
            // While a cell is being dragged the ScrollView is switched off so the list does not
            // scroll underneath; the drag-end handler switches it back on.
            item.onDragBeginHdl = () =>
            {
                gridView.GetComponent<ScrollView>().enabled = false;
            };

            item.onDragEndHdl = () =>
            {
                gridView.GetComponent<ScrollView>().enabled = true;
            };

            item.content.transform.localScale = new Vector3(itemScale, itemScale, itemScale);
            Vector3 pos = item.content.transform.localPosition;
            pos.x = 5;
            pos.y = -5;
            item.content.transform.localPosition = pos;

            gameObj.SetActive(true);

            // With drag on, each cell is both a draggable and a drop target of the Generals type;
            // the return handler removes both registrations.
            if (drag == true)
            {
                App.GUIMgr.AddDraggable(DragDropController.DragType.Generals, gameObj.GetComponent<GeneralItem>());
                App.GUIMgr.AddDropable(DragDropController.DragType.Generals, gameObj.GetComponent<GeneralItem>());
            }
            return gameObj;
        };

        gridView.updateItemDataHandler = (item, row, col) =>
        {
            General gnr = _generalList[gridView.RowColToIndex(row, col)];
            // A null entry leaves the cell showing whatever it displayed before.
            if (gnr == null)
            {
                return;
            }

            GeneralProxy.GeneralFinalInfo info = App.ProxyMgr.GeneralProxy.GetGeneralFinalInfo(gnr.name);

            if (displayNew)
            {
                item.GetComponent<GeneralItem>().SetNew(App.ProxyMgr.GeneralProxy.IsNew(gnr.id));
            }

            // Team positions are zero-based, so 1 is added and 0 keeps meaning no team, e.g.
            // position 0 shows squad 1. Setting i to Count before the break leaves both loops at
            // the first match.
            uint teamPos = 0;
            if (isShowTeamPos)
            {
                List<MarchTeam> marchTeamDatas = App.ProxyMgr.MarchTeamProxy.GetAllMarchTeam();
                // -------get team sequenceNum----------
                for (int i = 0; i < marchTeamDatas.Count; i++)
                {
                    MarchTeam tmpTeam = marchTeamDatas[i];
                    for (int j = 0; j < tmpTeam.generalList.Count; j++)
                    {
                        General general = tmpTeam.generalList[j];

                        if (general.id == gnr.id) // 找到这个武将
                        {
                            teamPos = tmpTeam.position + 1;
                            // 找到这个队
                            i = marchTeamDatas.Count;
                            break;
                        }
                    }
                }
            }

            GeneralItem gnrItem = item.GetComponent<GeneralItem>();
            // This has to be set before SetData because RefreshUI reads it.
            gnrItem.needUpgradeFlag = needUpgradeFlag;
            gnrItem.SetData(gnr, info, teamPos);

            // The indexer overwrites instead of throwing, since the creation step may already have
            // mapped this id.
            activeItems[gnr.id] = gnrItem;
        };

        gridView.returnItemHandler = (item, row, col) =>
        {
            item.SetActive(false);

            if (drag == true)
            {
                App.GUIMgr.RmvDraggable(DragDropController.DragType.Generals, item.GetComponent<GeneralItem>());
                App.GUIMgr.RmvDropable(DragDropController.DragType.Generals, item.GetComponent<GeneralItem>());
            }

            GeneralItem gnrItem = item.GetComponent<GeneralItem>();
            // The general is null when the cell was never given data.
            if (gnrItem.general != null && activeItems.ContainsKey(gnrItem.general.id))
            {
                activeItems.Remove(gnrItem.general.id);
            }

            _pool.Enqueue(item);
        };

        gridView.ReloadData();
    }

    /// <summary>
    /// Copies the entries, so later edits to the caller's list do not affect the grid.
    /// </summary>
    public void SetData(List<General> generalList)
    {
        _generalList.Clear();
        _generalList.AddRange(generalList);

        activeItems.Clear();

        gridView.ReloadData();

        if (hdlOnGeneralDataChanged != null)
            hdlOnGeneralDataChanged();
    }

    /// <summary>
    /// The general has to be in the list already; otherwise Find gives null, IndexOf gives -1 and
    /// the assignment throws. No reload happens, so call Refresh to redraw.
    /// </summary>
    public void UpdateGeneral(General general)
    {
        int index = _generalList.IndexOf(_generalList.Find((General obj) => { return obj.id == general.id; }));
        _generalList[index] = general;
    }

    /// <summary>
    /// Removes every entry with that id. Passing refresh false lets a caller batch several edits
    /// and reload once.
    /// </summary>
    public void RmvGeneral(General general, bool refresh = true)
    {
        _generalList.RemoveAll((g) => { return g.id == general.id; });

        activeItems.Clear();

        if (refresh)
            gridView.ReloadData();

        if (hdlOnGeneralDataChanged != null)
            hdlOnGeneralDataChanged();
    }

    public void AddGeneral(General general, bool refresh = true)
    {
        // The duplicate check uses General's equality rather than the id comparison used
        // elsewhere. The list is then replaced by the proxy's sorted copy.
        if (_generalList.Contains(general))
            return;

        _generalList.Add(general);
        _generalList = App.ProxyMgr.GeneralProxy.GetSortedGenerals(_generalList);

        activeItems.Clear();

        if (refresh)
            gridView.ReloadData();

        if (hdlOnGeneralDataChanged != null)
            hdlOnGeneralDataChanged();
    }

    public int GetGeneralCount()
    {
        return _generalList == null ? 0 : _generalList.Count;
    }

    /// <summary>
    /// Redraws the visible cells from the current list without changing it.
    /// </summary>
    public void Refresh()
    {
        gridView.ReloadData();
    }
}

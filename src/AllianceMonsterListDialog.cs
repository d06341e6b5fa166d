/*
 * Lists the alliance's summoned-boss strongholds in a pooled ListView, with a countdown until the
 * boss disappears and a button that swaps this dialog for the boss rank dialog. InitBase sets the
 * labels and wires the list callbacks. SetData stores the stronghold list, reloads the rows,
 * refreshes the countdown and hooks the rank button. SetDisAppearTime is public so a caller can
 * re-run it to tick the countdown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using proto_structs;

public class AllianceMonsterListDialog : GUIDialog
{
    public GameObject btnRank;
    public UILabel lbDisappearTimePrefix;
    public UILabel lbtime;
    public UILabel lbBtnRank;
    public ListView monsterList;
    public GameObject monsterListItemTemp;
    private RpBossSummonStrongHoldList holdList;
    /// <summary>
    /// Handed to each row on every update, so all rows report their coordinate to whoever set this
    /// field.
    /// </summary>
    public Action<Coord> clickViewHandler;
    public float itemHeight = 180f;
    /// <summary>
    /// Holds hidden rows returned by the list. They are reused before new copies of the template
    /// are instantiated.
    /// </summary>
    private Queue<GameObject> objPoll = new Queue<GameObject>();

    public void InitList()
    {
        monsterList.getItemHandler = index =>
        {
            GameObject obj = null;
            if (objPoll.Count > 0)
            {
                obj = objPoll.Dequeue();
            }
            else
            {
                obj = GameObject.Instantiate(monsterListItemTemp) as GameObject;
            }
            obj.SetActive(true);
            return obj;
        };

        monsterList.getItemCountHandler = () =>
        {
            // Reports zero rows until data arrives, so the list can be built before SetData.
            return holdList != null ? holdList.strongHoldList.Count : 0;
        };

        monsterList.getItemHeightHandler = index =>
        {
            return itemHeight;
        };

        monsterList.returnItemHandler = (item, index) =>
        {
            item.SetActive(false);
            objPoll.Enqueue(item);
        };

        monsterList.updateItemDataHandler = (item, index) =>
        {
            AllianceMonsterListItem itemBeh = item.GetComponent<AllianceMonsterListItem>() as AllianceMonsterListItem;
            BossSummonStrongHold hold = holdList.strongHoldList[index];
            itemBeh.clickViewHandler = clickViewHandler;
            itemBeh.SetData(hold);
        };
    }

    public void SetData(RpBossSummonStrongHoldList data)
    {
        // Null data is ignored, leaving the previous list, countdown and button hook in place.
        if(data == null)
        {
            return;
        }
        holdList = data;
        monsterList.ReloadData();
        SetDisAppearTime();
        // The rank button is hooked only after non-null data arrives, because OnClickRank reads
        // holdList.
        UIEventListener.Get(btnRank).onClick = OnClickRank;
    }

    public void InitBase()
    {
        lbBtnRank.text = DI18n.T("button.boss_rank");
        lbDisappearTimePrefix.text = DI18n.T("boss.disappear_time");
        InitList();
    }

    public void SetDisAppearTime()
    {
        if(holdList == null)
        {
            lbtime.text = string.Empty;
            return;
        }
        // The end time is the creation time plus the boss's configured duration, in the same
        // units. For example, created at 1000 with duration 600 gives 1600; a server time of 1450
        // shows 150, and 1600 or later shows 0.
        ulong create = (ulong)holdList.createAt;

        GDSKit.alliance_boss gds = GDSKit.alliance_boss.GetInstance(holdList.allianceBossId);
        ulong dieTime = create + (ulong)gds.alliance_boss_duration_time;
        ulong curTime = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
        // Both values are unsigned, so the comparison keeps a past end time from being subtracted
        // into a huge wrapped value.
        if (dieTime > curTime)
        {
            lbtime.text = TimeFormatter.FormatH2M2S2Trim((int)(dieTime - curTime));
        }
        else
        {
            lbtime.text = TimeFormatter.FormatH2M2S2Trim(0);
        }

        // 布局
        lbDisappearTimePrefix.GetComponent<GUIAnchor>().SetDirty();
        lbtime.GetComponent<GUIAnchor>().SetDirty();
    }

    private void OnClickRank(GameObject go)
    {
        // This dialog is closed first. The rank dialog then opens with the rank id, the boss id
        // and the Rank tab, in that order.
        GUIMgr.GUIDialogCloseRequest req = new GUIMgr.GUIDialogCloseRequest();
        req.dialogId = GUIDialogId.AllianceMonsterList;
        App.GUIMgr.CloseDialog(req);

        ArrayList callback = new ArrayList(3);
        callback.Add(holdList.rankId);
        callback.Add(holdList.allianceBossId);
        callback.Add(AllianceBossRankDialog.ToggleType.Rank);
        App.GUIMgr.OpenDialog(GUIDialogId.AllianceBossRank, callback, null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
    }
}

/*
 * Shows or hides the alliance boss icon and opens or closes the AllianceMonsterList dialog from
 * it. Refresh runs at registration and on each boss-list event: it looks up the player's open boss
 * and hides the view, also closing the dialog, when there is none. Two flags record a dialog open
 * or close that is still in progress, so repeated clicks do not send duplicate requests; the
 * dialog callbacks clear both flags. Scene clicks, and NGUI clicks outside the icon and the
 * dialog, close the dialog.
 */
using System;
using proto_structs;
using System.Collections.Generic;
using GDSKit;
using System.Collections;
using int64 = System.Int64;
using UnityEngine;

public class AllianceBossMenuMediator: Mediator<AllianceBossMenu> 
{
    RpBossSummonStrongHoldList bossData;

    public override void OnRegister()
    {
        base.OnRegister();
        AddListener(EventId.AllianceBossRevBossList, Refresh);
        AddListener(EventId.SceneClick, OnScenceClick);
        AddListener(EventId.NGUIEvent, OnNguiEvent);
        View.handleClick = OnClickBossIcon;
        // The first refresh here matches the view to the current boss state before any event
        // arrives.
        Refresh(null);
    }

    void Refresh(object param)
    {
        bossData = App.ProxyMgr.AllianceBossProxy.GetMyOpenBoss();
        var isBossOpen = CheckBossOpen();
        if (!isBossOpen)
        {
            View.gameObject.SetActive(false);
            CloseMenu();
        }
        else
        {
            View.gameObject.SetActive(true);
            View.SetData(bossData.allianceBossId);
        }
    }

    private bool CheckBossOpen()
    {
        if (bossData == null)
        {
            return false;
        }
        return true;

    }

    private void OnClickBossIcon()
    {
        // While an open request is still pending, clicks are ignored.
        if (isOpeningMonsterList)
        {
            return;
        }
        var dialog = App.GUIMgr.GetDialog(GUIDialogId.AllianceMonsterList);
        if (dialog != null)
        {
            var closeRequest = new GUIMgr.GUIDialogCloseRequest();
            closeRequest.dialogId = GUIDialogId.AllianceMonsterList;
            closeRequest.waitOption = GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly;
            // A click during a close already in progress sends no second request.
            if (!isClosingMonsterList)
            {
                closeRequest.afterClosed = OnClosedMonsterListDialog;
                App.GUIMgr.CloseDialog(closeRequest);
                isClosingMonsterList = true;
            }
        }
        else
        {
            if (bossData != null && CheckBossOpen())
            {
                // Calling the iterator method only creates the enumerator; the flags are reset
                // when GUIMgr runs it.
                App.GUIMgr.OpenDialog(GUIDialogId.AllianceMonsterList, bossData, OnOpenedMonsterListDialog(), null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
                isOpeningMonsterList = true;
            }
            
        }
    }

    bool isOpeningMonsterList = false;

    IEnumerator OnOpenedMonsterListDialog()
    {
        isOpeningMonsterList = false;
        isClosingMonsterList = false;
        yield break;
    }
    bool isClosingMonsterList = false;
    void OnClosedMonsterListDialog()
    {
        isClosingMonsterList = false;
        isOpeningMonsterList = false;
    }

    void CloseMenu()
    {
        if (isClosingMonsterList)
        {
            return;
        }
        var closeRequest = new GUIMgr.GUIDialogCloseRequest();
        closeRequest.dialogId = GUIDialogId.AllianceMonsterList;
        closeRequest.waitOption = GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly;
        // During an open still in progress, the close is sent without looking the dialog up.
        if (isOpeningMonsterList)
        {
            closeRequest.afterClosed = OnClosedMonsterListDialog;
            App.GUIMgr.CloseDialog(closeRequest);
            isClosingMonsterList = true;
            return;
        }
        var dialog = App.GUIMgr.GetDialog(GUIDialogId.AllianceMonsterList);
        if (dialog != null)
        {
            closeRequest.afterClosed = OnClosedMonsterListDialog;
            App.GUIMgr.CloseDialog(closeRequest);
            isClosingMonsterList = true;
        }
    }

    void OnScenceClick(object param)
    {
        CloseMenu();
    }

    void OnNguiEvent(object param)
    {
        // Only OnClick events count. A click on the boss texture is left to OnClickBossIcon, and a
        // click inside the dialog keeps it open.
        GUIMgr.NGUIEvent nguiEvent = param as GUIMgr.NGUIEvent;
        bool isClose = false;
        if (nguiEvent.funcName == "OnClick")
        {
            if (nguiEvent.go.Equals(View.bossTex.gameObject))
            {
                isClose = false;
            }
            else if (nguiEvent.go.GetComponentInParent<AllianceMonsterListDialog>() != null)
            {
                isClose = false;
            }
            else
            {
                isClose = true;
            }
        }
        if (isClose)
        {
            CloseMenu();
        }

    }
}

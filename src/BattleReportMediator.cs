using System.Collections.Generic;
using UnityEngine;
using proto_structs;

/// <summary>
/// Feature: 战斗战报. Shows a battle report in the report dialog, replays a round of it, and
/// shares it to chat.
/// </summary>
public class BattleReportMediator : ShowHideMediator<BattleReportView>
{
    MailVo _mailVO;

    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        View.hdlBtnReplayClicked = OnReplay;
        View.hdlBtnShareClicked = OnShare;
        View.Init();
    }

    public void SetData(MailVo mailVO)
    {
        _mailVO = mailVO;
        View.SetData(mailVO);
    }

    public void SetCoordModel(GameObject coordModel)
    {
        View.SetCoordModel(coordModel);
    }

    /// <summary>
    /// Closes the report and plays the battle of the round clicked; the list holds one battle per
    /// round.
    /// </summary>
    void OnReplay(int index)
    {
        if (_mailVO == null || _mailVO.ReportContent == null)
        {
            return;
        }
        BattleReportContent content = _mailVO.ReportContent.battleReportContent;
        if (content.battleList.Count <= 0)
        {
            App.GUIMgr.OpenConfirmation("战斗列表为空!");
            return;
        }
        BattleSpectatorArg arg = new BattleSpectatorArg();
        if (index >= 0 && index < content.battleList.Count && content.battleList.Count > 1)
        {
            arg.BattleList = new List<Battle> { content.battleList[index] };
        }
        else
        {
            arg.BattleList = content.battleList;
        }
        arg.AbsentAttackerNum = 0;
        arg.AbsentDefenderNum = content.absenteeList.Count;
        App.ProxyMgr.BattleShareProxy.isShareBattle = false;

        GUIMgr.GUIDialogCloseRequest request = new GUIMgr.GUIDialogCloseRequest();
        request.dialogId = GUIDialogId.Report;
        request.ignoreCloseCallback = true;
        App.GUIMgr.CloseDialog(request);
        App.GUIMgr.MainChrome.ResumeFromHide();
        App.EventMgr.Post(EventId.BattleSpectatorPlayback, arg);
    }

    void OnShare(ChatShareInfo shareInfo)
    {
        App.GUIMgr.OpenDialog(GUIDialogId.ChatShareDialog, new Tupple<ChatMsgType, ChatShareInfo>(ChatMsgType.SHARE_BATTLEREPORT, shareInfo));
    }
}

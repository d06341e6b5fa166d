/*
 * Runs the tutorial step where the player claims a quest reward. Exec builds a list of sub-steps
 * and then runs them in order, yielding each one's Exec coroutine. The sub-steps highlight the
 * claim button and wait for a click on it, then log tutorial events. They then dispatch locally
 * built quest, city and player responses through the socket manager, using questId and
 * nextQuestId. Last, they wait for one or two reward toasters and hide each one on a tutorial
 * click. _curStep tracks the running sub-step, and OnEvent forwards events only to it.
 */
using System.Collections;
using System.Collections.Generic;

public class FTEStepClaimQuestReward : FTEStepBase
{
    public uint questId;
    public uint nextQuestId;
    public bool isGainGeneral;
    private FTEStepBase _curStep;
    /// <summary>
    /// Filled inside Exec from the public fields, so questId, nextQuestId and isGainGeneral must be
    /// set before Exec runs.
    /// </summary>
    private List<FTEStepBase> _steps = new List<FTEStepBase>();
    public FTEStepClaimQuestReward()
    {
    }

    public override IEnumerator Exec()
    {
        // 点击领取按钮
        _steps.Add(new FTEStepAction(() =>
        {
            var btn = SingleInstanceComponent<FTEMask>.Get().GetTrigger("QuestMenuClaimButton");
            // The hole is placed 150 pixels left of the button's screen point; casting the Vector3
            // sum to Vector2 drops the depth component.
            UnityEngine.Vector2 screenPos = (UnityEngine.Vector2)(App.GUIMgr.currentCamera.cachedCamera.WorldToScreenPoint(btn.transform.position) + new UnityEngine.Vector3(-150f, 0f));
            SingleInstanceComponent<FTEMask>.Get().SetHollowPos(screenPos);
        }));
        _steps.Add(new FTEStepUIClick_Trigger("QuestMenuClaimButton"));
        _steps.Add(new FTEStepAction(() =>
        {
            FTEModule.SendFteEventLog(29, 0, true);
        }));
        _steps.Add(new FTEStepAction(() =>
        {
            SingleInstanceComponent<FTEMask>.Get().HideHollow();
        }));
        _steps.Add(new FTEStepWait(.5f));

        // 生成假数据
        _steps.Add(new FTEStepAction(() =>
        {
            // Payloads come from OfflineDataHooker: quests are built for nextQuestId, and the city
            // and player for questId.
            App.SocketMgr.FakeDispatch(common.ResponseId.QUESTS, OfflineDataHooker.FakeQuests(nextQuestId, true));
            App.SocketMgr.FakeDispatch(common.ResponseId.CITY, OfflineDataHooker.FakeCityWithQuest(questId));
            App.SocketMgr.FakeDispatch(common.ResponseId.PLAYER, OfflineDataHooker.FakePlayerWithQuest(questId));
            App.SocketMgr.FakeReceivedAllRCs();
            SingleInstanceComponent<FTEMask>.Get().SetMask(true);
        }));

        // 等待显示进度条toaster
        _steps.Add(new FTEStepWaitEvent(EventId.ToasterShown));
        _steps.Add(new FTEStepWaitEvent(EventId.FTEClick, () =>
        {
            App.EventMgr.Post(EventId.HideToaster, Toaster.ToasterType.QuestReward);
            FTEModule.SendFteEventLog(30, 0, true);
        }));

        // A second toaster, for a gained general, is waited for and dismissed only when
        // isGainGeneral is set.
        if (isGainGeneral)
        {
            _steps.Add(new FTEStepWaitEvent(EventId.ToasterShown));
            _steps.Add(new FTEStepWaitEvent(EventId.FTEClick, () =>
            {
                App.EventMgr.Post(EventId.HideToaster, Toaster.ToasterType.GainGeneral);
                FTEModule.SendFteEventLog(31, 0, true);
            }));
        }

        // Each sub-step is made current before its coroutine is yielded, so OnEvent reaches the
        // step that is waiting.
        foreach (var step in _steps)
        {
            _curStep = step;
            yield return _curStep.Exec();
        }
    }

    public override void OnEvent(EventId eventId, object param)
    {
        if (_curStep != null)
        {
            _curStep.OnEvent(eventId, param);
        }
    }

}

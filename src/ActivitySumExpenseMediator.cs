/*
 * Connects the cumulative-expense view to ActivitySumExpenseProxy. When the view opens, the
 * mediator wires the claim callback, runs Init and asks the server for the activity list. The
 * proxy's update event makes the view call SetData, and each heartbeat updates its countdown. A
 * claim sends the request, then refreshes the view and shows a toaster with that tier's rewards.
 */
using System.Collections.Generic;
using proto_structs;

public class ActivitySumExpenseMediator : Mediator<ActivitySumExpenseView>
{
    private ActivitySumExpenseProxy proxy;

    public ActivitySumExpenseMediator()
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();
        proxy = App.ProxyMgr.ActivitySumExpenseProxy;

        // The proxy posts this event after it parses a list response.
        AddListener(EventId.ActivitySumExpenseUpdate, param =>
        {
            if (View != null)
            {
                View.SetData();
            }
        });
        AddListener(EventId.HeartBeat, HandleHeartBeat);
    }


    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        // Set before Init so that every row instantiated later receives the claim callback.
        View.CallbackClaim = OnClaim;
        View.Init();
        // Sent after Init, so the list handlers are in place when the update event arrives.
        proxy.RequestSumExpenseList();
    }

    public override void OnRemove()
    {
        base.OnRemove();
        View.CallbackClaim = null;
        View.Dispose();
    }

    private void HandleHeartBeat(object param)
    {
        if (View != null)
        {
            View.UpdateTime();
        }
    }
    
    private void OnClaim(int index)
    {
        // index is the row index, which is also the position in RewardsInfoList and in the proxy's
        // claim status list. The callback runs after the proxy has marked that slot claimed, so
        // SetData shows the row as claimed.
        proxy.RequestClaimReward(index, () =>
        {
            View.SetData();

            //gotReward
            var info = proxy.RewardsInfoList[index];

            MailRewardToaster.MailAttachmentToasterInfo messageInfo = new MailRewardToaster.MailAttachmentToasterInfo();
            messageInfo.title = DI18n.T("common.rewards");
            List<DropItemVO> tempList = new List<DropItemVO>();
            for (int j = 0; j < info.rewards.Count; j++)
            {
                var rewardData = info.rewards[j];
                // Each reward's num is cast to int for the toaster item.
                DropItemVO vo = DropItemVO.CreatDropItemVO(rewardData.type, rewardData.name, (int)rewardData.num, DropItemVO.DropStyle.CountBelowIcon, true, false);
                tempList.Add(vo);
            }
            messageInfo.dropVOs = tempList;
            App.GUIMgr.ShowToaster(messageInfo, false);
        });
    }
}

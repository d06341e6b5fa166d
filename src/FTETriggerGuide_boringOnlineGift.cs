/// <summary>
/// Has the assistant NPC explain the online gift, then hides it and points to the main chrome
/// online gift button. A final action may send an online gift request and show a toaster for the
/// gift.
/// </summary>
public class FTETriggerGuide_boringOnlineGift : FTETriggerBaseTask
{
    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom, new System.Collections.Generic.List<string> { DI18n.T("dialog.guide_book.boring_online_gift.desc") }));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
        _steps.Add(new FTEGuideMainChromeClick("mainChromeOnlineGift", () => { Interrupt(); }, new UnityEngine.Vector3(0f, 20f), new UnityEngine.Vector3(40f, -30f)));
        _steps.Add(new FTEStepAction(() =>
        {
            // The whole action is skipped while a quest toaster is showing or the event menu is
            // activating, deactivating or animating.
            if (App.GUIMgr.IsShowQuestToaster() || App.GUIMgr.MainChrome.eventMenu.ActivingDeactiving || App.GUIMgr.MainChrome.isEventMenuAnimating) { return; }
            long time = App.ProxyMgr.OnlineGiftProxy.GetLeftTime();
            // Only a left time of exactly -1 leads on; any other value, 0 included, ends the step
            // with nothing sent.
            if (time == -1)
            {
                // The toaster's item name and amount come from the cached online_gift, read before
                // the menu is hidden and the empty H_ONLINE_GIFT request goes out.
                proto_structs.RpOnlineGift data = App.ProxyMgr.OnlineGiftProxy.online_gift;
                var info = new OnlineGiftToaster.OnlineGiftToasterInfo(data.itemName, data.amount);
                Utils.SetActive(App.GUIMgr.MainChrome.onlineGiftMenu.root, false);
                proto_structs.RqData reqData = RequestVO.CreateEmpty();
                App.SocketMgr.SendProto(common.RequestId.H_ONLINE_GIFT, reqData.seqNum, reqData, true);
                App.GUIMgr.ShowToaster(info);
            }
        }));
    }
}

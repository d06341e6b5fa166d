/*
 * Wires the login reward view: the get button sends a claim, and both the reward-list event and
 * player updates redraw all items. On open it first draws from cached data, then requests a fresh
 * list; the response posts ActivityLoginReward, which triggers the redraw.
 */
using proto_structs;

    public class ActivityLoginRewardMediator : Mediator<ActivityLoginRewardView>
    {
        public override void OnRegister()
        {
            base.OnRegister();

            EventDelegate.Add(View.btnGet.onClick, OnClickGetButton);
            AddListener(EventId.ActivityLoginReward, delegate(object param)
            {
                View.UpdateAllItems();
            });
            AddListener(EventId.PlayerUpdate, delegate(object param)
            {
                if (View != null)
                {
                    View.UpdateAllItems();
                }
            });
        }

        public override void OnOpen(object param)
        {
            base.OnOpen(param);

            View.InitAllItems();
            View.UpdateAllItems();

            App.ProxyMgr.ActivityLoginProxy.GetRewardList();
        }

        public override void OnBeforeRemove()
        {
            base.OnBeforeRemove();
            View.scrollItemList.gameObject.SetActive(false);
        }

        public void OnClickGetButton()
        {
            App.ProxyMgr.ActivityLoginProxy.ClaimReward(OnSCClaimSuccess);
        }

        /// <summary>
        /// Shows a success toast only; the redraw comes from the events registered above.
        /// </summary>
        SocketMgr.SuccessCallback OnSCClaimSuccess = () =>
        {
            App.GUIMgr.ShowTextToaster(DI18n.T("toaster.loginreward.success"));
        };
    }

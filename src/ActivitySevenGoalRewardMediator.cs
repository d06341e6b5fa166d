/*
 * Shows a dialog for claiming the final seven-goal reward, opened with an int page type. On open,
 * the mediator wires the dialog's claim callback and fills the view. A claim asks the proxy for
 * the final reward; once the request calls back, the dialog closes and a toaster shows the proxy's
 * final reward. On removal, the callback is cleared and the view disposed.
 */
using System.Collections.Generic;

public class ActivitySevenGoalRewardMediator : Mediator<ActivitySevenGoalRewardDialog> {

    private ActivitySevenGoalProxy proxy;

    public ActivitySevenGoalRewardMediator() {
    }

    public override void OnRegister() {
        base.OnRegister();
        proxy = App.ProxyMgr.ActivitySevenGoalProxy;
    }

    public override void OnOpen(object param) {
        base.OnOpen(param);
        // The param must be a boxed int; any other type makes this cast throw.
        int pageType = ( int )param;
        View.CallbackClaim = OnClaim;
        View.Init();
        View.SetData( pageType );
    }

    public override void OnRemove() {
        base.OnRemove();
        // Clearing the callback before disposing drops the view's reference back to this mediator.
        View.CallbackClaim = null;
        View.Dispose();
    }

    private void OnClaim() {
        proxy.RequestSevenGoalFinal( () => {
            View.CloseSelf( GUIMgr.GUIDialogWaitOption.IfFailIgnore, null );

            MailRewardToaster.MailAttachmentToasterInfo info = new MailRewardToaster.MailAttachmentToasterInfo();
            info.title = DI18n.T( "common.rewards" );

            // 奖励名以fragment结尾时 ==》弹出图标
            // 其余的奖励类型弹出GainGeneralToaster
            GDSKit.seven_days_score_reward seven_days_score_reward = this.proxy.GetFinalReward();
            // Only the first entry's name picks the branch, so an empty reward array throws here.
            if (seven_days_score_reward.seven_days_reward[0].name.EndsWith("fragment")){
                var dropItemVOs = new List<DropItemVO>();

                for ( int i = 0; i < seven_days_score_reward.seven_days_reward.Length; i++ ) {
                    GDSKit.seven_days_score_reward.composed_seven_days_reward item = seven_days_score_reward.seven_days_reward[ i ];
                    // Each entry's numeric type is cast to ItemType, and its count is drawn under
                    // the icon.
                    DropItemVO dropItemVO = DropItemVO.CreatDropItemVO( ( proto_structs.ItemType )item.type, item.name, item.count, dropStyle : DropItemVO.DropStyle.CountBelowIcon );
                    dropItemVOs.Add( dropItemVO );
                }

                info.dropVOs = dropItemVOs;
                App.GUIMgr.ShowToaster( info, queuingAllowed: false );
            } else {
                string reward = seven_days_score_reward.seven_days_reward[0].name;
                // This branch only uses the first entry's name; any later entries are not shown.
                App.GUIMgr.ShowToaster( new GainGeneralToaster.GainGeneralToasterInfo(reward), queuingAllowed: false );
            }
        } );
    }
}

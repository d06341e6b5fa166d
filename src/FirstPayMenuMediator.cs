/// <summary>
/// On each payment status update, refreshes the first-pay icon and re-lays out the top-left icon
/// menus.
/// </summary>
public class FirstPayMenuMediator : Mediator<FirstPayMenu>
{
	public override void OnRegister()
	{
		base.OnRegister();

		AddListener(EventId.PaymentStatusUpdate, delegate(object param) {
			View.UpdateUI();
		    App.GUIMgr.MainChrome.LayoutTopLeftIconMenus();
		});
	}
}

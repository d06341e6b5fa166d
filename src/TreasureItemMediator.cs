/*
 * Opens the treasure item dialog for an item uuid. The item is looked up, its type is asserted,
 * and its parameter_1 and uuid go to the view. The view's goto callback closes the dialog and
 * moves the map.
 */
using proto_structs;

#region Mediator

public class TreasureItemMediator : Mediator<TreasureItemDilog>
{
	public TreasureItemMediator()
	{
	}

	public override void OnRegister()
	{
		base.OnRegister();
		View.gotoTreasureHandler = OnClickGotoTreasure;
	}

	public override void OnOpen(object param)
	{
		base.OnOpen(param);
		// The param must be the item uuid string; any other type becomes null through the as cast.
		string itemuuid = param as string;
		var itemData = GDSKit.item.GetInstance(itemuuid);
		Utils.Assert(itemData.item_type == 15, string.Empty);
		var cs = itemData.parameter_1;
		View.InitData(cs, itemuuid);
	}

	public override void OnRemove()
	{
		base.OnRemove();
	}

	private void OnClickGotoTreasure(Coord c)
	{
		View.CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore);
		App.GUIMgr.MainChrome.CloseEventMenu();
		App.GUIMgr.MainChrome.ResumeFromHide();
		App.ProxyMgr.MapProxy.MoveTo(c);
	}
}
#endregion

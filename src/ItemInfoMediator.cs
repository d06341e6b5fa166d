/// <summary>
/// 在这个中介器中可以添加各种操作
/// </summary>
public class ItemInfoMediator : Mediator<ItemInfoDialog>
{
    #region implementation_operations

    public override void OnRegister()
    {
        base.OnRegister();
        // Initializes the view once, after the base registration.
        View.Init();
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);

        DropItemVO dropVO = param as DropItemVO;

        // The popup stays on unless the record has item info whose item row has item_source 0;
        // general and equipment records always keep it.
        var showPop = true;
        if (dropVO.mItemInfo != null)
        {
            var itemProps = App.GDSMgr.Getitem(dropVO.mItemInfo.itemName);
            if (itemProps.item_source == 0)
            {
                showPop = false;
            }
        }

        View.SetData(dropVO, showPop);
    }

    #endregion
}

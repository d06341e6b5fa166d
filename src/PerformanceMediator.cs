/// <summary>
/// Connects the dialog's item clicks to SwitchManager: each click stores the new render state
/// globally, then the view reloads its data so the rows match.
/// </summary>
public class PerformanceMediator : Mediator<PerformanceDialog>
{
    public override void OnRegister()
    {
        base.OnRegister();
        View.hdlOnItemClick = this.OnItemClicked;
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        View.Init();
    }

    private void OnItemClicked(RenderType type, bool isOpen)
    {
        SwitchManager.Instance.SetRenderState(type, isOpen);
        View.RefreshData();
    }
}

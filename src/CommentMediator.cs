/// <summary>
/// Opens the feedback dialog and wires its buttons: positive claims the rate reward, and negative
/// calls GotoWeltevel. Both close the view.
/// </summary>
public class CommentMediator : Mediator<CommentDialog>
{
    public CommentMediator()
	{
	}
	
	public override void OnOpen(object param)
	{
		View.InitView();
		View.positiveClicked = PositiveCommemt;
        View.negativeClicked = negativeComment;
    }

    void PositiveCommemt()
    {
        App.ProxyMgr.CommentProxy.RequestRateReward();
        View.CloseSelf();
    }

    void negativeComment()
    {
        App.ProxyMgr.CommentProxy.GotoWeltevel();
        View.CloseSelf();
    }
    

}

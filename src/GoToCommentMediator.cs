/// <summary>
/// Thanks dialog after the rating reward: its button takes the player to the store page to write
/// the review, the App Store on the iOS build and Google Play otherwise.
/// </summary>
public class GoToCommentMediator : Mediator<GoToCommentDialog>
{
    public override void OnOpen(object param)
    {
        View.InitView();
        View.gotoCommentClicked = GoToComment;
    }

    void GoToComment()
    {
        if (PlatformManager.Instance.IsGALDEVIOIosSdk)
        {
            App.ProxyMgr.CommentProxy.GotoAppStore();
        }
        else
        {
            App.ProxyMgr.CommentProxy.GotoGooglePlay();
        }
    }
}

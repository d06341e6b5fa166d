/// <summary>
/// Shows super resource team details for one tile: OnOpen stores the tile coordinate from its
/// parameter, initializes the view and requests the detail, and each heartbeat refreshes the view.
/// </summary>
public class SuperResourceTeamInfoMediator : Mediator<SuperResourceTeamInfoDialog>
{
    private Coord c;

    public SuperResourceTeamInfoMediator() { }

    public override void OnRegister()
    {
        base.OnRegister();
        AddListener(EventId.RecvSuperResourceDetail,OnRecvResourceDetail);
        AddListener(EventId.HeartBeat, OnHeatBeat);
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        this.c = (Coord)param;
        View.Init();
        App.ProxyMgr.SuperResourceProxy.ReqSuperResourceDetail(this.c);
    }

    public override void OnOpened()
    {
        base.OnOpened();
    }

    public override void OnBeforeRemove()
    {
        base.OnBeforeRemove();
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    void OnRecvResourceDetail(object param)
    {
        var detail = App.ProxyMgr.SuperResourceProxy.GetSuperResourceDetail();
        if(detail == null){return;}
        // The proxy keeps only the latest detail for any tile, so replies for other coordinates
        // are ignored.
        if(c.x == (int)detail.x && c.y == (int)detail.y) {
            View.SetData(detail);
        }
    }

    void OnHeatBeat(object param)
    {
        View.HeatBeat();
    }
}

/// <summary>
/// Mediates the defenders dialog. Opening it with a Coord requests tile detail info for that cell,
/// and the CityWarTileDetailInfo event then hands the reply, cast to RpTileDetailsInfo, to the
/// view.
/// </summary>
public class CityWarDefendersInfoMediator : Mediator<CityWarDefendersInfoDialog> {
   
    public CityWarDefendersInfoMediator(){
        
    }
    public override void OnRegister() {
        base.OnRegister();
        AddListener(EventId.CityWarTileDetailInfo, (param) => {
            proto_structs.RpTileDetailsInfo info = param as proto_structs.RpTileDetailsInfo;
            View.SetData(info);
        });
    }

    public override void OnOpen(object param) {
        base.OnOpen(param);
        Coord p = (Coord)param;
        App.ProxyMgr.CityWarProxy.RequestTileDetailInfo ((uint)p.x, (uint)p.y);
    }
}

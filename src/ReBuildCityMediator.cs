/*
 * Sends the city rebuild request when the rebuild dialog's button is pressed. On success it closes
 * every dialog and brings the map view to the player's city, highlighting its tile. If the map is
 * not loaded, it switches scenes first.
 */
using proto_structs;
using common;

public class ReBuildCityMediator : Mediator<ReBuildCityDialog>
{
    public override void OnOpen(object param)
    {
        View.InitView();
        View.reBuildClicked = ReBuildCity;
    }

    private void ReBuildCity()
    {
        SocketMgr.SuccessCallback suc_cb = () =>
            {
                View.CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore);
                App.GUIMgr.CloseAllDialogs();
                // City position is truncated to integers to form the tile coordinate.
                Coord coord = new Coord((int)App.ProxyMgr.CityProxy.city.x, (int)App.ProxyMgr.CityProxy.city.y);
                if (App.SceneMgr.IsInMapScene)
                {
                    // From the Lod1 view, the highlight must wait for the switch to Lod0 to
                    // finish, so it runs in the switch's completion callback.
                    if (MapView.Current.State == MapView.LodState.Lod1)
                    {
                        MapView.Current.SwithToLod0ByCoord(coord, 
                            () =>
                            {
                                MapView.Current.ShowHighLight(coord);
                            }
                        );
                    }
                    else
                    {
                        MapView.Current.MoveTo(coord);
                        MapView.Current.ShowHighLight(coord);
                    }
                }
                else
                {
                    // Outside the map scene, the scene is entered focused on the city tile, and
                    // the highlight runs once loading completes.
                    GameUtils.SwitchToMapScene(new SceneMap.EnterArg()
                    {
                        action = SceneMap.EnterArg.Action.FocusOnTile,
                        coord = coord,
                    }, null, () =>
                    {
                        MapView.Current.ShowHighLight(coord);
                    });
                }
                // Afterwards it closes the full chat menu and shows a toast whether or not a scene
                // switch is still in progress.
                App.EventMgr.Post(EventId.ChatFullMenuClose);
                App.GUIMgr.ShowTextToaster(DI18n.T("mail.exile.subject"));
            };
        RqData rq_data = RequestVO.CreateEmpty();
        App.SocketMgr.SendProto(common.RequestId.H_REBUILD_CITY, rq_data.seqNum, rq_data, true, suc_cb);
    }
}

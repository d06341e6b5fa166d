/// <summary>
/// Connects the open-tile info view to game actions for one map coordinate. OnRegister installs
/// lambdas and methods as the view's click handlers. OnOpen stores the tile's coord in c and fills
/// the view, and every handler later reads c, so OnOpen must run before any button fires. Most
/// handlers first close the city info view, then open a dialog, post an event or set proxy state
/// for c. The territory handlers act only when the player is in an alliance with the matching
/// permission, and OnRemove clears the tile highlight at c.
/// </summary>
public class MapOpenSpaceInfoMediator : Mediator<MapOpenSpaceInfoView>
{

    public Coord c;

    public MapOpenSpaceInfoMediator()
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();

        View.hdlRelocateClicked = () => {
            App.GUIMgr.MainChrome.CloseCityInfoView();
            string tip = string.Empty;
            // CanDoRelocate fills tip with a localization key when relocation is refused, and that
            // key is translated for the confirmation box; otherwise the item-consume dialog opens
            // with the coord.
            if (GameUtils.CanDoRelocate(c, out tip))
            {
                App.GUIMgr.OpenDialog(GUIDialogId.ItemConsumeDialog, c);
            }
            else
            {
                App.GUIMgr.OpenConfirmation(DI18n.T(tip));
            }
        };

        View.hdlOnShareCoordClicked = OnShareCoordClicked;

        View.hdlBookmarkHandler = () =>
        {          
            App.GUIMgr.MainChrome.CloseCityInfoView();
            App.GUIMgr.OpenDialog(GUIDialogId.BookmarkEdit, c);
        };

        View.hdlBookMarkClick = () =>
        {
            App.GUIMgr.MainChrome.CloseCityInfoView();
            proto_structs.Bookmark bookmark = BookmarkProxy.GenerateBookMark(c);
            App.GUIMgr.OpenDialog(GUIDialogId.BookmarkEdit, new object[] { BookmarkProxy.BookMarkEditMode.Create, bookmark }, null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
        };

        View.hdlBuildTerritoryBuild = OnClickTerritoryBuild;
        View.hdlBuildTerritoryFlag = OnClickTerritoryFlag;
    }

    public override void OnOpen(System.Object param)
    {
        // The param is expected to be an object array whose second element is the tapped tile's
        // MapTileVO.
        object[] ps = param as object[];
        MapTileVO vo = (MapTileVO)ps[1];
        c = vo.coord;
        View.SetData(vo);
    }

    public override void OnRemove()
    {
        base.OnRemove();

        if (MapView.Current)
        {
            MapView.Current.HideHighlight(c);
        }
    }

    void OnShareCoordClicked()
    {
        App.GUIMgr.MainChrome.CloseCityInfoView();
        proto_structs.ChatShareInfo info = new proto_structs.ChatShareInfo();
        // Packs both axes into one number string, e.g. x=12, y=345 gives "120345".
        info.shareId = (c.x * 10000 + c.y).ToString();
        info.shareDesc = string.Empty;
        App.GUIMgr.OpenDialog(GUIDialogId.ChatShareDialog, new Tupple<proto_structs.ChatMsgType, proto_structs.ChatShareInfo>(proto_structs.ChatMsgType.SHARE_COORD, info), null, null, GUIMgr.GUIDialogWaitOption.Inherited);
    }

    void OnClickTerritoryBuild()
    {
        if (App.ProxyMgr.AllianceProxy.HasAlliance() && App.ProxyMgr.AllianceProxy.isPlayerHasPurView(AlliancePurview.build_territory_build))
        {
            App.GUIMgr.MainChrome.OpenEventMenu(new object[] { GUIViewId.AllianceView, null, false, AllianceFuncMenuId.Territory });
            // Stores the chosen coord on the territory proxy for the alliance territory menu
            // opened just above.
            App.ProxyMgr.AllianceTerritoryProxy.buildBuildingPos = c;
            App.GUIMgr.MainChrome.CloseCityInfoView();
        }
    }

    void OnClickTerritoryFlag()
    {
        if (App.ProxyMgr.AllianceProxy.HasAlliance() && App.ProxyMgr.AllianceProxy.isPlayerHasPurView(AlliancePurview.build_territory_flag))
        {
            Tupple<string, Coord> param = new Tupple<string, Coord>();
            param.Item1 = "flag";
            param.Item2 = c;
            App.EventMgr.Post(EventId.AllianceTerritoryStartBuild, param);
            App.GUIMgr.MainChrome.CloseCityInfoView();
        }
    }
}

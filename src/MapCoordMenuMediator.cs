/*
 * Shows the map coordinate menu only in the map scene and keeps its coordinates in step with the
 * current map view. It refreshes on register, on scene switch and on map movement. Its buttons
 * open the locate dialog and the bookmark dialog at the current position.
 */
using UnityEngine;

public class MapCoordMenuMediator : Mediator<MapCoordMenu>
{
    public override void OnRegister()
    {
        base.OnRegister();

        View.hdlBtnSearchClicked = OnBtnSearchClicked;
        View.hdlBtnBookMark = OnBtnBookMarkClcik;
        AddListener(EventId.SceneSwitched, OnSceneSwitched);
        AddListener(EventId.MapViewMoved, OnMapViewMoved);

        Refresh();
    }

    private void OnMapViewMoved(object param)
    {
        Refresh();
    }

    private void OnSceneSwitched(object param)
    {
        Refresh();
    }

    private void OnBtnSearchClicked()
    {
        App.GUIMgr.OpenDialog(GUIDialogId.MapLocate, MapView.Current.At);
    }

    private void OnBtnBookMarkClcik()
    {    
        var op = GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly;
        App.GUIMgr.OpenDialog(GUIDialogId.BookMarkList, MapView.Current.At, null, null, op);
    }

    private void Refresh()
    {
        if (App.SceneMgr.IsInMapScene)
        {
            View.SetActive(true);

            // Coordinates are set only when a map view exists; otherwise the menu shows without
            // new data.
            if (MapView.Current != null)
            {
                View.SetData(MapView.Current.At);
            }
        }
        else
        {
            View.SetActive(false);
        }
    }
}

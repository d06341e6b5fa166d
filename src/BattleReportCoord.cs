/*
 * Displays a map coordinate as "(x, y)" and sends clicks on either the label or a second widget to
 * a handler with the stored coordinate. SetData stores that coordinate, so it should run before
 * the first click. The static factory clones a template under an anchor. It installs a handler
 * that expands the console menu, closes the report dialog with its close callback ignored,
 * restores the main chrome and moves the map to the clicked tile.
 */
using UnityEngine;

public class BattleReportCoord : MonoBehaviour {

    public UILabel lblCoord;
    public UIWidget colWidget;

    public System.Action<Coord> onClickHandler;

    private Coord _coord;
    
    private void Start() {
        UIEventListener.Get(lblCoord.gameObject).onClick = OnCoordClick;
        UIEventListener.Get(colWidget.gameObject).onClick = OnCoordClick;
    }

    public void SetData(Coord coord, Color col){
        SetData(coord);
        lblCoord.color = col;
    }

    public void SetData(Coord coord)
    {
        _coord = coord;
        lblCoord.text = "(" + coord.x + ", " + coord.y + ")";
    }

    public void SetFontSize(bool isBig)
    {
        lblCoord.fontSize = isBig ? 36 : 30;
    }

    /// <summary>
    /// Clicks are dropped while no handler is assigned.
    /// </summary>
    private void OnCoordClick(GameObject obj)
    {
        if(onClickHandler != null)
        {
            onClickHandler(_coord);
        }
    }

    public static BattleReportCoord CreateCoord(GameObject coordModel, GUIAnchor coordAnchor)
    {
        GameObject coordObj = Object.Instantiate(coordModel) as GameObject;
		BattleReportCoord coord = coordObj.GetComponent<BattleReportCoord>();
        coordObj.SetActive(true);
        Utils.AddChildAndReset(coordAnchor.gameObject, coordObj.gameObject);
        coord.GetComponent<GUIAnchor>().SetDirty();

        // The lambda uses only the coordinate it is given, which is the one last passed to SetData
        // on this instance.
        coord.onClickHandler = c =>
        {
			GUIMgr guiMgr = App.GUIMgr;
            // go to ruler coord (tile)
			guiMgr.MainChrome.consoleMenu.OnExpandClick();
			GUIMgr.GUIDialogCloseRequest request = new GUIMgr.GUIDialogCloseRequest();
			request.dialogId = GUIDialogId.Report;
			request.ignoreCloseCallback = true;
			guiMgr.CloseDialog(request);
			guiMgr.MainChrome.ResumeFromHide();
            App.ProxyMgr.MapProxy.MoveTo(c, null);
        };

        return coord;
    }
}

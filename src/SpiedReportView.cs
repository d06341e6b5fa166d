/*
 * Fills the header of a spied report: the subject, a coloured "located at" line with the target's
 * name, the time and a clickable coordinate. The player section is handed to the SpyPlayerInfo
 * child. The coordinate widget is built from the model given to SetCoordModel, so that model has
 * to be set before SetData for a coordinate to appear.
 */
using GDSKit;
using proto_structs;
using UnityEngine;

public class SpiedReportView : GUIView
{
    public UILabel lblHeaderSubject;

    public UILabel lblHeaderSpyAt;

    public UILabel lblHeaderSpyTime;

    public GameObject headerSpyCoordAnchor;

    public Color colCoord;

    public Color spyAtColor;

    public Color spyAtLocationColor;

    public SpyPlayerInfo playerInfo;

    private GameObject _headerSpyCoordModel;

    private BattleReportCoord _headerSpyCoord;

    private MailVo _mailVO;

    public void SetData(MailVo mailVO)
    {
        // The mail is stored first, because RefreshHeader reads it from the field.
        _mailVO = mailVO;

        RefreshHeader();

        playerInfo.hdlOnPlayerIconClicked = OnPlayerIconClicked;
        playerInfo.SetData(mailVO.ReportContent.spyedContent);
    }

    public void SetCoordModel(GameObject model)
    {
        _headerSpyCoordModel = model;
    }

    private void RefreshHeader()
    {
        lblHeaderSubject.text = _mailVO.subjectTrans.Text;

        Coord spyCoord = new Coord((int) _mailVO.ReportContent.spyedContent.X,
            (int) _mailVO.ReportContent.spyedContent.Y);

        string normalColor = Utils.ToHtmlColor(spyAtColor);
        string locationColor = Utils.ToHtmlColor(spyAtLocationColor);
        lblHeaderSpyAt.text = normalColor + DI18n.T("report.locate_at") + " " +
                              locationColor +
                              _mailVO.ReportContent.spyedContent.target_name;
        lblHeaderSpyTime.text = TimeFormatter.TimeStampToUTC(_mailVO.createdAt);

        // Built only once, and only if a model was given. Later refreshes just update its
        // coordinate.
        if (_headerSpyCoordModel != null && _headerSpyCoord == null)
        {
            GameObject coordGo = (GameObject) Instantiate(_headerSpyCoordModel);
            coordGo.SetActive(true);

            // Clears whatever is already under the anchor before the new widget is added.
            Utils.DestroyAllChildren(headerSpyCoordAnchor);
            Utils.AddChildAndReset(headerSpyCoordAnchor, coordGo);
            coordGo.GetComponent<GUIAnchor>().SetDirty();

            _headerSpyCoord = coordGo.GetComponent<BattleReportCoord>();

            _headerSpyCoord.onClickHandler = delegate(Coord c)
            {
                App.GUIMgr.MainChrome.consoleMenu.OnExpandClick();
                GUIMgr.GUIDialogCloseRequest closeRequest = new GUIMgr.GUIDialogCloseRequest();
                closeRequest.dialogId = GUIDialogId.Report;
                closeRequest.ignoreCloseCallback = true;
                App.GUIMgr.CloseDialog(closeRequest);
                App.GUIMgr.MainChrome.ResumeFromHide();
                App.ProxyMgr.MapProxy.MoveTo(c);
            };
        }

        // If no model was ever set, the header simply shows no coordinate.
        if (_headerSpyCoord != null)
            _headerSpyCoord.SetData(spyCoord, colCoord);
    }

    void OnPlayerIconClicked(string playerId)
    {
        // Clicking your own icon does nothing; any other player opens the PlayerOperate dialog.
        if (App.ProxyMgr.PlayerProxy.playerId != playerId)
        {
            App.GUIMgr.OpenDialog(GUIDialogId.PlayerOperate, playerId);
        }
    }
}

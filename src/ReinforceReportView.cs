/*
 * Fills a reinforcement report panel from a mail record. SetData reads the reinforce content and
 * then refreshes the header, both player cards and the marching team, in that order. Coordinate
 * widgets, alliance banners and the unit group are created on first use and kept in fields, so
 * later SetData calls only rewrite their data. SetCoordModel has to run before a refresh for
 * coordinate widgets to be built at all. Clicking a coordinate closes the report and moves the map
 * there, and clicking a player icon opens that player's dialog.
 */
using UnityEngine;
using proto_structs; 

public class ReinforceReportView : GUIView {
    public UILabel lblHeaderSubject;
    public UILabel lblHeaderTime;
    public GameObject targetCoordAnchor;
    public GameObject fromPlayerCoordAnchor;
    public Color colCoord;
    public Color resultBgWinColor;
    public Color resultBgLoseColor;
    public SymmetrySprite sprBg;
    public UISprite sprPlayerIcon;
    public UISprite sprCamp;
    public UILabel lblPlayerName;
    public UILabel lblPlayerlevel;
    public UILabel lblAllianceName;
    public UILabel lblFixTeamPower;
    public UILabel lblTeamPower;
    public Transform anchTarget;
    public GameObject unitGroupTarget;
    public SymmetrySprite sprResultBg;
    public UILabel lblResult;
    public UISprite sprToPlayerIcon;
    public UISprite sprToPlayerCamp;
    public UILabel lblToPlayerName;
    public UILabel lblToPlayerLevel;
    public UILabel lblToPlayerAllianceName;
    public Transform toPlayerBannerTarget;
    public GameObject btnToPlayerIcon;
    public GameObject btnFromPlayerIcon;
    public ReinforceUnitGroup unitGroupTemplate;
    private AllianceBanner mAlliBanner;
    private AllianceBanner toPlayerBanner;
    private ReinforceUnitGroup mReinforceUnitGroup;
    private ReinforceUnitGroup unitGroup;
    private GameObject battleCoordModel;
    private BattleReportCoord targetCoord;
    private BattleReportCoord fromPlayerCoord;
    private MailVo mMailVo;
    
    /// <summary>
    /// Stores the prefab that CreateCoord clones; while it is null, RefreshHeader builds no
    /// coordinate widgets.
    /// </summary>
    public void SetCoordModel(GameObject model) {
        battleCoordModel = model;
    }
    
    /// <summary>
    /// Expects ReportContent.reinforceContent to be present, since every refresh below dereferences
    /// it, its two players and its team.
    /// </summary>
    public void SetData(MailVo mailVO) {
        mMailVo = mailVO;
        RefreshHeader(mMailVo.ReportContent.reinforceContent);
        RefreshPlayerInfo(mMailVo.ReportContent.reinforceContent.fromPlayer, mMailVo.ReportContent.reinforceContent.toPlayer);
        RefreshTeamInfo(mMailVo.ReportContent.reinforceContent.marchTeam);
    }
    
    /// <summary>
    /// Each clone gets its own click handler, which expands the console menu, closes the Report
    /// dialog with its close callback suppressed, restores the main chrome and then moves the map
    /// to the clicked coordinate.
    /// </summary>
    private BattleReportCoord CreateCoord() {
        GameObject go = (GameObject)Object.Instantiate(battleCoordModel);
        go.SetActive(true);
        BattleReportCoord coord = go.GetComponent<BattleReportCoord>();
        coord.onClickHandler = delegate(Coord c) {
            App.GUIMgr.MainChrome.consoleMenu.OnExpandClick();
            GUIMgr.GUIDialogCloseRequest closeRequest = new GUIMgr.GUIDialogCloseRequest();
            closeRequest.dialogId = GUIDialogId.Report;
            closeRequest.ignoreCloseCallback = true;
            App.GUIMgr.CloseDialog(closeRequest);
            App.GUIMgr.MainChrome.ResumeFromHide();
            App.ProxyMgr.MapProxy.MoveTo(c);        
        };
        return coord;
    }
    
    private void RefreshHeader(ReinforceReportContent reinforceReport) {
        lblHeaderSubject.text = mMailVo.subjectTrans.Text;
        lblHeaderTime.text = TimeFormatter.TimeStampToUTC(mMailVo.createdAt);        
        // Runs only while both widgets are absent; the anchors are emptied before the new widgets
        // are parented, so earlier children are removed and each anchor ends up with the fresh
        // widget.
        if (battleCoordModel != null && targetCoord == null && fromPlayerCoord == null) {
            targetCoord = CreateCoord();
            fromPlayerCoord = CreateCoord();
            
            Utils.DestroyAllChildren(fromPlayerCoordAnchor);
            Utils.DestroyAllChildren(targetCoordAnchor);
            
            Utils.AddChildAndReset(fromPlayerCoordAnchor, fromPlayerCoord.gameObject, true, true);
            Utils.AddChildAndReset(targetCoordAnchor, targetCoord.gameObject, true, true);
        }
        if (targetCoord != null) {
            // Report coordinates are cast to int for Coord; the target widget shows the
            // destination (toX, toY) and the other shows the origin (fromX, fromY).
            targetCoord.SetData(new Coord((int)reinforceReport.toX, (int)reinforceReport.toY), colCoord);
        }
        if (fromPlayerCoord != null) {
            fromPlayerCoord.SetData(new Coord((int)reinforceReport.fromX, (int)reinforceReport.fromY), colCoord);
        }
        
        // Both the background colour and the result text follow Won(): a won report gets the win
        // colour and the success string, otherwise the lose colour and the fail string.
        sprBg.color = mMailVo.Won() ? resultBgWinColor : resultBgLoseColor;        
        lblResult.text = mMailVo.Won() ? DI18n.T("report.reinforce.success") : DI18n.T("report.reinforce.fail");
        // Every label change in this class is followed by the same SetDirty call, so the label's
        // anchor is recalculated for the new text.
        lblResult.GetComponent<GUIAnchor>().SetDirty();
    }
    
    private void RefreshPlayerInfo(RpPlayerInfo playerInfo, RpPlayerInfo toPlayerInfo) {
        sprPlayerIcon.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Head, playerInfo.playerIcon);
        // The camp value is cast to int and used as an index into RankListProxy.CampIcon, so it
        // must be within that table's range.
        sprCamp.spriteName = RankListProxy.CampIcon[(int)playerInfo.camp];        
        
        lblPlayerName.text = playerInfo.playerName;
        lblPlayerName.GetComponent<GUIAnchor>().SetDirty();
        
        // Alliance is shown as the tag in brackets followed by the name; for example, tag ABC and
        // name Wolves give "[ABC]Wolves", and the brackets appear even when both are empty.
        lblAllianceName.text = "[" + playerInfo.allianceTag + "]" + playerInfo.allianceName;
        lblAllianceName.GetComponent<GUIAnchor>().SetDirty();
        
        lblPlayerlevel.text = playerInfo.playerLevel.ToString();
        lblPlayerlevel.GetComponent<GUIAnchor>().SetDirty();
        
        // Both icon buttons share OnClickPlayer, and each stores its player's id as the listener
        // parameter so the handler can tell which player was clicked.
        UIEventListener config = UIEventListener.Get(btnFromPlayerIcon);
        config.onClick = OnClickPlayer;
        config.parameter = playerInfo.playerId; 
        
        sprToPlayerIcon.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Head, toPlayerInfo.playerIcon);
        sprToPlayerCamp.spriteName = RankListProxy.CampIcon[(int)toPlayerInfo.camp];
        
        lblToPlayerName.text = toPlayerInfo.playerName;
        lblToPlayerName.GetComponent<GUIAnchor>().SetDirty();
        
        lblToPlayerAllianceName.text = "[" + toPlayerInfo.allianceTag + "]" + toPlayerInfo.allianceName;
        lblToPlayerAllianceName.GetComponent<GUIAnchor>().SetDirty();
        
        lblToPlayerLevel.text = toPlayerInfo.playerLevel.ToString();
        lblToPlayerLevel.GetComponent<GUIAnchor>().SetDirty();
        
        config = UIEventListener.Get(btnToPlayerIcon);
        config.onClick = OnClickPlayer;
        config.parameter = toPlayerInfo.playerId;

        // A banner is loaded asynchronously only while its field is null; the callback captures
        // this call's playerInfo and applies that flag. On later calls the existing banner just
        // receives the new flag.
        if (mAlliBanner == null) {
            App.ResMgr.LoadAsync<GameObject>(this, "AllianceBanner", 
                (GameObject obj) => {
                    GameObject tmp = (GameObject)Object.Instantiate(obj);
                    mAlliBanner = tmp.GetComponent<AllianceBanner>();
                    Utils.AddChildAndReset(anchTarget.gameObject, mAlliBanner.gameObject, true, true);
                    mAlliBanner.SetFlagStr(playerInfo.allianceFlag);
                },
                (string err) => {
                    // On failure the field stays null, so the next RefreshPlayerInfo call starts
                    // another load.
                    Debug.LogError("###Load AllianceBanner failed: " + err);
                }
            );
        } else {
            mAlliBanner.SetFlagStr(playerInfo.allianceFlag);
        }
        
        // A separate load of the same asset, placed under toPlayerBannerTarget for the receiving
        // player.
        if (toPlayerBanner == null) {
            App.ResMgr.LoadAsync<GameObject>(this, "AllianceBanner", 
                (GameObject obj) => {
                    GameObject tmp = (GameObject)Object.Instantiate(obj);
                    toPlayerBanner = tmp.GetComponent<AllianceBanner>();
                    Utils.AddChildAndReset(toPlayerBannerTarget.gameObject, toPlayerBanner.gameObject, true, true);
                    toPlayerBanner.SetFlagStr(toPlayerInfo.allianceFlag);
                },
                (string err) => {
                    Debug.LogError("###Load AllianceBanner failed: " + err);
                }
            );
        } else {
            toPlayerBanner.SetFlagStr(toPlayerInfo.allianceFlag);
        }
    }
    
    private void RefreshTeamInfo(MarchTeam marchTeam) {
        lblFixTeamPower.text = DI18n.T("common.team_power");
        lblFixTeamPower.GetComponent<GUIAnchor>().SetDirty();
        
        lblTeamPower.text = marchTeam.power.ToString();
        lblTeamPower.GetComponent<GUIAnchor>().SetDirty();
        
        // The unit group is cloned from the template once, parented, activated and then reused for
        // every later team.
        if (mReinforceUnitGroup == null) {
            mReinforceUnitGroup = ((GameObject)Object.Instantiate(unitGroupTemplate.gameObject)).GetComponent<ReinforceUnitGroup>(); 
            Utils.AddChildAndReset(unitGroupTarget, mReinforceUnitGroup.gameObject, true, true);
            Utils.SetActive(mReinforceUnitGroup.gameObject, true);
        }
        
        mReinforceUnitGroup.SetData(marchTeam);
    }
        
        
    /// <summary>
    /// Releases the AllianceBanner asset when the sender banner was created.
    /// </summary>
    private void OnDestroy() {
        if (mAlliBanner != null) {
            App.ResMgr.Unload("AllianceBanner", typeof(GameObject));
        }
    }

    /// <summary>
    /// Opens PlayerDetail when the id matches the local player's id, and PlayerInfoDialog
    /// otherwise; the id is passed either way.
    /// </summary>
    public void OnPlayerIconClicked(string playerId) {
        GUIDialogId dialogId = App.ProxyMgr.PlayerProxy.playerId == playerId ? GUIDialogId.PlayerDetail : GUIDialogId.PlayerInfoDialog;
        App.GUIMgr.OpenDialog(dialogId, playerId);
    }
    
    /// <summary>
    /// Reads back the id stored as the listener parameter in RefreshPlayerInfo; the cast expects it
    /// to be a string.
    /// </summary>
    private void OnClickPlayer(GameObject go) {
        UIEventListener listener = UIEventListener.Get(go);
        OnPlayerIconClicked( (string)listener.parameter ); 
    }
}

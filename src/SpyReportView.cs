/*
 * Shows a spy report: a header with subject, target, time and coordinate, city defense for
 * attack-type reports, a virtualized list of the defender and reinforcement teams, and garrison
 * numbers for strongholds. InitListView installs the handlers the list calls. SetData then stores
 * the mail and the spy level info and refreshes the header, the list and the stronghold panel.
 * List rows are recycled through a queue instead of being destroyed. The list count, the team
 * check and the stronghold panel each work out for themselves whether a named defender exists.
 */
using System;
using System.Collections.Generic;
using GDSKit;
using proto_structs;
using UnityEngine;

public class SpyReportView : GUIView
{
    /// <summary> 侦查报告类型: 攻击 </summary>
    private const uint SpyTypeAttack = 0;

    /// <summary> 侦查报告类型: 据点 </summary>
    private const uint SpyTypeStronghold = 3;

    /// <summary>
    /// Every row gets this same fixed height.
    /// </summary>
    public float listItemHieght = 610;

    public UILabel lblHeaderSubject;

    public UILabel lblHeaderSpyAt;

    public UILabel lblHeaderSpyTime;

    public GameObject headerSpyCoordAnchor;

    public BattleReportCityDefense spyCityDefense;

    public Color colCoord;

    public ListView lvTeams;

    public GameObject spyMarchTeamTemplate;

    public Color spyAtColor;

    public Color spyAtLocationColor;
    
    /// <summary>
    /// 没有驻军信息时显示
    /// </summary>
    public UILabel lbNoTeam;
    /// <summary>
    /// 据点信息显示
    /// </summary>
    public GameObject strongHoldInfo;
    public UILabel lbStrongHoldInfo;
    public GameObject btnViewStrongHoldInfo;
    public Color numMinColor;
    public Color numMaxColor;

    private GameObject _headerSpyCoordModel;

    private BattleReportCoord _headerSpyCoord;

    private MailVo _mailVO;
    private MarchProxy.SpyLevelInfo _spyInfo;

    /// <summary>
    /// Rows handed back by the list are kept inactive here and taken out again before any new
    /// instance is made.
    /// </summary>
    private Queue<GameObject> _pool = new Queue<GameObject>();
    private bool hasTeam;

    public void InitListView()
    {
        lvTeams.getItemCountHandler = GetListItemCount;
        lvTeams.getItemHeightHandler = delegate(int index)
        {
            return listItemHieght;
        };
        lvTeams.getItemHandler = delegate(int index)
        {
            GameObject itemObj;
            if (_pool.Count > 0)
            {
                itemObj = _pool.Dequeue();
            }
            else
            {
                itemObj = (GameObject) Instantiate(spyMarchTeamTemplate);
                itemObj.GetComponent<GUIAnchor>().adaptPosition = false;
                // Layout adaptation and the icon click handler are set up only on new instances;
                // pooled rows already have them.
                itemObj.GetComponent<SpyMarchTeam>().hdlOnPlayerIconClicked = OnPlayerIconClicked;
            }
            return itemObj;
        };
        lvTeams.updateItemDataHandler = delegate(GameObject item, int index)
        {
            item.SetActive(true);
            // With a named defender, row 0 is the defender and row i is reinforcement i-1. Without
            // one, row i is reinforcement i. For example, a defender plus two reinforcements gives
            // rows 0, 1 and 2 as defender, reinforcement 0 and reinforcement 1.
            if (index == 0)
            {
                if (_mailVO.ReportContent.spyContent.player_info != null &&
                    !string.IsNullOrEmpty(_mailVO.ReportContent.spyContent.player_info.playerName))
                {
                    item.GetComponent<SpyMarchTeam>()
						.SetData(MarchProxy.SpyType.Defender, _mailVO.ReportContent.spyContent, _spyInfo, 0);
                }
                else
                {
                    item.GetComponent<SpyMarchTeam>()
						.SetData(MarchProxy.SpyType.Reinforce, _mailVO.ReportContent.spyContent, _spyInfo, 0);
                }
            }
            else
            {
                if (_mailVO.ReportContent.spyContent.player_info != null &&
                    !string.IsNullOrEmpty(_mailVO.ReportContent.spyContent.player_info.playerName))
                {
                    item.GetComponent<SpyMarchTeam>()
						.SetData(MarchProxy.SpyType.Reinforce, _mailVO.ReportContent.spyContent, _spyInfo, index - 1);
                }
                else
                {
                    item.GetComponent<SpyMarchTeam>()
						.SetData(MarchProxy.SpyType.Reinforce, _mailVO.ReportContent.spyContent, _spyInfo, index);
                }
            }
        };
        lvTeams.returnItemHandler = delegate(GameObject item, int index)
        {
            item.SetActive(false);
            _pool.Enqueue(item);
        };
        lvTeams.afterAddItemHandler = delegate(GameObject item, int index) { };
    }

    /// <summary>
    /// Returns 0 without a mail or spy content. A defender counts as 1 only when player_info has a
    /// non-empty name. Reinforcements are added only when the spy level allows it, so a named
    /// defender with 3 reinforcements and showReinforceCount false gives 1.
    /// </summary>
    private int GetListItemCount()
    {
        if (_mailVO == null || _mailVO.ReportContent.spyContent == null)
        {
            return 0;
        }
        else
        {
            var defender = 0;
            if (_mailVO.ReportContent.spyContent.player_info != null)
            {
                var playerInfo = _mailVO.ReportContent.spyContent.player_info;

                if (!string.IsNullOrEmpty(playerInfo.playerName))
                {
                    defender = 1;
                }
            }
            if (_spyInfo.showReinforceCount)
			{
				return defender + _mailVO.ReportContent.spyContent.reinforceTeams.Count;
            }
            else
            {
                return defender;
            }
        }
    }

    public void SetData(MailVo mailVO, MarchProxy.SpyLevelInfo spyInfo)
    {
        _mailVO = mailVO;
        _spyInfo = spyInfo;
        // Computed before RefreshHeader, which uses hasTeam for the no-garrison label. The list
        // reloads after _spyInfo is set, since its count depends on it.
        hasTeam = CheckHasTeam();
        RefreshHeader();
        lvTeams.ReloadData();
        RefreshStrongHoldData();
    }

    public void SetCoordModel(GameObject model)
    {
        _headerSpyCoordModel = model;
    }

    /// <summary>
    /// Unlike GetListItemCount, this ignores showReinforceCount and treats missing reinforceTeams
    /// as 0. A stronghold with hidden but existing reinforcements therefore still counts as having
    /// a team.
    /// </summary>
    private bool CheckHasTeam()
    {
        if (_mailVO == null)
        {
            return false;
        }
        var defender = 0;
        if (_mailVO.ReportContent.spyContent.player_info != null)
        {
            var playerInfo = _mailVO.ReportContent.spyContent.player_info;

            if (!string.IsNullOrEmpty(playerInfo.playerName))
            {
                defender = 1;
            }
        }
        var reinforceTeams = _mailVO.ReportContent.spyContent.reinforceTeams;
        int count = reinforceTeams != null ? reinforceTeams.Count : 0;
        if (defender + count > 0)
        {
            return true;
        }
        return false;
    }
    private void RefreshHeader()
    {
        lblHeaderSubject.text = _mailVO.subjectTrans.Text;

        Coord spyCoord = new Coord((int) _mailVO.ReportContent.spyContent.X, (int) _mailVO.ReportContent.spyContent.Y);

        string normalColor = Utils.ToHtmlColor(spyAtColor);
        string locationColor = Utils.ToHtmlColor(spyAtLocationColor);
        lblHeaderSpyAt.text = normalColor + DI18n.T("report.locate_at") + " " +
                              locationColor +
                              _mailVO.ReportContent.spyContent.target_name;
        lblHeaderSpyTime.text = TimeFormatter.TimeStampToUTC(_mailVO.createdAt);

        // Built once from the model, after the anchor's old children are cleared.
        if (_headerSpyCoordModel != null && _headerSpyCoord == null)
        {
            GameObject coordGo = (GameObject) Instantiate(_headerSpyCoordModel);
            coordGo.SetActive(true);

            Utils.DestroyAllChildren(headerSpyCoordAnchor);
            Utils.AddChildAndReset(headerSpyCoordAnchor, coordGo);
            coordGo.GetComponent<GUIAnchor>().SetDirty();

            _headerSpyCoord = coordGo.GetComponent<BattleReportCoord>();

            _headerSpyCoord.onClickHandler = delegate(Coord c)
            {
                // The console menu is toggled only when it is not folded, so a folded menu stays
                // as it is.
                if (!App.GUIMgr.MainChrome.consoleMenu.Folded)
                {
                    App.GUIMgr.MainChrome.consoleMenu.OnExpandClick();
                }
                GUIMgr.GUIDialogCloseRequest closeRequest = new GUIMgr.GUIDialogCloseRequest();
                closeRequest.dialogId = GUIDialogId.Report;
                closeRequest.ignoreCloseCallback = true;
                App.GUIMgr.CloseDialog(closeRequest);
                App.GUIMgr.MainChrome.ResumeFromHide();
                App.ProxyMgr.MapProxy.MoveTo(c);
            };
        }

        if (_headerSpyCoord != null)
            _headerSpyCoord.SetData(spyCoord, colCoord);

        // City defense is shown only for attack-type reports and hidden for all others.
        if (_mailVO.ReportContent.spyContent.typ == SpyTypeAttack)
        {
            Utils.SetActive(spyCityDefense.gameObject, true);
            spyCityDefense.SetData(_mailVO.ReportContent.spyContent.cur_city_defence,
                _mailVO.ReportContent.spyContent.max_city_defence);
        }
        else
        {
            Utils.SetActive(spyCityDefense.gameObject, false);
        }
        //只有驻军需要
        if(_mailVO.ReportContent.spyContent.typ == SpyTypeStronghold){
            if(!hasTeam){
                lbNoTeam.gameObject.SetActive(true);
                lbNoTeam.text = DI18n.T ("dialog.alliance_building.no_garrison");
            }else{
                lbNoTeam.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Hidden unless the report is a stronghold spy with a unit. Otherwise it is shown only when
    /// the list has no rows, and it displays the garrison count against the limit.
    /// </summary>
    private void RefreshStrongHoldData(){
        if(_mailVO == null){
            return;
        }
        var spyReport = _mailVO.ReportContent.spyContent;
        var spyStronghold = spyReport != null && spyReport.typ == SpyTypeStronghold && spyReport.unit != null;
        if (!spyStronghold)
        {
            Utils.SetActive(strongHoldInfo,false);
            return;
        }
        var spyUnitCount = GetListItemCount();
		var num = App.ProxyMgr.AllianceTerritoryProxy.CountStrongHoldGarrisonNum(spyReport.unit);
        Utils.SetActive(strongHoldInfo,spyUnitCount <= 0);
        var limitNum = (ulong)App.ProxyMgr.AllianceTerritoryProxy.GetStrongHoldGarrisonArmLimit();
        if (num < limitNum)
        {
            // Below the limit the count takes numMinColor and "/limit" takes numMaxColor; "[-]"
            // closes each colour. For example, 40 and 100 give a min-coloured "40" and a
            // max-coloured "/100". At or above the limit, the whole text uses numMaxColor.
            lbStrongHoldInfo.text = Utils.Color2NGUIPrefix(numMinColor) + num  + "[-]" + Utils.Color2NGUIPrefix(numMaxColor)+"/"+ limitNum + "[-]";
        }
        else
        {
            lbStrongHoldInfo.text = Utils.Color2NGUIPrefix(numMaxColor) + num  +"/"+ limitNum + "[-]";
        }
        // The button that opens the garrison view appears only when the count is non-zero.
        Utils.SetActive(btnViewStrongHoldInfo, num!=0);
    }

    void OnPlayerIconClicked(string playerId)
    {
        if (App.ProxyMgr.PlayerProxy.playerId != playerId)
        {
            App.GUIMgr.OpenDialog(GUIDialogId.PlayerOperate, playerId);
        }
    }
    /// <summary>
    /// Applies the same stronghold checks plus a non-zero count, then opens the troop dialog with
    /// the unit as the only entry of its argument list.
    /// </summary>
    public void OnClickViewArmyPoolInfo(){
        if (_mailVO == null) {
            return;
        }
        var spyReport = _mailVO.ReportContent.spyContent;
        var spyStronghold = spyReport != null && spyReport.typ == SpyTypeStronghold && spyReport.unit != null;
        if (!spyStronghold) {
            return;
        }
        var num = App.ProxyMgr.AllianceTerritoryProxy.CountStrongHoldGarrisonNum(spyReport.unit);
        if (num <= 0)
        {
            return;
        }
        List<object> list = new List<System.Object>();
        list.Add(spyReport.unit);
        App.GUIMgr.OpenDialog(GUIDialogId.AllianceStrongHoldTroop, list);
    }
}

/*
 * Fills one team panel of a spy or attack view with a unit group, player info, and either a
 * resource panel or a stronghold garrison count. The march overload serves incoming attackers and
 * hides resources and stronghold info. The report overload handles defender and reinforce teams
 * and keeps the report so the army-pool button can reuse it. Start routes player icon clicks to
 * hdlOnPlayerIconClicked.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SpyMarchTeam : MonoBehaviour
{
    public SpyMarchUnitGroup unitGroup;
    public SpyPlayerInfo playerInfo;
    public SpyResourceInfo resourceInfo;
    public GameObject strongHoldInfo;
    public UILabel lbArmyCount;
    public GameObject viewInfonBtn;
    public Color numMinColor;
    public Color numMaxColor;

    private proto_structs.SpyReportContent reportContent;
    // 玩家icon被点击
    public Action<string> hdlOnPlayerIconClicked;
    public float defenderUnitGroupPosY = -180f;                        //重保驻防显示附加资源的时候有变化

    private void Start()
    {
        playerInfo.hdlOnPlayerIconClicked = OnPlayerIconClicked;
		playerInfo.Init();
    }

    public void SetData(proto_structs.MarchInfo march, proto_structs.MarchDetailInfo detail, MarchProxy.AttackersAlarmLevelInfo levelInfo)
    {
        // Clearing the report makes OnClickViewArmyPoolInfo do nothing for attacker data.
        reportContent = null;

        resourceInfo.gameObject.SetActive(false);
        unitGroup.SetData(levelInfo.showDetail ? detail : null);
        playerInfo.SetData(MarchProxy.SpyType.Attacker, march, detail, levelInfo);
        strongHoldInfo.SetActive(false);
    }

    public void SetData(MarchProxy.SpyType spyType, proto_structs.SpyReportContent content, MarchProxy.SpyLevelInfo levelInfo, int index=0)
    {
        reportContent = content;
        if (spyType == MarchProxy.SpyType.Defender)
        {
            // A stronghold report shows the garrison count in place of the resource panel.
            var isShowStrongHold = IsStrongHoldType(reportContent);
            resourceInfo.gameObject.SetActive(!isShowStrongHold);
            if (!isShowStrongHold)
            {
                resourceInfo.SetData(content, levelInfo);
            }

            // Reads the anchor position, changes its y and writes it back, so defender teams sit
            // at defenderUnitGroupPosY.
            var p = unitGroup.GetComponent<GUIAnchor>().Position;
            p.y = defenderUnitGroupPosY;
            unitGroup.GetComponent<GUIAnchor>().Position = p;
            unitGroup.SetData(content.def_team, !levelInfo.showDetail);
            playerInfo.SetData(spyType, content, levelInfo);
            Utils.SetActive(strongHoldInfo, isShowStrongHold);
            if (isShowStrongHold)
            {
                SetArmyCount(reportContent.unit);
            }
        }
        else if (spyType == MarchProxy.SpyType.Reinforce)
        {
            resourceInfo.gameObject.SetActive(false);
			// index picks which reinforcing team to show and must lie within reinforceTeams.
			unitGroup.SetData(content.reinforceTeams[index].team, !levelInfo.showReinforceDetail);
            playerInfo.SetData(spyType, content, levelInfo, index);
            strongHoldInfo.SetActive(false);
        }
    }

    #region 要塞相关
    private bool IsStrongHoldType(proto_structs.SpyReportContent report)
    {
        if (report == null)  return false;
        // Type 3 counts as a stronghold only when the report also carries a unit list.
        return 3 == report.typ && report.unit != null;
    }

    private void SetArmyCount(proto_structs.RpUnitList unitList)
    {
        var limit = App.ProxyMgr.AllianceTerritoryProxy.GetStrongHoldGarrisonArmLimit();
        var num = 0;
        if (unitList != null)
        {
            num = (int)App.ProxyMgr.AllianceTerritoryProxy.CountStrongHoldGarrisonNum(unitList);
        }
        // Below the limit the count and the "/limit" part are colored separately, so 40 of 100
        // shows 40 in numMinColor and /100 in numMaxColor. At or above the limit the whole text
        // uses numMaxColor.
        if (num < limit)
        {
            lbArmyCount.text = Utils.Color2NGUIPrefix(numMinColor) + num +
                               "[-]" + Utils.Color2NGUIPrefix(numMaxColor) + "/" + limit + "[-]";
        }
        else
        {
            lbArmyCount.text = Utils.Color2NGUIPrefix(numMaxColor) + num + "/" + limit + "[-]";
        }
        // The troop view button appears only when at least one garrison unit is counted.
        Utils.SetActive(viewInfonBtn, num > 0);
    }
    #endregion
    private void OnPlayerIconClicked(string playerId)
    {
        if (null != hdlOnPlayerIconClicked)
        {
            hdlOnPlayerIconClicked(playerId);
        }
    }

    public void OnClickViewArmyPoolInfo()
    {
        // Only stronghold reports open the troop dialog, with the report's unit list as its only
        // parameter.
        if (IsStrongHoldType(reportContent))
        {
            List<System.Object> param = new List<System.Object>();
            param.Add(reportContent.unit);
            App.GUIMgr.OpenDialog(GUIDialogId.AllianceStrongHoldTroop, param);
        }
    }
}

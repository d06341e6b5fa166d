/*
 * Fills the squad popup for one squad index: the team's power, speed and load, then ten general
 * slots laid out in two rows of five. Init stores the index and calls UpdateUI, which builds the
 * slot objects once and on later calls only refreshes them, hiding locked positions.
 */
using System.Collections.Generic;
using UnityEngine;

public class SquadPopupView : GUIDialog
{
    private const int MAX_TEAM_SQUAD_NUM = 10;
    private const int MAX_GENERAL_NUM = 5;

    public UILabel LblSpeed, LblPower, LblCarry;

    public UILabel lblFixPower, lblFixSpeed, lblFixCarry; //數值的固定文本

    public GameObject teamUnitAnchor;
    // 方陣配置
    public float teamItemWidth = 160.0f;
    public float teamItemHeight = 250.0f;

    public SquadPopuTeam teamTemplate;
    List<SquadPopuTeam> teamObjList = new List<SquadPopuTeam>();
    // 數據與配置之間偏移量
    Dictionary<int, int> teamPosDic = new Dictionary<int, int>();

    int mSquadIdx;

    public void Init(int squad_idx)
    {
        mSquadIdx = squad_idx;
        UpdateUI();
    }

    /// <summary>
    /// Updates the user interface.
    /// </summary>
    private void UpdateUI()
    {
        //数值固定文本
        lblFixPower.text = DI18n.T("common.team_power");
        lblFixCarry.text = DI18n.T("common.squad_load");
        lblFixSpeed.text = DI18n.T("common.movespeed");

        //刷新数值
        proto_structs.MarchTeam team = App.ProxyMgr.MarchTeamProxy.GetTeamAtPos((uint)mSquadIdx);
        LblPower.text = team.power.ToString();
        LblSpeed.text = team.speed.ToString();
        LblCarry.text = team.load.ToString();

        int gecount = team.generalList.Count;

        //武将 
        List<int> lockList = App.ProxyMgr.MarchTeamProxy.GetLockedSquadPosition();
        // Slots are built only while the anchor has no children, so later updates reuse
        // teamObjList and teamPosDic.
        if (teamUnitAnchor.transform.childCount <= 0)
        {
            teamPosDic.Clear();
            teamObjList.Clear();

            int row = 2;
            int col = 0;
            int y = 5;
            for (int i = 0; i < MAX_TEAM_SQUAD_NUM; i++)
            {
                SquadPopuTeam g = GameObject.Instantiate(teamTemplate) as SquadPopuTeam;

                Utils.AddChildAndReset(teamUnitAnchor, g.gameObject, false, true);

                // Object i sits at column i % 5 of visual row i / 5; pre_row flips the rows, so
                // object 0 shows team position 5 and object 5 shows position 0.
                col = (row - i / y) - 1;
                int new_row = i % y;

                int pre_row = col * y + i % y;
                teamObjList.Add(g);
                teamPosDic.Add(pre_row, i);

                g.transform.localPosition = new Vector3(new_row * teamItemWidth, -(i / y) * teamItemHeight, 0);
                g.gameObject.SetActive(true);
            }
        }

        for (int i = 0; i < MAX_TEAM_SQUAD_NUM; i++)
        {
            // Looks up which slot object shows team position i; keys 0 to 9 all come from the
            // build loop.
            int tmp_idx = teamPosDic[i];
			SquadPopuTeam unit = teamObjList[tmp_idx];

            if (lockList.Contains(i))
            {
                //未开启的位置
                unit.gameObject.SetActive(false);
                continue;
            }
            //名将
            proto_structs.General ge = team.generalList.Find(g => g.teamPosition == i);
            unit.gameObject.SetActive(true);
            unit.SetData(ge);
        }
    }
}

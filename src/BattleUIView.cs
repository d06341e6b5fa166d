/*
 * Drives the battle HUD. Init sets up the portrait toggles, the anchored widget offset, the status
 * bar, the billboard manager and one TargetBar per building, then the playback controls and the
 * round banner. UpdateView is then called repeatedly with the battle proxy. Each call moves and
 * refills the building bars, drops bars whose building has left the proxy, and, once time remains
 * on the clock, swaps the round banner for the status bar. The targets dictionary, keyed like the
 * proxy's buildingsInfo, is the state shared by Init, UpdateView and CloseView, and CloseView
 * destroys what Init created.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleUIView : MonoBehaviour
{
    public GameObject targetBarPrefab;
    public GameObject generalHeadPrefab;

    /// <summary>
    /// 展示 兵种关系的技能线
    /// </summary>
    public UISprite linePrefab;

    // UI 元素
    // Top 区域-时间区域
    public BattleStatusUI status;

    // Journey UI 显示的部队
    public Transform parent;

    //回放Battle 按钮
    public GameObject battleCtrl;
    public GameObject nestBtn;
    public UILabel nextBattle;

    public GameObject closeBtn;
    public UILabel closeBattle;

    //新回合显示
    public GameObject roundRoot;

    //回合数底栏
    public GameObject roundBG;

    //回合
    public UILabel labelRound;

    //隐藏头像
    public UIButton btnHideGeneralHead;
    public UILabel lblHideGeneralHead;

    // Bottom 区域右侧显示按钮
    public UIButton btnShowGeneralHead;
    public UILabel lblShowGeneralHead;

    /// <summary>
    /// 底边Widget（兵种相克的战斗中使用）
    /// </summary>
    public UIWidget anchorWidget;
    /// <summary>
    /// True once the round banner needs no further showing; it is set up front when there is no
    /// round to show, so ShowRoundIndex then does nothing.
    /// </summary>
    private bool isRoundShowed = false;
    // 战斗间距（顶部 RealTimeBattle）
    public int anchorsIntervalTopRealTimeBattle = 118;
    // 战斗间距（顶部 PlayBackBattle）
    public int anchorsTopIntervalPlayBackBattle = 48;

    /// <summary>
    /// Maps a building key to its on-screen bar; the keys mirror vo.buildingsInfo, which is how
    /// UpdateView spots buildings that have gone.
    /// </summary>
    Dictionary<int, TargetBar> targets = new Dictionary<int, TargetBar>();//战斗目标
    GeneralBillBoardManager mBillBoardManager = new GeneralBillBoardManager();

    // GeneralHead General 头像从生成到最终位置的速度（0.x秒速度100%）
    public float GeneralUISpeed = 0.06f;

    #region InitView & UpdateView

    public void Init(BattleUIData uiData)
    {
        //默认隐藏头像
        btnShowGeneralHead.gameObject.SetActive(false);
        btnHideGeneralHead.gameObject.SetActive(true);
        parent.gameObject.SetActive(true);
        lblShowGeneralHead.text = DI18n.T("button.show_portrait");
        lblHideGeneralHead.text = DI18n.T("button.hide_portrait");
        UpdateTroopRelationPos();//刷新位置
        BattleUIProxy vo = App.ProxyMgr.BattleUIProxy;
        status.Init(uiData);
        mBillBoardManager.Init(vo, generalHeadPrefab, linePrefab, parent.gameObject);
        //挑战战斗可以没有城防
        if (BattleV3.BattleViewNew.Instance.BattleData.type != proto_structs.BattleType.BATTLE_TYPE_CHALLENGE_MISSION)
        {
            foreach (var i in vo.buildingsInfo)
            {
                TargetBar bar = NGUITools.AddChild(this.gameObject, targetBarPrefab).GetComponent<TargetBar>();
                bar.transform.position = GetUIPos(i.Value.screenPos);
                bar.progressBar.value = i.Value.curHP / i.Value.maxHP;
                // Bars are registered under the same key as buildingsInfo so UpdateView can match
                // each bar to its building on later calls.
                targets.Add(i.Key, bar);
            }
        }
        // The playback controls and round banner are set last, since InitRoundIndex may hide the
        // status bar that status.Init has just prepared.
        InitBattleCtrl(uiData);//初始化 Battle Ctrl
        InitRoundIndex(uiData);     //初始化显示回合编号
    }

    /// <summary>
    /// 初始化 Battle Ctrl
    /// </summary>
    void InitBattleCtrl(BattleUIData uiData)
    {
        // Outside playback, or without data, battleCtrl is left in whatever state it already has.
        if (uiData != null && BattleV3.BattleViewNew.Instance.RunType == BattleV3.RunType.PLAYBACK)//回放场景
        {
            if (uiData.showBattleCtrlWhenPlayBack)
            {
                nextBattle.text = DI18n.T("button.next_turn");
                closeBattle.text = DI18n.T("button.end_battle");
                Utils.SetActive(battleCtrl, true);
                // On the last battle the next-battle button is hidden, which leaves only the close
                // button.
                Utils.SetActive(nestBtn, !uiData.lastBattle);
            }
            else
            {
                Utils.SetActive(battleCtrl, false);
            }
        }
    }

    /// <summary>
    /// 初始化会合
    /// </summary>
    void InitRoundIndex(BattleUIData uiData)
    {
        // With no round to show, the flag is set to true so that a later ShowRoundIndex call
        // cannot bring the banner up.
        if (AppEnv.IsFTE || uiData == null || uiData.roundIndex <= 0)
        {
            isRoundShowed = true;
            Utils.SetActive(roundBG, false);
        }
        //上一回合战斗非本回合，需要显示回合
        else if (uiData.roundIndex > 0)
        {
            // For any positive round, e.g. 3, the turn placeholder gets "3", the banner shows and
            // the status bar is hidden; UpdateView swaps them back once battleSecondLeft rises
            // above zero.
            isRoundShowed = false;
            Utils.SetActive(roundBG, true);
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("turn", uiData.roundIndex.ToString());
            labelRound.text = DI18n.T("dialog.battle.turn", dic);
            ShowRoundIndex();
            Utils.SetActive(status.gameObject, false);
        }
    }

    /// <summary>
    /// 显示回合
    /// </summary>
    void ShowRoundIndex()
    {
        // The flag limits the banner to showing at most once per Init.
        if (!isRoundShowed)
        {
            Utils.SetActive(roundRoot, true);
            isRoundShowed = true;
        }
    }

    /// <summary>
    /// 隐藏回合
    /// </summary>
    void HideRoundIndex()
    {
        Utils.SetActive(roundRoot, false);
    }

    public void UpdateView(BattleUIProxy vo)
    {
        this.mBillBoardManager.UpdateGeneralHeads(vo);
        // Removing a key inside foreach would invalidate the enumerator, so the loop stops right
        // after one removal; bars later in the loop are not moved on that call, and any other
        // stale bar goes on later calls.
        foreach (var i in targets)
        {
            if (!vo.buildingsInfo.ContainsKey(i.Key))
            {
                targets.Remove(i.Key);
                Destroy(i.Value.gameObject);
                break;
            }
            i.Value.transform.position = GetUIPos(vo.buildingsInfo[i.Key].screenPos);
            i.Value.progressBar.value = vo.buildingsInfo[i.Key].curHP / vo.buildingsInfo[i.Key].maxHP;
        }

        // While time remains, every call puts the status bar back in place of the round banner.
        if (vo.battleSecondLeft > 0)
        {
            Utils.SetActive(status.gameObject, true);
            HideRoundIndex();
            this.status.SetData(vo);
        }
    }

    #endregion

    public void OnBtnNextClick()
    {
        BattleV3.BattleViewNew.Instance.NextBattle();
    }

    public void OnBtnCloseClick()
    {
        // lastTurn is set on the data before EndBattle receives it.
        BattleV3.BattleViewNew.Instance.BattleData.lastTurn = true;
        BattleV3.BattleViewNew.Instance.EndBattle(BattleV3.BattleViewNew.Instance.BattleData, true);
    }

    #region 隐藏/显示 所有GeneralHead

    public void OnBtnShowHeadClick()
    {
        parent.gameObject.SetActive(true);
        btnShowGeneralHead.gameObject.SetActive(false);
        btnHideGeneralHead.gameObject.SetActive(true);
    }

    public void OnBtnHideHeadClick()
    {
        parent.gameObject.SetActive(false);
        btnShowGeneralHead.gameObject.SetActive(true);
        btnHideGeneralHead.gameObject.SetActive(false);
    }

    #endregion

    //界面关闭
    public void CloseView()
    {
        mBillBoardManager.Destroy();
        // Bars are destroyed and the dictionary is cleared, so a later UpdateView has nothing left
        // to move.
        foreach (var i in targets)
        {
            Destroy(i.Value.gameObject);
        }
        targets.Clear();
        status.gameObject.SetActive(false);
        Utils.SetActive(roundRoot, false);
        Utils.SetActive(battleCtrl, false);
    }

    private Vector3 GetUIPos(Vector2 pos)
    {
        // Screen pixels become world coordinates through the current UI camera, at depth z = 0.
        return App.GUIMgr.currentCamera.cachedCamera.ScreenToWorldPoint(new Vector3(pos.x, pos.y));
    }

    /// <summary>
    /// 在Hardcode里获取UI的区域（之前用UIWidget.localCorners读出来的Rect实际上并不合理。2个理由：1、UIWidget.localCorners是局部了坐标。2、在带有active=false的上级节点下调用此方法会直接报错）
    /// </summary>
    private Rect GetUIBoundingRect_Hardcode(GeneralHeadInUI ge, Vector2 pos)
    {
        // Sizes follow the world scale. At scale 1 and pos (0,0), the center is (0,95) and the
        // rect spans x -85..85 and y -12..202.
        float halfWidth = 85f * ge.transform.lossyScale.x;
        float halfHeight = 107f * ge.transform.lossyScale.y;
        Vector2 center = new Vector2(pos.x, pos.y + 95f * ge.transform.lossyScale.y);

        return new Rect(center.x - halfWidth, center.y - halfHeight, halfWidth * 2, halfHeight * 2);
    }

    #region 兵种关系UI相关

    /// <summary>
    /// 刷新兵种关系技能线的位置
    /// </summary>
    private void UpdateTroopRelationPos()
    {
        // The bottom anchor is placed one widget height below the top, so the height is kept. For
        // example, a realtime battle with height 40 gives top -118 and bottom -158.
        int height = anchorWidget.height;
        if (BattleV3.BattleViewNew.Instance.RunType == BattleV3.RunType.REALTIME)
        {
            anchorWidget.topAnchor.absolute = -anchorsIntervalTopRealTimeBattle;
            anchorWidget.bottomAnchor.absolute = -anchorsIntervalTopRealTimeBattle - height;
        }
        else
        {
            anchorWidget.topAnchor.absolute = -anchorsTopIntervalPlayBackBattle;
            anchorWidget.bottomAnchor.absolute = -anchorsTopIntervalPlayBackBattle - height;
        }
        anchorWidget.UpdateAnchors();
    }

    #endregion

}

/*
 * Holds two tabs, one for owned generals and one for general fragments. Init localizes the labels
 * and starts loading both subviews asynchronously. It shows the decompose button only when the
 * player's level reaches the unlock level of "general_enhance", and it sets the predicates for the
 * two upgrade-hint flags. The subview fields stay unassigned until the loading coroutine fills
 * them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 武将选项界面
/// </summary>
public class GeneralView : GUIView
{
    #region Unity界面相关成员
    public GameObject swapButtons;

    public UILabel lblToggleGeneral, lblToggleGeneral2;
    public UILabel lblTogglePiece, lblTogglePiece2;
    public UILabel lblDecompose;

    //已拥有武将滚动界面容器
    public GameObject generalManageViewContainer;
    //未拥有武将滚动界面容器
    public GameObject FragmentManageViewContainer;

    public UIToggle tglGenerals;
    public UpgradeHintFlag generalHint;
    public UIToggle tglFragments;
    public UpgradeHintFlag fragmentHint;

    #endregion

    /// <summary>
    /// 分解武将残片按钮
    /// </summary>
    public UIButton btnDecompose;
    /// <summary>
    /// 已拥有武将管理面板
    /// </summary>
    public GeneralManageView generalManageView;
    /// <summary>
    /// Assigned by InitSubViewsCo when the fragment subview loads.
    /// </summary>
    public FragmentManageView FragmentManageView;

    /// <summary>
    /// Called by OnToggleChanged when the tab selection changes.
    /// </summary>
    public System.Action onToggleChangedHandler = null;

    public void Init(string generalId = "",string fragmentName = "")
    {
        InitString();
        InitSubViews(generalId, fragmentName);

        var plevel = App.ProxyMgr.PlayerProxy.player.level;
        int openLevel = App.GDSMgr.Getfunction_unlock("general_enhance").player_level;

        // The button is shown when plevel >= openLevel. Example: levels 10 and 10 show it, 9 and
        // 10 hide it.
        btnDecompose.gameObject.SetActive(plevel >= openLevel);

        generalHint.hdlActive = UpgradeHintFunc.HasUpgradableGeneral;
        fragmentHint.hdlActive = UpgradeHintFunc.HasComposableGeneralFragments;
    }

    public void InitString()
    {
        lblToggleGeneral.text = DI18n.T("button.generals");
        lblToggleGeneral2.text = DI18n.T("button.generals");
        lblTogglePiece.text = DI18n.T("button.pieces");
        lblTogglePiece2.text = DI18n.T("button.pieces");
        lblDecompose.text = DI18n.T("button.disenchant");
    }

    public void OnDecomposeClick()
    {
        App.GUIMgr.OpenDialog(GUIDialogId.FragmentDecompose);
    }

    public void InitSubViews(string generalId,string fragmentName)
    {
        App.TaskMgr.Exec(this.InitSubViewsCo(generalId,fragmentName));
    }

    private IEnumerator InitSubViewsCo(string generalId,string fragmentName)
    {
        // The two subviews load one after the other. generalId goes to the generals subview and
        // fragmentName to the fragments subview.
        yield return App.GUIMgr.AddSubviewCoroutine(this, generalManageViewContainer, GUIViewId.GeneralManageView, Vector3.zero, (GUIView child) =>
        {
            this.generalManageView = child.GetComponent<GeneralManageView>();
        }, generalId);

        yield return App.GUIMgr.AddSubviewCoroutine(this, FragmentManageViewContainer, GUIViewId.FragmentManageView, Vector3.zero, (GUIView child) =>
        {
            this.FragmentManageView = child.GetComponent<FragmentManageView>();
        }, fragmentName);
    }

    public void OnToggleChanged()
    {
        // Does nothing when no handler is set.
        if (this.onToggleChangedHandler != null)
            this.onToggleChangedHandler();
    }
}

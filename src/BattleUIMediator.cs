/*
 * Listens for battle and parade events to open and close the battle UI view, passing data stored
 * by an earlier init event. When a battle or parade ends, it restores the parent's alpha and its
 * position as captured at registration.
 */
using UnityEngine;
using proto_structs;

public class BattleUIMediator : Mediator<BattleUIView>
{

    private float tweenTime = 0.4f;

    private Vector3 origLocalPos = Vector3.zero;

    bool mIsShowing;

    BattleUIData uiData;

    public override void OnRegister()
    {
        base.OnRegister();
        AddListener(EventId.InitBattleUIData, InitBattleUIData);
        AddListener(EventId.ShowBattleUI, OnBattleStart);
        AddListener(EventId.CloseBattleUI, OnBattleEnd);
        AddListener(EventId.ShowParadeUI, OnParadeStart);
        AddListener(EventId.CloseParadeUI, OnParadeEnd);
        // Captured once here so each close can put the parent back where it started.
        origLocalPos = View.parent.gameObject.transform.localPosition;
    }

    private void InitBattleUIData(object param)
    {
        // Stored for the next ShowBattleUI event. If that event comes first, the view receives
        // null.
        uiData = param as BattleUIData;
    }

    private void OnBattleStart(object param)
    {
        View.Init(uiData);
    }

    private void OnBattleEnd(object param)
    {
        View.CloseView();
        View.parent.GetComponent<UIWidget>().alpha = 1.0f;
        View.parent.gameObject.transform.localPosition = origLocalPos;
    }

    private void OnParadeStart(object param)
    {
        View.parent.GetComponent<UIWidget>().alpha = 1.0f;
        // Parades open the view with no battle data.
        View.Init(null);
    }

    private void OnParadeEnd(object param)
    {
        View.CloseView();
        View.parent.GetComponent<UIWidget>().alpha = 1.0f;
        View.parent.gameObject.transform.localPosition = origLocalPos;
    }

    private void ShowAndHideUI()
    {

    }

    /// <summary>
    /// Pushes the current battle UI proxy state into the view.
    /// </summary>
    public void UpdateBattleUI()
    {
        View.UpdateView(App.ProxyMgr.BattleUIProxy);
    }
}

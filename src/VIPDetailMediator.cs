/*
 * Drives a dialog that compares two adjacent VIP levels held in _left and _right. OnOpen picks the
 * starting pair from the player's level, and the arrow handlers shift both by one, stopping when
 * _left reaches 1 or _right reaches the maximum, then refresh the view and arrow visibility.
 */
using UnityEngine;

public class VIPDetailMediator : Mediator<VIPDetailDialog> {

    private int _left = 1;
    private int _right = 2;
    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        int lv = App.ProxyMgr.VIPProxy.VIPLevel();
        int maxLv = App.ProxyMgr.VIPProxy.MaxVIPLevel;
        // At max level shows the previous and current levels, so max 10 gives 9 and 10; at level 0
        // it shows 1 and 2; otherwise it shows the current and next levels.
        if (lv == maxLv)
        {
            _left = (lv - 1) <= 0 ? 1 : (lv - 1); _right = lv;
            View.Init(_left, _right);
        }
        else if (lv == 0)
        {
            _left = (lv + 1); _right = _left + 1;
            View.Init(_left, _right);
        }
        else
        {
            _left = lv <= 0? 1 : lv; _right = lv + 1;
            View.Init(_left, _right);
        }
        View.leftClickHandler = OnLeftClick;
        View.rightClickHandler = OnRightClick;
        CheckButtonState();
        RefreshVIPLevel();
        // The buy button stays disabled until OnOpened enables it, and OnBeforeRemove disables it
        // again.
        View.btnBuyMore.isEnabled = false;
    }

    void RefreshVIPLevel()
    {
        int lv = App.ProxyMgr.VIPProxy.VIPLevel();
        ulong exp = App.ProxyMgr.VIPProxy.CurrentExp(App.ProxyMgr.PlayerProxy.player.vipExperience);
        // The target is the next level's recharge gold, or the maximum level's once the player is
        // at the maximum.
        ulong needExp = (ulong) (lv < App.ProxyMgr.VIPProxy.MaxVIPLevel 
            ? (long)GDSKit.vip.GetInstance(lv + 1).need_recharge_gold 
            : (long)GDSKit.vip.GetInstance(App.ProxyMgr.VIPProxy.MaxVIPLevel).need_recharge_gold);

        View.SetCurrentLevel(lv, exp, needExp);
    }

    void OnLeftClick()
    {
        if (_left == 1)
            return;
        _left--; _right--;
        View.SetData(_left, _right);
        CheckButtonState();
    }

    void OnRightClick()
    {
        if (_right == App.ProxyMgr.VIPProxy.MaxVIPLevel)
            return;
        _left++; _right++;
        View.SetData(_left, _right);
        CheckButtonState();


    }

    void CheckButtonState()
    {
        View.leftButton.SetActive(_left != 1);
        View.rightButton.SetActive(_right != App.ProxyMgr.VIPProxy.MaxVIPLevel);
    }

    public override void OnOpened()
    {
        base.OnOpened();
        View.btnBuyMore.isEnabled = true;
    }

    public override void OnBeforeRemove()
    {
        View.btnBuyMore.isEnabled = false;
        base.OnBeforeRemove();
    }


}

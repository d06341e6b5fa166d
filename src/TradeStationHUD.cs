/*
 * Shows the trade station HUD only when both an external flag and an internal flag are true. The
 * external flag is set through Visible and cleared while dragging. UpdateSelf sets the internal
 * flag from the player's level against the unlock level and from the remaining free trade count.
 * Tapping the title posts the "tradePort" Lua event.
 */
using UnityEngine;

public class TradeStationHUD : BuildingSingleHUD
{
    protected bool externalVisible = true;

    protected bool internalVisible = true;

    private int _trade_unlock_level = -1;

    public override void Init(object obj)
    {
        base.Init(obj);
        externalVisible = gameObject.activeSelf;
        UpdateSelf();
    }

    public override void SetDragging(bool isDragging)
    {
        Visible = !isDragging;
    }

    public override bool Visible
    {
        get
        {
            return externalVisible;
        }
        
        set
        {
            externalVisible = value;
            SyncFinalVisible();
        }
    }
    
    private void SyncFinalVisible()
    {
        Utils.SetActive(gameObject, externalVisible && internalVisible);
    }

    public override void UpdateSelf()
    {
        base.UpdateSelf();

        int player_level = (int)App.ProxyMgr.PlayerProxy.player.level;

        // At level 12 with unlock level 10, for example, the HUD shows only if a free trade
        // remains.
        if(player_level >= GetTradeUnlockLevel())
        {
            if (App.ProxyMgr.PlayerProxy.GetCurrentFreeTradeCount() > 0)
            {
                internalVisible = true;                
            }
            else
            {
                internalVisible = false;
            }
        }
        else
        {
            internalVisible = false;             
        }

        SyncFinalVisible();
    }

    private int GetTradeUnlockLevel()
    {
        // -1 marks the level as not yet read. The first call caches the "tap_resource" unlock
        // level, or 100 when that entry is absent.
        if (_trade_unlock_level == -1)
        {
            if (GDSKit.function_unlock.HasInstance("tap_resource"))
            {
                int lvl = GDSKit.function_unlock.GetInstance("tap_resource").player_level;
                _trade_unlock_level = lvl;
            }
            else
            {
                _trade_unlock_level = 100;
            }
        }
        return _trade_unlock_level;
    }

    public void OnBtnTitleClicked()
    {
        App.EventMgr.PostLuaEvent("tradePort", null);
    }
}

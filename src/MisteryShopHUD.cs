/*
 * Mystery shop HUD shown once the player has reached the shop's unlock level and the refresh
 * interval has elapsed since the shop's last refresh. It reads the black market list cached in
 * PlayerItemProxy. When none is cached, it sends one request for it per HUD instance. Visibility
 * combines a drag-driven external flag with this internal check, recomputed on each UpdateSelf.
 */
using UnityEngine;
using proto_structs;
using common;

public class MisteryShopHUD : BuildingSingleHUD
{
	public MisteryShopHUD ()
	{
	}	

	/// <summary>
	/// Cached black market list; it is read again whenever the proxy's NewestMisteryShopInfo flag
	/// is false.
	/// </summary>
	RpBlackMarketList list;



	/// <summary>
	/// Set once a list is present or a request has been sent, so the request goes out at most once
	/// per instance.
	/// </summary>
	private bool if_send_quest = false;
    
    protected bool externalVisible = true;
    protected bool internalVisible = true;

    public override void Init(object obj){
        base.Init(obj);
        externalVisible = this.gameObject.activeSelf;
        list = App.ProxyMgr.PlayerItemProxy.GetBlackMarketList ();
        if (list != null) {
            if_send_quest = true;
        }
        // Without a cached list, the request is sent here only if the player has reached the
        // unlock level; otherwise UpdateSelf sends it once the level is reached.
        if(!if_send_quest){
            if(App.ProxyMgr.PlayerProxy.player.level >= App.GDSMgr.Getfunction_unlock("mystery_shop").player_level)
            {
                RqData st = RequestVO.CreateEmpty();
                App.SocketMgr.SendProto(RequestId.H_GET_BLACKMARKET_ITEMS, st.seqNum, st);
                if_send_quest = true;
            }
            
        }
        UpdateSelf();
    }

    public override void SetDragging (bool isDragging)
    {
        Visible =  !isDragging;
    }

    public override bool Visible
    {
        get { return externalVisible; }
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

    public override void UpdateSelf(){
        base.UpdateSelf();



		int playerLevel =(int) App.ProxyMgr.PlayerProxy.player.level;
        

		if (playerLevel >= GetMisteryShopUnlockLevel()) {
			if (list==null) {
                list = App.ProxyMgr.PlayerItemProxy.GetBlackMarketList ();
			}
			if (!if_send_quest) {
				RqData st1 = RequestVO.CreateEmpty ();
				App.SocketMgr.SendProto(RequestId.H_GET_BLACKMARKET_ITEMS, st1.seqNum, st1);
				if_send_quest=true;
			}
            // When the proxy's NewestMisteryShopInfo flag is false, the list is read again and the
            // flag is set to true. The flag lives in the shared proxy, so the first reader
            // consumes it.
            if(!App.ProxyMgr.PlayerItemProxy.NewestMisteryShopInfo)
            {
                list = App.ProxyMgr.PlayerItemProxy.GetBlackMarketList ();
                App.ProxyMgr.PlayerItemProxy.NewestMisteryShopInfo = true;
            }
			
			if(list!=null)
                {
                    // The HUD shows once the time since lastRefreshTime reaches
                    // BlackMarketRefreshInterval. Example: interval 3600 and last refresh 1000 at
                    // server time 4700 give diff 3700, and 3600 - 3700 = -100, so it shows; at
                    // 4000 the result is 600 and it stays hidden. If the list is still null,
                    // internalVisible keeps its previous value.
                    long homeTime = (long)(App.ProxyMgr.ApplicationProxy.CurrentServerTime);
					long lastTime = list.lastRefreshTime;
                    long diff =  homeTime-lastTime;
					int miniteDiff = (int)App.ProxyMgr.PlayerItemProxy.BlackMarketRefreshInterval - (int)diff;
					if(miniteDiff<=0)
					{
						internalVisible = true;
					}
					else
						internalVisible = false;
				}
			 

		} else {
			internalVisible = false;
		}
        SyncFinalVisible();
    }
    private int _trade_unlock_level = -1;
    
    /// <summary>
    /// Cached unlock level with -1 meaning not yet read; a missing "mystery_shop" entry falls back
    /// to 100.
    /// </summary>
    private int GetMisteryShopUnlockLevel(){
        if(_trade_unlock_level == -1)
        {
            if(GDSKit.function_unlock.HasInstance("mystery_shop"))
            {
                int count = GDSKit.function_unlock.GetInstance("mystery_shop").player_level;
                _trade_unlock_level = count;
            }else{
                // it shouldn't go here
                _trade_unlock_level = 100;
            }
        }
        
        return _trade_unlock_level;
    }

    /// <summary>
    /// Opens the item shop view in the event menu, filtered to the mystery shop.
    /// </summary>
    public void OnBtnTitleClicked(){
        App.GUIMgr.MainChrome.OpenEventMenu(
            new object[] {GUIViewId.ItemShopView,ItemFilterType.MysteryShop});
    }
}

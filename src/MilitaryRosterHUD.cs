/*
 * Displays owned plus in-training troops over troop capacity, and keeps the object active only
 * while two flags are both true. internalVisible is set by UpdateSelf when the troop data exists
 * and capacity is nonzero. externalVisible is set through Visible and is cleared while dragging.
 * Init seeds externalVisible from the current active state before the first UpdateSelf.
 */
using System;

public class MilitaryRosterHUD : BuildingSingleHUD {
    public UILabel lblRoster;
    protected bool internalVisible = false;
    protected bool externalVisible = true;

    public override void Init( object obj )
    {
        base.Init( obj );
        externalVisible = gameObject.activeSelf;
        UpdateSelf();
    }
    public override void SetDragging(bool isDragging)
    {

        Visible = !isDragging;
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
        Utils.SetActive(gameObject,internalVisible&& externalVisible);
    }

    public override void UpdateSelf()
    {
        base.UpdateSelf();
        if( AppEnv.IsFTE && AppEnv.SuppressHUD )
        {
            // Hides the object without touching either flag, so the next update outside this mode
            // restores the combined state.
            Utils.SetActive( gameObject, false );
            return;
        }

        if( App.ProxyMgr != null && App.ProxyMgr.TroopProxy != null 
		   && App.ProxyMgr.JobProxy != null)
        {
			ulong own = App.ProxyMgr.TroopProxy.OwnedAllTroopCount + System.Convert.ToUInt64(App.ProxyMgr.JobProxy.TrainingTroopNumber);
			ulong cap = App.ProxyMgr.TroopProxy.TroopCapacity;
            if( cap == 0 )
            {
                lblRoster.text = string.Empty; 
                internalVisible = false;
            }
            else
            {
                // For 40 owned and 5 training with a capacity of 60, this shows 45/60.
                lblRoster.text = own + "/" + cap;
                internalVisible = true;
            }
        }
        else
        {
            internalVisible = false;
        }
        SyncFinalVisible();
    }
}

/*
 * Keeps the entrance HUD active only while both flags hold: an external one, set via Visible or
 * dragging, and an internal one, meaning no satellite CBJ job. It hides the HUD outright when
 * AppEnv.IsPublication is set, or during FTE with HUD suppression.
 */
using UnityEngine;

public class OuterCityEntranceHUD : BuildingSingleHUD
{
    protected bool externalVisible = true;

    protected bool internalVisible = true;

    public override void Init(object obj)
    {
        base.Init(obj);
        externalVisible = gameObject.activeSelf;
        UpdateSelf();
    }

    public override void SetDragging(bool isDragging)
    {
        Visible = ! isDragging && !AppEnv.IsPublication;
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
        Utils.SetActive(gameObject, internalVisible && externalVisible);
    }

    public override void UpdateSelf()
    {
        base.UpdateSelf();

	    // These early exits deactivate the object without changing either flag.
	    if (AppEnv.IsFTE && AppEnv.SuppressHUD)
	    {
		    Utils.SetActive(gameObject, false);
		    return;
	    }

	    if (AppEnv.IsPublication)
	    {
		    Utils.SetActive(gameObject, false);
		    return;
	    }

		internalVisible = !App.ProxyMgr.JobProxy.HasSatelliteCBJ;
		SyncFinalVisible();
    }
}

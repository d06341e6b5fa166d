/*
 * Building HUD shown only while some general could still be placed in a march team and no drag is
 * in progress. Final visibility is the AND of an external flag driven by drag state and an
 * internal flag recomputed from proxy data on every UpdateSelf.
 */
using System;
using UnityEngine;

public class IdleGeneralHUD : BuildingSingleHUD
{
    public UILabel lblIdleGeneral;
    protected bool externalVisible = true;
    protected bool internalVisible = true;

	public IdleGeneralHUD ()
	{
    }

    public override void Init(object obj){
        base.Init(obj);
        
        // External visibility starts from the pooled object's active state at Init.
        externalVisible = this.gameObject.activeSelf;
		lblIdleGeneral.text = DI18n.T("common.assignable_generals");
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
	    Utils.SetActive(gameObject, internalVisible && externalVisible);
    }

    /// <summary>
    /// The internal flag is true when a general with a negative teamPosition exists and either
    /// fewer teams exist than ActiveSquadCount, or some idle team holds fewer than 5 non-null
    /// generals. Example: 3 teams with ActiveSquadCount 4 allows assignment at once, and with 4
    /// teams an idle team holding 4 generals still allows it. IsFTE with SuppressHUD, or a missing
    /// proxy, forces it false.
    /// </summary>
    private void SyncInternalVisible(){
        if(AppEnv.SuppressHUD &&AppEnv.IsFTE){
            internalVisible = false;
            return;
        }
        if(null != App.ProxyMgr && App.ProxyMgr.GeneralProxy != null 
            && App.ProxyMgr.MarchTeamProxy != null){
            bool hasGeneral = false;
            foreach(proto_structs.General g in App.ProxyMgr.GeneralProxy.GeneralList.generalList){
                if(g.teamPosition<0){
                    hasGeneral = true;
                    break;
                }
            }
            bool canAssign = false;
			if(hasGeneral){
				if(App.ProxyMgr.MarchTeamProxy.marchTeamList.marchTeam.Count < App.ProxyMgr.MarchTeamProxy.ActiveSquadCount){
					canAssign = true;
				}else{
		            foreach(proto_structs.MarchTeam t in App.ProxyMgr.MarchTeamProxy.marchTeamList.marchTeam){
		                if(MarchTeamProxy.IsTeamInIdle(t.status)){
		                    int cc = 0;
		                    foreach(proto_structs.General g2 in t.generalList){
		                        if(g2!= null){
		                            cc++;
		                        }
		                    }
		                    if(cc < 5){
		                        canAssign = true;
		                        break;
		                    }
		                }
		            }
				}	            
            }
            internalVisible = canAssign;
        }else{
            internalVisible = false;
        }
    }

    /// <summary>
    /// Recomputes the internal flag before applying visibility, so the HUD follows proxy changes on
    /// each timer tick.
    /// </summary>
    public override void UpdateSelf()
    {
        base.UpdateSelf();
        SyncInternalVisible();
        SyncFinalVisible();
    }
}

/*
 * Base for a state run by GStatusMgr. Init stores the manager and then calls OnInit. Enter and
 * Exit pass the neighbouring status id to overridable hooks. Destroy tears down listeners before
 * the subclass hook runs.
 */
using EventKit;

public abstract class GStatus : GBaseStatus
{
    public abstract GStatusId StatusId{get;}
    protected GStatusMgr mStatusMgr;

    protected GStatus()
    {
        
    }
    
    public void Init(GStatusMgr mgr)
    {
         mStatusMgr = mgr;
         OnInit();
    }

    public void Exit(GStatusId newStatusId)
    {
        OnExit(newStatusId);
    }

    public void Enter(GStatusId lastStatusId, object param = null)
    {
        OnEnter(lastStatusId, param);
    }

    public void Destroy()
    {
        // Unregisters from the event manager before subclass cleanup runs.
        ClearListener();
        OnDestroy();
    }

    public virtual void OnInit()
    {
    }

    public virtual void OnDestroy()
    {
    } 

    public virtual void OnExit(GStatusId newStatusId)
    {

    }

    public virtual void OnEnter(GStatusId lastStatusId, object param = null)
    {

    }

    public virtual void Update()
    {
    }
}

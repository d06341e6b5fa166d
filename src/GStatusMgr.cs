/*
 * Runs one active game status at a time as a state machine. Init creates the event manager and
 * maps each status id to a class. EnterStatus tears down the current status and builds the next by
 * reflection. Update forwards ticks to the active status.
 */
using UnityEngine;
using System.Collections.Generic;   
public class GStatusMgr
{
    private GStatus mCurStatus;
    private Dictionary<GStatusId, System.Type> mStatusTypeDic = new Dictionary<GStatusId, System.Type>();
    
    public GStatusMgr()
    {
    }
    private static GStatusMgr mInstant = null;

    public static GStatusMgr Instant
    {
        get
        {
            // Lazy creation runs Init once, so the type map is filled before any EnterStatus call
            // made through Instant.
            if (mInstant == null)
            {
                mInstant = new GStatusMgr();
                mInstant.Init();
            }
            return mInstant;
        }
    }

    public GStatusId CurrentStatus
    {
        get
        {
            if (mCurStatus == null)
            {
                return GStatusId.None;
            }
            return mCurStatus.StatusId;
        }
    }

    public void Init()
    {
        App.EventMgr = new EventKit.EventMgr();
        RegisterStatus(GStatusId.StartUp, typeof(GStatusStartUp));      //start
        RegisterStatus(GStatusId.DownLoad, typeof(GStatusDownLoad));    //DownLoad
        RegisterStatus(GStatusId.Load, typeof(GStatusLoad));        //load
        RegisterStatus(GStatusId.Login, typeof(GStatusLogin));        //login
        RegisterStatus(GStatusId.Fte, typeof(GStatusFte));          //FTE
        RegisterStatus(GStatusId.Playing, typeof(GStatusPlaying));
        // Dictionary.Add throws on a duplicate id, so calling Init a second time fails here.
        RegisterStatus(GStatusId.Restart, typeof(GStatusRestart));      //restart
    }

    public void EnterStatus(GStatusId statusId, object param = null)
    {
        GStatusId lastStatusId = GStatusId.None;

        if (mCurStatus != null)
        {
            lastStatusId = mCurStatus.StatusId;
            // The old status learns the next id before it is destroyed.
            mCurStatus.Exit(statusId);
            mCurStatus.Destroy();
            mCurStatus = null;
        }

        // An unregistered id throws KeyNotFoundException.
        mCurStatus = System.Activator.CreateInstance(mStatusTypeDic[statusId]) as GStatus;

        mCurStatus.Init(this);
        // Enter gets the previous id, or None on the first entry.
        mCurStatus.Enter(lastStatusId, param);
    }

    public void Update()
    {
        if (mCurStatus != null)
        {
            mCurStatus.Update();
        }
    }

    private void RegisterStatus(GStatusId statusId, System.Type type)
    {
        mStatusTypeDic.Add(statusId, type);
    }
}

/*
 * Adapts the SuperLuckydraw activity to IActivityProxy by delegating its open state, notify flag,
 * and start and end times to ActivityLuaManager. The display name comes from Lua. DoInit stores
 * the manager and registers the proxy, so it must run before any other member is used.
 */
using proto_structs;
using UnityEngine;
using System;

public class ActivitySuperLuckydrawProxy : Proxy, IActivityProxy
{
	private ActivityLuaManager manager = null;
	private ActivityType activityType = ActivityType.SuperLuckydraw;

	public ActivitySuperLuckydrawProxy()
	{
	}

	public override void DoInit()
	{
		manager = ActivityLuaManager.GetInstance();
		ActivityDataManager.GetInstance().RegisterActivityProxy(activityType, this);
	}
	public override void DoDestroy()
	{

	}

	//IActivityProxy
	public bool IsOpen()
	{
		return manager.GetOpen(activityType);
	}
	public bool HasNotify()
	{
		return manager.GetNotify(activityType);
	}
	public ActivityData GetActivityData()
	{
		// Calls Instance on the Lua table, then GetName with the manager as self and the activity
		// type; the name is empty when Instance returns no table.
		SLua.LuaTable activityPlayerShortTermDataManagerTable = LuaGameManager.instance().GetState().getTable("ActivityPlayerShortTermDataManager");
		SLua.LuaTable shortManager = activityPlayerShortTermDataManagerTable.invoke("Instance") as SLua.LuaTable;
		string activityName;
		if( shortManager != null ) {
			activityName = shortManager.invoke("GetName",shortManager, activityType) as string;
		} else {
			activityName = string.Empty;
		}
		
		return new ActivityData(activityType)
		{
			icon = "icon_activity_sumrecharge",
			name = activityName,
			layoutName = "ActivitySuperLuckydrawLayout",
			checkNew = true
		};
	}
	public ulong GetStartTime()
	{
		return manager.GetStartTime(activityType);
	}
	public bool IsShowCountDown()
	{
		return true;
	}

	public int GetRemainingTime()
	{
		ulong currentServerTime = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
		ulong endTime = manager.GetEndTime(activityType);
		// Checked first because subtracting the ulong times after the end would wrap around; ended
		// activities report 0.
		if ( endTime <= currentServerTime ) {
			return Convert.ToInt32(0);
		}
		return Convert.ToInt32(endTime - currentServerTime);
	}
}

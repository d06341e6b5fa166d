/*
 * Schedules Android local notifications for game timers by calling static methods of a Java
 * notification class through Unity's AndroidJavaClass bridge. SetAllNotification runs nine
 * schedulers. Each one returns unless the game status is Playing and the proxies it reads exist.
 * All but the login reminder also check the player's per-kind setting in NotificationProxy. Each
 * computes the seconds remaining from server or device time, builds localized text with DI18n and
 * passes it to SendNotification, which drops non-positive delays. LNType values act as
 * notification ids, so CancelAllNotification can clear them by index before asking the Java side
 * to cancel everything.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GDSKit;


internal class LocalNotification
{
	/// <summary>
	/// Keys for the player's per-kind on/off setting in NotificationProxy and for
	/// notification.GetInstance, whose noti_sfx supplies each kind's sound.
	/// </summary>
	enum GDS_LN_ID
	{
		Training = 2,
		StaminaRefull = 10,
		SkillPointFull = 11,
		BlackMarketRefresh = 13,
		LuckyDraw = 14,
		BorderwarNotice = 19,
		BorderwarBegin = 20,
		Arena = 25,
		TrpRsourceTimesFull = 26,
		ShieldExpire = 30,
	}

	/// <summary>
	/// Values are the ids handed to the Java side, so each kind occupies one id; the four training
	/// kinds get separate ids so different troop types don't share one.
	/// </summary>
	enum LNType
	{
		TrainingCompleteInfantry	= 0,
		TrainingCompletePikeman		= 1,
		TrainingCompleteCavalry		= 2,
		TrainingCompleteArcher		= 3,
		SkillPointFull				= 4,
		StaminaRefull				= 5,
		LoginRemind					= 6,

		BorderwarNotice				= 7,
		BorderwarBegin				= 8,

		BlackMarketRefresh			= 9,
		LuckyDraw					= 10,

		TapRsource					= 11,
		Arena						= 12,

		ShieldExpire				= 13,

		/// <summary>
		/// Upper bound for the cancel loop in CancelAllNotification; entries added later must stay
		/// below it to be cancelled by id.
		/// </summary>
		MaxLNCount				 = 14,
	}

	/// <summary>
	/// Cast to int and passed through as the Java call's execute-mode argument.
	/// </summary>
	public enum NotificationExecuteMode
	{
		Inexact = 0,
		Exact = 1,
		ExactAndAllowWhileIdle = 2
	}

	static Dictionary<string, int> dnx;
  
	public LocalNotification()
	{
	}

	/// <summary>
	/// Java class whose static SetNotification, SetRepeatingNotification, CancelNotification and
	/// CancelAll methods do the work; every call here creates a new AndroidJavaClass for it.
	/// </summary>
	static string fullClassName = "net.agasper.unitynotification.UnityNotificationManager";
	/// <summary>
	/// Passed as the last argument of both set calls.
	/// </summary>
	static string mainActivityClassName = "com.norbeno.throne.MainActivity";
    
	public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor, string soundName="",bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "", NotificationExecuteMode executeMode = NotificationExecuteMode.Inexact)
	{
		// Delay is in seconds; zero or negative means the moment has already passed, so nothing is
		// scheduled.
		if (delay <= 0)
			return;

		AndroidJavaClass ajc = new AndroidJavaClass(fullClassName);
		
		// Delay goes over in milliseconds, message is passed twice, the booleans become 1/0, and
		// the colour is packed as RGB into one int: (255, 68, 68) gives 255*65536 + 68*256 + 68 =
		// 16729156.
		if(ajc!=null)
			ajc.CallStatic("SetNotification", id, delay*1000, title, message, message, (sound==true)?1:0, (vibrate==true)?1:0, (lights==true)?1:0, bigIcon, "app_icon", bgColor.r*65536 + bgColor.g*256 + bgColor.b,(int)executeMode, mainActivityClassName);
	}

	//循环通告
	public static void SendRepeatingNotification(int id, long delay, long timeout, string title, string message, Color32 bgColor, bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "")
	{
		// Like SendNotification but with a repeat timeout, also converted from seconds to
		// milliseconds, and no guard on a non-positive delay.
		AndroidJavaClass ajc = new AndroidJavaClass(fullClassName);
		
		if(ajc!=null)
			ajc.CallStatic("SetRepeatingNotification", id, delay*1000, title, message, message,timeout*1000 ,(sound==true)?1:0, (vibrate==true)?1:0, (lights==true)?1:0, bigIcon, "jpush_notification_icon", bgColor.r*65536 + bgColor.g*256 + bgColor.b,mainActivityClassName);
	}

	public static void CancelNotification(int id)
	{
		// Cancels by the same id used when scheduling, which for the schedulers below is an LNType
		// value.
		AndroidJavaClass ajc = new AndroidJavaClass(fullClassName);
		
		if(ajc!=null)
			ajc.CallStatic("CancelNotification", id);
	}

	private static void SetJobLN()
	{
		if (GStatusMgr.Instant.CurrentStatus != GStatusId.Playing)
			return;
		
		// Training jobs are required because every job in the list yields one notification.
		if(App.ProxyMgr.NotificationProxy == null || null == App.ProxyMgr || App.ProxyMgr.JobProxy == null || App.ProxyMgr.JobProxy.TrainingJobs == null)
			return;
		
		if(App.ProxyMgr.NotificationProxy.GetNotificationState((int)GDS_LN_ID.Training) == false)
			return;
			
		List<JobVO> joblist = App.ProxyMgr.JobProxy.TrainingJobs;
		foreach(JobVO job in joblist)
		{
			int lnType = -1;
			// Maps the job's troop type to its LNType id; a type not listed leaves lnType at -1,
			// which is still sent as the id.
			switch(job.TrainingArgs.type)
			{
				case "infantry":
					lnType = (int)LNType.TrainingCompleteInfantry;
					break;
				case "pikeman":
					lnType = (int)LNType.TrainingCompletePikeman;
					break;
				case "cavalry":
					lnType = (int)LNType.TrainingCompleteCavalry;
					break;
				case "archer":
					lnType = (int)LNType.TrainingCompleteArcher;
					break;
			}
			Dictionary<string,object> parameters = new Dictionary<string, object>();

			// Builds the localization key for the troop name, e.g. type "archer" at level 3 gives
			// "troop.archer_3.name".
			string command = "troop." + job.TrainingArgs.type + "_" + job.TrainingArgs.level + ".name";
			string troopTypeName = DI18n.T(command);
			parameters.Add("troop_name", troopTypeName);

			parameters.Add("player_name", App.ProxyMgr.PlayerProxy.player.name);
			string message = DI18n.T("ln.training_completed", parameters);

			notification ln = notification.GetInstance((int)GDS_LN_ID.Training);
			// The job's TimeRemain is the delay, so a finished job (zero remaining) is skipped by
			// SendNotification.
			SendNotification(lnType, job.TimeRemain, DI18n.T("common.game_name"), message, new Color32(255, 68, 68, 255), ln.noti_sfx,true,true,true,string.Empty,NotificationExecuteMode.Inexact);
		}
	}

	private static void SetStaminaRefullLN()
	{
		if (GStatusMgr.Instant.CurrentStatus != GStatusId.Playing)
			return;

		if(App.ProxyMgr.NotificationProxy == null || null == App.ProxyMgr || App.ProxyMgr.PlayerProxy == null || App.ProxyMgr.CityProxy == null)
			return;

		if(App.ProxyMgr.NotificationProxy.GetNotificationState((int)GDS_LN_ID.StaminaRefull) == false)
			return;

		ulong staminaFullTime = App.ProxyMgr.PlayerProxy.GetEnergyFullTime();
		ulong serverTimeMs = App.ProxyMgr.ApplicationProxy.CurrentServerTimeMS;
		// Both times are in milliseconds; if the full time has already passed, the unsigned
		// difference wraps and the cast back to long makes it negative, so nothing is scheduled.
		long left = (long)(staminaFullTime - serverTimeMs)/1000;
		notification ln = notification.GetInstance((int)GDS_LN_ID.StaminaRefull);
		SendNotification((int)LNType.StaminaRefull, left, DI18n.T("common.game_name"), DI18n.T("ln.stamina_refulled"), new Color32(255, 68, 68, 255), ln.noti_sfx,true,true,true,string.Empty,NotificationExecuteMode.Inexact);
	}

	private static void SetLoginRemindLN()
	{
		if (GStatusMgr.Instant.CurrentStatus != GStatusId.Playing)
			return;
		
		if(App.ProxyMgr.NotificationProxy == null || null == App.ProxyMgr || App.ProxyMgr.PlayerProxy == null || App.ProxyMgr.PlayerProxy.player == null)
			return;
		
		// Uses the device clock, not server time, so the reminder targets 21:00 local time.
		DateTime time = DateTime.Now;
		DateTime reminderTime = new DateTime(time.Year, time.Month, time.Day, 21, 0, 0);
		// At or after 21:00 the reminder moves to tomorrow: at 20:30 the delay is 1800 s, at 21:15
		// it is 85500 s.
		if(time.Hour >= 21) reminderTime = reminderTime.AddDays(1);
		TimeSpan deltaTime = reminderTime - time;
		// A tick is 100 ns, so dividing by 10,000,000 gives whole seconds.
		long left = deltaTime.Ticks/10000000;
		
		Dictionary<string,object> parameters = new Dictionary<string, object>();
		parameters.Add("player_name", App.ProxyMgr.PlayerProxy.player.name);
		SendNotification((int)LNType.LoginRemind, left, DI18n.T("common.game_name"), DI18n.T("ln.login_remind",parameters), new Color32(255, 68, 68, 255), "se_other_reward.mp3",true,true,true,string.Empty,NotificationExecuteMode.Inexact);
	}

	private static void SetBorderwarLN()
	{
		if (GStatusMgr.Instant.CurrentStatus != GStatusId.Playing)
			return;
		
		if(App.ProxyMgr.NotificationProxy == null || null == App.ProxyMgr || App.ProxyMgr.BorderFortressProxy == null || App.ProxyMgr.BorderFortressProxy.GetSimpleFortressInfo() == null)
			return;
		
		proto_structs.RpFrontierFortressSimpleInfo info = App.ProxyMgr.BorderFortressProxy.GetSimpleFortressInfo();
		// Only the first fortress entry is read.
		proto_structs.FrontierFortressSimple simpInfo = info.simpleInfo[0];
		if(simpInfo.roundBegin == true) //borderwar already began, return;
			return;
		
		long serverTime = (long)App.ProxyMgr.ApplicationProxy.CurrentServerTime;
		// The notice fires one hour (3600 s) before the round; with 5000 s to go, the notice is
		// due in 1400 s and the begin alert in 5000 s; with less than an hour left only the begin
		// alert survives the delay check.
		long warNoticeLeft = (long)simpInfo.roundTime - serverTime - 3600;
		long warBeginLeft = (long)simpInfo.roundTime - serverTime;
		
		Dictionary<string,object> parameters = new Dictionary<string, object>();
		parameters.Add("player_name", App.ProxyMgr.PlayerProxy.player.name);
		
		if(App.ProxyMgr.NotificationProxy.GetNotificationState((int)GDS_LN_ID.BorderwarNotice) == true)
		{
			notification ln = notification.GetInstance((int)GDS_LN_ID.BorderwarNotice);
			SendNotification((int)LNType.BorderwarNotice, warNoticeLeft, DI18n.T("common.game_name"), DI18n.T("ln.borderwar_notice"), new Color32(255, 68, 68, 255), ln.noti_sfx,true,true,true,string.Empty,NotificationExecuteMode.Inexact);
		}
		if(App.ProxyMgr.NotificationProxy.GetNotificationState((int)GDS_LN_ID.BorderwarBegin) == true)
		{
			notification ln = notification.GetInstance((int)GDS_LN_ID.BorderwarBegin);
			SendNotification((int)LNType.BorderwarBegin, warBeginLeft, DI18n.T("common.game_name"), DI18n.T("ln.borderwar_begin",parameters), new Color32(255, 68, 68, 255), ln.noti_sfx,true,true,true,string.Empty,NotificationExecuteMode.Inexact);
		}
	}

	private static void SetStoreLN()
	{
		if (GStatusMgr.Instant.CurrentStatus != GStatusId.Playing)
			return;

		if(null == App.ProxyMgr || App.ProxyMgr.PlayerItemProxy == null || App.ProxyMgr.PlayerItemProxy.GetBlackMarketList() == null)
			return;
		
		//product refresh
		ulong timeDelta = App.ProxyMgr.ApplicationProxy.CurrentServerTime - (ulong)App.ProxyMgr.PlayerItemProxy.GetBlackMarketList().lastRefreshTime;
		// Seconds until the next free refresh: with an interval of 3600 and 1000 s since the last
		// refresh, 2600 s remain.
		long refreshLeft = (long)(App.ProxyMgr.PlayerItemProxy.BlackMarketRefreshInterval - timeDelta);
		if(App.ProxyMgr.NotificationProxy.GetNotificationState((int)GDS_LN_ID.BlackMarketRefresh) == true)
		{
			notification ln = notification.GetInstance((int)GDS_LN_ID.BlackMarketRefresh);
			SendNotification((int)LNType.BlackMarketRefresh, refreshLeft, DI18n.T("common.game_name"), DI18n.T("ln.blackmarket_free_refresh"), new Color32(255, 68, 68, 255), ln.noti_sfx,true,true,true,string.Empty,NotificationExecuteMode.Inexact);
		}
	}

	private static void SetLuckyDrawLN()
	{
		if (GStatusMgr.Instant.CurrentStatus != GStatusId.Playing)
			return;

		if(App.ProxyMgr.NotificationProxy == null || null == App.ProxyMgr || App.ProxyMgr.LuckyDrawProxy == null || App.ProxyMgr.LuckyDrawProxy.GetDrawData() == null)
			return;

		List<LuckyDraw> draws = App.ProxyMgr.LuckyDrawProxy.GetDrawData();
		// The notification follows the second draw entry, so fewer than two entries means nothing
		// to schedule.
		if(draws.Count < 2) return;
		LuckyDraw draw = draws[1];
		long cdLeft = draw.GetLeftCDTime();

		if(App.ProxyMgr.NotificationProxy.GetNotificationState((int)GDS_LN_ID.LuckyDraw) == true)
		{
			notification ln = notification.GetInstance((int)GDS_LN_ID.LuckyDraw);
			SendNotification((int)LNType.LuckyDraw, cdLeft, DI18n.T("common.game_name"), DI18n.T("ln.elite_general_contract_active"), new Color32(255, 68, 68, 255), ln.noti_sfx,true,true,true,string.Empty,NotificationExecuteMode.Inexact);
		}
	}

	private static void SetTapRsourceLN()
	{
		if (GStatusMgr.Instant.CurrentStatus != GStatusId.Playing)
			return;

		if(App.ProxyMgr.NotificationProxy == null || null == App.ProxyMgr || App.ProxyMgr.TradeStationProxy == null || App.ProxyMgr.TradeStationProxy.tradeportIndex == null)
			return;

		ulong left = App.ProxyMgr.PlayerProxy.GetFreeTradeFullDelayTime();
		// Zero means no wait is pending, so no reminder is scheduled.
		if(left == 0) return;
		if(App.ProxyMgr.NotificationProxy.GetNotificationState((int)GDS_LN_ID.TrpRsourceTimesFull) == true)
		{
			notification ln = notification.GetInstance((int)GDS_LN_ID.TrpRsourceTimesFull);
			SendNotification((int)LNType.TapRsource, (long)left, DI18n.T("common.game_name"), DI18n.T("ln.tap_resource_free_times_limit"), new Color32(255, 68, 68, 255), ln.noti_sfx,true,true,true,string.Empty,NotificationExecuteMode.Inexact);
		}
	}

	private static void SetArenaSettlementLN()
	{
		if (GStatusMgr.Instant.CurrentStatus != GStatusId.Playing)
			return;
		
		if(null == App.ProxyMgr || App.ProxyMgr.ApplicationProxy == null)
			return;
		
		// A returned value of zero means no target time, and the method stops before computing a
		// delay.
		ulong newDayTime = App.ProxyMgr.ApplicationProxy.GetNewDayTime(21);
		if(null == App.ProxyMgr || App.ProxyMgr.ApplicationProxy == null || newDayTime == 0)
			return;
		
		if(App.ProxyMgr.NotificationProxy.GetNotificationState((int)GDS_LN_ID.Arena) == true)
		{
			notification ln = notification.GetInstance((int)GDS_LN_ID.Arena);
			// Seconds from now to the returned time, which is used directly as the notification
			// delay.
			ulong left = newDayTime - App.ProxyMgr.ApplicationProxy.CurrentServerTime;
			SendNotification((int)LNType.Arena, (long)left, DI18n.T("common.game_name"), DI18n.T("ln.arena"), new Color32(255, 68, 68, 255), ln.noti_sfx,true,true,true,string.Empty,NotificationExecuteMode.Inexact);
		}
	}

	private static void SetShieldExpireLN()
	{
		if (GStatusMgr.Instant.CurrentStatus != GStatusId.Playing)
			return;
		
		if(null == App.ProxyMgr || App.ProxyMgr.CityProxy == null || App.ProxyMgr.CityProxy.city == null)
			return;
		
		long serverTime = (long)App.ProxyMgr.ApplicationProxy.CurrentServerTime;
		long left = App.ProxyMgr.CityProxy.city.defenseUntil - serverTime;

		// Only a shield that is still active (defenseUntil later than server time) gets an expiry
		// reminder.
		if(left > 0 && App.ProxyMgr.NotificationProxy.GetNotificationState((int)GDS_LN_ID.ShieldExpire) == true)
		{
			notification ln = notification.GetInstance((int)GDS_LN_ID.ShieldExpire);
			SendNotification((int)LNType.ShieldExpire, (long)left, DI18n.T("common.game_name"), DI18n.T("ln.shield_expire"), new Color32(255, 68, 68, 255), ln.noti_sfx,true,true,true,string.Empty,NotificationExecuteMode.Inexact);
		}
	}

	public static void RegisterLocalNotification()
	{
	}

	/// <summary>
	/// Each scheduler checks its own preconditions and its setting, if it has one, so one failing
	/// or skipped check does not stop the others.
	/// </summary>
	public static void SetAllNotification()
	{
		SetJobLN();
		SetStaminaRefullLN();
		SetLoginRemindLN();
		SetBorderwarLN();
		SetStoreLN();
		SetLuckyDrawLN();
		SetTapRsourceLN();
		SetArenaSettlementLN();
		SetShieldExpireLN();
	}

	public static void CancelAllNotification()
	{
		// Cancels ids 0 through 13, one per LNType kind, then asks the Java side to clear the
		// rest.
		for(int i=0; i<(int)LNType.MaxLNCount; i++)
			CancelNotification(i);

		AndroidJavaClass ajc = new AndroidJavaClass(fullClassName);
		if(ajc!=null)
			ajc.CallStatic("CancelAll");
	}
}

/*
 * Rotates a building-top icon through the events worth flagging and opens the matching screen on
 * click. The events are the fortune wheel, tournament signup, a border-fortress round and the
 * elite-boss window. DoValidate rebuilds the activity list from the proxies and sets
 * internalVisible; it runs at Init, on each registered event and when the world-boss timer fires.
 * UpdateSelf picks the icon from server time. The GameObject is active only when internalVisible
 * and externalVisible, which is driven by dragging, are both true. Cleanup undoes the timer and
 * the event registrations made in Init.
 */
using UnityEngine;
using System.Collections.Generic;
using GDSKit;

public class EventCenterHUD : BuildingSingleHUD, EventKit.IEventListener {

    /// <summary>
    /// One entry per flagged event type; icon is the sprite name shown while that entry is
    /// selected.
    /// </summary>
    class Activity {
        public ActivityType type;
        public string icon;
    }

    enum ActivityType {
        Tournament = 0,
        TurnTable = 1,
        BorderFortress = 2,
        EliteBoss = 3,
    }

    public GameObject effect;

    bool isFortuneWheelOpened = false;

    public LoadTexture texIcon;

    /// <summary>
    /// Rebuilt from scratch by every DoValidate in the order wheel, tournament, fortress, boss,
    /// with each type at most once.
    /// </summary>
    List<Activity> activitys = new List<Activity>();

    int showingIndex = 0;
    /// <summary>
    /// Timer that re-runs DoValidate at the next world-boss start or end; -1 when none is pending.
    /// </summary>
    int mBornTimerId = -1;

    /// <summary>
    /// Length of each icon's turn, in the same units as server time.
    /// </summary>
    public float switchInterval = 10f;

    public override void Init(object obj) {
        base.Init(obj);
        if (AppEnv.IsFTE || AppEnv.SuppressHUD) {
            Utils.SetActive(gameObject, false);
        }
        // 不影响内部逻辑的onProcess
        externalVisible = gameObject.activeSelf;

        DoValidate();
        this.UpdateSelf();
        this.SyncFinalVisible();

        App.EventMgr.Register(EventId.TournamentListUpdated, this);
        App.EventMgr.Register(EventId.FortuneWheelDataUpdate, this);
        App.EventMgr.Register(EventId.FortressSimpleInfoRecv, this);
    }

    public override void Cleanup() {
        if(mBornTimerId > 0)
        {
            TimerManager.Instance().DestroyTimer(mBornTimerId);
            mBornTimerId = -1;
        }
        activitys.Clear();
        App.EventMgr.Remove(EventId.TournamentListUpdated, this);
        App.EventMgr.Remove(EventId.FortuneWheelDataUpdate, this);
        App.EventMgr.Remove(EventId.FortressSimpleInfoRecv, this);
        base.Cleanup();
    }

    /// <summary>
    /// 设置Drag状态
    /// </summary>
    public override void SetDragging(bool isDragging) {
        this.Visible = !isDragging;
    }

    /// <summary>
    /// Gets and sets only the external half; the active state always combines it with
    /// internalVisible.
    /// </summary>
    public override bool Visible {
        get {
            return externalVisible;
        }
        set {
            externalVisible = value;
            this.SyncFinalVisible();
        }
    }

    protected bool externalVisible = true;
    protected bool internalVisible = true;

    void SyncFinalVisible() {
        Utils.SetActive(gameObject, internalVisible && externalVisible);
    }

    /// <summary>
    /// 检测头上有没有需要被提示的建筑或活动
    /// </summary>
    void DoValidate() {
        activitys.Clear();
        if (isFortuneWheelOpened) {
            Activity activity = new Activity();
            activity.type = ActivityType.TurnTable;
            activity.icon = "eventCenter_fortuneWheel";
            activitys.Add(activity);
        }
        foreach (var kvp in App.ProxyMgr.TournamentProxy.Tournaments) {
            if ((kvp.Value.GetStage() == TournamentStage.SIGNUPING) || (kvp.Value.GetStage() == TournamentStage.NOT_START)) {
                Activity activity = new Activity();
                activity.type = ActivityType.Tournament;
                activity.icon = "eventCenter_tournament";
                activitys.Add(activity);
                break;
            }
        }
        proto_structs.RpFrontierFortressSimpleInfo simpleInfo = App.ProxyMgr.BorderFortressProxy.GetSimpleFortressInfo();
        if (null != simpleInfo) {
            for (int i = 0; i < simpleInfo.simpleInfo.Count; ++i) {
                if (simpleInfo.simpleInfo[i].roundBegin) {
                    Activity activity = new Activity();
                    activity.type = ActivityType.BorderFortress;
                    activity.icon = "eventCenter_fortressWar";
                    activitys.Add(activity);
                    break;
                }
            }
        }
        int openTime = System.Convert.ToInt32(parameter.GetInstance("server_world_boss_first_open").parameter_value);
        // The elite boss is checked only once the server has been open at least the configured
        // number of days.
        if (App.ProxyMgr.ApplicationProxy.HowManyDaysFromServerOpen() >= openTime) {
            ulong worldBossLastTime = System.Convert.ToUInt64(parameter.GetInstance("world_boss_last_time").parameter_value);
            // Pipe-separated entries, each turned into a today timestamp by GetTodayTimestamp. The
            // padding below needs at least one entry.
            string[] worldBossOpenTimes = parameter.GetInstance("world_boss_open_times").parameter_value.Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);
            List<ulong> startTime = new List<ulong>();
            for (int i = 0; i < worldBossOpenTimes.Length; ++i) {
                startTime.Add(App.ProxyMgr.ApplicationProxy.GetTodayTimestamp(System.Convert.ToInt32(worldBossOpenTimes[i])));
            }
            // Pads today's slots with yesterday's last slot and tomorrow's first (index 1 after
            // the insert is today's first). A window crossing midnight, or a next start after
            // today's last slot, is still found this way. With slots A<B the list becomes
            // [B-86400, A, B, A+86400].
            startTime.Insert(0, startTime[startTime.Count - 1] - 86400);
            startTime.Add(startTime[1] + 86400);
            ulong now = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
            ulong spareTime = 0;
            bool doing = false;
            // The scan checks slots in order. A time strictly inside (start, start+duration) marks
            // the boss running and times its end; otherwise the first future start is timed.
            for (int i = 0; i < startTime.Count; ++i) {
                if (now > startTime[i] && now < startTime[i] + worldBossLastTime) {
                    doing = true;
                    spareTime = startTime[i] + worldBossLastTime - now;
                    break;
                }
                else if (now < startTime[i]) {
                    spareTime = startTime[i] - now;
                    break;
                }
            }
            if (doing) {
                Activity activity = new Activity();
                activity.type = ActivityType.EliteBoss;
                activity.icon = "eventCenter_eliteBoss";
                activitys.Add(activity);
            }
            if(mBornTimerId > 0)
            {
                TimerManager.Instance().DestroyTimer(mBornTimerId);
                mBornTimerId = -1;
            }
            // Replaces any earlier timer so only one re-check is pending; spareTime stays 0 if no
            // slot matched.
            mBornTimerId = TimerManager.Instance().DelayCallFunc(OnWorldBossTimer, System.Convert.ToSingle(spareTime));
        }

        // 根据数量判断显隐
        internalVisible = activitys.Count > 0;
    }


    /// <summary>
    /// 头像转动
    /// </summary>
    public override void UpdateSelf() {
        base.UpdateSelf();
        if (AppEnv.IsFTE && AppEnv.SuppressHUD) {
            Utils.SetActive(gameObject, false);
            return;
        }
        // This early return also keeps the modulo below from running on an empty list.
        if (!internalVisible || null == App.ProxyMgr || App.ProxyMgr.ApplicationProxy == null) {
            SyncFinalVisible();
            return;
        }
        // 根据服务器时间判定
        // Time.realtimeSinceStartup测试转换会有误差
        double activeTime = App.ProxyMgr.ApplicationProxy.CurrentServerTime % ((double)switchInterval * activitys.Count);
        showingIndex = (int)(activeTime / switchInterval);
        texIcon.spriteName = activitys[showingIndex].icon;

        // 透传当前internal
        SyncFinalVisible();
    }


    // 事件派发中转
    public void OnEvent(EventId eventId, object param) {
        if (eventId == EventId.FortuneWheelDataUpdate) {
            // The cast expects the event parameter to be a bool.
            isFortuneWheelOpened = (bool)param;
        }

        // Every registered event rebuilds the whole list, not only the part that changed.
        DoValidate();
    }

    /// <summary>
    /// 点击头像
    /// </summary>
    public void OnTipClick() {
        // The bounds check covers a list that shrank since UpdateSelf last set showingIndex.
        Activity activity = showingIndex < activitys.Count ? activitys[showingIndex] : null;
		if(null != activity){
			if(ActivityType.Tournament == activity.type){
	            App.GUIMgr.MainChrome.OpenEventMenu(GUIViewId.TournamentView);
			}else if(ActivityType.TurnTable == activity.type){
				App.EventMgr.PostLuaEvent("gotoLuckyTurnTable",null);
			}else if(ActivityType.EliteBoss == activity.type){
				GameUtils.SwitchToMapScene ();
			}
			// 国战入口
			else if (activity.type == ActivityType.BorderFortress) {
                App.GUIMgr.OpenDialog(GUIDialogId.CampWar, false);
            }
		}
    }

	void OnWorldBossTimer(float dt)
	{
		DoValidate();
	}
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using UnityEngine;
using common;
using proto_structs;

/// <summary>
/// Application-wide state: the locale, the server list from get_server and the chosen game, chat
/// and resource servers, the platform login (mobileId, channel, token), the user, the random key,
/// the server clock (announcing each hour of the server day: EventId.OnEnterNewDay with the hour)
/// and the trigger-FTE record.
/// </summary>
public class ApplicationProxy : Proxy, EventKit.IEventListener
{
    /// <summary>
    /// The JSON reply of POST /get_server.
    /// </summary>
    public class GetServerResponseVO
    {
        public bool status;
        public string msg;
        public bool blocked;
        public string blockedcontent;
        public bool jump;
        public List<ServerAddressInfo> servers;
    }

    /// <summary>
    /// One server entry of the get_server reply. Addresses are "host:port"; md5_addr is the HTTP
    /// server of get_resource and resource_addr the one serving the resource files.
    /// </summary>
    public class ServerAddressInfo
    {
        public string login_addr;
        public string getserver_addr;
        public string chat_addr;
        public string chat_file_addr;
        public string md5_addr;
        public string resource_addr;
    }

    private const string LOCALE_PREF_KEY = "ApplicationLocale";
    private const ulong SECONDS_PER_DAY = 24 * 60 * 60;

    private Locale applicationLocale = LoadLocale();

    public string GetTrampolineIp = string.Empty;
    public string GetTrampolinePort = string.Empty;
    public GetServerResponseVO getserverResponseVO;

    public string ServerIp = string.Empty;
    public int ServerPort;
    public string md5ServerAddress = string.Empty;
    public string ResourceServerIp = string.Empty;
    public string chat_server_addr = string.Empty;
    public string chat_file_addr = string.Empty;
    public string dockerUrl = string.Empty;

    public string mobileId = string.Empty;
    public string channel = string.Empty;
    public string userToken = string.Empty;
    public string appId = string.Empty;
    public string appExt = string.Empty;

    public string RandomKey = string.Empty;
    public User user;

    public bool isFirstLoginFinish = false;
    public bool isFirstEnterCityView = false;

    private long serverTimeBaseMS;
    private Stopwatch serverTimeWatch = new Stopwatch();
    private bool serverTimeSynced = false;
    private ulong newDayTimeSecond;
    private ulong nextHourTime;

    private HashSet<string> triggerFTERecord = new HashSet<string>();

    /// <summary>
    /// Functions hidden in this build or on this server (FUNCTION_ID, FunctionHidden values);
    /// none by default.
    /// </summary>
    private HashSet<Enum> hiddenFunctions = new HashSet<Enum>();

    public override void DoInit()
    {
        App.SocketMgr.AddListener(ResponseId.GET_TRIGGER_FTE, OnTriggerFTERecord);
        App.EventMgr.Register(EventId.HeartBeat, this);
    }

    public override void DoDestroy()
    {
        App.SocketMgr.RmListener(ResponseId.GET_TRIGGER_FTE, OnTriggerFTERecord);
        App.EventMgr.Remove(EventId.HeartBeat, this);
    }

    public void OnEvent(EventId eventId, object param)
    {
        if (eventId == EventId.HeartBeat)
        {
            CheckNewHour();
        }
    }

    #region locale
    public Locale ApplicationLocale
    {
        get { return applicationLocale; }
    }

    public void ChangeLocale(Locale locale)
    {
        applicationLocale = locale;
        PlayerPrefs.SetInt(LOCALE_PREF_KEY, (int)locale);
        PlayerPrefs.Save();
        DI18n.Clear();
        DI18n.Load(locale);
    }

    public static bool IsChineseLocale
    {
        get
        {
            Locale locale = (App.ProxyMgr != null && App.ProxyMgr.ApplicationProxy != null)
                ? App.ProxyMgr.ApplicationProxy.ApplicationLocale : LoadLocale();
            return locale == Locale.ZS || locale == Locale.ZT;
        }
    }

    public static List<Locale> GetGameSupportLangauges()
    {
        List<Locale> ret = new List<Locale>();
        foreach (Locale locale in Enum.GetValues(typeof(Locale)))
        {
            if (locale != Locale.ALL_LANG)
            {
                ret.Add(locale);
            }
        }
        return ret;
    }

    /// <summary>
    /// The saved choice, else the device language, else English.
    /// </summary>
    private static Locale LoadLocale()
    {
        if (PlayerPrefs.HasKey(LOCALE_PREF_KEY))
        {
            return (Locale)PlayerPrefs.GetInt(LOCALE_PREF_KEY);
        }
        CultureInfo culture = CultureInfo.CurrentUICulture;
        string lang = culture.TwoLetterISOLanguageName.ToUpperInvariant();
        if (lang == "ZH")
        {
            string name = culture.Name;
            return (name.Contains("Hant") || name.EndsWith("TW") || name.EndsWith("HK") || name.EndsWith("MO")) ? Locale.ZT : Locale.ZS;
        }
        foreach (Locale locale in Enum.GetValues(typeof(Locale)))
        {
            if (locale.ToString() == lang)
            {
                return locale;
            }
        }
        return Locale.EN;
    }
    #endregion

    #region hidden functions
    public bool IsFunctionHidden(Enum function)
    {
        return hiddenFunctions.Contains(function);
    }
    #endregion

    #region servers
    /// <summary>
    /// Picks one entry of the get_server list at random and takes the game socket address from its
    /// login_addr, plus the chat, md5 and resource addresses.
    /// </summary>
    public void ChooseOneServer()
    {
        if (getserverResponseVO == null || getserverResponseVO.servers == null || getserverResponseVO.servers.Count == 0)
        {
            DebugLogger.LogError("ChooseOneServer: no server list", DebuggerType.Common);
            return;
        }
        List<ServerAddressInfo> servers = getserverResponseVO.servers;
        ServerAddressInfo info = servers[new System.Random().Next(servers.Count)];

        string ip;
        int port;
        Utils.HandleResponseAddressFormat(info.login_addr, out ip, out port);
        ServerIp = Utils.CompatibleIpAddress(ip);
        ServerPort = port;
        chat_server_addr = info.chat_addr;
        chat_file_addr = info.chat_file_addr;
        md5ServerAddress = info.md5_addr;
        ResourceServerIp = info.resource_addr;
    }
    #endregion

    #region user
    public void SeedUser(User user)
    {
        this.user = user;
    }

    /// <summary>
    /// Forgets the settings cached on this device (PlayerPrefs).
    /// </summary>
    public static void ClearAllCache()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
    }
    #endregion

    #region trigger FTE
    /// <summary>
    /// Asks the server which trigger tutorials this player has done.
    /// </summary>
    public void InitTriggerFTERecord()
    {
        triggerFTERecord.Clear();
        RqData rq = RequestVO.CreateEmpty();
        App.SocketMgr.SendProto(RequestId.H_GET_TRIGGER_FTE, rq.seqNum, rq, false);
    }

    private void OnTriggerFTERecord(object vo)
    {
        RpTriggerFteLog rp = vo as RpTriggerFteLog;
        if (rp == null)
        {
            return;
        }
        foreach (string step in rp.steps)
        {
            triggerFTERecord.Add(step);
        }
    }

    public bool CheckTriggerFTERecord(string fte)
    {
        return triggerFTERecord.Contains(fte);
    }

    public void SaveTriggerFTE(string fte)
    {
        if (!triggerFTERecord.Add(fte))
        {
            return;
        }
        RqFteLog rq = RequestVO.Create<RqFteLog>();
        rq.deviceId = PlatformManager.Instance.Utils.GetDeviceLogId();
        rq.step = fte;
        App.SocketMgr.SendProto(RequestId.H_SET_TRIGGER_FTE, rq.rqData.seqNum, rq, false);
    }
    #endregion

    #region server time
    /// <summary>
    /// Sets the server clock, in Unix milliseconds; it then runs on the local monotonic clock.
    /// </summary>
    public void SetServerTimeMS(long serverTimeMS)
    {
        serverTimeBaseMS = serverTimeMS;
        serverTimeWatch.Reset();
        serverTimeWatch.Start();
        serverTimeSynced = true;
    }

    public bool IsServerTimeSynced
    {
        get { return serverTimeSynced; }
    }

    /// <summary>
    /// Server time in Unix milliseconds; the local clock until the first sync.
    /// </summary>
    public ulong CurrentServerTimeMS
    {
        get
        {
            if (!serverTimeSynced)
            {
                return (ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            }
            return (ulong)(serverTimeBaseMS + serverTimeWatch.ElapsedMilliseconds);
        }
    }

    /// <summary>
    /// Server time in Unix seconds.
    /// </summary>
    public ulong CurrentServerTime
    {
        get { return CurrentServerTimeMS / 1000; }
    }

    /// <summary>
    /// The server's next daily refresh, in Unix seconds (RpLoginData.nextRefreshTime). It marks
    /// the start of a server day, which also fixes the server's time of day.
    /// </summary>
    public void SetNewDayTimeSecond(ulong nextRefreshTime)
    {
        newDayTimeSecond = nextRefreshTime;
        nextHourTime = 0;
    }

    /// <summary>
    /// Each heartbeat: once the next hour of the server day has begun, posts OnEnterNewDay with
    /// that hour (0-23), then waits for the one after it; the first beat after the refresh time is
    /// told only sets the next hour.
    /// </summary>
    private void CheckNewHour()
    {
        if (newDayTimeSecond == 0 || CurrentServerTime < nextHourTime)
        {
            return;
        }
        if (nextHourTime != 0)
        {
            App.EventMgr.Post(EventId.OnEnterNewDay, ServerDateTime.Hour);
        }
        nextHourTime = GetNewDayTime((ServerDateTime.Hour + 1) % 24);
    }

    /// <summary>
    /// Seconds from the start of a server day to this moment of the UTC day.
    /// </summary>
    private ulong ServerDayOffset
    {
        get { return newDayTimeSecond % SECONDS_PER_DAY; }
    }

    /// <summary>
    /// The server's wall clock: midnight of a server day is the time of the daily refresh.
    /// </summary>
    public DateTime ServerDateTime
    {
        get
        {
            DateTime utc = DateTimeOffset.FromUnixTimeMilliseconds((long)CurrentServerTimeMS).UtcDateTime;
            return utc.AddSeconds(-(double)ServerDayOffset);
        }
    }

    public string GetServerClock()
    {
        return ServerDateTime.ToString("HH:mm", CultureInfo.InvariantCulture);
    }

    public string GetServerDate()
    {
        return ServerDateTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Unix seconds of today's (server day) given hour.
    /// </summary>
    public ulong GetTodayTimestamp(int hour)
    {
        ulong now = CurrentServerTime;
        DateTime serverTime = ServerDateTime;
        ulong dayStart = now - (ulong)(serverTime.Hour * 3600 + serverTime.Minute * 60 + serverTime.Second);
        return dayStart + (ulong)hour * 3600;
    }

    /// <summary>
    /// The next moment (Unix seconds) at which the given hour of the server day begins; 0 before
    /// the server has told its refresh time.
    /// </summary>
    public ulong GetNewDayTime(int hour)
    {
        if (newDayTimeSecond == 0)
        {
            return 0;
        }
        ulong now = CurrentServerTime;
        ulong next = GetTodayTimestamp(hour);
        while (next <= now)
        {
            next += SECONDS_PER_DAY;
        }
        return next;
    }

    /// <summary>
    /// Whole days since the current realm opened.
    /// </summary>
    public int HowManyDaysFromServerOpen()
    {
        if (user == null || App.ProxyMgr.LoginProxy.realmList == null)
        {
            return 0;
        }
        uint realmId = user.currentRealmId;
        Realm realm = App.ProxyMgr.LoginProxy.realmList.Find(r => r.id == realmId);
        if (realm == null || realm.openAt >= CurrentServerTime)
        {
            return 0;
        }
        return (int)((CurrentServerTime - realm.openAt) / SECONDS_PER_DAY);
    }

    /// <summary>
    /// Seconds since a Unix time in seconds; 0 for a time still ahead.
    /// </summary>
    public ulong SecondsSince(ulong time)
    {
        ulong now = CurrentServerTime;
        return now > time ? now - time : 0;
    }

    /// <summary>
    /// Seconds (with milliseconds) since a Unix time in seconds; negative for a time ahead.
    /// </summary>
    public float DurationSince(ulong time)
    {
        return (float)(((double)CurrentServerTimeMS - (double)time * 1000.0) / 1000.0);
    }

    /// <summary>
    /// Milliseconds since a Unix time in milliseconds; 0 for a time still ahead.
    /// </summary>
    public ulong DurationSinceMs(ulong timeMS)
    {
        ulong now = CurrentServerTimeMS;
        return now > timeMS ? now - timeMS : 0;
    }

    /// <summary>
    /// Seconds left until a Unix time in seconds; 0 once it has passed.
    /// </summary>
    public ulong RemainTime(ulong endTime)
    {
        ulong now = CurrentServerTime;
        return endTime > now ? endTime - now : 0;
    }
    #endregion
}

/*
 * Wraps one server job record (RpJobInfo) and derives what the client shows about it from the
 * record's type, runAt, duration, id and args fields. The meaning of args depends on the type: a
 * building slot number, a research name, JSON training arguments, transport text or a march id.
 * Remaining time compares runAt with the current server time from ApplicationProxy. JobDesc, id
 * and FreeSpeedup also read city, research and VIP data, so those proxies must be ready before
 * these are used.
 */
using proto_structs;
using Newtonsoft.Json;

public class JobVO
{
    /// <summary>
    /// The numbers match the record's type field, which Type casts directly. They have gaps, and an
    /// unlisted number still casts but matches none of the checks below.
    /// </summary>
    public enum JobType
    {
        //建建筑
        Building = 2,
        //部队返回
        Retreat = 3,
        //部队训练
        Training = 4,
        //军队行军
        March = 7,
        //开矿
        Mining = 8,
        //科技研究
        Research = 10,
        //资源运输
        Transport = 11,
        //增援
        Reinforce = 12,
        //解锁关卡
        KingdomQuest = 15,
        //卫星城建造
        SatelliteCityBuilding = 16,
        //开启宝箱
        Treasure = 17,
        //集结行军
        MassMarch = 18,
        //领土采集
        AllianceTerritory = 19,
        //盟友部队行军
        TroopMarch = 23,
    }

    /// <summary>
    /// FreeSpeedup adds this to the VIP level's free_time, in the same units as TimeRemain.
    /// </summary>
    public const int FREE_TIME_BASE = 300;

    public bool localEnded;

    private proto_structs.RpJobInfo _jobData;

    public JobVO(RpJobInfo jobData)
    {
        _jobData = jobData;
    }

    public JobType Type
    {
        get { return (JobType)_jobData.type; }
    }

    public bool IsTransportJob
    {
        get { return Type == JobType.Transport; }
    }

    public bool IsAllianceTroopJob
    {
        get { return Type == JobType.TroopMarch; }
    }

    public static bool IsMarchJob(JobType jobType)
    {
        // Static so a raw type can be tested without a JobVO. Mining and MassMarch are not counted
        // here, although MarchId resolves an id for both; MassMarch has IsMassMarchJob.
        return (jobType == JobType.Retreat || jobType == JobType.March || jobType == JobType.Transport ||
                      jobType == JobType.Reinforce || jobType == JobType.TroopMarch);
    }

    public static bool IsMassMarchJob(JobType jobType)
    {
        return jobType == JobType.MassMarch;
    }

    public bool IsBuildingJob
    {
        get { return Type == JobType.Building || Type == JobType.SatelliteCityBuilding; }
    }

    public bool IsResearchJob
    {
        get { return Type == JobType.Research; }
    }

    public bool IsTrainingJob
    {
        get { return Type == JobType.Training; }
    }

    public RpJobInfo JobData
    {
        get
        {
            return _jobData;
        }
        set
        {
            // Every derived property reads _jobData on each access, so replacing the record
            // updates them all.
            _jobData = value;
        }
    }

    public int TimeRemain
    {
        get
        {
            // The check keeps the unsigned subtraction from wrapping: runAt 1000 and server time
            // 940 give 60, while server time 1005 gives 0.
            if (EndTime > App.ProxyMgr.ApplicationProxy.CurrentServerTime)
            {
                return (int)(EndTime - App.ProxyMgr.ApplicationProxy.CurrentServerTime);
            }
            return 0;
        }
    }

    public bool HasFinish
    {
        get { return TimeRemain <= 0; }
    }

    public ulong EndTime
    {
        get { return _jobData.runAt; }
    }

    public uint Duration
    {
        get { return _jobData.duration; }
    }

    public float Percent
    {
        // Example: a Duration of 600 with 150 left gives 1 - 0.25 = 0.75.
        get { return 1 - (TimeRemain / (float)Duration); }
    }

    public string JobDesc
    {
        get
        {
            switch (Type)
            {
                case JobType.Building:
                case JobType.SatelliteCityBuilding:
                    uint slotId = GetSlotId();
                    proto_structs.Building building = App.ProxyMgr.CityProxy.GetBuilding(slotId);
                    // Shows the level being built toward, so a level 3 building reads (Lv.4).
                    return DI18n.T("building." + building.name + ".name") + "(Lv." + (building.level + 1) + ")";

                case JobType.Training:
                    JobVO.TrainingJobArgs trainingArgs = TrainingArgs;
                    return DI18n.T("troop." + trainingArgs.type + "_" + trainingArgs.level + ".name") + "(" + trainingArgs.quantity + ")";

                case JobType.Transport:
                    // Transport args are shown as they are.
                    return _jobData.args;

                case JobType.Research:
                    string name = GetResearchName();
                    int level = App.ProxyMgr.ResearchProxy.GetResearchLevel(name);
                    return DI18n.T("research." + name + ".name") + "(Lv." +(level+1) + ")";
            }
            return "-";
        }
    }

    public bool FreeSpeedup
    {
        get
        {
            switch (Type)
            {
                case JobType.Building:
                case JobType.Research:
                case JobType.SatelliteCityBuilding:
                    // Example: a VIP free_time of 120 makes the limit 420, so 400 left qualifies
                    // and 421 does not.
                    return TimeRemain <= FREE_TIME_BASE + App.ProxyMgr.VIPProxy.CurrentLevelGDS().free_time;
            }
            return false;
        }
    }

    public string JobID
    {
        get { return _jobData.id; }
    }

    /// <summary>
    /// For building jobs: 1 while the slot's building is first built (level 0 or not there yet),
    /// 2 while it is upgraded.
    /// </summary>
    public int id
    {
        get
        {
            proto_structs.Building building = App.ProxyMgr.CityProxy.GetBuilding(GetSlotId());
            return building == null || building.level == 0 ? 1 : 2;
        }
    }

    public uint GetSlotId()
    {
        Utils.Assert(IsBuildingJob);
        // uint.Parse throws if args is not a non-negative decimal integer.
        return uint.Parse(_jobData.args);
    }

    public string GetResearchName()
    {
        Utils.Assert(Type == JobType.Research);
        return _jobData.args;
    }

    public class TrainingJobArgs
    {
        /// <summary>
        /// Filled from the JSON in args. JobDesc joins type and level into the troop name key and
        /// shows quantity in brackets.
        /// </summary>
        public string type;
        public int level;
        public int quantity;
    }

    public TrainingJobArgs TrainingArgs
    {
        get
        {
            Utils.Assert(Type == JobType.Training, "Get TrainingArgs not training job");
            // This is deserialized anew on each read, so a caller that needs several fields should
            // keep the returned object.
            return JsonConvert.DeserializeObject<TrainingJobArgs>(_jobData.args);
        }
    }

    public string MarchId
    {
        get
        {
            string marchid = null;
            switch (Type)
            {
                case JobType.Retreat:
                case JobType.March:
                case JobType.Mining:
                case JobType.Reinforce:
                case JobType.MassMarch:
                    // For these types args carries the march id. Transport and TroopMarch use the
                    // job's own id, and all other types give null.
                    marchid = _jobData.args;
                    break;

                case JobType.Transport:
                case JobType.TroopMarch:
                    marchid = JobID;
                    break;

                default:
                    break;
            }
            return marchid;
        }
    }
}

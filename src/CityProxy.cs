/*
 * Keeps the client's copy of the player's city record and its building slots, fed by socket
 * responses, and derives resource, capacity, cost and city-defense figures from them using
 * configuration tables and buff values. DoInit registers the socket handlers. A CITY response
 * replaces the stored city through SeedCity. A BUILDING_LIST response rebuilds the slot dictionary
 * and fills every configured block the server did not report with an empty level-0 building.
 * Collection records for production buildings arrive separately and are merged by slot into their
 * own dictionary. Most queries read these dictionaries directly, so the city and building list
 * must have arrived first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CityProxy : Proxy {
	//---------------------------------------------------------------------
	// data
	//---------------------------------------------------------------------
	private proto_structs.RpCity _city;
	/// <summary>
	/// Keyed by slot id. It stays null until the first building list arrives, and after that it
	/// holds an entry for every configured block, real or placeholder.
	/// </summary>
	private Dictionary<uint, proto_structs.Building> _bdlist_dict;    // achieved buiding list from net
	/// <summary>
	/// Keyed by slot. OnRqResBuildingList only adds or overwrites entries; nothing in this class
	/// removes them.
	/// </summary>
	private Dictionary<uint, proto_structs.ResBuilding> resBldDict = new Dictionary<uint, proto_structs.ResBuilding>();//特殊建筑的收集数据
	/// <summary>
	/// Resolved through the case-insensitive GetBuilding(string) overload by GetFortressLevel.
	/// </summary>
	private string FortressName = "fortress";

	/// <summary>
	/// Per-hour floor for each resource's production rate when an instant build is priced: 5 * 3600
	/// = 18000.
	/// </summary>
	public int MIN_RESOURCE_PRODUCT_RATE = 5 * 3600;

	/// <summary>
	/// Filled lazily on the first GetBuildingDisplayVO call.
	/// </summary>
	private Dictionary<string, BuildingInfoDisplayVO> _buildingDisplayVO;

	/// <summary>
	/// On the first call, loads the buildingInfo JSON asset, indexes its entries by name and
	/// unloads the asset; later calls only read the cache. An unknown name returns null, a missing
	/// asset throws, and a name repeated in the JSON makes Add throw.
	/// </summary>
	public BuildingInfoDisplayVO GetBuildingDisplayVO(string name){
		if (_buildingDisplayVO == null)
		{
			TextAsset displayVoAsset = App.ResMgr.LoadSync<TextAsset>("buildingInfo");
			if (displayVoAsset != null){
				_buildingDisplayVO = new Dictionary<string, BuildingInfoDisplayVO>();
				List<BuildingInfoDisplayVO> list = Newtonsoft.Json.JsonConvert.DeserializeObject<List<BuildingInfoDisplayVO>>(displayVoAsset.text);
				for (int i = 0; i < list.Count; ++i){
					_buildingDisplayVO.Add(list[i].name, list[i]);
				}
				// The parsed entries now live in the dictionary, so the text asset is no longer
				// needed.
				App.ResMgr.Unload("buildingInfo", typeof(TextAsset));
			} else {
				throw new UnityException("Config/buildingInfo is not exist.");
			}	
		}
		if (_buildingDisplayVO.ContainsKey(name)){
			return _buildingDisplayVO[name];
		}
		return null;
	}
	//---------------------------------------------------------------------
	// construction
	//---------------------------------------------------------------------
	public override void	DoInit(){
		CheckBuildingTypes();
		RegisterListeners();
	}
	//---------------------------------------------------------------------
	public override void	DoDestroy(){
		UnRegisterListeners();
		_city = null;
	}
	//---------------------------------------------------------------------
	// public interface
	//---------------------------------------------------------------------
	public proto_structs.RpCity city{
		get{ return _city; }
	}
	//---------------------------------------------------------------------
	public void		SeedCity(proto_structs.RpCity city){
		if( _city != null &&
			(	_city.wood != city.wood ||
				_city.food != city.food ||
				_city.silver != city.silver )){
		   _city = city;
		   App.EventMgr.Post(EventId.CityResourceUpdate, null);
		} else {
		   _city = city;
		}
	}
	//---------------------------------------------------------------------
	public Dictionary<uint, proto_structs.Building>	bdlist{
		get{ return _bdlist_dict; }
	}

	/// <summary>
	/// Maps ResType values to lowercase resource names; NONE maps to an empty string.
	/// </summary>
	public static Dictionary<int,string> ResTypeNameDic = new Dictionary<int,string>(){
		{(int)ResType.NONE,string.Empty},
		{(int)ResType.SILVER,"silver"},
		{(int)ResType.FOOD,"food"},
		{(int)ResType.WOOD,"wood"}
	};

	/// <summary>
	/// Logs, without throwing, each of the first 16 BuildingType values whose lowercase name has no
	/// level-1 row in the city_building table.
	/// </summary>
	private void			CheckBuildingTypes(){
		for (int i=0; i< 16; i++){
			string name = ((BuildingType)i).ToString().ToLower();
			GDSKit.city_building cb = GDSKit.city_building.GetInstance(name, 1);
			if (cb == null){
				UnityEngine.Debug.LogError(name + " does not occur in city_building.csv");
			}
		}
	}

	//---------------------------------------------------------------------
	// register listeners
	//---------------------------------------------------------------------
	private void	OnJobInfo(object rp){
		proto_structs.RpJobInfo job = rp as proto_structs.RpJobInfo;
	}

	/// <summary>
	/// UnRegisterListeners removes each handler using the same method group, so the two methods
	/// must stay in step.
	/// </summary>
	public void		RegisterListeners(){
		App.SocketMgr.AddListener( common.ResponseId.CITY, 		   OnRqCity );
		App.SocketMgr.AddListener( common.ResponseId.BUILDING_LIST,   OnRqBuildingList );
		App.SocketMgr.AddListener( common.ResponseId.JOB_INFO,        OnJobInfo );
		App.SocketMgr.AddListener( common.ResponseId.RES_BUILDING_LIST,		   OnRqResBuildingList );
	}

	//---------------------------------------------------------------------
	public void		UnRegisterListeners(){
		App.SocketMgr.RmListener( common.ResponseId.CITY, 			 OnRqCity );
		App.SocketMgr.RmListener( common.ResponseId.BUILDING_LIST,  OnRqBuildingList );
		App.SocketMgr.RmListener( common.ResponseId.JOB_INFO,       OnJobInfo );
		App.SocketMgr.RmListener( common.ResponseId.RES_BUILDING_LIST,  OnRqResBuildingList );
	}
	//---------------------------------------------------------------------
	private void	OnRqCity(object rp){
		proto_structs.RpCity city = rp as proto_structs.RpCity;
		if ( city != null ){
			SeedCity(city);
			App.EventMgr.Post(EventId.CityReceived);
			App.EventMgr.Post(EventId.MarchTeamsReceived);
		}
		if( App.ProxyMgr.LoginProxy.LoginSuccessful ){
			if(city.cityStatus == proto_structs.CityStatusType.CITYSTATUS_BROKEN){
				App.GUIMgr.PopUpReBuildCityDialog();
			}
		}
		if( App.ProxyMgr.LoginProxy.LoginSuccessful )
		{
			if(App.SceneMgr.IsInCityScene){
				CityView.Current.CheckIfCityInFire();
			}
		}
	}
	//---------------------------------------------------------------------
	private void	OnRqBuildingList(object rp){
		proto_structs.RpBuildingList list = rp as proto_structs.RpBuildingList;
		if(list != null){
			SeedBuilidingList( list );
            App.EventMgr.Post(EventId.BuildingListReceived);
		}
	}
	//---------------------------------------------------------------------
	public void		OnRqResBuildingList(object rp){
		proto_structs.RpResBuildingList list = rp as proto_structs.RpResBuildingList;
        foreach (proto_structs.ResBuilding rb in list.resBuildingList )
		{
            if (resBldDict.ContainsKey((UInt32)rb.slot))
			{
                 resBldDict[rb.slot] = rb;
			}	
			else
			{
				resBldDict.Add(rb.slot,rb);
			}
		}
		App.EventMgr.Post(EventId.ResBuildingUpdated);
	}

	/// <summary>
	/// Returns the first building job, in dictionary order, whose slot matches; otherwise null.
	/// Jobs with empty args are logged and skipped.
	/// </summary>
	public JobVO GetBuildingJob( uint slot ){
		Dictionary<string, JobVO> jobs = App.ProxyMgr.JobProxy.Jobs;
		foreach (JobVO job in jobs.Values){
			if (!job.IsBuildingJob) continue;
			if (job.JobData.args == string.Empty){
				UnityEngine.Debug.LogError ("GetBuildingJob  job.JobData.args ==  ");
			}else{
				uint jSlot = job.GetSlotId();
				if(jSlot == slot){
					return job;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Relies on the building list holding an entry named fortress.
	/// </summary>
	public int GetFortressLevel(){
		return (int)GetBuilding(FortressName).level;
	}

	/// <summary>
	/// Compares against lowercase enum names, so callers must pass lowercase names.
	/// </summary>
	public static bool IsCampBuilding(string buildingName){
		return buildingName == BuildingType.InfantryCamp.ToString().ToLower() 
			|| buildingName == BuildingType.CavalryCamp.ToString().ToLower()
			|| buildingName == BuildingType.ArcherCamp.ToString().ToLower()
			|| buildingName == BuildingType.PikemanCamp.ToString().ToLower();
	}

	public bool IsInBuilding( uint slot ){
		JobVO job = GetBuildingJob( slot );
		return (job != null);
	}

	public enum BuildingLockStatus
	{
		LOCKED,
		WAITUNLOCK,
		UNLOCKED,
	}

	/// <summary>
	/// Checks run in order. A slot absent from the list, a slot with a real building id, or a block
	/// with no fortress requirement is UNLOCKED. Otherwise the slot is LOCKED while the fortress
	/// level is below the block's unlock level and WAITUNLOCK once that level is reached. Example:
	/// unlock level 5 gives LOCKED at fortress 3 and WAITUNLOCK at fortress 5.
	/// </summary>
	public BuildingLockStatus GetBuildingStatus(uint slot)
	{
		if (_bdlist_dict.ContainsKey(slot) == false)
        {
			return BuildingLockStatus.UNLOCKED;
        }

        proto_structs.Building building = _bdlist_dict[slot];
        // An empty id marks a placeholder created by SeedBuilidingList.
        if (!string.IsNullOrEmpty(building.id))
        {
			return BuildingLockStatus.UNLOCKED;
        }

        GDSKit.city_block cb = GDSKit.city_block.GetInstance((int)slot);

        if (cb.fortress_unlock_level <= 0)
        {
			return BuildingLockStatus.UNLOCKED;
        }

		int fortressLevel = GetFortressLevel();
        if (cb.fortress_unlock_level > fortressLevel)
        {
			return BuildingLockStatus.LOCKED;
		}
        return BuildingLockStatus.WAITUNLOCK;
    }

	//---------------------------------------------------------------------
	public void		SeedBuilidingList(proto_structs.RpBuildingList bdList){
		// Builds a new dictionary rather than clearing the old one, so references taken from
		// bdlist before this call still see the previous list.
		_bdlist_dict = new Dictionary<uint, proto_structs.Building>();
		int count = bdList.buildingList.Count;
        for (int p = 0; p < count; ++p)
        {
			// Dictionary.Add throws if a response repeats a slot.
			_bdlist_dict.Add(bdList.buildingList[p].slot, bdList.buildingList[p] );
			if (IsInBuilding(bdList.buildingList[p].slot)){
			}
        }

		// The predicate accepts every row, so this returns all city_block rows.
		List<GDSKit.city_block> list = GDSKit.city_block.Find((GDSKit.city_block cb) => { return true; });
		foreach(var entry in list)
		{
			//Build empty buildings
			if(_bdlist_dict.ContainsKey((uint)entry.block) == false)
			{
				// A block the server did not report gets a placeholder with an empty id, level 0
				// and the block's first listed building name.
				GDSKit.city_block block = App.GDSMgr.Getcity_block(entry.block);
				_bdlist_dict.Add((uint)entry.block, new proto_structs.Building{ 
					id = string.Empty,
					level = 0,
					name = block.building[0],
					slot = (uint)entry.block
				});
			}
		}
	}
	//---------------------------------------------------------------------
	public proto_structs.Building	MaxSelfBuildingLevel(string name, int outerCityIndex){
		proto_structs.Building bdHistoryMaxLv = null;
		int maxLv = -1;

		if (App.ProxyMgr.OuterCityProxy.IsBuildNameInOuterCity(name)) {
			return App.ProxyMgr.OuterCityProxy.GetBuildingByOuterCityIndexAndName(outerCityIndex, name);
		}

		using (Dictionary<uint, proto_structs.Building>.Enumerator em = _bdlist_dict.GetEnumerator()){
			while (em.MoveNext()) {
				if(em.Current.Value.name == name){
					int lv = System.Convert.ToInt32(em.Current.Value.level);
					if(lv > maxLv){
						maxLv = lv;
						bdHistoryMaxLv = em.Current.Value;
					}
				}
			}
		}
		return bdHistoryMaxLv;
	}

	//--------------------------------------------------------------------
	public proto_structs.Building	GetBuilding(uint slotId){
		if( bdlist.ContainsKey(slotId)){
			return bdlist[slotId];
		}
		return null;
	}
	//---------------------------------------------------------------------
	public proto_structs.Building	GetBuilding(string name){
		return App.ProxyMgr.CityProxy.GetBuilding(delegate(proto_structs.Building b) {
			return String.Compare(b.name, name, StringComparison.CurrentCultureIgnoreCase) == 0;
		});
	}
	//---------------------------------------------------------------------
	public proto_structs.Building	GetBuilding(Predicate<proto_structs.Building> bdPredict){
		if (bdlist == null){ 
			return null;
		}
		foreach (proto_structs.Building bd in bdlist.Values ){
			if (bdPredict(bd) == true){
				return bd;
			}
		} 
		return null;
	}

	/// <summary>
	/// Exact name match. Returns an empty list when nothing matches or no list has arrived.
	/// </summary>
	public List<proto_structs.Building>	GetBuildingList(string name){
		List<proto_structs.Building> ret = new List<proto_structs.Building> ();
		if (bdlist != null) {
			foreach (proto_structs.Building bd in bdlist.Values ){
				if(bd.name == name){
					ret.Add(bd);
				}
			} 
		}
		return ret;
	}
	//---------------------------------------------------------------------
	/// <summary>
	/// Upgrades the building.
	/// </summary>
	/// <param name="slot">Slot.</param>
	public void	UpgradeBuilding(uint slot, SocketMgr.SuccessCallback successCallback = null, SocketMgr.FailCallbak failCallback = null){
		proto_structs.RqBuilding rq	  = RequestVO.Create<proto_structs.RqBuilding>();
		if( OuterCityProxy.IsSlotInOuterCity(slot) ){
			rq.cityPosition = App.ProxyMgr.OuterCityProxy.SlotIDToCityIndex(slot);
		}
		rq.slot			  = slot;
		rq.cityId		  = _city.id;
		rq.buildingId    = _bdlist_dict[slot].id;
		App.SocketMgr.SendProto( common.RequestId.H_PUT_UPGRADE_BUILDING,   rq.rqData.seqNum,  rq, true,  successCallback, failCallback );
	}

	/// <summary>
	/// Same request as UpgradeBuilding, sent under the instant-upgrade request id.
	/// </summary>
	public void	InstanceUpgradeBuilding(uint slot, SocketMgr.SuccessCallback successCallback = null, SocketMgr.FailCallbak failCallback = null){
		proto_structs.RqBuilding rq	  = RequestVO.Create<proto_structs.RqBuilding>();
		if( OuterCityProxy.IsSlotInOuterCity(slot) ){
			rq.cityPosition = App.ProxyMgr.OuterCityProxy.SlotIDToCityIndex(slot);
		}
		rq.slot			  = slot;
		rq.cityId		  = _city.id;
		rq.buildingId    = _bdlist_dict[slot].id;
		App.SocketMgr.SendProto( common.RequestId.H_INSTANCE_UPGRADE_BUILDING,   rq.rqData.seqNum,  rq, true,  successCallback, failCallback );
	}

	/// <summary>
	/// Divides by 1 + build buff, then by 1000, rounds up and returns at least 1. Example: 60000
	/// with buff 0.2 gives 60000 / 1.2 / 1000 = 50.
	/// </summary>
	public int GetNeedTime(int needTime)
	{
		double diff  = App.ProxyMgr.BuffDataProxy.GetBuff("build");
		return Mathf.Max((int)System.Math.Ceiling(needTime / (1 + diff) / 1000), 1);
	}

	/// <summary>
	/// Without the flag, checks only server time against defenseUntil. With it, the shield counts
	/// only when defenseUntil lies within 5 seconds of createAt plus new_player_protection_time;
	/// any other shield returns false. Example: createAt 1000 and parameter 86400 accept a
	/// defenseUntil from 87395 to 87405.
	/// </summary>
	public bool IsUnderProtection(bool isNewbieProtection = false)
	{
		long now = System.Convert.ToInt64(App.ProxyMgr.ApplicationProxy.CurrentServerTime);
		if (!isNewbieProtection)
		{
			return now < city.defenseUntil;
		}
		else
		{
			long newbieProtectionTime = long.Parse(GDSKit.parameter.GetInstance("new_player_protection_time").parameter_value);
			long protectionEndTime = newbieProtectionTime + App.ProxyMgr.PlayerProxy.player.createAt;
			int deltaSecs = 5;
			if (city.defenseUntil >= protectionEndTime-deltaSecs && city.defenseUntil <= protectionEndTime+deltaSecs)
			{
				return now < city.defenseUntil;
			}
			return false;
		}
	}

	//--------------------------------------------------------------------
	public enum ResType {
		/// <summary>
		/// These values are the keys used in ResTypeNameDic.
		/// </summary>
		NONE   = 0,
		SILVER = 1,
		FOOD   = 2,
		WOOD   = 3
	}
	//---------------------------------------------------------------------
	public ulong    GetResource(ResType t) {
		switch (t) {
		    case ResType.SILVER:	return _city.silver;
		    case ResType.WOOD:		return _city.wood;
		    case ResType.FOOD:		return _city.food;
		}
		throw new Exception();
	}

	public ulong    GetResourceULong(ResType t) {
		switch (t) {
		case ResType.SILVER:	return (ulong)_city.silver;
		case ResType.WOOD:		return (ulong)_city.wood;
		case ResType.FOOD:		return (ulong)_city.food;
		}
		throw new Exception();
	}

	/// <summary>
	/// Sums the storage limits of every storehouse, adds the additive buff, multiplies by 1 + the
	/// percentage buff and rounds up. Example: limits 1000 and 500, additive 100, buff 0.1 give
	/// ceil(1600 * 1.1) = 1760.
	/// </summary>
	public ulong	GetResourceCapacity(ResType t){
		int add = 0;
		foreach (KeyValuePair<uint, proto_structs.Building> kv in _bdlist_dict) {
			if (kv.Value.level >= 0 && "storehouse" == kv.Value.name) {
				// A level-0 storehouse is looked up under level -1 in the storehouse table.
				int lv = kv.Value.level == 0 ? -1 : (int)kv.Value.level;
				GDSKit.building_storehouse building  = GDSKit.building_storehouse.GetInstance(lv);
				switch (t) {
				case ResType.SILVER:	add += building.own_silverlimit; break;
				case ResType.WOOD:		add += building.own_woodlimit; break;
				case ResType.FOOD:		add += building.own_foodlimit; break;
				default:
					throw new Exception ();
				}
			}
		}
		int capacityAdd =		App.ProxyMgr.BuffDataProxy.GetResourceCapacityAdditiveBuff(t);
		double capacityPer =	App.ProxyMgr.BuffDataProxy.GetResourceCapacityBuff(t);
		return (ulong)System.Math.Ceiling((add + capacityAdd) * (1 + capacityPer));
	}

	/// <summary>
	/// Same summing and rounding as GetResourceCapacity, but with the protected limits and protect
	/// buffs.
	/// </summary>
	public ulong GetResourceProtectLimit(ResType resType){
		int add = 0;
		foreach (KeyValuePair<uint, proto_structs.Building> kv in _bdlist_dict) {
			if (kv.Value.level >= 0 && "storehouse" == kv.Value.name) {
				int lv = kv.Value.level == 0 ? -1 : (int)kv.Value.level;
				GDSKit.building_storehouse storehouse = GDSKit.building_storehouse.GetInstance(lv);
				switch (resType) {
				case ResType.SILVER : add += storehouse.protect_silverlimit; break;
				case ResType.WOOD   : add += storehouse.protect_woodlimit; break;
				case ResType.FOOD   : add += storehouse.protect_foodlimit; break;
				default   : throw new Exception();
				}
			}
		}
		int addOffset = App.ProxyMgr.BuffDataProxy.GetResourceProtectAdditiveBuff(resType);
		double buff   = App.ProxyMgr.BuffDataProxy.GetResourceProtectBuff(resType);
		return (ulong)System.Math.Ceiling((add + addOffset) * (1 + buff));
	}

	//---------------------------------------------------------------------
	public static bool IsResearchCenter(proto_structs.Building b) {
		return b.name == "researchcenter";
	}
	
	//---------------------------------------------------------------------
	public static bool IsMassCenter(proto_structs.Building b) {
		return b.name == "mass_center";
	}
	

	public static bool IsGacha(proto_structs.Building b)
	{
		return b.name == "gacha";
	}

	/// <summary>
	/// True for both main-city and outer-city production buildings.
	/// </summary>
	public static bool IsResBuilding(proto_structs.Building  b){
		return (ResType.NONE != GetResType(b));
	}

	public enum CityFilterType{
		Main,
		Outer,
		All
	}

	/// <summary>
	/// The two name sets do not overlap, so at most one lookup returns a type other than NONE.
	/// </summary>
	public static ResType GetResType(proto_structs.Building  b){
		ResType ret = GetResTypeMainCity (b);
		ResType retOuter = GetResTypeOuterCity (b);
		return ret != ResType.NONE ? ret : retOuter;
	}

	/// <summary>
	/// All passes every building. Otherwise OuterCityProxy decides whether the slot is in the main
	/// city, and Outer is the negation of that answer.
	/// </summary>
	public static bool CheckCityFilterType(proto_structs.Building building, CityFilterType type){
		if (type == CityFilterType.All) {
			return true;
		}
		bool ret = App.ProxyMgr.OuterCityProxy.IsSlotInMainCity (building.slot);
		return type == CityFilterType.Main ? ret : !ret;
	}

	/// <summary>
	/// Exact, case-sensitive name match.
	/// </summary>
	public static ResType	GetResTypeMainCity(proto_structs.Building  b){
		switch(b.name){
		case "farm"			: return ResType.FOOD;
		case "home"			: return ResType.SILVER;
		case "loggingcamp"	: return ResType.WOOD;
		}
		return ResType.NONE;
	}

	public static ResType	GetResTypeOuterCity(proto_structs.Building  b){
		switch(b.name){
		case "secondary_farm"				 : return ResType.FOOD;
		case "secondary_home"				 : return ResType.SILVER;
		case "secondary_loggingcamp"	 : return ResType.WOOD;
		}
		return ResType.NONE;
	}
	//--------------------------------------------------------------------

	private int CalculateResNumber(long serverTime, long lastUpdate, float rate)
	{
		// Production since lastUpdate, floored and clamped at 0, so a server time earlier than
		// lastUpdate yields 0. Example: rate 0.5 over 7 seconds gives 3.
		return Math.Max(0, (int)Math.Floor(rate * (serverTime - lastUpdate)));
	}
	
	/// <summary>
	/// Per-second rate: the table rate for the level, times 1 + produce buff when addBuff is set,
	/// divided by 3600. Level 0 or below gives 0. Example: table rate 3600 with buff 0.25 gives
	/// 1.25.
	/// </summary>
	private float GetResRate(proto_structs.Building b, bool addBuff = true)
	{
		int level = (int)b.level;
		if (level <= 0)
		{
			return 0;
		}
		float basicRate = 0;
		double buff = 0;
		switch (GetResType(b))
		{
		case ResType.FOOD:
			basicRate = GDSKit.building_farm.GetInstance(level).food_rate;
			buff = App.ProxyMgr.BuffDataProxy.GetResourceProduceBuff(ResType.FOOD);
			break;
		case ResType.SILVER:
			basicRate = GDSKit.building_home.GetInstance(level).silver_rate;
			buff = App.ProxyMgr.BuffDataProxy.GetResourceProduceBuff(ResType.SILVER);
			break;
		case ResType.WOOD:
			basicRate = GDSKit.building_loggingcamp.GetInstance(level).wood_rate;
			buff = App.ProxyMgr.BuffDataProxy.GetResourceProduceBuff(ResType.WOOD);
			break;
		// A leveled building with no resource type throws here, so callers filter by GetResType
		// first.
		default:
			throw new System.Exception();
		}
		double addBuffV = addBuff ? 1 + buff : 1;
		return (float)(basicRate * addBuffV / 3600);
	}
	
	/// <summary>
	/// Collect limit from the table plus the additive buff, times 1 + the percentage buff, rounded
	/// up. Level 0 and non-production buildings give 0. Example: limit 2000, no additive, buff 0.5
	/// give 3000.
	/// </summary>
	public int GetCollectCapacity(uint slot)
	{
		proto_structs.Building building = _bdlist_dict[slot];
		int level = (int)building.level;
		if (level <= 0)
		{
			return 0;
		}
		ResType resType = GetResType(building);
		int add = App.ProxyMgr.BuffDataProxy.GetResourceCollectCapAdditiveBuff(resType);
		double buff = App.ProxyMgr.BuffDataProxy.GetResourceCollectCapBuff(resType);
		switch (resType)
		{
		case ResType.FOOD:
		{
			int limit = (int)GDSKit.building_farm.GetInstance(level).food_collectlimit;
			return (int)Math.Ceiling((limit + add) * (1+buff));
		}
		case ResType.SILVER:
		{
			int limit = (int)GDSKit.building_home.GetInstance(level).silver_collectlimit;
			return (int)Math.Ceiling((limit + add) * (1+buff));
		}
		case ResType.WOOD:
		{
			int limit = (int)GDSKit.building_loggingcamp.GetInstance(level).wood_collectlimit;
			return (int)Math.Ceiling((limit + add) * (1+buff));
		}
		default:
			return 0;
		}
	}
	
	/// <summary>
	/// Stored value plus production since lastUpdatedAt, capped at GetCollectCapacity. Returns 0
	/// for level 0, for non-production buildings, and for slots with no collection record yet.
	/// Example: value 100, rate 0.5, 600 seconds and capacity 300 give min(400, 300) = 300.
	/// </summary>
	public int GetResCollectable(uint slot)
	{
        proto_structs.Building b = null;
        proto_structs.ResBuilding rb = null;
        _bdlist_dict.TryGetValue(slot, out b);
		if (b.level <= 0 || !IsResBuilding(b))
		{
            return 0;
        }

        resBldDict.TryGetValue(slot, out rb);
		if (rb == null)
		{
            return 0;
        }

		long now = (long)App.ProxyMgr.ApplicationProxy.CurrentServerTime;
        int numToAdd = CalculateResNumber(now, rb.lastUpdatedAt, GetResRate(b));
		ulong res = rb.value + (ulong)numToAdd;
		ulong limit = (ulong)GetCollectCapacity(slot);
		if (res >= limit)
        {
			return (int)limit;
        }
        return (int)res;
	}
	
	/// <summary>
	/// Sums every slot of this type across the main and outer city.
	/// </summary>
	public int GetResCollectableOfType(ResType t)
	{
		int sum = 0;
		foreach (KeyValuePair<uint, proto_structs.Building> kv in _bdlist_dict)
		{
			if (GetResType(kv.Value) == t)
			{
				sum += GetResCollectable(kv.Key);
			}
        }
        return sum;
    }
	
	/// <summary>
	/// Same selection as GetResCollectableOfType, summing capacities instead of amounts.
	/// </summary>
	public int GetResCollectCapacityOfType(ResType t)
	{
		int sum = 0;
		foreach (KeyValuePair<uint, proto_structs.Building> kv in _bdlist_dict)
		{
			if (GetResType(kv.Value) == t)
			{
				sum += GetCollectCapacity(kv.Key);
			}
        }
		return sum;
	}

	/// <summary>
	/// Per-second total over matching buildings, optionally limited to one part of the city and
	/// with or without produce buffs.
	/// </summary>
	public float GetProductRateOfType(ResType resType, CityFilterType cityFilterType = CityFilterType.All, bool addBuff = true){
		float rate = 0;
		foreach (KeyValuePair<uint, proto_structs.Building> kv in _bdlist_dict) {
			if(GetResType(kv.Value) == resType && CheckCityFilterType(kv.Value, cityFilterType)){
				rate += GetResRate(kv.Value, addBuff);
			}
		}
		return rate;
	}
	
	/// <summary>
	/// Sends no request when nothing is collectable. No fail callback is passed.
	/// </summary>
	public void CollectRes(uint slot, SocketMgr.SuccessCallback successCallback)
	{
		proto_structs.Building b = _bdlist_dict[slot];
		Utils.Assert(IsResBuilding(b));
        
		if (GetResCollectable(slot) <= 0)
        {
            return;
        }
        proto_structs.RqBuilding rq   = RequestVO.Create<proto_structs.RqBuilding>();
		rq.slot		   = slot;
		rq.cityId	   = _city.id;
		rq.buildingId  = b.id;
        App.SocketMgr.SendProto(common.RequestId.H_GATHER_RES, rq.rqData.seqNum, rq, true, successCallback, null);
    }

	/// <summary>
	/// A single request for the whole city, with an empty building id and slot 0.
	/// </summary>
	public void CollectAll(int cityPos, SocketMgr.SuccessCallback successCallback){
		proto_structs.RqBuilding rq   = RequestVO.Create<proto_structs.RqBuilding>();
		rq.cityId	   = _city.id;
		rq.buildingId  = string.Empty;
		rq.slot		   = 0;
		App.SocketMgr.SendProto(common.RequestId.H_GATHER_RES_ALL, rq.rqData.seqNum, rq, true, successCallback, null);
	}

	/// <summary>
	/// Sums the per-resource value of every secondary_productionstatue above level 0 and divides by
	/// 10000; NONE adds nothing. Example: statues with silver_per_rate 500 and 700 give 0.12.
	/// </summary>
	public float GetOuterCityResAdditive(ResType resType){
		float additive = 0;
		foreach(var entry in _bdlist_dict){
			proto_structs.Building b = entry.Value;
			if(b.name == "secondary_productionstatue" && b.level > 0){
				GDSKit.building_secondary_productionstatue prod = GDSKit.building_secondary_productionstatue.GetInstance((int)b.level);
				switch (resType) {
				    case ResType.SILVER	: additive += prod.silver_per_rate; break;
					case ResType.FOOD	: additive += prod.food_per_rate; break;
				    case ResType.WOOD	: additive += prod.wood_per_rate; break;
				}
			}
		}
		return additive / 10000.0f ;
	}


	/// <summary>
	/// Never below 0.5. Example: 10000 gives 50000 / 60000 ≈ 0.833, and 50000 or more gives 0.5.
	/// </summary>
	public double DiscountFactor(int orgGold){
		return Math.Max (0.5, 50000.0 / (50000 + orgGold));
	}

	/// <summary>
	/// Prices time and resources at 80 ruby per hour. Time is divided by 1 + timeBuff and charged
	/// per second. Each resource is charged by the hours the main city needs to produce it without
	/// buffs, and each rate is floored at MIN_RESOURCE_PRODUCT_RATE. The total is discounted and
	/// rounded up. Example: 3600 seconds, no buff and no resources give 80, then ceil(80 * 50000 /
	/// 50080) = 80.
	/// </summary>
	public int GetInstantBuildRubyByProductRate(float timeNeeded, double timeBuff, float foodNeeded, float woodNeeded, float silverNeeded)
	{
		// GetProductRateOfType returns a per-second rate, so multiplying by 3600 gives a per-hour
		// rate.
		double rateFoodPerHour = App.ProxyMgr.CityProxy.GetProductRateOfType(ResType.FOOD, CityFilterType.Main, false) * 3600;
		if (rateFoodPerHour < MIN_RESOURCE_PRODUCT_RATE)
		{
			rateFoodPerHour = MIN_RESOURCE_PRODUCT_RATE;
		}
		
		double rateWoodPerHour = App.ProxyMgr.CityProxy.GetProductRateOfType(ResType.WOOD, CityFilterType.Main, false) * 3600;
		if (rateWoodPerHour < MIN_RESOURCE_PRODUCT_RATE)
		{
			rateWoodPerHour = MIN_RESOURCE_PRODUCT_RATE;
		}
		
		double rateSilverPerHour = App.ProxyMgr.CityProxy.GetProductRateOfType(ResType.SILVER, CityFilterType.Main, false) * 3600;
		if (rateSilverPerHour < MIN_RESOURCE_PRODUCT_RATE)
		{
			rateSilverPerHour = MIN_RESOURCE_PRODUCT_RATE;
		}
		
		double valuePerHour = 80;
		
		int timeRubyNeeded = (int)Math.Ceiling(timeNeeded / (1 + timeBuff) * valuePerHour / 3600);
		int resRubyNeeded = (int)Math.Ceiling(foodNeeded * valuePerHour / rateFoodPerHour + woodNeeded * valuePerHour / rateWoodPerHour + silverNeeded * valuePerHour / rateSilverPerHour);
		
		int totalRuby = timeRubyNeeded + resRubyNeeded;
		return (int)Math.Ceiling(totalRuby * DiscountFactor(totalRuby));
	}

	/// <summary>
	/// Costs come from city_building at nextLv. need_time is divided by 1000 before pricing, and
	/// the build buff serves as the time buff.
	/// </summary>
	public int GetInstantBuildRuby(string buildingName, int nextLv){
		GDSKit.city_building cb = App.GDSMgr.Getcity_building(buildingName, nextLv);
		return GetInstantBuildRubyByProductRate(
			cb.need_time / 1000,
			App.ProxyMgr.BuffDataProxy.GetBuff("build"),
			cb.need_food, 
			cb.need_wood, 
			cb.need_silver);
	}

	//---------------------------------------------------------------------
	public static bool IsRallypoint(proto_structs.Building b){
		return b.name == "rallypoint";
	}

	public static bool IsReinforce(proto_structs.Building b){
		return b.name == "reinforce";
	}

	/// <summary>
	/// Level 0 means the current market's level, found through the case-insensitive name lookup.
	/// </summary>
	public GDSKit.building_market getMarketGDSInfo(int level = 0){
		if (level == 0) {
			level = (int)GetBuilding(BuildingType.Market.ToString()).level;
		}
		GDSKit.building_market mk = App.GDSMgr.Getbuilding_market(level);
		return mk;
	}

	/// <summary>
	/// Path-search callback. The path's coord count is the distance for a team of speed 50, and the
	/// formatted time is posted as the event payload.
	/// </summary>
	private void getTransportTimeDone(List<Coord> coords, string key){
		int distance = coords.Count;
		proto_structs.MarchTeam team = new proto_structs.MarchTeam ();
		team.speed = 50;
		string str = App.ProxyMgr.MarchTeamProxy.GetMarchTime (distance, team, proto_structs.MarchType.TRANSPORT_MARCH, proto_structs.MarchSubType.RES_GATHER_MARCH, true);
		App.EventMgr.Post(EventId.AllianceTransportTimeEnd, str);
	}

	/// <summary>
	/// The result arrives later through the AllianceTransportTimeEnd event.
	/// </summary>
	public void getTransportTime(Coord dest){
		App.ProxyMgr.MapProxy.StartCalcNewPath (VOExtension.Coord(city), dest, getTransportTimeDone);
	}

	public bool IsAllianceBuildingActived{
		get{
			return App.ProxyMgr.PlayerProxy.player.alreadyJoinedAlliance; //加入或者创建成功都可以开启
		}
	}

	/// <summary>
	/// An option is shown when its value is at most the sentry's mass_warning_level.
	/// </summary>
	public enum MassDisplayOption{
		PREPARE_TIME = 1,
		MEMBER_NUM = 2,
		MEMBER_NUM_LIMIT = 3,
		TOTAL_POWER = 4,
		MASS_SIMPLE_INFO = 5, //聚兵远程站点的信息
		NOT_MASS_SIMPLE_INFO = 6, //非聚兵远程站点信息
		MASS_DETAIL_INFO = 7, //聚兵详情信息
	}
	
	/// <summary>
	/// Example: mass_warning_level 4 shows options 1 to 4. A sentry at level 0 shows nothing.
	/// </summary>
	public bool CheckMassDisplayLevel(uint sentryLevel, MassDisplayOption displayOption){
		if (sentryLevel > 0) {
			GDSKit.building_sentry ms = GDSKit.building_sentry.GetInstance((int)sentryLevel);
			return (int)displayOption <= ms.mass_warning_level ;
		}
		return false;
	}

	/// <summary>
	/// Checks in order: the slot exists, the building function is available, a builder is free
	/// (jobs of type Building and SatelliteCityBuilding both count against BuildingMaxJobCount),
	/// the slot is not already building, and the slot is unlocked. Then only levels below 25 go on
	/// to the requirement check for level + 1. Any failure gives false.
	/// </summary>
	public bool IsBuildingUpgradable(uint slot)
	{
		proto_structs.Building building = GetBuilding(slot);
		if (building != null)
		{
			if (AppEnv.BuildingFunctionNotAviYet(building.name)){
				return false;
			}
			// 需要有建筑工
            JobVO.JobType buildingType = OuterCityProxy.GetSlotJobType(slot);
			Dictionary<string, JobVO>.Enumerator em = App.ProxyMgr.JobProxy.Jobs.GetEnumerator ();
			int JobMaxCount = App.ProxyMgr.JobProxy.BuildingMaxJobCount;
			int jobBDCount = 0; //建筑工建筑数量
			while (em.MoveNext ()) {
				KeyValuePair<string, JobVO> pair = em.Current;
				if (pair.Value.Type == JobVO.JobType.Building || pair.Value.Type == JobVO.JobType.SatelliteCityBuilding) {
					jobBDCount++;
				}
			}
			if(jobBDCount >= JobMaxCount) return false;
			if( IsInBuilding(slot) ) return false;
			BuildingLockStatus status = App.ProxyMgr.CityProxy.GetBuildingStatus(slot);
			if ((status == BuildingLockStatus.LOCKED) || (status == BuildingLockStatus.WAITUNLOCK)){
				return false;
			}
			
			if(building.level < 25){
				RequirementProxy.CheckResult checkResult = App.ProxyMgr.RequirementProxy.CheckBuildingReq(building.name, (int)building.level + 1, building.slot);
				return checkResult.isOk;
			}			
		}
		return false;
	}

	public proto_structs.CityStatusType GetCityStatus()
	{
		return city.cityStatus;
	}

	/// <summary>
	/// Includes recovery since recoverAt, rounded up to whole points.
	/// </summary>
	public int GetCityNowDefense()
	{
		int fortressLv = GetFortressLevel();
		return GetCityDenfense(fortressLv, city.curCityDefenceVal, city.maxCityDefenceVal,
			city.recoverAt, city.cityStatus);
	}
	
	public int GetCityMaxDefense()
	{
		return (int)city.maxCityDefenceVal;
	}

	/// <summary>
	/// Multiplies by 10000 for the band arithmetic, then divides back and rounds up.
	/// </summary>
	public static int GetCityDenfense(int fortressLv, long curVal, long maxVal, long recoverAt,
		proto_structs.CityStatusType status)
	{
		float value = GetCityDenfense10K(fortressLv, curVal*10000f, maxVal*10000f, recoverAt, status);
		return Mathf.CeilToInt(value / 10000);
	}

	/// <summary>
	/// Replays recovery band by band from recoverAt: the step-three rate up to 40% of max, step-two
	/// up to 70%, then step-one to full, carrying the leftover time into each band. Full or
	/// non-recovering cities return their stored value. Example: max 100, current 30, step-three 36
	/// per hour means 100 units per second; after 500 seconds the value is 350000, which is 35
	/// points.
	/// </summary>
	public static float GetCityDenfense10K(int fortressLv, float curVal10K, float maxVal10K, long recoverAt,
		proto_structs.CityStatusType status)
	{
        if (curVal10K >= maxVal10K)
        {
			return maxVal10K;
        }
        if (status != proto_structs.CityStatusType.CITYSTATUS_RECOVERING)
        {
			return curVal10K;
        }
        GDSKit.city_defense_repair cfg = GDSKit.city_defense_repair.GetInstance(fortressLv);
		float deltaTime = (long)App.ProxyMgr.ApplicationProxy.CurrentServerTime - recoverAt;
        
		float ratio = curVal10K / maxVal10K;
        // ratio is taken once, before the first band moves curVal10K, so a city that starts below
        // 40% also enters the 70% band.
        if (ratio <= 0.4f)
        {
			float res = GetDefenseRecoverSec10K(cfg, 0.4f);
			if ((maxVal10K * 0.4f - curVal10K)/ res > deltaTime)
            {
                return curVal10K + deltaTime * res;
            }
            deltaTime -= (maxVal10K * 0.4f -  curVal10K) / res;
            curVal10K = maxVal10K * 0.4f;
        }
        if (ratio <= 0.7f)
        {
            float res = GetDefenseRecoverSec10K(cfg, 0.7f);
            if ((maxVal10K * 0.7f - curVal10K)/ res > deltaTime)
            {
                return curVal10K + deltaTime * res;
            }
            deltaTime -= (maxVal10K * 0.7f -  curVal10K) / res;
            curVal10K = maxVal10K * 0.7f;
        }
        float rec = GetDefenseRecoverSec10K(cfg, 0.8f);
        if ((maxVal10K - curVal10K) / rec > deltaTime)
        {
            return curVal10K + deltaTime * rec;
        }
        return maxVal10K;
	}
	
	     
    /// <summary>
    /// Recovery per second in 10K units. Values above 0.7 use step one, above 0.4 step two, and
    /// anything else step three. Table values are divided by 3600.
    /// </summary>
    public static float GetDefenseRecoverSec10K(GDSKit.city_defense_repair cfg, float value)
    {
        if (value > 0.7f)
        {
            return cfg.level_step_one_recovery * 10000 / 3600f;
        }
        if (value > 0.4f)
        {
            return cfg.level_step_two_recovery * 10000 / 3600f;
        }
        return cfg.level_step_three_recovery * 10000 / 3600f;
    }

	/// <summary>
	/// Sums the time each band needs from the stored value. While recovering, it subtracts the time
	/// since recoverAt, then clamps at 0 and rounds up.
	/// </summary>
	public int GetDefenseRecoverNeedTime()
	{
		var fortressLv = GetFortressLevel();
		var cfg = GDSKit.city_defense_repair.GetInstance(fortressLv);
		float curValue = city.curCityDefenceVal * 10000f;
		float maxValue = city.maxCityDefenceVal * 10000f;
		float ratio = curValue/maxValue;
		float needTime = 0;
		if (ratio <= 0.4f)
        {
			needTime += (maxValue * 0.4f - curValue) / GetDefenseRecoverSec10K(cfg, 0.4f);
			curValue = maxValue * 0.4f;
        }
        if (ratio <= 0.7f)
        {
            needTime += (maxValue * 0.7f - curValue) / GetDefenseRecoverSec10K(cfg, 0.7f);
            curValue = maxValue * 0.7f;
        }
        needTime += (maxValue - curValue) / GetDefenseRecoverSec10K(cfg, 0.8f);

		if(city.cityStatus == proto_structs.CityStatusType.CITYSTATUS_RECOVERING)
        {
			needTime -= (long)App.ProxyMgr.ApplicationProxy.CurrentServerTime - city.recoverAt;
		}
		if (needTime <= 0)
		{
			needTime = 0;
		}
		return Mathf.CeilToInt(needTime);
	}
    
    /// <summary>
    /// False while AppEnv.IsFTE is set or defense is at its maximum; true otherwise.
    /// </summary>
    public bool IsCityDemaged()
    {
        if (AppEnv.IsFTE || GetCityNowDefense() >= GetCityMaxDefense())
        {
            return false;
        }
        return true;
    }

	/// <summary>
	/// Uses the live recovered value, clamped to the range 0 to 1.
	/// </summary>
	public float GetCityDefensePercentage()
	{
		int fortressLv = GetFortressLevel();
        float cur10K = GetCityDenfense10K(fortressLv, city.curCityDefenceVal * 10000f, 
			city.maxCityDefenceVal * 10000f, city.recoverAt, city.cityStatus);        
		float max10K = city.maxCityDefenceVal * 10000f;
		
		return Mathf.Clamp01(cur10K/max10K);
	}
}

/*
 * Keeps the player's research levels and one research graph tree per category, and answers
 * questions about them. On LoginComplete it scans the research config table, collects each
 * distinct research_sort and builds a tree for it. A RESEARCH_LIST reply replaces all levels,
 * refreshes every tree and posts ResearchDataReceived. City updates and research job changes only
 * set a dirty flag, and the next HeartBeat refreshes the trees, so several changes cost one
 * refresh. The queries report a single level, whether something is upgradable, and the production
 * buff for one resource.
 */
using System;
using System.Collections.Generic;
using EventKit;
using GDSKit;
using common;
using proto_structs;


public class ResearchProxy : Proxy, IEventListener
{
	/// <summary>
	/// Set by CityReceived and by research-type job events; cleared on HeartBeat once the trees are
	/// refreshed.
	/// </summary>
	private bool dataDirtyFlag;
	private ResearchGraphTreeHelper treeHelper = new ResearchGraphTreeHelper();
	private Dictionary<string, int> levelDict = new Dictionary<string, int>(); // <研究名， 等级>
	/// <summary>
	/// Keyed by research_sort, holding the jagged array from GenerateTree. It is filled only by
	/// CreateTree, so it stays empty until LoginComplete.
	/// </summary>
	private Dictionary<string, ResearchGraphVO[][]> treeDict = new Dictionary<string, ResearchGraphVO[][]>();
	/// <summary>
	/// Same keys as treeDict, in HashSet enumeration order. ResearchView maps toggle index i to
	/// this list's entry i.
	/// </summary>
	private List<string> categories = new List<string>();

	public ResearchProxy()
	{
	}
		
	public ResearchGraphTreeHelper TreeHelper
	{
		get
		{
			return this.treeHelper;
		}
	}
	
	/// <summary>
	/// A name missing from the last server list counts as level 0 instead of throwing.
	/// </summary>
	public int GetResearchLevel(string name)
	{
		if(false == this.levelDict.ContainsKey(name))
		{
			return 0;
		}
		
		return this.levelDict[name];
	}
	
	public Dictionary<string, ResearchGraphVO[][]> GraphTreeDict
	{
		get
		{
			return this.treeDict;
		}
	}

	public List<string> Categories
	{
		get
		{
			return this.categories;
		}
	}
	
	public bool HasUnlock
	{
		get
		{
			proto_structs.Building building = App.ProxyMgr.CityProxy.GetBuilding("researchcenter");
			
			if(null == building)
			{
				return false;
			}

			// Research counts as unlocked only when the city has a researchcenter building at
			// level 1 or higher.
			return building.level >= 1u;
		}
	}

	public override void DoInit()
	{
		App.SocketMgr.AddListener(ResponseId.RESEARCH_LIST, this.OnRpResearchList);
		App.EventMgr.Register(EventId.LoginComplete, this);
		App.EventMgr.Register(EventId.CityReceived, this);
		App.EventMgr.Register(EventId.OneJobAdded, this);
		App.EventMgr.Register(EventId.OneJobRemoving, this);
		App.EventMgr.Register(EventId.HeartBeat, this);
	}
	
	public override void DoDestroy()
	{
		App.EventMgr.Remove(EventId.HeartBeat, this);
		App.EventMgr.Remove(EventId.OneJobRemoving, this);
		App.EventMgr.Remove(EventId.OneJobAdded, this);
		App.EventMgr.Remove(EventId.CityReceived, this);
		App.EventMgr.Remove(EventId.LoginComplete, this);
		App.SocketMgr.RmListener(ResponseId.RESEARCH_LIST, this.OnRpResearchList);
		// Clearing here means a later DoInit starts with no stale levels or trees.
		this.levelDict.Clear();
		this.categories.Clear();
		this.treeDict.Clear();
	}
	
	/// <summary>
	/// There are three modes. With both arguments empty it checks every node in every tree. With
	/// only a name it finds that research's category and checks that one node. With a category it
	/// checks any node in that category, or only the named one. An unknown category returns false.
	/// </summary>
	public bool IsUpgradable(string category = "", string name = "")
	{
		if(string.IsNullOrEmpty(category))
		{
			if(string.IsNullOrEmpty(name))
			{
				foreach(var pair in this.treeDict)
				{
					var array = pair.Value;

					foreach(var subarray in array)
					{
						foreach(var graphVO in subarray)
						{
							if(graphVO.isUpgradable)
							{
								return true;
							}
						}
					}
				}
			}
			else
			{
				// The level-1 config row is read only for research_sort, so the category is found
				// whatever the current level is.
				GDSKit.research research = GDSKit.research.GetInstance(name, 1);
				
				if(false == this.treeDict.ContainsKey(research.research_sort))
				{
					return false;
				}
				
				var subarray = this.treeDict[research.research_sort];
				
				foreach(var subsubArray in subarray)
				{
					foreach(var graphVO in subsubArray)
					{
						if(graphVO.name == name && graphVO.isUpgradable)
						{
							return true;
						}
					}
				}
			}
		}
		else
		{
			if(false == this.treeDict.ContainsKey(category))
			{
				return false;
			}
			
			var array = this.treeDict[category];

			foreach(var subarray in array)
			{
				foreach(var graphVO in subarray)
				{
					if(graphVO.isUpgradable)
					{
						if(string.IsNullOrEmpty(name) || graphVO.name == name)
						{
							return true;
						}
					}
				}
			}
		}
		
		return false;
	}

	/// <summary>
	/// Visits every node of every category tree, in dictionary order.
	/// </summary>
	private void ForeachGraphVO(Action<ResearchGraphVO> proc)
	{
		foreach(var pair in this.treeDict)
		{
			var array = pair.Value;
			
			foreach(var subarray in array)
			{
				foreach(var graphVO in subarray)
				{
					proc(graphVO);
				}
			}
		}
	}

	public Dictionary<string, int> LevelDict
	{
		get
		{
			return this.levelDict;
		}
	}

	// 请求研究状态列表
	public void GetResearchList()
	{
		// The empty name goes out in the request; the reply is handled by the RESEARCH_LIST
		// listener that DoInit registers.
		RqResearch vo = RequestVO.Create<RqResearch>();
		vo.cityId = App.ProxyMgr.CityProxy.city.id;
		vo.name = string.Empty;
		App.SocketMgr.SendProto(RequestId.H_RESEARCH_LIST, vo.rqData.seqNum, vo);
	}
	
	// 升级研究
	public void UpgradeResearch(string name, bool isInstant, SocketMgr.SuccessCallback sc = null)
	{
		RqResearch vo = RequestVO.Create<RqResearch>();
		vo.cityId = App.ProxyMgr.CityProxy.city.id;
		vo.name = name;
		
		// The payload is the same; isInstant only switches to H_INSTANCE_UPGRADE_RESEARCH.
		RequestId requestId = isInstant ? RequestId.H_INSTANCE_UPGRADE_RESEARCH : RequestId.H_UPGRADE_RESEARCH;
		App.SocketMgr.SendProto(requestId, vo.rqData.seqNum, vo, true, sc, null);
	}
	
	private void OnRpResearchList(object vo)
	{
		RpResearchList rp = vo as RpResearchList;

		// Levels are replaced, not merged. Dictionary.Add throws if one reply repeats a name.
		this.levelDict.Clear();

		foreach(var research in rp.researchList)
		{
			this.levelDict.Add(research.name, research.level);
		}

		// Indexes treeDict by each category, so CreateTree must have run. Refreshing before the
		// Post means listeners see current trees.
		foreach(var cate in this.categories)
		{
			this.treeHelper.RefreshTreeData(this.treeDict[cate]);
		}

		App.EventMgr.Post(EventId.ResearchDataReceived, null);
	}

	/// <summary>
	/// Rebuilds all trees from config. Clearing first stops a second LoginComplete from hitting
	/// duplicate keys in treeDict.Add.
	/// </summary>
	private void CreateTree()
	{
		this.categories.Clear();
		this.treeDict.Clear();

		HashSet<string> hash = new HashSet<string>();
		
		// The predicate always returns false; it serves only to visit each config row. For
		// example, rows sorted troop, troop, res yield two categories.
		GDSKit.research.Find(delegate(GDSKit.research obj)
		{
			if(false == hash.Contains(obj.research_sort))
			{
				hash.Add(obj.research_sort);
			}	
			
			return false;
		});
		
		foreach(var sort in hash)
		{
			this.categories.Add(sort);
			
			this.treeDict.Add(sort, this.treeHelper.GenerateTree(sort));
		}
	}

	public void OnEvent(EventId eventId, object param)
	{
		switch(eventId)
		{
		case EventId.LoginComplete:
			this.CreateTree();
			break;
		case EventId.CityReceived:
			this.dataDirtyFlag = true;
			break;
		case EventId.OneJobAdded:
			// OneJobAdded carries a job id string that is looked up, while OneJobRemoving carries
			// the JobVO itself.
			JobVO job1 = App.ProxyMgr.JobProxy.GetJobByJobID(param as string);
			if(job1.Type == JobVO.JobType.Research)
			{
				this.dataDirtyFlag = true;
			}
			break;
		case EventId.OneJobRemoving:
			JobVO job2 = param as JobVO;
			if(job2.Type == JobVO.JobType.Research)
			{
				this.dataDirtyFlag = true;
			}
			break;
		case EventId.HeartBeat:
			if(this.dataDirtyFlag)
			{
				// The flag is cleared inside the loop, so while no trees exist it stays set.
				foreach(var pair in this.treeDict)
				{
					this.treeHelper.RefreshTreeData(pair.Value);
					
					this.dataDirtyFlag = false;
				}
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Adds up buff_value over each research with level above 0 whose buff_type matches the
	/// resource. For example, two silver_produce buffs of 0.05 and 0.1 give 0.15. Resource types
	/// other than the three listed return 0.
	/// </summary>
	public float GetProduceBuff(CityProxy.ResType resType)
	{
		float ret = 0f;
		
		foreach(var pair in this.LevelDict)
		{
			if(pair.Value <= 0)
			{
				continue;
			}
			
			// The config row for the current level is used, so only that level's buff counts, not
			// a sum over lower levels.
			research vo = research.GetInstance(pair.Key, pair.Value);

			if(null != vo && vo.buff_id > 0)
			{
				buff_table vo2 = buff_table.GetInstance(vo.buff_id);

				if(resType == CityProxy.ResType.SILVER && vo2.buff_type == "silver_produce"
				   || resType == CityProxy.ResType.FOOD && vo2.buff_type == "food_produce"
				   || resType == CityProxy.ResType.WOOD && vo2.buff_type == "wood_produce")
				{
					ret += vo2.buff_value;
				}
			}
		}

		return ret;
	}
}

/*
 * Builds a two-dimensional research tree for one research sort and fills each node with the
 * player's progress. GenerateTree scans every research record: level-1 entries of the requested
 * sort become nodes placed by their column and row, and every entry feeds a per-name maximum
 * level. It then sizes a jagged array from those positions and creates one ResearchGraphVO per
 * slot. RefreshTreeData fills in current level, running job, unlock and upgrade state.
 * IntegrateTreeGraph links each node to its prerequisites in both directions, so prerequisites
 * must be in the same sort.
 */
using System.Collections.Generic;
using System;
using GDSKit;
using proto_structs;

public class ResearchGraphTreeHelper {
	public static bool verbose = false;
	public static bool errorCheck = true;

	public ResearchGraphVO[][] GenerateTree(string researchSort) {
		List<Tupple<int, int, string>> rawData = new List<Tupple<int, int, string>>();
		HashSet<long> conflict = new HashSet<long>();
		Dictionary<string, int> maxLevels = new Dictionary<string, int>();

		research.Find(delegate(research gds) {
			if (gds.research_sort == researchSort && gds.research_level == 1) {
				int column = gds.research_position.column;
				int row    = gds.research_position.row;
				if (errorCheck) {
					// Packs column and row into one key so duplicate positions are caught; column
					// 2, row 3 gives (2 << 32) + 3.
					long index = ((long) column << 32) + row;
					if (conflict.Contains(index)) Utils.Assert(false, researchSort + "-" + column + "-" + row);
					else                          conflict.Add(index);
				}
				rawData.Add(new Tupple<int, int, string>(column, row, gds.research_name));
			}

			// Runs for entries of every sort and level, so each name ends with its highest level
			// seen.
			if (maxLevels.ContainsKey(gds.research_name)) {
				maxLevels[gds.research_name] = Math.Max(gds.research_level, maxLevels[gds.research_name]);
			} else {
				maxLevels.Add(gds.research_name, gds.research_level);
			}

			return false;
		});

		// A sort with no level-1 entries yields null rather than an empty tree.
		if (rawData.Count <= 0) return null;

		int maxColumn = 0;
		foreach (Tupple<int, int, string> data in rawData) {
			if (data.Item1 > maxColumn) maxColumn = data.Item1;
		}

		// Columns and rows are 1-based, so index 0 holds column 1; a column whose largest row is 4
		// gets a slot array of length 4.
		int[] rows = new int[maxColumn];
		foreach (Tupple<int, int, string> data in rawData) {
			if (data.Item2 > rows[data.Item1 - 1]) rows[data.Item1 - 1] = data.Item2;
		}

		ResearchGraphVO[][] tree = new ResearchGraphVO[maxColumn][];
		for (int idx=0 ; idx<maxColumn; ++idx) {
			tree[idx] = new ResearchGraphVO[rows[idx]];
		}

		Dictionary<string, ResearchGraphVO> treeMapping = new Dictionary<string, ResearchGraphVO>();
		foreach (Tupple<int, int, string> data in rawData) {
			ResearchGraphVO vo = new ResearchGraphVO();
			vo.name     = data.Item3;
			vo.maxLevel = maxLevels[vo.name];
			// Style is the slot count of the node's column.
			vo.style    = tree[data.Item1 - 1].Length;
			tree[data.Item1 - 1][data.Item2 - 1] = vo;
			treeMapping.Add(vo.name, vo);
		}

		// Every slot must already hold a node, since refresh and linking read each one and an
		// empty slot fails the not-null assert.
		RefreshTreeData(tree);
		IntegrateTreeGraph(tree, treeMapping);

		return tree;
	}

	public void RefreshTreeData(ResearchGraphVO[][] tree) {
		List<JobVO> researchJobs = App.ProxyMgr.JobProxy.GetJobsByType(JobVO.JobType.Research);
		foreach (ResearchGraphVO[] array in tree) {
			foreach (ResearchGraphVO vo in array) {
				RefreshSlotData(vo, researchJobs);
			}
		}
	}

	// private
	private void RefreshSlotData(ResearchGraphVO vo, List<JobVO> researchJobs) {
		ResearchProxy researchProxy = App.ProxyMgr.ResearchProxy;

		Utils.AssertNotNull(vo);

		// Position always comes from the level-1 record, whatever the current level.
		research rootGDS = research.GetInstance(vo.name, 1);
		vo.curLevel  = researchProxy.GetResearchLevel(vo.name);
		vo.curLevelGDS = (vo.curLevel <= 0) ? null : research.GetInstance(vo.name, vo.curLevel);
		vo.nextLevelGDS = (vo.curLevel >= vo.maxLevel) ? null : research.GetInstance(vo.name, vo.curLevel + 1);
		vo.column    = rootGDS.research_position.column;
		vo.row       = rootGDS.research_position.row;

		vo.jobId = string.Empty;
		// If several research jobs match this name, the last one enumerated sets the id.
		foreach (KeyValuePair<string, JobVO> kvp in App.ProxyMgr.JobProxy.Jobs) {
			if (kvp.Value.Type == JobVO.JobType.Research && kvp.Value.GetResearchName() == vo.name) {
				vo.jobId = kvp.Value.JobID;
			}
		}

		vo.isGraphicUnlocked = true;
		// Nodes in column 1 or below are expected to have no prerequisites.
		if (errorCheck && rootGDS.need_research.Length > 0 && vo.column <= 1) Utils.Assert(false, "");
		foreach (research.composed_need_research c in rootGDS.need_research) {
			if (researchProxy.GetResearchLevel(c.name) < c.lv) {
				vo.isGraphicUnlocked = false; break;
			}
		}

		vo.isUpgradable = CheckIsUpgradable(vo, researchJobs);
	}

	private void IntegrateTreeGraph(ResearchGraphVO[][] tree, Dictionary<string, ResearchGraphVO> mapping) {
		foreach (ResearchGraphVO[] array in tree) {
			foreach (ResearchGraphVO vo in array) {
				research rootGDS = research.GetInstance(vo.name, 1);
				foreach (research.composed_need_research c in rootGDS.need_research) {
					// Throws if a prerequisite is not a level-1 node of this same sort.
					vo.ancestors.Add(mapping[c.name]);
					mapping[c.name].descendants.Add(vo);
				}
			}
		}
	}

	private bool CheckIsUpgradable(ResearchGraphVO vo, List<JobVO> researchJobs) {
		// 총 대기 job 수
		if (researchJobs.Count > 0) return false;

		// 노드 Lock 여부
		if (!vo.isGraphicUnlocked) return false;

		// 최대 레벨
		if (vo.curLevel >= vo.maxLevel) return false;

		CityProxy cityProxy = App.ProxyMgr.CityProxy;

		if (cityProxy.GetResource(CityProxy.ResType.FOOD)   < (ulong) vo.nextLevelGDS.need_food)   return false;
		if (cityProxy.GetResource(CityProxy.ResType.WOOD)   < (ulong) vo.nextLevelGDS.need_wood)   return false;
		if (cityProxy.GetResource(CityProxy.ResType.SILVER) < (ulong) vo.nextLevelGDS.need_silver) return false;
		foreach (research.composed_need_building c in vo.nextLevelGDS.need_building) {
			bool satisfy = false;
			cityProxy.GetBuilding(
				delegate(Building bld) {
					// The callback returns false every time, and satisfy becomes true once any
					// building meets the name and level.
					if (bld.name == c.name && bld.level >= c.lv) satisfy = true; return false;
				}
			);
			if (satisfy == false) return false;
		}

		return true;
	}
}

public class ResearchGraphVO {
	public string name;						// research_name

	public research curLevelGDS;			// 연구 기존 레벨의 GDS (lv 0 일 경우 null)
	public research nextLevelGDS;			// 연구 다음 레벨의 GDS (maxLevel lv 일 경우 null)

	public int curLevel;					// 현재 레벨
	public int maxLevel;					// 최대 레벨

	public string jobId;					// 작업 아이디 (작업이 없을 경우 empty string)

	public int column;						// UI 상 세로 위치 (Sort 기준)
	public int row;							// UI 상 가로 위치 (Sort 기준)

	/// <summary>
	/// Filled by IntegrateTreeGraph; ancestors are this node's prerequisites and descendants the
	/// nodes that require it.
	/// </summary>
	public List<ResearchGraphVO> ancestors   = new List<ResearchGraphVO>();
	public List<ResearchGraphVO> descendants = new List<ResearchGraphVO>();

	public int style;						// 스타일 참조용 ( 0 or 1 )

	/// <summary>
	/// False when any prerequisite research is below its required level.
	/// </summary>
	public bool isGraphicUnlocked;
	public bool isUpgradable;				// 최대 레벨 미달 && 연구 가능
}

/*
 * Holds camp reward rows keyed by camp_id in a static dictionary. Initialize parses each CSV row
 * through CreateInstance and stores it under the decimal text of camp_id. GetInstance,
 * HasInstance, Find and GetCount then read that dictionary. AddInstance can insert rows at any
 * time, and TransitionToExternalMode moves lookups to a hook, optionally handing the loaded rows
 * to a dumper before clearing them.
 */
using GDSKit;
namespace GDSKit
{
	//该文件由工具自动生成，任何对此文件的修改都将可能在下次重新生成时被覆盖。
	public sealed class camp_reward
	{
		public int camp_id;
		/// <summary>
		/// Has one element per struct string that CSVParser.GetAsStructArray returns for column 1,
		/// in that order.
		/// </summary>
		public composed_camp_reward_content[] camp_reward_content;

		/// <summary>
		/// Keys are camp_id.ToString(), so camp_id 7 is stored under "7"; HasInstance and
		/// GetInstance rebuild the same text from their argument.
		/// </summary>
		private static System.Collections.Generic.Dictionary<string, camp_reward> _dict_ = new System.Collections.Generic.Dictionary<string, camp_reward>();
		/// <summary>
		/// Set only by Initialize, and TransitionToExternalMode leaves it true.
		/// </summary>
		private static bool _isInited_ = false;
		public static void Initialize(System.Collections.Generic.List<string[]> data)
		{
			// A second call returns without reading data, so rows cannot be reloaded through this
			// method.
			if (_isInited_) return;
			foreach(string[] objArr in data)
			{
				camp_reward loadObj = CreateInstance(objArr);
				string keyStr = loadObj.GetKeyInDict();
				// Dictionary.Add throws on a repeated key, so two rows with the same camp_id, or a
				// camp_id already added through AddInstance, stop the load with _isInited_ still
				// false.
				_dict_.Add(keyStr, loadObj);
			}
			_isInited_ = true;
		}

		private static camp_reward CreateInstance(string[] objArr)
		{
			camp_reward ret = new camp_reward();
			ret.camp_id = CSVParser.GetAsInt(objArr[0]);
			string[] tempContentList = CSVParser.GetAsStructArray(objArr[1]);
			ret.camp_reward_content = new composed_camp_reward_content[tempContentList.Length];
			for(int i=0; i<tempContentList.Length; i++)	
			{
				composed_camp_reward_content tempObj = new composed_camp_reward_content();
				// Each struct is split into fields read by position: type at 0, name at 1,
				// quantity at 2.
				string[] tempArray = CSVParser.GetAsMetaArray(tempContentList[i]);
				tempObj.reward_type = CSVParser.GetAsInt(tempArray[0]);
				tempObj.reward_name = string.Intern(CSVParser.GetAsString(tempArray[1]));
				tempObj.reward_quantity = CSVParser.GetAsInt(tempArray[2]);
				ret.camp_reward_content[i] = tempObj;
			}

			return ret;
		}

		string GetKeyInDict()
		{
			return camp_id.ToString();
		}

		public class composed_camp_reward_content
		{
			public int reward_type;
			public string reward_name;
			public int reward_quantity;
		}
		/// <summary>
		/// While non-null, GetInstance forwards to it and Find throws.
		/// </summary>
		static System.Func<System.Type, string, object> _externalDataSource_ = null;
	
		public delegate bool camp_rewardFilter(camp_reward obj);
		public static System.Collections.Generic.List<camp_reward> Find(camp_rewardFilter filter)
		{
			if(_externalDataSource_ != null)
			{
				throw new System.NotImplementedException();
			}
			System.Collections.Generic.List<camp_reward> retList = new System.Collections.Generic.List<camp_reward>();
			foreach(System.Collections.Generic.KeyValuePair<string, camp_reward> curPair in _dict_)
			{
				if(filter(curPair.Value))
				{
					retList.Add(curPair.Value);
				}
			}
			return retList;
		}

		public static bool HasInstance(int camp_id)
		{
			string keyStr = camp_id.ToString();
			return _dict_.ContainsKey(keyStr);
		}

		public static void AddInstance(camp_reward obj)
		{
			string keyStr = obj.GetKeyInDict();
			// Unlike Initialize, a duplicate here only logs a warning and keeps the row already
			// stored.
			if(_dict_.ContainsKey(keyStr))
			{
				UnityEngine.Debug.LogWarning("在名为" + "camp_reward" + "的GDS文件中已经存在: " + keyStr);
				return;
			}
			_dict_.Add(keyStr, obj);
		}

		public static camp_reward GetInstance(int camp_id)
		{
			// Returns null before Initialize, even if AddInstance has already stored rows.
			if(_isInited_ == false) return null;
			string keyStr = camp_id.ToString();
			if(_externalDataSource_ != null)
			{
				// The as cast turns a hook result of another type into null instead of throwing.
				return _externalDataSource_(typeof(camp_reward), keyStr) as camp_reward;
			}
			camp_reward ret = null;
			if(_dict_.TryGetValue(keyStr, out ret) == false)
			{
				throw new System.Exception("在名为" + "camp_reward" + "的GDS文件中没有发现key : " + keyStr);
			}
			return ret;
		}

		public static void TransitionToExternalMode(System.Func<System.Type, string, object> externalHook, bool doDump, System.Action<System.Type, System.Collections.Generic.List<string>, System.Collections.Generic.List<object>> externalDumper)
		{
			_externalDataSource_ = externalHook;
			// keyList[i] and valueList[i] come from the same pair, so they line up; when doDump is
			// false the dumper is never called.
			if(doDump)
			{
				System.Collections.Generic.List<string> keyList = new System.Collections.Generic.List<string>();
				System.Collections.Generic.List<object> valueList = new System.Collections.Generic.List<object>();
				foreach(System.Collections.Generic.KeyValuePair<string, camp_reward> curPair in _dict_)
				{
					keyList.Add(curPair.Key);
					valueList.Add(curPair.Value);
				}
				externalDumper(typeof(camp_reward), keyList, valueList);
			}
			// Afterwards GetCount returns 0 and HasInstance returns false, while GetInstance
			// answers only from the hook.
			_dict_.Clear();
		}

		public static int GetCount()
		{
			return _dict_.Count;
		}
	}
}

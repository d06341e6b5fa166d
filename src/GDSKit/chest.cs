/*
 * Loads chest content rows from CSV string arrays into a static dictionary keyed by the decimal
 * text of chest_content_id. Initialize runs once and must precede GetInstance, which returns null
 * until then. Lookups read the dictionary until TransitionToExternalMode installs a hook,
 * optionally dumps the stored pairs, and empties the dictionary.
 */
using GDSKit;
namespace GDSKit
{
	//该文件由工具自动生成，任何对此文件的修改都将可能在下次重新生成时被覆盖。
	public sealed class chest
	{
		public int chest_content_id;
		/// <summary>
		/// Built from column 1: each struct string becomes one composed_chest_content, in the same
		/// order.
		/// </summary>
		public composed_chest_content[] chest_content;

		/// <summary>
		/// Key for chest_content_id 12 is "12"; the same conversion is used for storing and looking
		/// up.
		/// </summary>
		private static System.Collections.Generic.Dictionary<string, chest> _dict_ = new System.Collections.Generic.Dictionary<string, chest>();
		private static bool _isInited_ = false;
		public static void Initialize(System.Collections.Generic.List<string[]> data)
		{
			if (_isInited_) return;
			foreach(string[] objArr in data)
			{
				chest loadObj = CreateInstance(objArr);
				string keyStr = loadObj.GetKeyInDict();
				// A repeated chest_content_id makes Dictionary.Add throw, which aborts the load
				// and leaves _isInited_ false, so a later Initialize call starts parsing again.
				_dict_.Add(keyStr, loadObj);
			}
			_isInited_ = true;
		}

		private static chest CreateInstance(string[] objArr)
		{
			chest ret = new chest();
			ret.chest_content_id = CSVParser.GetAsInt(objArr[0]);
			string[] tempContentList = CSVParser.GetAsStructArray(objArr[1]);
			ret.chest_content = new composed_chest_content[tempContentList.Length];
			for(int i=0; i<tempContentList.Length; i++)	
			{
				composed_chest_content tempObj = new composed_chest_content();
				// Fields are read by position: content type at 0, interned name at 1, quantity at
				// 2.
				string[] tempArray = CSVParser.GetAsMetaArray(tempContentList[i]);
				tempObj.content_type = CSVParser.GetAsInt(tempArray[0]);
				// Interning lets rows with equal content names share one string instance.
				tempObj.content_name = string.Intern(CSVParser.GetAsString(tempArray[1]));
				tempObj.content_quantity = CSVParser.GetAsInt(tempArray[2]);
				ret.chest_content[i] = tempObj;
			}

			return ret;
		}

		string GetKeyInDict()
		{
			return chest_content_id.ToString();
		}

		public class composed_chest_content
		{
			public int content_type;
			public string content_name;
			public int content_quantity;
		}
		static System.Func<System.Type, string, object> _externalDataSource_ = null;
	
		public delegate bool chestFilter(chest obj);
		public static System.Collections.Generic.List<chest> Find(chestFilter filter)
		{
			if(_externalDataSource_ != null)
			{
				// Filtering is unavailable once an external hook is set.
				throw new System.NotImplementedException();
			}
			System.Collections.Generic.List<chest> retList = new System.Collections.Generic.List<chest>();
			foreach(System.Collections.Generic.KeyValuePair<string, chest> curPair in _dict_)
			{
				// The filter delegate runs once per stored chest, and matches are returned in
				// dictionary enumeration order.
				if(filter(curPair.Value))
				{
					retList.Add(curPair.Value);
				}
			}
			return retList;
		}

		public static bool HasInstance(int chest_content_id)
		{
			string keyStr = chest_content_id.ToString();
			return _dict_.ContainsKey(keyStr);
		}

		public static void AddInstance(chest obj)
		{
			string keyStr = obj.GetKeyInDict();
			// A key already present only produces a warning; the first stored chest wins.
			if(_dict_.ContainsKey(keyStr))
			{
				UnityEngine.Debug.LogWarning("在名为" + "chest" + "的GDS文件中已经存在: " + keyStr);
				return;
			}
			_dict_.Add(keyStr, obj);
		}

		public static chest GetInstance(int chest_content_id)
		{
			if(_isInited_ == false) return null;
			string keyStr = chest_content_id.ToString();
			// In external mode the dictionary is bypassed, and a null result from the hook or a
			// result of another type returns null.
			if(_externalDataSource_ != null)
			{
				return _externalDataSource_(typeof(chest), keyStr) as chest;
			}
			chest ret = null;
			if(_dict_.TryGetValue(keyStr, out ret) == false)
			{
				// A missing key in local mode throws instead of returning null.
				throw new System.Exception("在名为" + "chest" + "的GDS文件中没有发现key : " + keyStr);
			}
			return ret;
		}

		public static void TransitionToExternalMode(System.Func<System.Type, string, object> externalHook, bool doDump, System.Action<System.Type, System.Collections.Generic.List<string>, System.Collections.Generic.List<object>> externalDumper)
		{
			_externalDataSource_ = externalHook;
			if(doDump)
			{
				System.Collections.Generic.List<string> keyList = new System.Collections.Generic.List<string>();
				System.Collections.Generic.List<object> valueList = new System.Collections.Generic.List<object>();
				foreach(System.Collections.Generic.KeyValuePair<string, chest> curPair in _dict_)
				{
					keyList.Add(curPair.Key);
					valueList.Add(curPair.Value);
				}
				externalDumper(typeof(chest), keyList, valueList);
			}
			// Clearing happens whether or not doDump was set.
			_dict_.Clear();
		}

		public static int GetCount()
		{
			return _dict_.Count;
		}
	}
}

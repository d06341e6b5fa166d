/*
 * Parses city block rows into objects and keeps them in a static dictionary keyed by the block
 * number's text. Each row's column 1 is split into building name strings, and columns 2 and 3 give
 * order and fortress_unlock_level. Callers run Initialize once, then query with GetInstance,
 * HasInstance or Find; TransitionToExternalMode later routes GetInstance to a hook and empties the
 * local store.
 */
using GDSKit;
namespace GDSKit
{
	//该文件由工具自动生成，任何对此文件的修改都将可能在下次重新生成时被覆盖。
	public sealed class city_block
	{
		public int block;
		/// <summary>
		/// Starts empty for every instance, and CreateInstance appends one interned string per
		/// entry from column 1.
		/// </summary>
		public System.Collections.Generic.List<string> building = new System.Collections.Generic.List<string>();
		public int order;
		public int fortress_unlock_level;

		/// <summary>
		/// Block 5 is stored under "5"; lookups convert their int argument the same way.
		/// </summary>
		private static System.Collections.Generic.Dictionary<string, city_block> _dict_ = new System.Collections.Generic.Dictionary<string, city_block>();
		private static bool _isInited_ = false;
		public static void Initialize(System.Collections.Generic.List<string[]> data)
		{
			// Guards against loading twice; the data argument is ignored on later calls.
			if (_isInited_) return;
			foreach(string[] objArr in data)
			{
				city_block loadObj = CreateInstance(objArr);
				string keyStr = loadObj.GetKeyInDict();
				// Two rows with the same block make Dictionary.Add throw, ending the load before
				// _isInited_ is set.
				_dict_.Add(keyStr, loadObj);
			}
			_isInited_ = true;
		}

		private static city_block CreateInstance(string[] objArr)
		{
			city_block ret = new city_block();
			ret.block = CSVParser.GetAsInt(objArr[0]);
			// Column 1 is split straight into meta entries, with no struct layer as in the array
			// fields, because each entry is a single string.
			string[] tempList = CSVParser.GetAsMetaArray(objArr[1]);
			foreach(string curStr in tempList)
			{
				(ret.building as System.Collections.Generic.List<string>).Add(string.Intern(CSVParser.GetAsString(curStr)));
			}
			// Columns are read by fixed position, so a row shorter than four columns throws
			// IndexOutOfRangeException here or earlier.
			ret.order = CSVParser.GetAsInt(objArr[2]);
			ret.fortress_unlock_level = CSVParser.GetAsInt(objArr[3]);

			return ret;
		}

		string GetKeyInDict()
		{
			return block.ToString();
		}

		static System.Func<System.Type, string, object> _externalDataSource_ = null;
	
		public delegate bool city_blockFilter(city_block obj);
		public static System.Collections.Generic.List<city_block> Find(city_blockFilter filter)
		{
			if(_externalDataSource_ != null)
			{
				// Find cannot search the hook and throws as soon as external mode is active.
				throw new System.NotImplementedException();
			}
			System.Collections.Generic.List<city_block> retList = new System.Collections.Generic.List<city_block>();
			foreach(System.Collections.Generic.KeyValuePair<string, city_block> curPair in _dict_)
			{
				if(filter(curPair.Value))
				{
					retList.Add(curPair.Value);
				}
			}
			return retList;
		}

		public static bool HasInstance(int block)
		{
			string keyStr = block.ToString();
			return _dict_.ContainsKey(keyStr);
		}

		public static void AddInstance(city_block obj)
		{
			string keyStr = obj.GetKeyInDict();
			// Duplicates are rejected with a warning rather than the exception Initialize would
			// raise.
			if(_dict_.ContainsKey(keyStr))
			{
				UnityEngine.Debug.LogWarning("在名为" + "city_block" + "的GDS文件中已经存在: " + keyStr);
				return;
			}
			_dict_.Add(keyStr, obj);
		}

		public static city_block GetInstance(int block)
		{
			// Before Initialize this returns null, not an exception.
			if(_isInited_ == false) return null;
			string keyStr = block.ToString();
			if(_externalDataSource_ != null)
			{
				return _externalDataSource_(typeof(city_block), keyStr) as city_block;
			}
			city_block ret = null;
			if(_dict_.TryGetValue(keyStr, out ret) == false)
			{
				// An unknown block in local mode throws.
				throw new System.Exception("在名为" + "city_block" + "的GDS文件中没有发现key : " + keyStr);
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
				foreach(System.Collections.Generic.KeyValuePair<string, city_block> curPair in _dict_)
				{
					keyList.Add(curPair.Key);
					valueList.Add(curPair.Value);
				}
				// The dumper receives the type plus parallel key and value lists built in one pass
				// over the dictionary.
				externalDumper(typeof(city_block), keyList, valueList);
			}
			_dict_.Clear();
		}

		public static int GetCount()
		{
			// Counts only locally stored rows, so it reads 0 after TransitionToExternalMode.
			return _dict_.Count;
		}
	}
}

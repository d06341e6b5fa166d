/*
 * Keeps a static, shared table of online_gift rows keyed by the decimal text of online_gift_id.
 * Each row holds an array of multiple/weight pairs parsed from one cell. Initialize loads rows
 * once, AddInstance adds more without replacing, and GetInstance, HasInstance, Find and GetCount
 * read the table. TransitionToExternalMode installs a lookup hook, optionally dumps the rows and
 * clears the table.
 */
using System;
using System.Collections.Generic;

namespace GDSKit
{
    sealed public class online_gift 
	{
	/// <summary>
	/// One pair from the online_gift_multiple cell, filled by position.
	/// </summary>
	public class composed_online_gift_multiple
	{
			public System.Int32 multiple;
			public System.Int32 weight;
	}

	public System.Int32 online_gift_id;
	public System.Int32 online_gift_time;
	public System.Int32 online_gift_need_player_level;
	/// <summary>
	/// One element per entry in cell 3, in cell order.
	/// </summary>
	public composed_online_gift_multiple[] online_gift_multiple;
	public System.Int32 online_gift_corresponding_drop_list;

	private static System.Func<Type,string,object> _externalDataSource_;

	public delegate bool online_giftFilter(online_gift obj);

	private static Dictionary<string, online_gift> _dict_ = new Dictionary<string, online_gift>();


		private static bool _isInited_ = false;
		public static void Initialize(List<string[]> data)
	    {
	        if (_isInited_)
	        {
	            return;
	        }
	        
	        foreach (var pieceOfData in data)
	        {
	            var instance = CreateInstance(pieceOfData);
	            var keyInDict = instance.GetKeyInDict();
	            // A repeated online_gift_id makes Add throw and ends the load early.
	            _dict_.Add(keyInDict, instance);
	        }
	        _isInited_ = true;
	    }
	
	    private static online_gift CreateInstance(string[] objArr)
	    {
	        var instance = new online_gift();
			instance.online_gift_id = CSVParser.GetAsInt(objArr[0]);
			instance.online_gift_time = CSVParser.GetAsInt(objArr[1]);
			instance.online_gift_need_player_level = CSVParser.GetAsInt(objArr[2]);
			// Cell 3 yields one string per pair; the array is sized from it so slot i holds entry
			// i.
			var online_gift_multiple_2 = CSVParser.GetAsStructArray(objArr[3]);
			instance.online_gift_multiple = new composed_online_gift_multiple[online_gift_multiple_2.Length];
			for (var i = 0; i < online_gift_multiple_2.Length ; i++)
			{
				var online_gift_multiple_3 = new composed_online_gift_multiple();	
				// Each pair is split again: multiple at 0, weight at 1.
				var online_gift_multiple_3Temp = CSVParser.GetAsMetaArray(online_gift_multiple_2[i]);
					online_gift_multiple_3.multiple = CSVParser.GetAsInt(online_gift_multiple_3Temp[0]);
					online_gift_multiple_3.weight = CSVParser.GetAsInt(online_gift_multiple_3Temp[1]);
				instance.online_gift_multiple[i] = online_gift_multiple_3;
			}
			// Cell 4 is read after the loop; the cells are indexed directly, so statement order
			// does not change the result.
			instance.online_gift_corresponding_drop_list = CSVParser.GetAsInt(objArr[4]);
			
			return instance;
	    }
		
		private string GetKeyInDict()
		{
			// For online_gift_id 7 the key is "7", the same text HasInstance and GetInstance
			// build.
			string keyInDict = online_gift_id.ToString();
			return keyInDict;
		}

		public static List<online_gift> Find(online_giftFilter filter)
		{
			if (_externalDataSource_ != null)
			{
			    throw new System.NotImplementedException();
			}

			var filteredOne = new List<online_gift>();
			foreach (System.Collections.Generic.KeyValuePair<string, online_gift> te in _dict_)
			{
                if (filter(te.Value))
				{
				    // The stored objects themselves are returned, so changes made through the list
				    // show in later lookups.
				    filteredOne.Add(te.Value);
				}
			}

			return filteredOne;
        }

		public static bool HasInstance(System.Int32 online_gift_id)
		{
			string keyInDict = online_gift_id.ToString();
			return _dict_.ContainsKey(keyInDict);
		}
		
		public static void AddInstance(online_gift obj)
		{
			
			string keyInDict = obj.GetKeyInDict();
			if (_dict_.ContainsKey(keyInDict))
			{
				UnityEngine.Debug.LogWarning("在名为online_gift的GDS文件中已经存在: " + keyInDict);
				return;
			}

			_dict_.Add(keyInDict , obj);
		}

		public static online_gift GetInstance(System.Int32 online_gift_id)
		{
		    if (!_isInited_)
		    {
		        // Returns null before Initialize, while a missing key after it throws.
		        return null; 
            }

			string instanceKeyInDict = online_gift_id.ToString();

			if (_externalDataSource_ != null)
			{
				return _externalDataSource_(typeof(online_gift), instanceKeyInDict) as online_gift;
			}

			online_gift requestedInstance = null;
			if (!_dict_.TryGetValue(instanceKeyInDict, out requestedInstance))
			{
				throw new System.Exception("在名为online_gift的GDS文件中没有发现key : " + instanceKeyInDict);
			}
			return requestedInstance;
		}

		public static void TransitionToExternalMode(
			Func<Type,string,object> externalHook, 
			bool doDump,
			Action<Type, List<string>, List<object>> externalDumper)
		{
			// Stored first, so lookups go to the hook even when doDump is false.
			_externalDataSource_ = externalHook;

			if (doDump)
			{
				// dump数据
				List<string> keyList = new List<string>();
				List<object> objList = new List<object>();
				foreach (KeyValuePair<string, online_gift> kv in _dict_)
				{
					keyList.Add(kv.Key);
					objList.Add(kv.Value);
				}
				externalDumper(typeof(online_gift), keyList, objList);
			}

			_dict_.Clear();
		}

		public static int GetCount()
		{
			// Counts only local rows, so it is 0 in external mode whatever the hook can serve.
			return _dict_.Count;
		}
	}

    
}

/*
 * Keeps a static, shared table of new_player_buff_stats rows keyed by the new_player_buff_id text
 * itself. Rows enter through Initialize, which runs once, or through AddInstance, which keeps the
 * first object per key. GetInstance, HasInstance, Find and GetCount read the table. After
 * TransitionToExternalMode, GetInstance asks the supplied hook instead, and the table is empty.
 */
using System;
using System.Collections.Generic;

namespace GDSKit
{
    sealed public class new_player_buff_stats 
	{
	public System.String new_player_buff_id;
	public System.Int32 buff_type;
	public System.Int32 buff_id;
	public System.Int32 buff_triggercondition;

	private static System.Func<Type,string,object> _externalDataSource_;

	public delegate bool new_player_buff_statsFilter(new_player_buff_stats obj);

	/// <summary>
	/// String ids are used as keys unchanged and compared by the default case-sensitive ordinal
	/// comparer, so "Buff_A" and "buff_a" are different rows.
	/// </summary>
	private static Dictionary<string, new_player_buff_stats> _dict_ = new Dictionary<string, new_player_buff_stats>();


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
	            // A repeated id makes Add throw, leaving the table partly filled and _isInited_
	            // false.
	            _dict_.Add(keyInDict, instance);
	        }
	        _isInited_ = true;
	    }
	
	    private static new_player_buff_stats CreateInstance(string[] objArr)
	    {
	        var instance = new new_player_buff_stats();
			// Interning lets equal id strings from different rows share one instance.
			instance.new_player_buff_id = string.Intern(CSVParser.GetAsString(objArr[0]));
			instance.buff_type = CSVParser.GetAsInt(objArr[1]);
			instance.buff_id = CSVParser.GetAsInt(objArr[2]);
			instance.buff_triggercondition = CSVParser.GetAsInt(objArr[3]);
			
			return instance;
	    }
		
		private string GetKeyInDict()
		{
			string keyInDict = new_player_buff_id.ToString();
			return keyInDict;
		}

		public static List<new_player_buff_stats> Find(new_player_buff_statsFilter filter)
		{
			if (_externalDataSource_ != null)
			{
			    // Once a hook is installed the table is empty, so this throws instead of returning
			    // an empty list.
			    throw new System.NotImplementedException();
			}

			var filteredOne = new List<new_player_buff_stats>();
			foreach (System.Collections.Generic.KeyValuePair<string, new_player_buff_stats> te in _dict_)
			{
                if (filter(te.Value))
				{
				    filteredOne.Add(te.Value);
				}
			}

			return filteredOne;
        }

		public static bool HasInstance(System.String new_player_buff_id)
		{
			// A null id throws NullReferenceException here before any lookup.
			string keyInDict = new_player_buff_id.ToString();
			return _dict_.ContainsKey(keyInDict);
		}
		
		public static void AddInstance(new_player_buff_stats obj)
		{
			
			string keyInDict = obj.GetKeyInDict();
			if (_dict_.ContainsKey(keyInDict))
			{
				UnityEngine.Debug.LogWarning("在名为new_player_buff_stats的GDS文件中已经存在: " + keyInDict);
				return;
			}

			_dict_.Add(keyInDict , obj);
		}

		public static new_player_buff_stats GetInstance(System.String new_player_buff_id)
		{
		    if (!_isInited_)
		    {
		        // The uninitialized case returns null while a missing key throws below, so callers
		        // must handle both.
		        return null; 
            }

			string instanceKeyInDict = new_player_buff_id.ToString();

			if (_externalDataSource_ != null)
			{
				return _externalDataSource_(typeof(new_player_buff_stats), instanceKeyInDict) as new_player_buff_stats;
			}

			new_player_buff_stats requestedInstance = null;
			if (!_dict_.TryGetValue(instanceKeyInDict, out requestedInstance))
			{
				throw new System.Exception("在名为new_player_buff_stats的GDS文件中没有发现key : " + instanceKeyInDict);
			}
			return requestedInstance;
		}

		public static void TransitionToExternalMode(
			Func<Type,string,object> externalHook, 
			bool doDump,
			Action<Type, List<string>, List<object>> externalDumper)
		{
			_externalDataSource_ = externalHook;

			if (doDump)
			{
				// dump数据
				List<string> keyList = new List<string>();
				List<object> objList = new List<object>();
				foreach (KeyValuePair<string, new_player_buff_stats> kv in _dict_)
				{
					keyList.Add(kv.Key);
					objList.Add(kv.Value);
				}
				// keyList and objList are filled in one loop, so index i of each refers to the
				// same row.
				externalDumper(typeof(new_player_buff_stats), keyList, objList);
			}

			// Emptied even when nothing was dumped.
			_dict_.Clear();
		}

		public static int GetCount()
		{
			return _dict_.Count;
		}
	}

    
}

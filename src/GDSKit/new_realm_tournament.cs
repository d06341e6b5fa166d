/*
 * Keeps a static, shared table of new_realm_tournament rows whose key joins tournament_type and
 * start_rank with "^". Each row also carries an array of composed_rewards parsed from one cell.
 * Initialize loads the rows once, and AddInstance adds more without replacing any. GetInstance,
 * HasInstance, Find and GetCount read the table until TransitionToExternalMode hands lookups to a
 * hook and clears it. HasInstance and GetInstance rebuild the key with the same formula as
 * GetKeyInDict, so the three must change together.
 */
using System;
using System.Collections.Generic;

namespace GDSKit
{
    sealed public class new_realm_tournament 
	{
	/// <summary>
	/// One reward entry from the rewards cell, filled by position in CreateInstance.
	/// </summary>
	public class composed_rewards
	{
			public System.Int32 type;
			public System.String id;
			public System.Int32 number;
	}

	public System.Int32 tournament_type;
	public System.Int32 start_rank;
	public System.Int32 end_rank;
	public composed_rewards[] rewards;

	private static System.Func<Type,string,object> _externalDataSource_;

	public delegate bool new_realm_tournamentFilter(new_realm_tournament obj);

	/// <summary>
	/// end_rank and rewards play no part in the key, so two rows that differ only there collide.
	/// </summary>
	private static Dictionary<string, new_realm_tournament> _dict_ = new Dictionary<string, new_realm_tournament>();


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
	            // Such a collision makes Add throw, stopping the load with _isInited_ still false.
	            _dict_.Add(keyInDict, instance);
	        }
	        _isInited_ = true;
	    }
	
	    private static new_realm_tournament CreateInstance(string[] objArr)
	    {
	        var instance = new new_realm_tournament();
			instance.tournament_type = CSVParser.GetAsInt(objArr[0]);
			instance.start_rank = CSVParser.GetAsInt(objArr[1]);
			instance.end_rank = CSVParser.GetAsInt(objArr[2]);
			// One string per reward entry; the output array is sized from it so index i matches.
			var rewards_1 = CSVParser.GetAsStructArray(objArr[3]);
			instance.rewards = new composed_rewards[rewards_1.Length];
			for (var i = 0; i < rewards_1.Length ; i++)
			{
				var rewards_2 = new composed_rewards();	
				// Each entry is split again into fields read as type at 0, id at 1 and number at
				// 2.
				var rewards_2Temp = CSVParser.GetAsMetaArray(rewards_1[i]);
					rewards_2.type = CSVParser.GetAsInt(rewards_2Temp[0]);
					rewards_2.id = string.Intern(CSVParser.GetAsString(rewards_2Temp[1]));
					rewards_2.number = CSVParser.GetAsInt(rewards_2Temp[2]);
				instance.rewards[i] = rewards_2;
			}
			
			return instance;
	    }
		
		private string GetKeyInDict()
		{
			// For tournament_type 3 and start_rank 21 this gives "3^21".
			string keyInDict = tournament_type.ToString() + "^" + start_rank.ToString();
			return keyInDict;
		}

		public static List<new_realm_tournament> Find(new_realm_tournamentFilter filter)
		{
			if (_externalDataSource_ != null)
			{
			    throw new System.NotImplementedException();
			}

			var filteredOne = new List<new_realm_tournament>();
			foreach (System.Collections.Generic.KeyValuePair<string, new_realm_tournament> te in _dict_)
			{
                if (filter(te.Value))
				{
				    filteredOne.Add(te.Value);
				}
			}

			return filteredOne;
        }

		public static bool HasInstance(System.Int32 tournament_type, System.Int32 start_rank)
		{
			string keyInDict = tournament_type.ToString() + "^" + start_rank.ToString();
			return _dict_.ContainsKey(keyInDict);
		}
		
		public static void AddInstance(new_realm_tournament obj)
		{
			
			string keyInDict = obj.GetKeyInDict();
			if (_dict_.ContainsKey(keyInDict))
			{
				UnityEngine.Debug.LogWarning("在名为new_realm_tournament的GDS文件中已经存在: " + keyInDict);
				return;
			}

			_dict_.Add(keyInDict , obj);
		}

		public static new_realm_tournament GetInstance(System.Int32 tournament_type, System.Int32 start_rank)
		{
		    if (!_isInited_)
		    {
		        return null; 
            }

			string instanceKeyInDict = tournament_type.ToString() + "^" + start_rank.ToString();

			if (_externalDataSource_ != null)
			{
				return _externalDataSource_(typeof(new_realm_tournament), instanceKeyInDict) as new_realm_tournament;
			}

			new_realm_tournament requestedInstance = null;
			if (!_dict_.TryGetValue(instanceKeyInDict, out requestedInstance))
			{
				// A missing pair throws; only the uninitialized case returns null.
				throw new System.Exception("在名为new_realm_tournament的GDS文件中没有发现key : " + instanceKeyInDict);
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
				foreach (KeyValuePair<string, new_realm_tournament> kv in _dict_)
				{
					keyList.Add(kv.Key);
					objList.Add(kv.Value);
				}
				externalDumper(typeof(new_realm_tournament), keyList, objList);
			}

			// Cleared after the dump, so the dumper sees every row.
			_dict_.Clear();
		}

		public static int GetCount()
		{
			return _dict_.Count;
		}
	}

    
}

/*
 * Keeps a static, shared table of new_player_areas rows built from string arrays and keyed by the
 * decimal text of new_player_areas_id. Initialize fills it once; GetInstance, HasInstance, Find
 * and GetCount read it, and AddInstance can add rows at any time. TransitionToExternalMode points
 * GetInstance at a caller-supplied hook, optionally hands the rows to a dumper, then empties the
 * table. After that, Find throws and HasInstance and GetCount see no rows.
 */
using System;
using System.Collections.Generic;

namespace GDSKit
{
    sealed public class new_player_areas 
	{
	public System.Int32 new_player_areas_id;
	public System.Int32 camp_type;
	public System.Int32 startx;
	public System.Int32 starty;
	public System.Int32 endx;
	public System.Int32 endy;
	public System.Int32 index;

	private static System.Func<Type,string,object> _externalDataSource_;

	public delegate bool new_player_areasFilter(new_player_areas obj);

	/// <summary>
	/// Keys come from GetKeyInDict, so new_player_areas_id 1005 is stored under "1005".
	/// </summary>
	private static Dictionary<string, new_player_areas> _dict_ = new Dictionary<string, new_player_areas>();


		/// <summary>
		/// Not reset by TransitionToExternalMode, so calling Initialize again afterwards loads
		/// nothing.
		/// </summary>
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
	            // Dictionary.Add throws on a repeated id, which stops the loop with _isInited_
	            // still false and the earlier rows kept.
	            _dict_.Add(keyInDict, instance);
	        }
	        _isInited_ = true;
	    }
	
	    private static new_player_areas CreateInstance(string[] objArr)
	    {
	        var instance = new new_player_areas();
			// Cells are read by position 0 to 6, so each row needs at least seven of them.
			instance.new_player_areas_id = CSVParser.GetAsInt(objArr[0]);
			instance.camp_type = CSVParser.GetAsInt(objArr[1]);
			instance.startx = CSVParser.GetAsInt(objArr[2]);
			instance.starty = CSVParser.GetAsInt(objArr[3]);
			instance.endx = CSVParser.GetAsInt(objArr[4]);
			instance.endy = CSVParser.GetAsInt(objArr[5]);
			instance.index = CSVParser.GetAsInt(objArr[6]);
			
			return instance;
	    }
		
		private string GetKeyInDict()
		{
			string keyInDict = new_player_areas_id.ToString();
			return keyInDict;
		}

		public static List<new_player_areas> Find(new_player_areasFilter filter)
		{
			if (_externalDataSource_ != null)
			{
			    throw new System.NotImplementedException();
			}

			var filteredOne = new List<new_player_areas>();
			foreach (System.Collections.Generic.KeyValuePair<string, new_player_areas> te in _dict_)
			{
                if (filter(te.Value))
				{
				    filteredOne.Add(te.Value);
				}
			}

			return filteredOne;
        }

		public static bool HasInstance(System.Int32 new_player_areas_id)
		{
			string keyInDict = new_player_areas_id.ToString();
			return _dict_.ContainsKey(keyInDict);
		}
		
		public static void AddInstance(new_player_areas obj)
		{
			
			string keyInDict = obj.GetKeyInDict();
			// The first object stored under a key wins; a later duplicate is only logged and
			// dropped.
			if (_dict_.ContainsKey(keyInDict))
			{
				UnityEngine.Debug.LogWarning("在名为new_player_areas的GDS文件中已经存在: " + keyInDict);
				return;
			}

			_dict_.Add(keyInDict , obj);
		}

		public static new_player_areas GetInstance(System.Int32 new_player_areas_id)
		{
		    // Checked before the hook, so this returns null before Initialize even if AddInstance
		    // already stored the row.
		    if (!_isInited_)
		    {
		        return null; 
            }

			string instanceKeyInDict = new_player_areas_id.ToString();

			if (_externalDataSource_ != null)
			{
				return _externalDataSource_(typeof(new_player_areas), instanceKeyInDict) as new_player_areas;
			}

			new_player_areas requestedInstance = null;
			if (!_dict_.TryGetValue(instanceKeyInDict, out requestedInstance))
			{
				// Unlike the uninitialized case, a missing key throws, so callers unsure of a key
				// should ask HasInstance first.
				throw new System.Exception("在名为new_player_areas的GDS文件中没有发现key : " + instanceKeyInDict);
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
				foreach (KeyValuePair<string, new_player_areas> kv in _dict_)
				{
					keyList.Add(kv.Key);
					objList.Add(kv.Value);
				}
				externalDumper(typeof(new_player_areas), keyList, objList);
			}

			// Cleared whether or not doDump is set, so rows not dumped here are gone.
			_dict_.Clear();
		}

		public static int GetCount()
		{
			return _dict_.Count;
		}
	}

    
}

/*
 * Keeps a static, shared table of notification rows keyed by the decimal text of noti_id, with two
 * interned string columns. Initialize loads the rows once, and AddInstance adds more while keeping
 * the first object per key. GetInstance, HasInstance, Find and GetCount read the table.
 * TransitionToExternalMode stores a lookup hook, optionally dumps the rows and clears the table,
 * after which only GetInstance still returns rows, through the hook.
 */
using System;
using System.Collections.Generic;

namespace GDSKit
{
    sealed public class notification 
	{
	public System.Int32 noti_id;
	public System.String noti_name;
	public System.Int32 noti_lnpn;
	public System.Int32 noti_type;
	public System.String noti_sfx;

	private static System.Func<Type,string,object> _externalDataSource_;

	public delegate bool notificationFilter(notification obj);

	/// <summary>
	/// noti_id 42 is stored and looked up as "42".
	/// </summary>
	private static Dictionary<string, notification> _dict_ = new Dictionary<string, notification>();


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
	            _dict_.Add(keyInDict, instance);
	        }
	        // Set only after every row is added, so a throw inside the loop leaves it false.
	        _isInited_ = true;
	    }
	
	    private static notification CreateInstance(string[] objArr)
	    {
	        var instance = new notification();
			// Five cells are read by position 0 to 4.
			instance.noti_id = CSVParser.GetAsInt(objArr[0]);
			instance.noti_name = string.Intern(CSVParser.GetAsString(objArr[1]));
			instance.noti_lnpn = CSVParser.GetAsInt(objArr[2]);
			instance.noti_type = CSVParser.GetAsInt(objArr[3]);
			instance.noti_sfx = string.Intern(CSVParser.GetAsString(objArr[4]));
			
			return instance;
	    }
		
		private string GetKeyInDict()
		{
			string keyInDict = noti_id.ToString();
			return keyInDict;
		}

		public static List<notification> Find(notificationFilter filter)
		{
			if (_externalDataSource_ != null)
			{
			    throw new System.NotImplementedException();
			}

			var filteredOne = new List<notification>();
			foreach (System.Collections.Generic.KeyValuePair<string, notification> te in _dict_)
			{
                // Rows come out in the dictionary's enumeration order, not sorted by noti_id.
                if (filter(te.Value))
				{
				    filteredOne.Add(te.Value);
				}
			}

			return filteredOne;
        }

		public static bool HasInstance(System.Int32 noti_id)
		{
			string keyInDict = noti_id.ToString();
			return _dict_.ContainsKey(keyInDict);
		}
		
		public static void AddInstance(notification obj)
		{
			
			string keyInDict = obj.GetKeyInDict();
			if (_dict_.ContainsKey(keyInDict))
			{
				// The existing object is kept; the new one is dropped after this warning.
				UnityEngine.Debug.LogWarning("在名为notification的GDS文件中已经存在: " + keyInDict);
				return;
			}

			_dict_.Add(keyInDict , obj);
		}

		public static notification GetInstance(System.Int32 noti_id)
		{
		    if (!_isInited_)
		    {
		        return null; 
            }

			string instanceKeyInDict = noti_id.ToString();

			if (_externalDataSource_ != null)
			{
				// The key text is passed unchanged, so the hook must accept the same "42" form.
				return _externalDataSource_(typeof(notification), instanceKeyInDict) as notification;
			}

			notification requestedInstance = null;
			if (!_dict_.TryGetValue(instanceKeyInDict, out requestedInstance))
			{
				throw new System.Exception("在名为notification的GDS文件中没有发现key : " + instanceKeyInDict);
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
				foreach (KeyValuePair<string, notification> kv in _dict_)
				{
					keyList.Add(kv.Key);
					objList.Add(kv.Value);
				}
				// The type argument identifies this table to the dumper alongside the two lists.
				externalDumper(typeof(notification), keyList, objList);
			}

			// After this, GetCount returns 0 and HasInstance returns false for every id.
			_dict_.Clear();
		}

		public static int GetCount()
		{
			return _dict_.Count;
		}
	}

    
}

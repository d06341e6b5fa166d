/*
 * Keeps a static, shared table of payment_ui rows keyed by the internal_id string. Each row holds
 * one composed_style_param_orig parsed from a single cell. Initialize loads rows once, and
 * AddInstance adds more while keeping the first object per key. GetInstance, HasInstance, Find and
 * GetCount read the table. TransitionToExternalMode installs a lookup hook, optionally dumps the
 * rows and clears the table.
 */
using System;
using System.Collections.Generic;

namespace GDSKit
{
    sealed public class payment_ui 
	{
	/// <summary>
	/// Style fields of one row, read by position from cell 1.
	/// </summary>
	public class composed_style_param_orig
	{
			public System.Int32 is_hot;
			public System.String icon;
			public System.String bg;
	}

	public System.String internal_id;
	public composed_style_param_orig style_param_orig;

	private static System.Func<Type,string,object> _externalDataSource_;

	public delegate bool payment_uiFilter(payment_ui obj);

	private static Dictionary<string, payment_ui> _dict_ = new Dictionary<string, payment_ui>();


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
	            // A repeated internal_id makes Add throw and stops the load.
	            _dict_.Add(keyInDict, instance);
	        }
	        _isInited_ = true;
	    }
	
	    private static payment_ui CreateInstance(string[] objArr)
	    {
	        var instance = new payment_ui();
			instance.internal_id = string.Intern(CSVParser.GetAsString(objArr[0]));
			// Cell 1 is read as one struct split into fields: is_hot at 0, icon at 1, bg at 2.
			var style_param_orig_1 = CSVParser.GetAsStructData(objArr[1]);
			// A new object per row, so rows never share style data.
			instance.style_param_orig = new composed_style_param_orig();
				instance.style_param_orig.is_hot = CSVParser.GetAsInt(style_param_orig_1[0]);
				instance.style_param_orig.icon = string.Intern(CSVParser.GetAsString(style_param_orig_1[1]));
				instance.style_param_orig.bg = string.Intern(CSVParser.GetAsString(style_param_orig_1[2]));
			
			return instance;
	    }
		
		private string GetKeyInDict()
		{
			string keyInDict = internal_id.ToString();
			return keyInDict;
		}

		public static List<payment_ui> Find(payment_uiFilter filter)
		{
			if (_externalDataSource_ != null)
			{
			    // With the table cleared for external mode there is nothing local to filter, so
			    // this throws.
			    throw new System.NotImplementedException();
			}

			var filteredOne = new List<payment_ui>();
			foreach (System.Collections.Generic.KeyValuePair<string, payment_ui> te in _dict_)
			{
                if (filter(te.Value))
				{
				    filteredOne.Add(te.Value);
				}
			}

			return filteredOne;
        }

		public static bool HasInstance(System.String internal_id)
		{
			// A null internal_id throws NullReferenceException here.
			string keyInDict = internal_id.ToString();
			return _dict_.ContainsKey(keyInDict);
		}
		
		public static void AddInstance(payment_ui obj)
		{
			
			string keyInDict = obj.GetKeyInDict();
			if (_dict_.ContainsKey(keyInDict))
			{
				UnityEngine.Debug.LogWarning("在名为payment_ui的GDS文件中已经存在: " + keyInDict);
				return;
			}

			_dict_.Add(keyInDict , obj);
		}

		public static payment_ui GetInstance(System.String internal_id)
		{
		    if (!_isInited_)
		    {
		        // Returned before Initialize even if AddInstance already stored the row.
		        return null; 
            }

			string instanceKeyInDict = internal_id.ToString();

			if (_externalDataSource_ != null)
			{
				// Any hook result that is not a payment_ui comes back as null.
				return _externalDataSource_(typeof(payment_ui), instanceKeyInDict) as payment_ui;
			}

			payment_ui requestedInstance = null;
			if (!_dict_.TryGetValue(instanceKeyInDict, out requestedInstance))
			{
				// After Initialize, an unknown internal_id throws rather than returning null.
				throw new System.Exception("在名为payment_ui的GDS文件中没有发现key : " + instanceKeyInDict);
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
				foreach (KeyValuePair<string, payment_ui> kv in _dict_)
				{
					keyList.Add(kv.Key);
					objList.Add(kv.Value);
				}
				externalDumper(typeof(payment_ui), keyList, objList);
			}

			// Emptied whether or not doDump is set.
			_dict_.Clear();
		}

		public static int GetCount()
		{
			return _dict_.Count;
		}
	}

    
}

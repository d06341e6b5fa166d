/*
 * Keeps a static, shared table of payment rows keyed by the internal_id string. CreateInstance
 * reads fifteen cells by position, interning each string value and expanding cell 3 into the
 * channels list. Initialize loads rows once, and AddInstance adds more while keeping the first
 * object per key. GetInstance, HasInstance, Find and GetCount read the table until
 * TransitionToExternalMode hands lookups to a hook and clears it.
 */
using System;
using System.Collections.Generic;

namespace GDSKit
{
    sealed public class payment 
	{
	public System.String internal_id;
	public System.Int32 payment_type;
	public System.Int32 channels_type;
	/// <summary>
	/// Created with each instance, so CreateInstance appends into an empty list and never leaves it
	/// null, even when cell 3 yields no entries.
	/// </summary>
	public List<System.String> channels = new List<System.String>();
	public System.Int32 price_rmb;
	public System.Int32 gold;
	public System.Int32 extra_gold;
	public System.Int32 firstbuy_extra_gold;
	public System.String google_play_store_id;
	public System.String apple_store_id;
	public System.String jswc_apple_store_id;
	public System.String ssdg_apple_store_id;
	public System.String wyzz_apple_store_id;
	public System.String alliance_gift_name;
	public System.Int32 alliance_gift_quantity;

	private static System.Func<Type,string,object> _externalDataSource_;

	public delegate bool paymentFilter(payment obj);

	/// <summary>
	/// internal_id is used unchanged as the key and compared case-sensitively.
	/// </summary>
	private static Dictionary<string, payment> _dict_ = new Dictionary<string, payment>();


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
	            // A repeated internal_id makes Add throw, stopping the load with _isInited_ still
	            // false.
	            _dict_.Add(keyInDict, instance);
	        }
	        _isInited_ = true;
	    }
	
	    private static payment CreateInstance(string[] objArr)
	    {
	        var instance = new payment();
			instance.internal_id = string.Intern(CSVParser.GetAsString(objArr[0]));
			instance.payment_type = CSVParser.GetAsInt(objArr[1]);
			instance.channels_type = CSVParser.GetAsInt(objArr[2]);
			// Cell 3 is a list of channel strings; each is interned and appended in cell order.
			var channels_1 = CSVParser.GetAsMetaArray(objArr[3]);
			for (var i = 0; i < channels_1.Length ; i++)
			{
                instance.channels.Add(string.Intern(CSVParser.GetAsString(channels_1[i])));
			}
			// Cells 4 to 14 follow in fixed order, so a row needs at least fifteen cells.
			instance.price_rmb = CSVParser.GetAsInt(objArr[4]);
			instance.gold = CSVParser.GetAsInt(objArr[5]);
			instance.extra_gold = CSVParser.GetAsInt(objArr[6]);
			instance.firstbuy_extra_gold = CSVParser.GetAsInt(objArr[7]);
			// Cells 8 to 13 are all strings and are interned, so equal values across rows share
			// one instance.
			instance.google_play_store_id = string.Intern(CSVParser.GetAsString(objArr[8]));
			instance.apple_store_id = string.Intern(CSVParser.GetAsString(objArr[9]));
			instance.jswc_apple_store_id = string.Intern(CSVParser.GetAsString(objArr[10]));
			instance.ssdg_apple_store_id = string.Intern(CSVParser.GetAsString(objArr[11]));
			instance.wyzz_apple_store_id = string.Intern(CSVParser.GetAsString(objArr[12]));
			instance.alliance_gift_name = string.Intern(CSVParser.GetAsString(objArr[13]));
			instance.alliance_gift_quantity = CSVParser.GetAsInt(objArr[14]);
			
			return instance;
	    }
		
		private string GetKeyInDict()
		{
			string keyInDict = internal_id.ToString();
			return keyInDict;
		}

		public static List<payment> Find(paymentFilter filter)
		{
			if (_externalDataSource_ != null)
			{
			    throw new System.NotImplementedException();
			}

			var filteredOne = new List<payment>();
			foreach (System.Collections.Generic.KeyValuePair<string, payment> te in _dict_)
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
			string keyInDict = internal_id.ToString();
			// A null internal_id throws NullReferenceException here.
			return _dict_.ContainsKey(keyInDict);
		}
		
		public static void AddInstance(payment obj)
		{
			
			string keyInDict = obj.GetKeyInDict();
			if (_dict_.ContainsKey(keyInDict))
			{
				// The first payment stored under an id is kept; this one is dropped.
				UnityEngine.Debug.LogWarning("在名为payment的GDS文件中已经存在: " + keyInDict);
				return;
			}

			_dict_.Add(keyInDict , obj);
		}

		public static payment GetInstance(System.String internal_id)
		{
		    if (!_isInited_)
		    {
		        return null; 
            }

			string instanceKeyInDict = internal_id.ToString();

			if (_externalDataSource_ != null)
			{
				// The hook receives internal_id unchanged as the key.
				return _externalDataSource_(typeof(payment), instanceKeyInDict) as payment;
			}

			payment requestedInstance = null;
			if (!_dict_.TryGetValue(instanceKeyInDict, out requestedInstance))
			{
				// Reached only with no hook, after Initialize, for an unknown id.
				throw new System.Exception("在名为payment的GDS文件中没有发现key : " + instanceKeyInDict);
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
				foreach (KeyValuePair<string, payment> kv in _dict_)
				{
					keyList.Add(kv.Key);
					objList.Add(kv.Value);
				}
				// The lists are built from the table before it is cleared, in the same order, so
				// index i pairs a key with its row.
				externalDumper(typeof(payment), keyList, objList);
			}

			_dict_.Clear();
		}

		public static int GetCount()
		{
			return _dict_.Count;
		}
	}

    
}

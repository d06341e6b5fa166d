/*
 * Keeps a table of refresh_counts and refresh_price pairs from two-cell rows, stored in a static
 * dictionary under refresh_counts as text. GetInstance looks up a price row by count once
 * Initialize has run, or through an external hook after TransitionToExternalMode.
 */
namespace GDSKit 
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	
	
	public sealed class mystery_shop_refresh 
	{
		
		public int refresh_counts;
		
		public int refresh_price;
		public delegate bool mystery_shop_refreshFilter (mystery_shop_refresh obj);

		private static Func<Type,string,object> _externalDataSource_ = null;

		private static Dictionary< string, mystery_shop_refresh> _dict_ = new Dictionary<string, mystery_shop_refresh>();

		private static bool _isInited_ = false;	

		public static void Initialize(List<string[]> data)
		{	
			if(_isInited_)
			{
				return ; 
			}

			foreach(string[] objArr in data) 
			{
				var instance = CreateInstance(objArr);
				var key = instance.GetKeyInDict();

				_dict_.Add(key, instance);
			}

			_isInited_ = true;

		}

		private static mystery_shop_refresh CreateInstance(string[] objArr)
		{
			// Both cells are read with GetAsInt. Cell 0 is also the key, so two rows with the same
			// count make Initialize throw.
			return new mystery_shop_refresh {
				refresh_counts = CSVParser.GetAsInt(objArr[0]),
				refresh_price = CSVParser.GetAsInt(objArr[1]),
			};
		}

		private string GetKeyInDict()
		{
			// refresh_counts 3 gives key "3", matching what HasInstance(3) and GetInstance(3) look
			// for.
			return refresh_counts.ToString();
		}

		public static List<mystery_shop_refresh> Find(mystery_shop_refreshFilter filter)
		{
			if(_externalDataSource_ != null)
			{
				throw new System.NotImplementedException();
			}


			var result = new List<mystery_shop_refresh>();

			foreach(var pair in _dict_) 
			{
				if( filter(pair.Value) )
				{
					result.Add( pair.Value );
				}
			}

			return result;
		}


		public static bool HasInstance(int refresh_counts)
		{
			string _key_ = refresh_counts.ToString();

			return _dict_.ContainsKey(_key_);
		}
			
	
		public static void AddInstance (mystery_shop_refresh obj)
		{
			string _key_ = obj.GetKeyInDict();

			if( _dict_.ContainsKey(_key_) )
			{
				Debug.LogWarning("在名为mystery_shop_refresh的GDS文件中已经存在: " + _key_);
				return;
			}

			_dict_.Add(_key_, obj);
		}

		public static mystery_shop_refresh GetInstance(int refresh_counts)
		{

			// Before Initialize this returns null. Afterwards, a count with no row throws rather
			// than returning null, and HasInstance(count) tests for that case without throwing.
			if(!_isInited_)
			{
				return null;
			}

			string _key_ = refresh_counts.ToString();

            if (_externalDataSource_ != null)
            {
				Type t = typeof(mystery_shop_refresh);
                return _externalDataSource_(t, _key_) as mystery_shop_refresh;
            }

			mystery_shop_refresh obj = null;
			if( !_dict_.TryGetValue(_key_, out obj) )
			{
				throw new System.Exception("在名为mystery_shop_refresh的GDS文件中没有发现key : " + _key_);
			}

			return obj;
		}

		public static void TransitionToExternalMode(Func<Type,string,object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
		{
			// _isInited_ stays as it was. The cleared rows are not restored if a later call passes
			// a null hook.
			_externalDataSource_ = externalHook ;

			if(doDump)
			{
				List<string> keys = new List<string>();
				List<object> values = new List<object>();

				foreach(var pair in _dict_) 
				{
					keys.Add(pair.Key);
					values.Add(pair.Value);
				}

			 	externalDumper( typeof(mystery_shop_refresh),  keys, values);
			}

			_dict_.Clear(); // 进入外部模式后，清空数据
					
		}

		public static int GetCount()
		{
			return _dict_.Count;
		}
	}

}

/*
 * Holds mystery_shop rows keyed by ware_id as text in a static dictionary. Each row carries a
 * nested composed_ware_content parsed from a single cell. Initialize fills the dictionary once,
 * GetInstance and HasInstance look up by int id, Find filters, and AddInstance appends.
 * TransitionToExternalMode hands lookups to an external hook and empties local storage.
 */
namespace GDSKit 
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	
	
	public sealed class mystery_shop 
	{
		
		public int ware_id;
		

		/// <summary>
		/// Set for every row loaded through CreateInstance.
		/// </summary>
		public composed_ware_content ware_content;
		
		public class composed_ware_content 
		{
			
			public int ware_type;
			
			public string ware_name;
			
			public int ware_quantity;
			
			public int ware_weight;
		}
		
		public int coin_price_type;
		
		public int coin_price;
		
		public int off_price;
		public delegate bool mystery_shopFilter (mystery_shop obj);

		private static Func<Type,string,object> _externalDataSource_ = null;

		private static Dictionary< string, mystery_shop> _dict_ = new Dictionary<string, mystery_shop>();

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

		private static mystery_shop CreateInstance(string[] objArr)
		{
			// Only ware_id is set in the initializer. The nested value and the price cells 2 to 4
			// are filled in order after it.
			var r_mystery_shop = new mystery_shop {
				ware_id = CSVParser.GetAsInt(objArr[0]),
			};

			// Cell 1 must split into at least four parts, assigned to type, name, quantity and
			// weight. Fewer parts raise IndexOutOfRangeException.
			string[] tmp_ware_content = CSVParser.GetAsStructData(objArr[1]);
			r_mystery_shop.ware_content = new composed_ware_content {
				ware_type = CSVParser.GetAsInt(tmp_ware_content[0]),
				ware_name = string.Intern(CSVParser.GetAsString(tmp_ware_content[1])),
				ware_quantity = CSVParser.GetAsInt(tmp_ware_content[2]),
				ware_weight = CSVParser.GetAsInt(tmp_ware_content[3]),
			};
			r_mystery_shop.coin_price_type = CSVParser.GetAsInt(objArr[2]);
			r_mystery_shop.coin_price = CSVParser.GetAsInt(objArr[3]);
			r_mystery_shop.off_price = CSVParser.GetAsInt(objArr[4]);
			
			return r_mystery_shop;
		}

		private string GetKeyInDict()
		{
			// ware_id 42 becomes key "42". HasInstance(42) and GetInstance(42) build the same
			// text, so int lookups match stored keys.
			return ware_id.ToString();
		}

		public static List<mystery_shop> Find(mystery_shopFilter filter)
		{
			if(_externalDataSource_ != null)
			{
				throw new System.NotImplementedException();
			}


			var result = new List<mystery_shop>();

			foreach(var pair in _dict_) 
			{
				if( filter(pair.Value) )
				{
					result.Add( pair.Value );
				}
			}

			return result;
		}


		public static bool HasInstance(int ware_id)
		{
			string _key_ = ware_id.ToString();

			return _dict_.ContainsKey(_key_);
		}
			
	
		public static void AddInstance (mystery_shop obj)
		{
			string _key_ = obj.GetKeyInDict();

			// An existing ware_id logs a warning and keeps the old row.
			if( _dict_.ContainsKey(_key_) )
			{
				Debug.LogWarning("在名为mystery_shop的GDS文件中已经存在: " + _key_);
				return;
			}

			_dict_.Add(_key_, obj);
		}

		public static mystery_shop GetInstance(int ware_id)
		{

			if(!_isInited_)
			{
				return null;
			}

			string _key_ = ware_id.ToString();

            if (_externalDataSource_ != null)
            {
				Type t = typeof(mystery_shop);
                return _externalDataSource_(t, _key_) as mystery_shop;
            }

			mystery_shop obj = null;
			if( !_dict_.TryGetValue(_key_, out obj) )
			{
				throw new System.Exception("在名为mystery_shop的GDS文件中没有发现key : " + _key_);
			}

			return obj;
		}

		public static void TransitionToExternalMode(Func<Type,string,object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
		{
			_externalDataSource_ = externalHook ;

			if(doDump)
			{
				// The dumped lists are built before the dictionary is cleared. The dumper receives
				// references to the same row objects, not copies.
				List<string> keys = new List<string>();
				List<object> values = new List<object>();

				foreach(var pair in _dict_) 
				{
					keys.Add(pair.Key);
					values.Add(pair.Value);
				}

			 	externalDumper( typeof(mystery_shop),  keys, values);
			}

			_dict_.Clear(); // 进入外部模式后，清空数据
					
		}

		public static int GetCount()
		{
			return _dict_.Count;
		}
	}

}

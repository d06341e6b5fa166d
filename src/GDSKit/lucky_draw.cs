/*
 * Loads lucky_draw rows into a static dictionary keyed by the luckydraw_type string and serves
 * lookups from it. CreateInstance builds each row from twelve cells, three of which hold nested
 * values parsed into the composed_* classes. Initialize must run once before GetInstance returns
 * anything but null, while AddInstance can add rows at any time. After TransitionToExternalMode,
 * GetInstance asks the supplied hook instead, Find throws, and the dictionary is emptied.
 */
namespace GDSKit 
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	
	
	public sealed class lucky_draw 
	{
		
		public string luckydraw_type;
		
		public int second_time_luckydraw_id;
		
		public int ten_time_luckydraw_id;
		
		public int luckydraw_id;
		
		public int need_condition;
		
		public int free_time_day;
		
		public int free_countdown;
		

		/// <summary>
		/// Built from cell 7, whose three parts are assigned to type, name and quantity in that
		/// order.
		/// </summary>
		public composed_luckydraw_consume luckydraw_consume;
		
		public class composed_luckydraw_consume 
		{
			
			public int consume_type;
			
			public string consume_name;
			
			public int consume_quantity;
		}

		public composed_luckydraw_buy_itme luckydraw_buy_itme;
		
		public class composed_luckydraw_buy_itme 
		{
			
			public int itme_type;
			
			public string itme_name;
			
			public int itme_quantity;
		}
		
		public int draw_time;
		
		public int special_luckydraw_id;
		

		public composed_general_show[] general_show;
		
		public class composed_general_show 
		{
			
			public string show_general_name;
		}
		public delegate bool lucky_drawFilter (lucky_draw obj);

		private static Func<Type,string,object> _externalDataSource_ = null;

		private static Dictionary< string, lucky_draw> _dict_ = new Dictionary<string, lucky_draw>();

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

				// Throws ArgumentException when two rows share a luckydraw_type. Rows already
				// added stay, and _isInited_ remains false.
				_dict_.Add(key, instance);
			}

			_isInited_ = true;

		}

		private static lucky_draw CreateInstance(string[] objArr)
		{
			var r_lucky_draw = new lucky_draw {
				luckydraw_type = string.Intern(CSVParser.GetAsString(objArr[0])),
				second_time_luckydraw_id = CSVParser.GetAsInt(objArr[1]),
				ten_time_luckydraw_id = CSVParser.GetAsInt(objArr[2]),
				luckydraw_id = CSVParser.GetAsInt(objArr[3]),
				need_condition = CSVParser.GetAsInt(objArr[4]),
				free_time_day = CSVParser.GetAsInt(objArr[5]),
				free_countdown = CSVParser.GetAsInt(objArr[6]),
			};

			// Indices 0 to 2 are read, so GetAsStructData must yield at least three parts. Fewer
			// parts raise IndexOutOfRangeException.
			string[] tmp_luckydraw_consume = CSVParser.GetAsStructData(objArr[7]);
			r_lucky_draw.luckydraw_consume = new composed_luckydraw_consume {
				consume_type = CSVParser.GetAsInt(tmp_luckydraw_consume[0]),
				consume_name = string.Intern(CSVParser.GetAsString(tmp_luckydraw_consume[1])),
				consume_quantity = CSVParser.GetAsInt(tmp_luckydraw_consume[2]),
			};
			string[] tmp_luckydraw_buy_itme = CSVParser.GetAsStructData(objArr[8]);
			r_lucky_draw.luckydraw_buy_itme = new composed_luckydraw_buy_itme {
				itme_type = CSVParser.GetAsInt(tmp_luckydraw_buy_itme[0]),
				itme_name = string.Intern(CSVParser.GetAsString(tmp_luckydraw_buy_itme[1])),
				itme_quantity = CSVParser.GetAsInt(tmp_luckydraw_buy_itme[2]),
			};
			r_lucky_draw.draw_time = CSVParser.GetAsInt(objArr[9]);
			r_lucky_draw.special_luckydraw_id = CSVParser.GetAsInt(objArr[10]);
			// Cell 11 is a list. Each element is split again by GetAsMetaArray and only its first
			// part is kept. If GetAsStructArray returns no elements, general_show is a zero-length
			// array rather than null.
			string[] tmp_general_show = CSVParser.GetAsStructArray(objArr[11]);
			r_lucky_draw.general_show = new composed_general_show[tmp_general_show.Length];

			for(int i = 0; i < tmp_general_show.Length; ++i)
			{
				var entry = new composed_general_show{};
				var meta = CSVParser.GetAsMetaArray(tmp_general_show[i]);
				entry.show_general_name = string.Intern(CSVParser.GetAsString(meta[0]));
			  	r_lucky_draw.general_show[i] = entry;
			}
			
			return r_lucky_draw;
		}

		private string GetKeyInDict()
		{
			// luckydraw_type is already a string, so ToString returns the same string. A null
			// luckydraw_type throws NullReferenceException here, and therefore in Initialize.
			return luckydraw_type.ToString();
		}

		public static List<lucky_draw> Find(lucky_drawFilter filter)
		{
			if(_externalDataSource_ != null)
			{
				throw new System.NotImplementedException();
			}


			var result = new List<lucky_draw>();

			foreach(var pair in _dict_) 
			{
				// The filter runs on every row, in dictionary enumeration order, which is not
				// guaranteed to match input order. A null filter throws only when at least one row
				// exists.
				if( filter(pair.Value) )
				{
					result.Add( pair.Value );
				}
			}

			return result;
		}


		public static bool HasInstance(string luckydraw_type)
		{
			string _key_ = luckydraw_type.ToString();

			return _dict_.ContainsKey(_key_);
		}
			
	
		public static void AddInstance (lucky_draw obj)
		{
			string _key_ = obj.GetKeyInDict();

			// A duplicate is logged and dropped, so the first object for a key wins. There is no
			// init check here, so a row added before Initialize makes a later Initialize throw on
			// the same key.
			if( _dict_.ContainsKey(_key_) )
			{
				Debug.LogWarning("在名为lucky_draw的GDS文件中已经存在: " + _key_);
				return;
			}

			_dict_.Add(_key_, obj);
		}

		public static lucky_draw GetInstance(string luckydraw_type)
		{

			// Returns null instead of throwing until Initialize has run, even if AddInstance
			// already filled the dictionary.
			if(!_isInited_)
			{
				return null;
			}

			string _key_ = luckydraw_type.ToString();

            if (_externalDataSource_ != null)
            {
				Type t = typeof(lucky_draw);
                return _externalDataSource_(t, _key_) as lucky_draw;
            }

			lucky_draw obj = null;
			if( !_dict_.TryGetValue(_key_, out obj) )
			{
				throw new System.Exception("在名为lucky_draw的GDS文件中没有发现key : " + _key_);
			}

			return obj;
		}

		public static void TransitionToExternalMode(Func<Type,string,object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
		{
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

			 	externalDumper( typeof(lucky_draw),  keys, values);
			}

			_dict_.Clear(); // 进入外部模式后，清空数据
					
		}

		public static int GetCount()
		{
			return _dict_.Count;
		}
	}

}

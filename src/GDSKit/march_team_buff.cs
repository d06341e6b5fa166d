/*
 * Keeps march_team_buff rows, each built from eight cells, in a static dictionary keyed by
 * march_team_buff_id, and answers lookups by that id. Initialize loads rows once. GetInstance,
 * HasInstance and Find read them, and AddInstance appends without replacing.
 * TransitionToExternalMode can first pass the local rows to a dumper, then switches GetInstance to
 * an external hook and drops those rows.
 */
namespace GDSKit 
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	
	
	public sealed class march_team_buff 
	{
		
		public string march_team_buff_id;
		
		public string march_team_buff_condition;
		
		public int march_team_buff_condition_target;
		
		public string march_team_buff_condition_attr;
		
		public string march_team_buff_effect;
		
		public int march_team_buff_effect_target;
		
		public string march_team_buff_effect_attr;
		
		public float march_team_buff_value;
		public delegate bool march_team_buffFilter (march_team_buff obj);

		private static Func<Type,string,object> _externalDataSource_ = null;

		private static Dictionary< string, march_team_buff> _dict_ = new Dictionary<string, march_team_buff>();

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

		private static march_team_buff CreateInstance(string[] objArr)
		{
			// Cells are read strictly by position 0 to 7, so a row with fewer than eight cells
			// throws IndexOutOfRangeException. Every string field is interned.
			return new march_team_buff {
				march_team_buff_id = string.Intern(CSVParser.GetAsString(objArr[0])),
				march_team_buff_condition = string.Intern(CSVParser.GetAsString(objArr[1])),
				march_team_buff_condition_target = CSVParser.GetAsInt(objArr[2]),
				march_team_buff_condition_attr = string.Intern(CSVParser.GetAsString(objArr[3])),
				march_team_buff_effect = string.Intern(CSVParser.GetAsString(objArr[4])),
				march_team_buff_effect_target = CSVParser.GetAsInt(objArr[5]),
				march_team_buff_effect_attr = string.Intern(CSVParser.GetAsString(objArr[6])),
				march_team_buff_value = CSVParser.GetAsFloat(objArr[7]),
			};
		}

		private string GetKeyInDict()
		{
			return march_team_buff_id.ToString();
		}

		public static List<march_team_buff> Find(march_team_buffFilter filter)
		{
			if(_externalDataSource_ != null)
			{
				throw new System.NotImplementedException();
			}


			var result = new List<march_team_buff>();

			foreach(var pair in _dict_) 
			{
				if( filter(pair.Value) )
				{
					result.Add( pair.Value );
				}
			}

			return result;
		}


		public static bool HasInstance(string march_team_buff_id)
		{
			// Calling ToString on a null id throws NullReferenceException rather than returning
			// false.
			string _key_ = march_team_buff_id.ToString();

			return _dict_.ContainsKey(_key_);
		}
			
	
		public static void AddInstance (march_team_buff obj)
		{
			string _key_ = obj.GetKeyInDict();

			if( _dict_.ContainsKey(_key_) )
			{
				Debug.LogWarning("在名为march_team_buff的GDS文件中已经存在: " + _key_);
				return;
			}

			_dict_.Add(_key_, obj);
		}

		public static march_team_buff GetInstance(string march_team_buff_id)
		{

			if(!_isInited_)
			{
				return null;
			}

			string _key_ = march_team_buff_id.ToString();

            // The hook's result is cast with as, so a wrong type and a null from the hook both
            // come back as null. The local path throws on a miss instead.
            if (_externalDataSource_ != null)
            {
				Type t = typeof(march_team_buff);
                return _externalDataSource_(t, _key_) as march_team_buff;
            }

			march_team_buff obj = null;
			if( !_dict_.TryGetValue(_key_, out obj) )
			{
				throw new System.Exception("在名为march_team_buff的GDS文件中没有发现key : " + _key_);
			}

			return obj;
		}

		public static void TransitionToExternalMode(Func<Type,string,object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
		{
			// The hook is stored before the dump and the clear. If doDump is true and
			// externalDumper is null, the call throws after switching modes but before clearing.
			_externalDataSource_ = externalHook ;

			if(doDump)
			{
				List<string> keys = new List<string>();
				List<object> values = new List<object>();

				// keys and values are filled in the same loop, so keys[i] is always the key of
				// values[i].
				foreach(var pair in _dict_) 
				{
					keys.Add(pair.Key);
					values.Add(pair.Value);
				}

			 	externalDumper( typeof(march_team_buff),  keys, values);
			}

			_dict_.Clear(); // 进入外部模式后，清空数据
					
		}

		public static int GetCount()
		{
			return _dict_.Count;
		}
	}

}

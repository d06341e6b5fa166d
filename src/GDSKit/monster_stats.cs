/*
 * Stores monster_stats rows of fifteen cells each in a static dictionary keyed by monster_name.
 * Initialize loads the rows once. GetInstance, HasInstance and Find read them, and AddInstance
 * appends without replacing an existing name. TransitionToExternalMode routes GetInstance to a
 * hook, after optionally dumping the rows, and clears them.
 */
namespace GDSKit 
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	
	
	public sealed class monster_stats 
	{
		
		public string monster_name;
		
		public int ishuman;
		
		public string monster_type;
		
		public int attack;
		
		public int defense;
		
		public int life;
		
		public int range;
		
		public int attack_speed;
		
		public float monster_hit_rate;
		
		public float monster_dodge_rate;
		
		public float monster_crit_rate;
		
		public int monster_impale;
		
		public int move;
		
		public int monster_fly_speed;
		
		public int power;
		public delegate bool monster_statsFilter (monster_stats obj);

		private static Func<Type,string,object> _externalDataSource_ = null;

		private static Dictionary< string, monster_stats> _dict_ = new Dictionary<string, monster_stats>();

		private static bool _isInited_ = false;	

		/// <summary>
		/// An empty list still marks the table as loaded, after which further Initialize calls do
		/// nothing.
		/// </summary>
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

		private static monster_stats CreateInstance(string[] objArr)
		{
			// Cells 8 to 10 go through GetAsFloat, and cells 0 and 2 are interned strings. The
			// remaining cells 1, 3 to 7 and 11 to 14 use GetAsInt.
			return new monster_stats {
				monster_name = string.Intern(CSVParser.GetAsString(objArr[0])),
				ishuman = CSVParser.GetAsInt(objArr[1]),
				monster_type = string.Intern(CSVParser.GetAsString(objArr[2])),
				attack = CSVParser.GetAsInt(objArr[3]),
				defense = CSVParser.GetAsInt(objArr[4]),
				life = CSVParser.GetAsInt(objArr[5]),
				range = CSVParser.GetAsInt(objArr[6]),
				attack_speed = CSVParser.GetAsInt(objArr[7]),
				monster_hit_rate = CSVParser.GetAsFloat(objArr[8]),
				monster_dodge_rate = CSVParser.GetAsFloat(objArr[9]),
				monster_crit_rate = CSVParser.GetAsFloat(objArr[10]),
				monster_impale = CSVParser.GetAsInt(objArr[11]),
				move = CSVParser.GetAsInt(objArr[12]),
				monster_fly_speed = CSVParser.GetAsInt(objArr[13]),
				power = CSVParser.GetAsInt(objArr[14]),
			};
		}

		private string GetKeyInDict()
		{
			return monster_name.ToString();
		}

		public static List<monster_stats> Find(monster_statsFilter filter)
		{
			// Find has no external path. Once a hook is set it throws NotImplementedException,
			// even if rows were later added through AddInstance.
			if(_externalDataSource_ != null)
			{
				throw new System.NotImplementedException();
			}


			var result = new List<monster_stats>();

			foreach(var pair in _dict_) 
			{
				if( filter(pair.Value) )
				{
					result.Add( pair.Value );
				}
			}

			return result;
		}


		public static bool HasInstance(string monster_name)
		{
			string _key_ = monster_name.ToString();

			return _dict_.ContainsKey(_key_);
		}
			
	
		public static void AddInstance (monster_stats obj)
		{
			string _key_ = obj.GetKeyInDict();

			if( _dict_.ContainsKey(_key_) )
			{
				Debug.LogWarning("在名为monster_stats的GDS文件中已经存在: " + _key_);
				return;
			}

			_dict_.Add(_key_, obj);
		}

		public static monster_stats GetInstance(string monster_name)
		{

			if(!_isInited_)
			{
				return null;
			}

			string _key_ = monster_name.ToString();

            // The hook is checked after the init check, so a table that was never initialized
            // returns null even with a hook set.
            if (_externalDataSource_ != null)
            {
				Type t = typeof(monster_stats);
                return _externalDataSource_(t, _key_) as monster_stats;
            }

			monster_stats obj = null;
			if( !_dict_.TryGetValue(_key_, out obj) )
			{
				// A missing key throws a plain System.Exception whose message includes the key,
				// instead of returning null.
				throw new System.Exception("在名为monster_stats的GDS文件中没有发现key : " + _key_);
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

			 	externalDumper( typeof(monster_stats),  keys, values);
			}

			_dict_.Clear(); // 进入外部模式后，清空数据
					
		}

		/// <summary>
		/// Counts only local rows, so it returns 0 after TransitionToExternalMode unless
		/// AddInstance has added rows since.
		/// </summary>
		public static int GetCount()
		{
			return _dict_.Count;
		}
	}

}

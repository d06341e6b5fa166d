/*
 * Maps string keys to float values loaded from two-cell rows, kept in a static dictionary keyed by
 * the key field. Lookups go through GetInstance, which needs Initialize to have run. After
 * TransitionToExternalMode, GetInstance defers to the supplied hook.
 */
namespace GDSKit 
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	
	
	public sealed class multiplier 
	{
		
		/// <summary>
		/// Also serves as the dictionary key, and is interned when loaded.
		/// </summary>
		public string key;
		
		public float value;
		public delegate bool multiplierFilter (multiplier obj);

		private static Func<Type,string,object> _externalDataSource_ = null;

		private static Dictionary< string, multiplier> _dict_ = new Dictionary<string, multiplier>();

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

		private static multiplier CreateInstance(string[] objArr)
		{
			// Cell 0 becomes the interned key and cell 1 the float value. A row {"x", "1.5"}
			// becomes key "x" with value CSVParser.GetAsFloat("1.5").
			return new multiplier {
				key = string.Intern(CSVParser.GetAsString(objArr[0])),
				value = CSVParser.GetAsFloat(objArr[1]),
			};
		}

		private string GetKeyInDict()
		{
			return key.ToString();
		}

		public static List<multiplier> Find(multiplierFilter filter)
		{
			if(_externalDataSource_ != null)
			{
				throw new System.NotImplementedException();
			}


			var result = new List<multiplier>();

			foreach(var pair in _dict_) 
			{
				if( filter(pair.Value) )
				{
					result.Add( pair.Value );
				}
			}

			return result;
		}


		public static bool HasInstance(string key)
		{
			string _key_ = key.ToString();

			return _dict_.ContainsKey(_key_);
		}
			
	
		public static void AddInstance (multiplier obj)
		{
			string _key_ = obj.GetKeyInDict();

			// A second object with the same key only triggers a warning, and the stored object is
			// kept.
			if( _dict_.ContainsKey(_key_) )
			{
				Debug.LogWarning("在名为multiplier的GDS文件中已经存在: " + _key_);
				return;
			}

			_dict_.Add(_key_, obj);
		}

		public static multiplier GetInstance(string key)
		{

			if(!_isInited_)
			{
				return null;
			}

			// Once initialized, a null key throws NullReferenceException here, before either
			// lookup path is tried.
			string _key_ = key.ToString();

            if (_externalDataSource_ != null)
            {
				Type t = typeof(multiplier);
                return _externalDataSource_(t, _key_) as multiplier;
            }

			multiplier obj = null;
			if( !_dict_.TryGetValue(_key_, out obj) )
			{
				throw new System.Exception("在名为multiplier的GDS文件中没有发现key : " + _key_);
			}

			return obj;
		}

		public static void TransitionToExternalMode(Func<Type,string,object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
		{
			// A null hook leaves the table in local mode but still empties it, so later
			// GetInstance calls throw for every key.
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

			 	externalDumper( typeof(multiplier),  keys, values);
			}

			_dict_.Clear(); // 进入外部模式后，清空数据
					
		}

		public static int GetCount()
		{
			return _dict_.Count;
		}
	}

}

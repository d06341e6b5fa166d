/*
 * Holds the rows of a table as language_settings objects in a static dictionary keyed by lang_id
 * as text. Initialize fills it once from rows of cell strings. GetInstance, HasInstance, Find,
 * AddInstance and GetCount then read or extend that dictionary. TransitionToExternalMode sends
 * later GetInstance calls to a caller-supplied lookup. It can first hand the current rows to a
 * dumper, and it then empties the dictionary.
 */
namespace GDSKit 
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	
	
	public sealed class language_settings 
	{
		
		public int lang_id;
		
		public string lang_content;
		public delegate bool language_settingsFilter (language_settings obj);

		private static Func<Type,string,object> _externalDataSource_ = null;

		/// <summary>
		/// Keys are the text of lang_id, so lang_id 1001 is stored under "1001". HasInstance and
		/// GetInstance convert their int argument the same way.
		/// </summary>
		private static Dictionary< string, language_settings> _dict_ = new Dictionary<string, language_settings>();

		private static bool _isInited_ = false;	

		public static void Initialize(List<string[]> data)
		{	
			// A second call is ignored, even with different rows. If a row's key repeats,
			// Dictionary.Add throws ArgumentException: the rows added before it stay, and the flag
			// is not set.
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

		private static language_settings CreateInstance(string[] objArr)
		{
			// Cell 0 becomes lang_id and cell 1 becomes the interned text, so equal texts across
			// rows share one string instance.
			return new language_settings {
				lang_id = CSVParser.GetAsInt(objArr[0]),
				lang_content = string.Intern(CSVParser.GetAsString(objArr[1])),
			};
		}

		private string GetKeyInDict()
		{
			return lang_id.ToString();
		}

		public static List<language_settings> Find(language_settingsFilter filter)
		{
			if(_externalDataSource_ != null)
			{
				throw new System.NotImplementedException();
			}


			var result = new List<language_settings>();

			foreach(var pair in _dict_) 
			{
				if( filter(pair.Value) )
				{
					result.Add( pair.Value );
				}
			}

			return result;
		}


		public static bool HasInstance(int lang_id)
		{
			string _key_ = lang_id.ToString();

			return _dict_.ContainsKey(_key_);
		}
			
	
		public static void AddInstance (language_settings obj)
		{
			string _key_ = obj.GetKeyInDict();

			if( _dict_.ContainsKey(_key_) )
			{
				Debug.LogWarning("在名为language_settings的GDS文件中已经存在: " + _key_);
				return;
			}

			_dict_.Add(_key_, obj);
		}

		public static language_settings GetInstance(int lang_id)
		{

			if(!_isInited_)
			{
				return null;
			}

			string _key_ = lang_id.ToString();

            if (_externalDataSource_ != null)
            {
				Type t = typeof(language_settings);
                return _externalDataSource_(t, _key_) as language_settings;
            }

			language_settings obj = null;
			if( !_dict_.TryGetValue(_key_, out obj) )
			{
				throw new System.Exception("在名为language_settings的GDS文件中没有发现key : " + _key_);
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

			 	externalDumper( typeof(language_settings),  keys, values);
			}

			_dict_.Clear(); // 进入外部模式后，清空数据
					
		}

		public static int GetCount()
		{
			return _dict_.Count;
		}
	}

}

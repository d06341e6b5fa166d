/*
 * Keeps growth rows in a static dictionary whose key joins generl_gowth_level and general_quality
 * with "^". Initialize parses each CSV row once through CreateInstance, and GetInstance and
 * HasInstance rebuild the same two-part key from their int arguments to find a row. Find scans the
 * stored rows with a predicate, and AddInstance adds rows whose key is still free. After
 * TransitionToExternalMode, GetInstance asks the supplied hook and the local dictionary is empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GDSKit
{
	public sealed class general_growth
	{
		public delegate bool general_growthFilter(general_growth obj);
		
		public int generl_gowth_level;
		public int general_quality;
		public int generl_gowth_need_value;
		public int generl_gowth_value;
		
		
	
		private static Dictionary<string, general_growth> _dict_ = new Dictionary<string, general_growth>();
		
		private static Func<System.Type, string, System.Object> _externalDataSource_;
        
		private static bool _isInited_ = false;
		public static void Initialize(List<string[]> data)
		{
			if( _isInited_ ) {
				return;
			}
		
            foreach (string[] a in data)
            {
				general_growth b = CreateInstance(a);
				string c =  b.GetKeyInDict();
				// Two rows with the same level and quality make Add throw, which stops Initialize
				// before _isInited_ is set.
				_dict_.Add(c, b);
            }
			_isInited_ = true;
		}
		
		private static general_growth CreateInstance(string[] objArr)
		{
			general_growth a = new general_growth();
			
			// All four columns are ints, and columns 0 and 1 form the key.
			a.generl_gowth_level = CSVParser.GetAsInt(objArr[0]);
			a.general_quality = CSVParser.GetAsInt(objArr[1]);
			a.generl_gowth_need_value = CSVParser.GetAsInt(objArr[2]);
			a.generl_gowth_value = CSVParser.GetAsInt(objArr[3]);
			
			return a;
		}
		
		private string GetKeyInDict()
		{ 
		
			// Level 3 with quality 2 gives "3^2"; the separator keeps level 12 quality 3 ("12^3")
			// apart from level 1 quality 23 ("1^23").
			return generl_gowth_level.ToString() + "^" + general_quality.ToString();
		
		}
		
		public static List<general_growth> Find( general_growthFilter filter )
		{
			if( _externalDataSource_ != null ){
				throw new NotImplementedException();
			}
			List<general_growth> results = new List<general_growth>();
			
			foreach (KeyValuePair<string, general_growth> kv in _dict_)
			{
				if( filter(kv.Value) )
					results.Add(kv.Value);
			}
			return results;
		}
		
		public static bool HasInstance(int generl_gowth_level, int general_quality)
		{
			// This must match GetKeyInDict character for character, or stored rows would not be
			// found.
			var key = generl_gowth_level.ToString() + "^" + general_quality.ToString();
			return _dict_.ContainsKey(key);
		}
		
		public static void AddInstance(general_growth obj)
		{
			var key = obj.GetKeyInDict();
			if( _dict_.ContainsKey(key) ){
				Debug.LogWarning("在名为general_growth的GDS文件中已经存在: " + key);
				return;
			}
			_dict_.Add( key, obj);
		}
		
		public static general_growth GetInstance(int generl_gowth_level, int general_quality)
		{
			if( !_isInited_ ) {
				// This check comes before the hook, so the method returns null before Initialize
				// even in external mode.
				return null;
			}
		
			var key = generl_gowth_level.ToString() + "^" + general_quality.ToString();
			
			if( _externalDataSource_ != null ){
				// The hook gets the type and the joined key; a result of any other type becomes
				// null through the as cast.
				return _externalDataSource_(typeof(general_growth), key) as general_growth;
			}

			general_growth ret = null;
			if (!_dict_.TryGetValue(key, out ret) )
			{
				throw new Exception("在名为general_growth的GDS文件中没有发现key : " + key);
			}
			return ret;
		}

		public static void TransitionToExternalMode(Func<System.Type, string, System.Object> externalHook,
			 bool doDump, Action<Type, List<string>,List<System.Object>> externalDumper)
		{
			_externalDataSource_ = externalHook;
			if( doDump ) {

				var keyList = new List<string>();
				var valueList = new List<object>();
				foreach( var kv in _dict_ ) {
					keyList.Add(kv.Key);
					valueList.Add(kv.Value);
				}
				externalDumper(typeof(general_growth), keyList, valueList);
			}

			_dict_.Clear();
		}
		
		public static int GetCount()
		{
			return _dict_.Count;
		}
	}
}//namespace GDSKit

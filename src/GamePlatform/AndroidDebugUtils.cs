/*
 * Debug Android binding that resolves the MainActivity Java class and its static instance on first
 * use and caches both for later native calls. It answers the version and file checks with fixed
 * values instead of querying Java.
 */
using UnityEngine;

namespace GamePlatform
{
	public class AndroidDebugUtils : AndroidUtils
	{
		AndroidJavaObject mActivityInstnace;
		AndroidJavaClass mActivityClass;
		
		public override AndroidJavaClass ActivityClassCaller {
			get {
			
				if (mActivityClass == null)
				{
					mActivityClass = new AndroidJavaClass("com.norbeno.throne.MainActivity");
				}
				return mActivityClass; 
				
			}
		}
		
		public override AndroidJavaObject ActivityInstanceCaller
		{
			get
			{
				if (mActivityInstnace == null)
				{
					// Debug activity's static field is "mInstance", unlike "_instance" in the
					// GALDEVIO build.
					mActivityInstnace = ActivityClassCaller.GetStatic<AndroidJavaObject>("mInstance");
				}
				return mActivityInstnace;
			}
		}
		
		public override string CheckFileWithError()
		{
			return string.Empty;
		}
		
		/// <summary>
		/// A fixed version string; the Java side is never asked.
		/// </summary>
		public override string GetAppVersion()
		{
			return "0.4.0";
		}
	}

} // GamePlatform

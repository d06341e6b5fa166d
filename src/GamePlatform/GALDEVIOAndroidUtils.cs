/*
 * Android binding that resolves MainActivity and its static _instance field on first use and
 * caches each. The app version comes from the activity's GetClientVersionName on the first request
 * and stays cached while it is non-empty. The file check always returns an empty string.
 */
using UnityEngine;

namespace GamePlatform
{
	public class GALDEVIOAndroidUtils : AndroidUtils
	{
		AndroidJavaObject mActivityInstnace;
		AndroidJavaClass mActivityClass;
		string mAppVersion = string.Empty;
		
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
					mActivityInstnace = ActivityClassCaller.GetStatic<AndroidJavaObject>("_instance");
				}
				return mActivityInstnace;
			}
		}
		
		public override string CheckFileWithError()
		{
			return string.Empty;
		}
		
		public override string GetAppVersion()
		{
			if (string.IsNullOrEmpty(mAppVersion))
			{
				mAppVersion = ActivityInstanceCaller.Call<string>("GetClientVersionName");
			}
			
			return mAppVersion;
		}
	}

} // GamePlatform

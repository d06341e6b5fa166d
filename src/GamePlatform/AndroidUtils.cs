/*
 * Base Unity-to-Java bridge in which subclasses supply the activity class and instance, and native
 * functions are invoked as static methods on that class. Void calls are queued onto the Android UI
 * thread through runOnUiThread, while calls that return a value run synchronously on the caller's
 * thread. An alert dialog is registered by its tag id before it is shown. OnConfirmationResult
 * later looks that tag up, removes it and queues the matching callback for the main thread.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GamePlatform
{
	public abstract class AndroidUtils : IUtilsProvider
	{
		/// <summary>
		/// Cached after the first non-empty result, so an empty reply from Java makes the next call
		/// ask again.
		/// </summary>
		string mDeviceId = string.Empty;
		const string RESULT_OK = "OK";
		const string RESULT_CANCEL = "CANCEL";
		
		public void CallNative(string funcName)
		{
			DispatchToAndroidUIThread( ()=> {
				ActivityClassCaller.CallStatic(funcName);
			});
		}
		
		public abstract AndroidJavaClass ActivityClassCaller { get; }
		public abstract AndroidJavaObject ActivityInstanceCaller { get; }
		
		public T CallNative<T>(string funcName)
		{
			return ActivityClassCaller.CallStatic<T>(funcName);
		}
		
		public void CallNativeWithArgs(string funcName, params string[] args)
		{
			// Nulls become empty strings in place, so the caller's array is modified.
			for(int i = 0; i < args.Length; i++)
			{
				args[i] = CommutableStringParameter(args[i]);
			}
			
			DispatchToAndroidUIThread(()=> {
				ActivityClassCaller.CallStatic(funcName, WrapCSharpStringArgs(args));
			});
		}
		
		public T CallNativeWithArgs<T>(string funcName, params string[] args)
		{
			for(int i = 0; i < args.Length; i++)
			{
				args[i] = CommutableStringParameter(args[i]);
			}
			
			return ActivityClassCaller.CallStatic<T>(funcName, WrapCSharpStringArgs(args));
		}
		
		public string GetDeviceId()
		{
			if (string.IsNullOrEmpty(mDeviceId))
			{
				mDeviceId = ActivityClassCaller.CallStatic<string>("GetDeviceId");
			}
			return mDeviceId;
		}
		
		public string GetDeviceLogId()
		{
			return GetDeviceId();
		}
		
		public string GetIpAddress()
		{
			return ActivityClassCaller.CallStatic<string>("GetIpAddress");
		}

		public string GetDeviceInfo()
		{
			return ActivityClassCaller.CallStatic<string>("GetUniqueDeviceIdentifier");
		}
		
		/// <summary>
		/// Pending dialogs keyed by tag id; an entry stays here from NativeAlert until
		/// OnConfirmationResult removes it.
		/// </summary>
		Dictionary<int, NativeAlertDlgParam> mNativeAlerts = new Dictionary<int, NativeAlertDlgParam>();

		public void AlertDialog(string title, string message, int confirmType, string confirmStr, System.Action confirmCB)
		{
			NativeAlertDlgParam param = new NativeAlertDlgParam(title, message, confirmType, confirmStr, confirmCB, string.Empty, null);
			NativeAlert(param, "one");
		}
		
		public void AlertDialog(string title, string message, int confirmType, string confirmStr, System.Action confirmCB, string cancelStr, System.Action cancelCB)
		{
			NativeAlertDlgParam param = new NativeAlertDlgParam(title, message, confirmType, confirmStr, confirmCB, cancelStr, cancelCB);
			NativeAlert(param, "two");
		}
		
		public string GetMacAddress()
		{
			return ActivityClassCaller.CallStatic<string>("GetMacAddress");
		}

		public void DispatchToAndroidUIThread(System.Action proc)
		{
			ActivityInstanceCaller.Call("runOnUiThread", new AndroidJavaRunnable(proc));
		}

		public object[] WrapCSharpStringArgs(string[] args)
		{
			// The whole array is wrapped as one argument so Java receives a single String[]
			// parameter rather than separate arguments.
			return new object[1]{args};
		}

		public string CommutableStringParameter(string raw)
		{
			return string.IsNullOrEmpty(raw) ? string.Empty : raw;
		}

		private bool NativeAlert(NativeAlertDlgParam arg, string style)
		{
			lock (mNativeAlerts)
			{
				// If a dialog with the same tag id is still pending, nothing is shown and the
				// method returns false.
				if (mNativeAlerts.ContainsKey(arg.tagId))
					return false;
				
				mNativeAlerts.Add(arg.tagId, arg);
			}
			
			// OnConfirmationResult expects this tag id back as confirmType, and one of these two
			// tokens back as result.
			CallNativeWithArgs("popupNativeConfirmation", new string[] {
				style, arg.title, arg.message, arg.confirmStr, arg.cancelStr, arg.tagId.ToString(), RESULT_OK, RESULT_CANCEL
			});
			
			return true;
		}
		
		public void OnConfirmationResult(string confirmType, string result)
		{
			// confirmType carries the tag id as text, and a non-numeric value makes int.Parse
			// throw.
			int typeIndex = int.Parse(confirmType);
			NativeAlertDlgParam arg;
			lock (mNativeAlerts)
			{
				Utils.Assert(mNativeAlerts.ContainsKey(typeIndex), string.Empty);
				arg = mNativeAlerts[typeIndex];
				mNativeAlerts.Remove(typeIndex);
			}
			
			// Callbacks are queued for the main thread rather than run here; any result other than
			// the two tokens throws.
			if (RESULT_OK.Equals(result))
			{
				if (arg.confirmCallback != null)
				{
					App.TaskMgr.AddMainThreadTasks(arg.confirmCallback);
				}
			}
			else if (RESULT_CANCEL.Equals(result))
			{
				if (arg.cancelCallback != null)
				{
					App.TaskMgr.AddMainThreadTasks(arg.cancelCallback);
				}
			}
			else
			{
				throw new System.NotSupportedException();
			}
		}

		public abstract string GetAppVersion();
		
		public abstract string CheckFileWithError();
	}

} // GamePlatform

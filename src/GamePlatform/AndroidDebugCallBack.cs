/*
 * Receives Java callbacks through the com.norbeno.throne.IUnityCaller interface and forwards each
 * confirmation result to the AndroidDebugUtils it was built with.
 */
using UnityEngine;

namespace GamePlatform
{
	public class AndroidDebugCallBack : AndroidJavaProxy
	{
		AndroidDebugUtils mUtils;

		public AndroidDebugCallBack(AndroidDebugUtils utils) : base("com.norbeno.throne.IUnityCaller")
		{
			mUtils = utils;
		}

		public void OnConfirmationResult(string confirmType, string confirmResult)
		{
			mUtils.OnConfirmationResult(confirmType, confirmResult);
		}
	}
} // GamePlatform

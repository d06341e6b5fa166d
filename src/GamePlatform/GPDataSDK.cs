/*
 * Sends analytics events to Java by routing each Record call through GAEAInvoker. GAEAInvoker
 * prepends the event name to the arguments, turns nulls into empty strings and posts a call to the
 * static gaeadataDispatcher method on the UI thread. Init must run first with a GoogleplayUtils,
 * because any other provider leaves mUtils null and later calls throw.
 */
using UnityEngine;

namespace GamePlatform
{
	public class GPDataSDK : IDataSDKProvider
	{
		const string ENTRYPOINT_NAME = "gaeadataDispatcher";
		
		GoogleplayUtils mUtils;
		
		public void Init(IUtilsProvider utils)
		{
			mUtils = utils as GoogleplayUtils;
		}
		
		void GAEAInvoker(string funcName, params string[] args)
		{
			// For example, funcName "set_level" with args ["7"] becomes ["set_level", "7"].
			string[] transportArgs = new string[args.Length + 1];
			transportArgs[0] = funcName;
			args.CopyTo(transportArgs, 1);
			
			for(int i = 0; i < transportArgs.Length; i++)
			{
				transportArgs[i] = mUtils.CommutableStringParameter(transportArgs[i]);
			}
			
			mUtils.DispatchToAndroidUIThread(()=> {
				mUtils.ActivityClassCaller.CallStatic(ENTRYPOINT_NAME, mUtils.WrapCSharpStringArgs(transportArgs));
			});
		}
		
		public void RecordPlatformLogin(string gaeaId, string channel)
		{
			GAEAInvoker("platform_login", gaeaId, channel);
		}
		
		/// <summary>
		/// Only the player and realm ids are sent, and the other parameters are ignored.
		/// </summary>
		public void RecordPlayerCreate(string playerId, string playerName, int playerLevel, string realmId, string realmName)
		{
			GAEAInvoker("player_create", playerId, realmId);
		}
		
		public void RecordPlayerLogin(string playerId, string playerName, string realmId, int playerLevel, string realmName)
		{
			GAEAInvoker("player_login", playerId, realmId, playerLevel.ToString());
		}
		
		public void RecordPlayerLogout()
		{
			
		}
		
		public void RecordPlayerSetLevel(string playerId, int playerLevel, string playerName, string realmId, string realmName)
		{
			GAEAInvoker("set_level", playerLevel.ToString());
		}
		
		public void RecordRegisterRemoteNotificationId(string registeredId)
		{
			GAEAInvoker("register_device_token", registeredId);
		}
		
		public void RecordCustomEvent(string content) {
			GAEAInvoker("custom_event", content);
		}
	}
} // GamePlatform

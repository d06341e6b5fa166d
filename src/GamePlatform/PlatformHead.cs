/*
 * Declares two platform contracts: one supplies the app version, device and network details, and
 * alert dialogs with either confirm only or confirm and cancel; the other records login, player
 * lifecycle, notification and custom events, and receives a utils provider through Init.
 */
using System;
using UnityEngine;
using System.Security.Cryptography;

namespace GamePlatform
{
	public interface IUtilsProvider
	{
        string GetAppVersion();
        string CheckFileWithError();
        string GetDeviceId();
        string GetDeviceLogId();
        string GetIpAddress();
        string GetDeviceInfo();
		/// <summary>
		/// The shorter overload takes only confirm text and a confirm callback; the longer overload
		/// adds cancel text and a cancel callback.
		/// </summary>
		void AlertDialog(string title, string message, int confirmType, string confirmStr, Action confirmCB);
        void AlertDialog(string title, string message, int confirmType, string confirmStr, Action confirmCB, string cancelStr, Action cancelCB);
    }
	
	public interface IDataSDKProvider
	{
        void Init(IUtilsProvider utils);
        void RecordPlatformLogin(string weltevelId, string channel);
		void RecordPlayerCreate(string playerId, string playerName, int playerLevel, string realmId, string realmName);
		/// <summary>
		/// The argument order differs from RecordPlayerCreate: realmId comes before playerLevel
		/// here, so positional calls must not be copied between the two.
		/// </summary>
		void RecordPlayerLogin(string playerId, string playerName, string realmId, int playerLevel, string realmName);
		void RecordPlayerLogout();
		void RecordPlayerSetLevel(string playerId, int playerLevel, string playerName, string realmId, string realmName);
		void RecordRegisterRemoteNotificationId(string registeredId);
        void RecordCustomEvent(string content);
    }
}

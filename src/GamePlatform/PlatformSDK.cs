/*
 * Defines the base contract that each platform integration fills in. UserData, Init and HasInited
 * must be overridden, while every other member has a default that does nothing or returns an empty
 * value, so a platform overrides only what it supports.
 */
using UnityEngine;
using proto_structs;
using System.Collections.Generic;

namespace GamePlatform
{
    public abstract class PlatformSDK
    {
        public abstract PlatformData UserData
        {
            get;
        }

        /// <summary>
        /// Receives the utils provider; subclasses cast it to their own provider type.
        /// </summary>
        public abstract void Init(IUtilsProvider utils);

        public abstract bool HasInited
        {
            get;
        }

        public virtual void Start(Transform parentTrans)
        {
        }

        public virtual string GetWeltevelDeviceId()
        {
            return string.Empty;
        }

        public virtual string GetWeltevelDeviceId1()
        {
            return string.Empty;
        }

        public virtual string GetWeltevelDeviceId2()
        {
            return string.Empty;
        }

        public virtual string GetChannel()
        {
            return string.Empty;
        }

        public virtual long GetFlag()
        {
            // No capability bits are set by default; subclasses return an OR of PlatformFlag
            // values.
            return PlatformFlag.Null;
        }

        public virtual void Logout()
        {
        }

        public virtual void ExitGame()
        {
        }

        public virtual void Login()
        {
        }

        public virtual void OpenUserCenter(int realmId, string playerId)
        {
        }

        public virtual void SetLauguage(Locale locale)
        {
        }

        public virtual void UploadPlayerData(string type, string playerId, string playerName, uint level, uint realmId, string realmName, long createAt, long levelChangeAt)
        {
        }

        public virtual void CallCustomerService(string realmId, string userId, string playerName, string language, string createdAt, string totalCharge)
        {
        }

        public virtual List<PlatformProductInfo> GetProductList()
        {
            // Returns null rather than an empty list when a platform does not override it, so
            // callers must check for null.
            return null;
        }

        /// <summary>
        /// Three Purchase overloads cover different platform argument sets, and each one does
        /// nothing by default.
        /// </summary>
        public virtual void Purchase(int realmId, string playerId, string productId)
        {
        }

        public virtual void Purchase(int realmId, string playerId, uint playerLevel, string playerName, string productId, string productName, float money)
        {
        }

        public virtual void Purchase(string appProductId, int propCount, string productId, string productName,string productDesc, int realmId, string realmName, string playerId, string playerName, uint playerLevel, string price, string extension)
        {

        }
    }
}

using UnityEngine;

namespace GamePlatform {
    /// <summary>
    ///  平台产品信息
    /// </summary>
    public abstract class PlatformProductInfo{
        public abstract string PriceStr { get; }
        public abstract string ProductId { get; }
    }

    /// <summary>
    /// SDK用户数据
    /// </summary>
    public abstract class PlatformData
    {
        public abstract string MobileId { get; }
        public abstract string Token { get; }
        public abstract string Channel { get; }
    }

	public class PlatformFlag
	{
        /// <summary>
        /// Holds 0 because it is never assigned, and means no flags set.
        /// </summary>
        public static long Null;

        /// <summary>
		/// 是否有个人中心
		/// </summary>
        public static long HasUserCenter = 1;
		/// <summary>
		/// 是否有退出按钮
		/// </summary>
        public static long HasLogoutBtn = 1 << 4;
		/// <summary>
		/// 退出游戏, 是否SDK调制确认对话框
		/// </summary>
        public static long NeedSdkExitGame = 1 << 8;
		/// <summary>
		/// 是否从SDK获得Product列表
		/// </summary>
        public static long GetProductListFromSDK= 1 << 12;
		/// <summary>
		/// 是否禁用内部购买对话框 
        /// </summary>
        public static long HasPurchaseLock = 1 << 16;
	};
}

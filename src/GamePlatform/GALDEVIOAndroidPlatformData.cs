/*
 * Holds channel, user and app fields as public strings and exposes userId, channel and userToken
 * through the PlatformData properties.
 */
using UnityEngine;

namespace GamePlatform
{
	public class GALDEVIOAndroidPlatformData : PlatformData
	{
		public string channel, userId, userToken;
		public string appId, appExt;

		public override string MobileId { get { return userId; } }
		public override string Channel { get { return channel; } }
		public override string Token { get { return userToken; } }
	}
}

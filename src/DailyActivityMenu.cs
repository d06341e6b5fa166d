/*
 * Top-left chrome icon for daily activity: it has no opening or closing animation and shows a
 * notify hint while either the daily activity proxy or the kingdom quest proxy has a reward to
 * claim.
 */
using System.Collections;
using UnityEngine;

public class DailyActivityMenu : ChromeIconsMenu, ITopLeftIconMenu
{
	public UpgradeHintFlag updateHintHandle;

	public Vector2 hidePosition;
	public Vector2 appearPosition;
	public UILabel nameLb;

	public GameObject go { get { return gameObject; } }
	public bool isShown { get { return true; } }
	public bool hasNotify
	{
		get
		{
			return App.ProxyMgr.DailyActivityProxy.CanClaimReward () || App.ProxyMgr.DailyKingdomQuestProxy.IsKingdomQuestHaveCanClaimed(); 
		}
	}

	public override IEnumerator OpeningAnimation ()
	{
		yield break;
	}

	public override IEnumerator ClosingAnimation ()
	{
		yield break;
	}

	public override void InitMenu (Chrome chrome)
	{
		base.InitMenu (chrome);
		if (updateHintHandle)
		{
			// The hint queries hasNotify each time it checks, so it follows proxy state without
			// refreshes.
			updateHintHandle.hdlActive = ()=>hasNotify;
		}

		if (nameLb != null)
		{
			nameLb.text = DI18n.T ("button.daily_activity");
		}
	}

	public void OnDailyActivityClick ()
	{
		// Clicking only posts an event to Lua.
		App.EventMgr.PostLuaEvent ("dailyActivity", "active");
	}
}

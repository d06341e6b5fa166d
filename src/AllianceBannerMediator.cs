/*
 * Drives the alliance banner editor view. OnOpen wires the save, cancel and randomize buttons,
 * applies an optional flag string and lays out the view for a mode. Save and cancel only post
 * events. Randomize replaces the shown banner locally.
 */
using UnityEngine;

public class AllianceBannerMediator : ShowHideMediator<AllianceBannerView>
{
	public AllianceBannerMediator()
	{
	}

	public override void OnOpen(object param)
	{
		View.Init();

		View.hdlBtnSave = SaveBanner;
		View.hdlBtnCancel = CancelBanner;
		View.hdlBtnRandomize = RandomizeBanner;

		// param must be an object array with the flag string at index 0 and the mode at index 1; a
		// null flag string keeps the view's current banner.
		var ps = param as object[];

		string bgid_str = ps[0] as string;
		if (bgid_str != null) {
			View.SetData(bgid_str);
		}

		var viewmode = ps[1] as string;
		// Modes other than "create" and "info" leave the anchor positions as they were.
		if (viewmode == "create")
		{
			View.anchorBannerArea.Position = new Vector2(100, 0);
			Utils.SetActive(View.bannerAreaLine, true);
			View.anchorPickerArea.Position = new Vector2(0, 0);
			View.anchorButtonArea.Position = new Vector2(-163, 0);
		}
		else if (viewmode == "info")
		{
			View.anchorBannerArea.Position = new Vector2(40, 0);
			Utils.SetActive(View.bannerAreaLine, false);
			View.anchorPickerArea.Position = new Vector2(-230, 0);
			View.anchorButtonArea.Position = new Vector2(-263, 0);
		}
	}

	// Called when button confirmed clicked
	private void SaveBanner()
	{
		App.EventMgr.Post(EventId.AllianceChangeFlagConfirm, null);
	}

	private void CancelBanner()
	{
		App.EventMgr.Post(EventId.AllianceChangeFlagCancel, null);
	}

	/// <summary>
	/// Changes only the view and posts no event.
	/// </summary>
	private void RandomizeBanner()
	{
		var bgid_str = View.banner.GetRandomizedFlagStr();
		View.SetData(bgid_str);
	}


}

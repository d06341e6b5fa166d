/*
 * Shows one treasure as a list row. SetData fills the icon, localized name, coordinate and
 * config-driven times, and wires the Go button to gotoHandler with the treasure's coordinate.
 * Update refreshes the time display about once a second. While the treasure is being mined, the
 * row shows a countdown and a draining progress bar. Otherwise it shows the time left before the
 * treasure disappears.
 */
using System;
using UnityEngine;
using GDSKit;
using proto_structs;


public class TreasureListItem : MonoBehaviour
{
	#region UI Components
	private const string iconPrefix = "icon_treasurelist";
	public LoadTexture treasureIcon;
	public UILabel lbTreasureName;
	public UILabel lbCoord;
	public UILabel lbDisapprearPrefix;
	public UILabel lbdisApprearTime;
	public UIButton btnGo;
	public UILabel lbBtnGo;
	public GameObject progressGo;
	public GameObject disAppearGroup;
	public UIProgressBar progressBar;
	public UILabel lbProgress;
	#endregion

	public Action<Coord> gotoHandler;

	private TreasureInfo mtreasureInfo;
	private treasure treasureConf;
	/// <summary>
	/// Accumulates seconds since the last refresh; Update compares it with invertTm, which is 1
	/// second.
	/// </summary>
	private float deltaTm = 0f;
	private long creatAt = -1;
	private long duration = -1;
	private long takenAt = -1;
	private float invertTm = 1.0f;

	public void SetData(TreasureInfo info)
	{
		treasureIcon.spriteName = iconPrefix + info.tid.ToString();
		mtreasureInfo = info;
		treasureConf = treasure.GetInstance(info.tid);
		InitStaticLabels();
		lbTreasureName.text = DI18n.T("treasure." + info.tid.ToString()  + ".name");
		var c = new Coord((int)info.x, (int)info.y);
		lbCoord.text = "(" + c.x.ToString() + "," + c.y.ToString() + ")";
		creatAt = info.createdAt;
		takenAt = info.takenAt;
		duration = treasureConf.disappear_time;
		SetDiappearTime();
		UIEventListener.Get(btnGo.gameObject).onClick = OnClickGO;
	}

	private void Update()
	{
		if (!gameObject.activeInHierarchy)
		{
			return;
		}
		deltaTm += UnityEngine.Time.deltaTime;
		if (deltaTm >= invertTm)
		{
			SetDiappearTime();
			// Subtracting instead of zeroing keeps the leftover time, so refreshes stay on a
			// one-second cadence even when frames are uneven.
			deltaTm -= invertTm;
		}
	}

	private void SetDiappearTime()
	{
		// With no data, or a creation time or disappear duration that is not above 0, the label is
		// blanked and neither group is toggled.
		if (creatAt <= 0 || duration <= 0  || mtreasureInfo == null)
		{
			lbdisApprearTime.text = string.Empty;
			return;
		}
		if (mtreasureInfo.status == TreasureStatus.TREASURE_MINING)
		{
			Utils.SetActive(progressGo, true);
			Utils.SetActive(disAppearGroup, false);
			long endTime = takenAt + (long)treasureConf.digging_time;
			long now = (long)App.ProxyMgr.ApplicationProxy.CurrentServerTime;
			long passTime = now - takenAt;
			if (passTime < 0)
			{
				passTime = 0;
			}
			// For example, a digging_time of 600 taken 250 s ago gives 350 s left and a bar value
			// of 1 - 250/600 ≈ 0.58. The bar value is clamped at 0 after digging ends.
			long leftSecs = (long)treasureConf.digging_time - passTime;
			lbProgress.text = TimeFormatter.FormatH2M2S2Trim((int)leftSecs);
			float value = 1f - ( (float)passTime / (float)treasureConf.digging_time);
			if (value < 0)
			{
				value = 0;
			}
			progressBar.value = value;
		}
		else 
		{
			Utils.SetActive(progressGo, false);
			Utils.SetActive(disAppearGroup, true);
			long endTime = creatAt + duration;
			long now = (long)App.ProxyMgr.ApplicationProxy.CurrentServerTime;
			// The remaining lifetime is createdAt plus the config disappear_time, minus the server
			// time, floored at 0.
			long diff = endTime - now;
			if (diff < 0)
			{
				diff = 0;
			}
			lbdisApprearTime.text = TimeFormatter.FormatH2M2S2Trim((int)diff);
		}
	}

	private void InitStaticLabels()
	{
		lbDisapprearPrefix.text = DI18n.T("dialog.treasure.disappear_time");
		lbBtnGo.text = DI18n.T("button.go_to");
		lbDisapprearPrefix.gameObject.GetComponent<GUIAnchor>().SetDirty();
	}

	private void OnClickGO(GameObject btn)
	{
		if (gotoHandler != null && mtreasureInfo != null)
		{
			var c = new Coord((int)mtreasureInfo.x, (int)mtreasureInfo.y);
			gotoHandler(c);
		}
	}
}

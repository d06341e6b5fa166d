using System;

using UnityEngine;

using Object = UnityEngine.Object;

public class ProtectMenu : ChromeIconsMenu
{
	public UILabel lblTime;
	private int prev_remain_time = 0;

	/// <summary>
	/// Only the first value, one higher than the last shown, or one at least 3600 lower than the last shown, updates the label. For
	/// example, after showing 7200, a value of 5000 is ignored and 3600 is shown. A stored value of
	/// 0 lets the next call through.
	/// </summary>
	public void SetTime(int remain_time)
	{
		if(prev_remain_time!=0){
			if(prev_remain_time - remain_time>=3600 || remain_time > prev_remain_time){
				prev_remain_time = remain_time;	
			}
			else{
				return;
			}
		}else{
			prev_remain_time = remain_time;
		}
	
		lblTime.text = TimeFormatter.FormatH2M2S2Trim(remain_time,2);
	}

	public override void InitMenu(Chrome chrome) 
	{
		base.InitMenu(chrome);
		GUIAnchor godGUIAnchor = base.GetComponent<GUIAnchor>();
		// Opening slides from x = Width to x = 0 at a fixed height. Closing runs the reverse.
		openingAnim = new GUIAnchorSlideAnimation(Utils.GetLayoutFromGUIView(this), new Vector2(godGUIAnchor.Width, -godGUIAnchor.position.y), new Vector2(0f, -godGUIAnchor.position.y), openDuration);
		closingAnim = new GUIAnchorSlideAnimation(Utils.GetLayoutFromGUIView(this), new Vector2(0f, -godGUIAnchor.position.y), new Vector2(godGUIAnchor.Width, -godGUIAnchor.position.y), closeDuration);
	}

	public bool isHidden = false;
	public override void HideTemporally()
	{
		isHidden = true;
		base.HideTemporally();
	}

	public override void ResumeFromHide()
	{
		base.ResumeFromHide();
		isHidden = false;
	}
}

/*
 * Builds a horizontal row of navigation items from a template as children of this object, and
 * manages a preview area that shows either attached content or a default preview. Init links
 * clicks on the default preview to an optional callback. AddMenu0FTETrigger finds nothing to
 * register until Layout has filled items.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConsoleNavigationMenu : MonoBehaviour
{
	public int startOffset;
	public int interval;
	public GameObject navMenuTemplate;
	public int menuCount;
	public GameObject previewGo;
	public GameObject defaultPreviewGo;
	public GameObject PrompTip;

	public List<GameObject> items = new List<GameObject>();
	public System.Action hdlOnDefaultPreviewClicked;
	
	public void Init()
	{
		if (defaultPreviewGo != null)
		{
			UIEventListener.Get(defaultPreviewGo).onClick = OnDefaultPreviewClicked;
		}
	}

	public void AddMenu0FTETrigger()
	{
		if (items.Count == 0)
		{
			return;
		}

		FTEMask.AddTrigger (
			items[0].gameObject.name,
			items[0].gameObject
			);
	}
	
	public void Layout()
	{
		for (int i = 0; i < menuCount; ++i)
		{
			var go = GameObject.Instantiate(navMenuTemplate) as GameObject;
			go.SetActive(true);
			
			go.gameObject.name = "ConsoleNavigationMenu" + i;
			Utils.AddChildAndReset(this.gameObject, go, true);
			
			items.Add(go);
			
			var anchor = go.GetComponent<GUIAnchor>();
			// Items are spaced by width plus interval. For example, startOffset 10, interval 5 and
			// width 100 put item 2 at x 220.
			anchor.Position = new Vector2(startOffset + i * (interval + anchor.Width), 0f);
		}
		
		if (PrompTip != null)
		{
			PrompTip.GetComponentInChildren<UILabel>().text = DI18n.T("dialog.set_squad.idle_general");
			PrompTip.SetActive(false);
		}
	}
	
	public void Layout(List<int> intervals)
	{
		int offset = startOffset;
		for (int i = 0; i < menuCount; ++i)
		{
			var go = GameObject.Instantiate(navMenuTemplate) as GameObject;
			go.SetActive(true);
			
			go.gameObject.name = "ConsoleNavigationMenu_" + i;
			Utils.AddChildAndReset(this.gameObject, go, true);
			
			items.Add(go);
			
			var anchor = go.GetComponent<GUIAnchor>();
			// Missing entries fall back to interval. Each value is the gap after item i, so
			// startOffset 0 with intervals [50,70] places items at 0, 50 and 120.
			int itv = intervals.Count > i ? intervals[i] : interval;
			anchor.Position = new Vector2(offset, -28f);
			offset += itv;
		}
	}
	
	public void SetPreviewActiveState(bool active)
	{
		Utils.SetActive(previewGo, active);
	}
	
	public void AttachToPreview(GameObject go)
	{
		Utils.AddChildAndReset(previewGo, go, true, true);
		Utils.SetActive(defaultPreviewGo, false);
	}
	
	public void DettachPreview()
	{
		for (int i = previewGo.transform.childCount - 1; i >= 0; --i)
		{
			var child = previewGo.transform.GetChild(i);
			// The default preview is kept and shown again once the attached content is removed.
			if (defaultPreviewGo == child.gameObject)
			{
				continue;
			}
			
			NGUITools.Destroy(child.gameObject);
		}
		
		Utils.SetActive(defaultPreviewGo, true);
	}

	public void ShowPrompTip(bool show)
	{
		// The tip stays hidden while AppEnv.IsFTE, whatever the caller asks.
		show = show && !AppEnv.IsFTE;

		Utils.SetActive(PrompTip.gameObject, show);
	}

	public void UpdatePrompTipPos(int i)
	{
		var w = navMenuTemplate.GetComponent<UIWidget>().width;
		// This centres the tip over item i. Width 100, startOffset 10 and interval 5 give x 270
		// for i=2.
		var x = this.startOffset + w / 2;
		
		var itv = w + interval;
		
		PrompTip.transform.localPosition = new Vector3(x + i * itv, 0, 0);
	}
	
	#region Event Handlers
	private void OnDefaultPreviewClicked(GameObject go)
	{
		if (hdlOnDefaultPreviewClicked != null)
		{
			hdlOnDefaultPreviewClicked();
		}
	}
	#endregion
}

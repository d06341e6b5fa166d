/*
 * Drives an animated console side button: InitAnimData must run before SwitchAnim, because it
 * caches the GUIAnchor and the hidden start position. SwitchAnim fades the panel out, drops the
 * button below its rest position, restores alpha and slides it back up. SetData sets the icon and
 * a message-count badge.
 */
using UnityEngine;
using System.Collections;

public class ConsoleMenuButton : MonoBehaviour 
{
	public UISprite sprBackground;
	public UISprite sprButton;
	public UILabel lblMsgCount;

	private Vector2 _initPos; 
	private Vector2 _openedPos;
	private GUIAnchor _layout;
	private UIPanel _pnl;
	private float _buttonFadeDuration = 0.1f;
	private float _buttonSwitchDuration = 0.3f;

	public void InitAnimData (float fadeDur, float switchDur, bool dark) 
	{
		_buttonFadeDuration = fadeDur;
		_buttonSwitchDuration = switchDur;
		_layout = GetComponent<GUIAnchor>();
		// The start position sits one anchor height below rest, so a height of 40 slides from (0,
		// -40) up to (0, 0).
		_initPos = new Vector2(0, -_layout.Size.y);
		_openedPos = Vector2.zero;
		SetDark(dark);
	}

	public IEnumerator SwitchAnim()
	{
		// wait animate out
		_pnl = GetComponent<UIPanel>();		
		yield return new UIPanelAlphaAnimation(_pnl, 1f, 0f, _buttonFadeDuration).DoAnimation();
		_layout.Position = _initPos;
		yield return null;	// skip for wait position changed
		_pnl.alpha = 1f;
		yield return new GUIAnchorSlideAnimation(_layout, _initPos, _openedPos, _buttonSwitchDuration).DoAnimation();
	}

	public void SetData(string spriteName, bool msgVisible = false, int msgCount = 0)
	{
		sprButton.spriteName = spriteName;
		// The badge hides when msgVisible is false or the count is zero or negative, but its text
		// is still updated.
		lblMsgCount.gameObject.SetActive(msgVisible && msgCount > 0);
		lblMsgCount.text = msgCount.ToString();
	}

	public void SetData(int msgCount)
	{
		lblMsgCount.gameObject.SetActive(msgCount > 0);
		lblMsgCount.text = msgCount.ToString();
	}
	
	public void SetDark(bool dark)
	{
		UIButton btn = sprBackground.GetComponent<UIButton>();
		// Normal, hover and pressed all get the same sprite, so the background does not change on
		// interaction.
		btn.normalSprite = dark ? "console_sidebutton_1" : "console_sidebutton_0";
		btn.hoverSprite = dark ? "console_sidebutton_1" : "console_sidebutton_0";
		btn.pressedSprite = dark ? "console_sidebutton_1" : "console_sidebutton_0";	
	}
}

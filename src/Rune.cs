/*
 * Shows a line of text in a label and passes itself to hdlSelected when selected; SelectionEnabled
 * switches the button component on or off.
 */
using System;
using UnityEngine;

public class Rune : MonoBehaviour
{
	public UILabel label;
	public UIButton btn;
	public UISprite selectionBg;

	public Action<Rune> hdlSelected;

	void Start()
	{
		Utils.AssertNotNull(label, btn, selectionBg);
	}

	public bool SelectionEnabled
	{
		// isActiveAndEnabled is also false while the GameObject is inactive, so this can read
		// false even after the setter stored true.
		get { return btn.isActiveAndEnabled; }
		set { btn.enabled = value; }
	}

	void OnSelected()
	{
		if (hdlSelected != null)
			hdlSelected(this);
	}

	public void SetText(string text)
	{
		label.text = text;
	}
}

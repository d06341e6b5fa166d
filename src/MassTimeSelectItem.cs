/*
 * One selectable time option. SetData shows the duration and a numbered hourglass icon. The
 * toggle's change event recolors the item and, only on selection, passes its stored time to
 * hdlOnClicked.
 */
using System;
using UnityEngine;

public class MassTimeSelectItem : MonoBehaviour {
    public UISprite sprBg;
    public UISprite sprHourglass;
    public UISprite sprSelect;
    public UILabel lblTime;
    public UIToggle toggle;

    private uint mTime;

    public Action<uint> hdlOnClicked;

    public void Init() {
        EventDelegate.Add(toggle.onChange, OnToggleChanged);
    }

    public void SetData(int index, uint time) {
        mTime = time;
        lblTime.text = TimeFormatter.FormatH2M2S2Trim((int)mTime, -1);
        // The index is zero-based, so index 0 uses sprite suffix 1.
        sprHourglass.spriteName = "icon_Hourglass" + (index + 1);
    }

    public void SetSelect() {
        toggle.value = true;
    }

    private void OnToggleChanged() {
        ChangeColor(toggle.value);
        // Deselection only greys the item; the callback runs only when the item becomes selected.
        if (toggle.value && hdlOnClicked != null) {
            hdlOnClicked(mTime);
        }
    }

    private void ChangeColor(bool selected) {
        // Unselected parts are tinted mid grey, 0x80/255 ≈ 0.5 per channel.
        sprBg.color = selected ? UnityEngine.Color.white : new UnityEngine.Color(0x80 / 255f, 0x80 / 255f, 0x80/255f);
        sprSelect.color = selected ? UnityEngine.Color.white : new UnityEngine.Color(0x80 / 255f, 0x80 / 255f, 0x80 / 255f);
        sprHourglass.color = selected ? UnityEngine.Color.white : new UnityEngine.Color(0x80 / 255f, 0x80 / 255f, 0x80/255f);
        lblTime.color = selected ? Utils.ParseColorStr("F0C067") : Utils.ParseColorStr("C4B596");
    }
}

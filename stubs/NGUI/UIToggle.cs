// Stand-in for NGUI's UIToggle: an on/off switch that a click flips; toggles of one group are exclusive; changes raise onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
    static readonly List<UIToggle> list = new List<UIToggle>();

    public static UIToggle current;

    public int group = 0;
    public bool startsActive = false;
    [SerializeField] bool optionCanBeNone = false;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool mIsActive = true;
    bool mStarted;

    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted) startsActive = value;
            else if (group == 0 || value || optionCanBeNone || !mIsActive) Set(value);
        }
    }

    // The active toggle of a group, or null.
    public static UIToggle GetActiveToggle(int group)
    {
        foreach (UIToggle toggle in list)
        {
            if (toggle != null && toggle.group == group && toggle.mIsActive) return toggle;
        }
        return null;
    }

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }

    void Start()
    {
        if (mStarted) return;
        mStarted = true;
        mIsActive = !startsActive;
        Set(startsActive);
    }

    void OnClick()
    {
        // Any OnClick flips an enabled toggle here; NGUI's toggle also ignores right clicks and
        // clicks while its collider is off.
        if (enabled) value = !value;
    }

    void Set(bool state)
    {
        if (!mStarted)
        {
            startsActive = state;
            return;
        }
        if (mIsActive == state) return;
        mIsActive = state;

        if (state && group != 0)
        {
            foreach (UIToggle other in list.ToArray())
            {
                if (other != this && other != null && other.group == group && other.mStarted) other.Set(false);
            }
        }

        UIToggle tgl = current;
        current = this;
        EventDelegate.Execute(onChange);
        current = tgl;
    }
}

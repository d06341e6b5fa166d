// Stand-in for NGUI's UIButton: a clickable object whose isEnabled gates clicks; it runs its onClick delegates and shows its state's sprite and colour.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs onClick only while isEnabled and shows the sprite for its state.
/// </summary>
public class UIButton : UIButtonColor
{
    // Local addition: the label showing the button's caption; a prefab that sets none gets a child label named "title".
    [SerializeField] UILabel mTitle;

    public UILabel title
    {
        get
        {
            if (mTitle == null)
            {
                Transform t = transform.Find("title");
                GameObject g = t != null ? t.gameObject : new GameObject("title");
                g.transform.SetParent(transform, false);
                mTitle = g.GetComponent<UILabel>() ?? g.AddComponent<UILabel>();
            }
            return mTitle;
        }
        set { mTitle = value; }
    }

    public List<EventDelegate> onClick = new List<EventDelegate>();

    [SerializeField] string mNormalSprite;
    [SerializeField] string mHoverSprite;
    [SerializeField] string mPressedSprite;
    [SerializeField] string mDisabledSprite;

    bool mEnabledNoCollider = true;

    protected override void OnInit()
    {
        base.OnInit();
        UISprite sp = targetWidget as UISprite;
        if (sp != null && string.IsNullOrEmpty(mNormalSprite)) mNormalSprite = sp.spriteName;
    }

    public string normalSprite
    {
        get
        {
            if (!mInitDone) OnInit();
            return mNormalSprite;
        }
        set
        {
            if (!mInitDone) OnInit();
            mNormalSprite = value;
            if (mState == State.Normal) ApplyState();
        }
    }

    public string hoverSprite
    {
        get { return mHoverSprite; }
        set { mHoverSprite = value; }
    }

    public string pressedSprite
    {
        get { return mPressedSprite; }
        set { mPressedSprite = value; }
    }

    public string disabledSprite
    {
        get { return mDisabledSprite; }
        set
        {
            mDisabledSprite = value;
            if (mState == State.Disabled) ApplyState();
        }
    }

    // Enabled means the button takes clicks: the component is on and its collider (if any) is on.
    public bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            Collider col = GetComponent<Collider>();
            if (col != null) return col.enabled;
            // Without a Collider this stub uses its own flag, true at first; NGUI instead checks a
            // Collider2D and otherwise counts the button disabled.
            return mEnabledNoCollider;
        }
        set
        {
            if (isEnabled == value) return;
            Collider col = GetComponent<Collider>();
            if (col != null) col.enabled = value;
            else mEnabledNoCollider = value;
            if (value) enabled = true;
            SetState(value ? State.Normal : State.Disabled);
        }
    }

    void Start()
    {
        SetState(isEnabled ? State.Normal : State.Disabled);
    }

    protected override void ApplyState()
    {
        base.ApplyState();
        UISprite sp = targetWidget as UISprite;
        if (sp != null)
        {
            // Hover and pressed states keep the normal sprite here, unlike NGUI, which shows
            // hoverSprite and pressedSprite.
            string name = mState == State.Disabled && !string.IsNullOrEmpty(mDisabledSprite) ? mDisabledSprite : mNormalSprite;
            if (!string.IsNullOrEmpty(name)) sp.spriteName = name;
        }
    }

    void OnClick()
    {
        if (isEnabled) EventDelegate.Execute(onClick);
    }
}

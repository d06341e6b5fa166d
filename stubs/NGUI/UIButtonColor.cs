// Stand-in for NGUI's UIButtonColor: gives the target widget of a control its colour for the control's state.
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
    protected enum State
    {
        Normal,
        Disabled,
    }

    public GameObject tweenTarget;
    public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
    public Color disabledColor = Color.grey;

    protected Color mDefaultColor;
    protected bool mInitDone;
    protected State mState = State.Normal;

    protected UIWidget targetWidget
    {
        get
        {
            GameObject t = tweenTarget != null ? tweenTarget : gameObject;
            return t.GetComponent<UIWidget>();
        }
    }

    public Color defaultColor
    {
        get
        {
            if (!mInitDone) OnInit();
            return mDefaultColor;
        }
        set
        {
            if (!mInitDone) OnInit();
            mDefaultColor = value;
            if (mState == State.Normal) ApplyState();
        }
    }

    // Takes the target's present look as the normal one.
    protected virtual void OnInit()
    {
        mInitDone = true;
        UIWidget w = targetWidget;
        mDefaultColor = w != null ? w.color : Color.white;
    }

    protected void SetState(State state)
    {
        if (!mInitDone) OnInit();
        mState = state;
        ApplyState();
    }

    /// <summary>
    /// Sets the colour at once and knows only normal and disabled; NGUI's UIButtonColor tweens it
    /// over its duration and has hover and pressed states.
    /// </summary>
    protected virtual void ApplyState()
    {
        UIWidget w = targetWidget;
        if (w != null) w.color = mState == State.Disabled ? disabledColor : mDefaultColor;
    }
}

// Stand-in for NGUI's UIButton: a clickable object whose isEnabled gates clicks; it runs its onClick delegates and shows its state's sprite and colour.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    enum State
    {
        Normal,
        Disabled,
    }

    // Local addition: the label showing the button's caption.
    public UILabel title;

    public GameObject tweenTarget;
    public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
    public Color disabledColor = Color.grey;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    [SerializeField] string mNormalSprite;
    [SerializeField] string mHoverSprite;
    [SerializeField] string mPressedSprite;
    [SerializeField] string mDisabledSprite;

    Color mDefaultColor;
    bool mInitDone;
    bool mEnabledNoCollider = true;
    State mState = State.Normal;

    UIWidget targetWidget
    {
        get
        {
            GameObject t = tweenTarget != null ? tweenTarget : gameObject;
            return t.GetComponent<UIWidget>();
        }
    }

    void Init()
    {
        if (mInitDone) return;
        mInitDone = true;
        UIWidget w = targetWidget;
        mDefaultColor = w != null ? w.color : Color.white;
        UISprite sp = w as UISprite;
        if (sp != null && string.IsNullOrEmpty(mNormalSprite)) mNormalSprite = sp.spriteName;
    }

    public Color defaultColor
    {
        get { Init(); return mDefaultColor; }
        set
        {
            Init();
            mDefaultColor = value;
            if (mState == State.Normal) ApplyState();
        }
    }

    public string normalSprite
    {
        get { Init(); return mNormalSprite; }
        set
        {
            Init();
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
        Init();
        SetState(isEnabled ? State.Normal : State.Disabled);
    }

    void SetState(State state)
    {
        Init();
        mState = state;
        ApplyState();
    }

    void ApplyState()
    {
        UIWidget w = targetWidget;
        if (w == null) return;
        w.color = mState == State.Disabled ? disabledColor : mDefaultColor;
        UISprite sp = w as UISprite;
        if (sp != null)
        {
            string name = mState == State.Disabled && !string.IsNullOrEmpty(mDisabledSprite) ? mDisabledSprite : mNormalSprite;
            if (!string.IsNullOrEmpty(name)) sp.spriteName = name;
        }
    }

    void OnClick()
    {
        if (isEnabled) EventDelegate.Execute(onClick);
    }
}

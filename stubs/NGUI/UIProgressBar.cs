// Stand-in for NGUI's UIProgressBar: holds a value in 0..1, shows it on its foreground widget and raises onChange when it changes.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
    public delegate void OnDragFinished();

    public OnDragFinished onDragFinished;
    public Transform thumb;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] protected UIWidget mFG;
    [SerializeField] protected float mValue = 1f;

    public UIWidget foregroundWidget
    {
        get { return mFG; }
        set
        {
            if (mFG != value)
            {
                mFG = value;
                ForceUpdate();
            }
        }
    }

    public float value
    {
        get { return mValue; }
        set
        {
            float val = Mathf.Clamp01(value);
            if (mValue == val) return;
            mValue = val;
            ForceUpdate();
            EventDelegate.Execute(onChange);
        }
    }

    protected virtual void Start()
    {
        ForceUpdate();
    }

    // Shows the value: a filled foreground is filled that far; the thumb sits at that point of the foreground.
    protected virtual void ForceUpdate()
    {
        UIBasicSprite sprite = mFG as UIBasicSprite;
        if (sprite != null && sprite.type == UIBasicSprite.Type.Filled)
        {
            sprite.fillAmount = mValue;
        }
        if (thumb != null && mFG != null)
        {
            Vector4 r = mFG.localRect;
            Vector3 local = new Vector3(Mathf.Lerp(r.x, r.z, mValue), (r.y + r.w) * 0.5f, 0f);
            thumb.position = mFG.cachedTransform.TransformPoint(local);
        }
    }
}

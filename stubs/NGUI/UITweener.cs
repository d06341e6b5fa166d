// Stand-in for NGUI's UITweener: moves a value from its start to its end over a duration on the engine's clock, then runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float delay = 0f;
    public float duration = 1f;
    [SerializeField] bool ignoreTimeScale = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    bool mStarted;
    float mStartTime;
    float mDuration;
    float mAmountPerDelta = 1000f;
    float mFactor;

    float amountPerDelta
    {
        get
        {
            if (mDuration != duration)
            {
                mDuration = duration;
                mAmountPerDelta = Mathf.Abs(duration > 0f ? 1f / duration : 1000f) * Mathf.Sign(mAmountPerDelta);
            }
            return mAmountPerDelta;
        }
    }

    protected virtual void Start()
    {
        Update();
    }

    void Update()
    {
        float delta = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
        float time = ignoreTimeScale ? RealTime.time : Time.time;

        if (!mStarted)
        {
            delta = 0f;
            mStarted = true;
            mStartTime = time + delay;
        }
        if (time < mStartTime) return;

        mFactor += amountPerDelta * delta;
        bool finished = (mDuration == 0f) || (amountPerDelta > 0f ? mFactor >= 1f : mFactor <= 0f);
        mFactor = Mathf.Clamp01(mFactor);
        OnUpdate(mFactor, finished);

        if (finished)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    // Replaces the finished callbacks with this one.
    public void SetOnFinished(EventDelegate.Callback del)
    {
        onFinished.Clear();
        onFinished.Add(new EventDelegate(del));
    }

    public void PlayForward() { Play(true); }

    public void PlayReverse() { Play(false); }

    void Play(bool forward)
    {
        mAmountPerDelta = Mathf.Abs(amountPerDelta);
        if (!forward) mAmountPerDelta = -mAmountPerDelta;
        enabled = true;
        Update();
    }

    // Back to the start of the current direction, shown at once; the delay counts again.
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = (amountPerDelta < 0f) ? 1f : 0f;
        OnUpdate(mFactor, false);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    // The object's tween of type T (added if missing), set to run from its current value over duration.
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.mStarted = false;
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
        comp.enabled = true;
        return comp;
    }
}

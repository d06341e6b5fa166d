// Stand-in for NGUI's TypewriterEffect: reveals the text of the label on its object a few characters per second, then runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 20;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    UILabel mLabel;
    string mFullText = "";
    int mCurrentOffset = 0;
    float mNextChar = 0f;
    bool mReset = true;
    bool mActive = false;

    public bool isActive { get { return mActive; } }

    // Shows the whole text at once and ends the effect.
    public void Finish()
    {
        if (!mActive) return;
        if (mReset) Begin();
        mActive = false;
        if (mLabel == null) return;
        mCurrentOffset = mFullText.Length;
        mLabel.text = mFullText;
        EventDelegate.Execute(onFinished);
    }

    void Begin()
    {
        mCurrentOffset = 0;
        mReset = false;
        mLabel = GetComponent<UILabel>();
        mFullText = mLabel != null ? mLabel.text : "";
        mNextChar = RealTime.time;
    }

    // Starts revealing the label's current text from its first character.
    public void ResetToBeginning()
    {
        mReset = true;
        mActive = true;
        Update();
    }

    void OnEnable()
    {
        mReset = true;
        mActive = true;
    }

    void Update()
    {
        if (!mActive) return;
        if (mReset) Begin();
        if (mLabel == null)
        {
            mActive = false;
            return;
        }

        float delay = 1f / Mathf.Max(1, charsPerSecond);
        while (mCurrentOffset < mFullText.Length && mNextChar <= RealTime.time)
        {
            // Markup tags appear whole with the character after them.
            int sym;
            while (mCurrentOffset < mFullText.Length && (sym = NGUIText.SymbolLength(mFullText, mCurrentOffset)) > 0)
                mCurrentOffset += sym;
            if (mCurrentOffset < mFullText.Length) ++mCurrentOffset;
            mNextChar += delay;
        }
        mLabel.text = mFullText.Substring(0, mCurrentOffset);

        if (mCurrentOffset >= mFullText.Length)
        {
            mActive = false;
            EventDelegate.Execute(onFinished);
        }
    }
}

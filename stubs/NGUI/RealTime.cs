// Stand-in for NGUI's RealTime: time that ignores the time scale, read from the engine's clock.
using UnityEngine;

public class RealTime : MonoBehaviour
{
    static int mFrame = -1;
    static float mPrevTime;
    static float mDelta;

    public static float time { get { return Time.unscaledTime; } }

    // The frame's unscaled length: the scaled delta undone, or (when time is stopped) the unscaled
    // time since the last frame it was read in.
    public static float deltaTime
    {
        get
        {
            int f = Time.frameCount;
            if (f != mFrame)
            {
                float now = Time.unscaledTime;
                mDelta = mFrame < 0 ? 0f : now - mPrevTime;
                mPrevTime = now;
                mFrame = f;
            }
            if (Time.timeScale > 0f) return Time.deltaTime / Time.timeScale;
            return mDelta;
        }
    }
}

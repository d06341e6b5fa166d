// Stand-in for GoKit's easing functions: ease(elapsed, start, change, duration) for each GoEaseType.
using System;

internal static class GoEase
{
    public static Func<float, float, float, float, float> Function(GoEaseType type)
    {
        switch (type)
        {
            case GoEaseType.BackOut:
                return BackOut;
            default:
                return Linear;
        }
    }

    static float Linear(float t, float b, float c, float d)
    {
        return c * t / d + b;
    }

    // Overshoots the end by about 10% and settles back on it.
    static float BackOut(float t, float b, float c, float d)
    {
        const float s = 1.70158f;
        t = t / d - 1f;
        return c * (t * t * ((s + 1f) * t + s) + 1f) + b;
    }
}

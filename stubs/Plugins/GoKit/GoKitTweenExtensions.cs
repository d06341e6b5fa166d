// Stand-in for GoKit's Transform tween extensions: localPositionTo.
using UnityEngine;

public static class GoKitTweenExtensions
{
    // Tweens the Transform's localPosition to endValue over duration seconds.
    public static GoTween localPositionTo(this Transform self, float duration, Vector3 endValue, bool isRelative = false)
    {
        return Go.to(self, duration, new GoTweenConfig().localPosition(endValue, isRelative));
    }
}

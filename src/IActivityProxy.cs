/*
 * Contract for querying an activity's open state, notifications, timing and data.
 */
using UnityEngine;

public interface IActivityProxy
{
    bool IsOpen();
    bool HasNotify();
    ulong GetStartTime();
    bool IsShowCountDown();
    int GetRemainingTime();
    ActivityData GetActivityData();
}

/*
 * Touch input abstraction: a touch count plus position, delta and phase by index.
 */
using UnityEngine;

public interface IInputDevice
{
    int GetTouchCount();
    Vector2 GetTouchPosition(int idx);
    Vector2 GetTouchDeltaPosition(int idx);
    TouchPhase GetTouchPhase(int idx);
}

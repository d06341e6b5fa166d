using UnityEngine;

/// <summary>
/// Turns a held press into repeated calls: once the press has lasted pressDelay seconds,
/// OnLongPress(true) runs every repeatInterval seconds until release, and OnLongPress(false)
/// runs on the release that ends a long press.
/// </summary>
public class UILongPressButton : MonoBehaviour
{
    public delegate void OnLongPressHandler(bool state);

    public OnLongPressHandler OnLongPress;
    public float pressDelay = 0.5f;
    public float repeatInterval = 0.1f;

    private bool _pressed;
    private bool _longPressing;
    private float _nextTime;

    void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            if (!enabled)
            {
                return;
            }
            _pressed = true;
            _longPressing = false;
            _nextTime = Time.realtimeSinceStartup + pressDelay;
            return;
        }
        _pressed = false;
        if (_longPressing)
        {
            _longPressing = false;
            if (OnLongPress != null)
            {
                OnLongPress(false);
            }
        }
    }

    void Update()
    {
        if (!_pressed || Time.realtimeSinceStartup < _nextTime)
        {
            return;
        }
        _longPressing = true;
        _nextTime = Time.realtimeSinceStartup + repeatInterval;
        if (OnLongPress != null)
        {
            OnLongPress(true);
        }
    }

    void OnDisable()
    {
        OnPress(false);
    }
}

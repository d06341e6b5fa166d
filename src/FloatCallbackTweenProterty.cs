using System;

/// <summary>
/// A GoKit tween property with no target member: it eases a float from startValue to endValue and
/// hands each value to the callback, e.g. 0 to 1 as a progress the caller maps onto its own values.
/// With isRelative, endValue is the change added to startValue.
/// </summary>
public class FloatCallbackTweenProterty : AbstractTweenProperty
{
    private float _startValue;
    private float _endValue;
    private float _diffValue;
    private Action<float> _callback;

    public FloatCallbackTweenProterty(float startValue, float endValue, Action<float> callback, bool isRelative = false)
        : base(isRelative)
    {
        _startValue = startValue;
        _endValue = endValue;
        _callback = callback;
    }

    public override void prepareForUse()
    {
        _diffValue = _isRelative ? _endValue : _endValue - _startValue;
    }

    public override void tick(float totalElapsedTime)
    {
        var value = _easeFunction(totalElapsedTime, _startValue, _diffValue, _ownerTween.duration);
        if (_callback != null)
        {
            _callback(value);
        }
    }
}

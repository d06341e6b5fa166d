// Stand-in for GoKit's float/Vector2/Vector3/Color/scale/localPosition properties: drives a public property or field of the target by name.
using System;
using System.Reflection;
using UnityEngine;

internal class MemberTweenProperty : AbstractTweenProperty
{
    readonly string _name;
    readonly object _endValue;
    object _target;
    PropertyInfo _property;
    FieldInfo _field;
    object _start, _diff;

    public MemberTweenProperty(string name, object endValue, bool isRelative) : base(isRelative)
    {
        _name = name;
        _endValue = endValue;
    }

    public override string ToString()
    {
        return _name;
    }

    internal override bool validateTarget(object target)
    {
        _target = target;
        Type t = target.GetType();
        Type want = _endValue.GetType();
        _property = t.GetProperty(_name, BindingFlags.Public | BindingFlags.Instance);
        if (_property != null && _property.PropertyType == want && _property.CanRead && _property.CanWrite)
        {
            return true;
        }
        _property = null;
        _field = t.GetField(_name, BindingFlags.Public | BindingFlags.Instance);
        if (_field != null && _field.FieldType == want)
        {
            return true;
        }
        _field = null;
        return false;
    }

    object Get()
    {
        return _property != null ? _property.GetValue(_target, null) : _field.GetValue(_target);
    }

    void Set(object v)
    {
        if (_property != null)
        {
            _property.SetValue(_target, v, null);
        }
        else
        {
            _field.SetValue(_target, v);
        }
    }

    public override void prepareForUse()
    {
        _start = Get();
        _diff = _isRelative ? _endValue : Sub(_endValue, _start);
    }

    public override void tick(float totalElapsedTime)
    {
        float f = _easeFunction(totalElapsedTime, 0f, 1f, _ownerTween.duration);
        Set(AddScaled(_start, _diff, f));
    }

    static object Sub(object a, object b)
    {
        if (a is float) return (float)a - (float)b;
        if (a is Vector2) return (Vector2)a - (Vector2)b;
        if (a is Vector3) return (Vector3)a - (Vector3)b;
        return (Color)a - (Color)b;
    }

    static object AddScaled(object start, object diff, float f)
    {
        if (start is float) return (float)start + (float)diff * f;
        if (start is Vector2) return (Vector2)start + (Vector2)diff * f;
        if (start is Vector3) return (Vector3)start + (Vector3)diff * f;
        return (Color)start + (Color)diff * f;
    }
}

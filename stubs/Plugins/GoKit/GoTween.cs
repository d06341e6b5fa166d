// Stand-in for GoKit's GoTween: a tween of one target's properties.
using System.Collections.Generic;
using UnityEngine;

public class GoTween : AbstractGoTween
{
    internal object target { get; private set; }
    readonly List<AbstractTweenProperty> _properties = new List<AbstractTweenProperty>();

    public GoTween(object target, float duration, GoTweenConfig config)
    {
        this.target = target;
        setup(duration, config);
        foreach (AbstractTweenProperty p in config.tweenProperties)
        {
            if (p.validateTarget(target))
            {
                p.init(this);
                _properties.Add(p);
            }
            else
            {
                Debug.LogWarning("GoTween: " + target.GetType().Name + " has no property " + p + " of that type to tween; left out");
            }
        }
    }

    // A target that is an engine object and was destroyed ends the tween.
    internal bool targetGone
    {
        get
        {
            Object o = target as Object;
            return !ReferenceEquals(o, null) && o == null;
        }
    }

    internal override void begin()
    {
        foreach (AbstractTweenProperty p in _properties)
        {
            p.prepareForUse();
        }
    }

    internal override void apply(float t)
    {
        foreach (AbstractTweenProperty p in _properties)
        {
            p.tick(t);
        }
    }
}

// Stand-in for GoKit's AbstractTweenProperty: one value a tween drives, eased over the tween's duration.
using System;

public abstract class AbstractTweenProperty
{
    protected bool _isRelative;
    protected GoTween _ownerTween;
    // (elapsed, start, change, duration) -> value
    protected Func<float, float, float, float, float> _easeFunction;

    public AbstractTweenProperty(bool isRelative)
    {
        _isRelative = isRelative;
    }

    // False when the target has nothing this property can drive; the tween then leaves it out.
    internal virtual bool validateTarget(object target)
    {
        return true;
    }

    internal void init(GoTween owner)
    {
        _ownerTween = owner;
        _easeFunction = GoEase.Function(owner.easeType);
    }

    // Called when the tween begins (after its delay): read start values here.
    public abstract void prepareForUse();

    // elapsed runs from 0 to the tween's duration within the current leg.
    public abstract void tick(float totalElapsedTime);
}

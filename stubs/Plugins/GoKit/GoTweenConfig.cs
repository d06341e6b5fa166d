// Stand-in for GoKit's GoTweenConfig: the properties, easing, delay, iterations and callbacks of a tween to build.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoTweenConfig
{
    internal readonly List<AbstractTweenProperty> tweenProperties = new List<AbstractTweenProperty>();

    // -1 repeats without end.
    public int iterations = 1;
    public GoLoopType loopType = GoLoopType.RestartFromBeginning;
    internal GoEaseType easeType = GoEaseType.Linear;
    internal float delay;

    internal Action<AbstractGoTween> onBeginHandler;
    internal Action<AbstractGoTween> onUpdateHandler;
    internal Action<AbstractGoTween> onIterationEndHandler;
    public Action<AbstractGoTween> onCompleteHandler;

    public GoTweenConfig floatProp(string propertyName, float endValue, bool isRelative = false)
    {
        return addTweenProperty(new MemberTweenProperty(propertyName, endValue, isRelative));
    }

    public GoTweenConfig vector2Prop(string propertyName, Vector2 endValue, bool isRelative = false)
    {
        return addTweenProperty(new MemberTweenProperty(propertyName, endValue, isRelative));
    }

    public GoTweenConfig vector3Prop(string propertyName, Vector3 endValue, bool isRelative = false)
    {
        return addTweenProperty(new MemberTweenProperty(propertyName, endValue, isRelative));
    }

    public GoTweenConfig colorProp(string propertyName, Color endValue, bool isRelative = false)
    {
        return addTweenProperty(new MemberTweenProperty(propertyName, endValue, isRelative));
    }

    // Transform.localScale, uniform or per axis.
    public GoTweenConfig scale(float endValue, bool isRelative = false)
    {
        return scale(new Vector3(endValue, endValue, endValue), isRelative);
    }

    public GoTweenConfig scale(Vector3 endValue, bool isRelative = false)
    {
        return addTweenProperty(new MemberTweenProperty("localScale", endValue, isRelative));
    }

    // Transform.localPosition.
    public GoTweenConfig localPosition(Vector3 endValue, bool isRelative = false)
    {
        return addTweenProperty(new MemberTweenProperty("localPosition", endValue, isRelative));
    }

    public GoTweenConfig addTweenProperty(AbstractTweenProperty tweenProp)
    {
        tweenProperties.Add(tweenProp);
        return this;
    }

    public GoTweenConfig setEaseType(GoEaseType easeType)
    {
        this.easeType = easeType;
        return this;
    }

    public GoTweenConfig setDelay(float seconds)
    {
        delay = seconds;
        return this;
    }

    public GoTweenConfig setIterations(int iterations)
    {
        this.iterations = iterations;
        return this;
    }

    public GoTweenConfig onBegin(Action<AbstractGoTween> onBegin)
    {
        onBeginHandler = onBegin;
        return this;
    }

    public GoTweenConfig onUpdate(Action<AbstractGoTween> onUpdate)
    {
        onUpdateHandler = onUpdate;
        return this;
    }

    public GoTweenConfig onIterationEnd(Action<AbstractGoTween> onIterationEnd)
    {
        onIterationEndHandler = onIterationEnd;
        return this;
    }

    public GoTweenConfig onComplete(Action<AbstractGoTween> onComplete)
    {
        onCompleteHandler = onComplete;
        return this;
    }
}

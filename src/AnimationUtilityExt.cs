/*
 * Defines one-shot animations that each snap a target to a start value and then start a tween
 * toward an end value, run as a coroutine through BaseAnimation.DoAnimation. Subclasses implement
 * DoAnimationImp, which writes the begin value and stores the GoTween returned by Go.to in the
 * shared tween field. DoAnimation then waits on that tween and fires completeHandler. Interrupt
 * can end a run from outside and fires the handler itself, after which Reset must be called before
 * the same instance can run again. Some subclasses also build a reversed copy with start and end
 * swapped.
 */
using UnityEngine;
using System.Collections;

public abstract class BaseAnimation
{
    /// <summary>
    /// Becomes true once the handler has fired for the current run, or once Interrupt ran, so
    /// Interrupt never fires completeHandler a second time.
    /// </summary>
    private bool _completed = false;

    /// <summary>
    /// Once set, DoAnimation exits at its next check without firing the handler; it stays set until
    /// Reset.
    /// </summary>
    private bool _interruptted = false;

    public System.Action completeHandler;

    /// <summary>
    /// Every constructor overwrites this default with its own animDuration argument, so 0.3 is
    /// never the running value.
    /// </summary>
    public float animDuration = 0.3f;

    public GoEaseType easeType = GoEaseType.BackOut;

    /// <summary>
    /// Stays null if DoAnimationImp never assigns it, and DoAnimation then completes without
    /// waiting.
    /// </summary>
    public GoTween tween;

    public BaseAnimation(float animDuration)
    {
        this.animDuration = animDuration;
    }

    public virtual void DoAnimationImp()
    {

    }

    public virtual IEnumerator DoAnimation()
    {
        // An instance that was interrupted earlier and not Reset does nothing.
        if (_interruptted)
        {
            yield break;
        }

        _completed = false;

        DoAnimationImp();

        if(null != tween)
        {
            yield return tween.waitForCompletion();
        }

        // Interrupt has already fired the handler and marked the run complete, so returning here
        // keeps the handler from firing twice.
        if (_interruptted)
        {
            yield break;
        }

        _completed = true;

        if(null != completeHandler)
        {
            completeHandler();
        }
    }

    /// <summary>
    /// Returns null in the base class, so callers must handle animations with no reverse, such as
    /// the GameObject scale and slide ones.
    /// </summary>
    public virtual BaseAnimation GetReverseAnimation()
    {
        return null;
    }

    /// <summary>
    /// A second call, or a call after a normal finish, fires nothing more because _completed is
    /// already true.
    /// </summary>
    public void Interrupt()
    {
        _interruptted = true;

        if(!_completed && null != tween)
        {
            tween.complete();
        }
        
        if(!_completed && null != completeHandler)
        {
            completeHandler();
        }

        _completed = true;
    }

    /// <summary>
    /// Clears both flags so that a stopped or finished instance can be passed to DoAnimation again.
    /// </summary>
    public void Reset()
    {
        _interruptted = false;
        _completed = false;
    }
}

public class FloatPropertyUpdateAnimation : BaseAnimation
{
    public object target;

    public float beginValue;

    public float endValue;

    public string propName;

    public FloatPropertyUpdateAnimation(object target, float beginValue, float endValue, string propName, float animDuration)
        : base(animDuration)
    {
        this.target = target;

        this.beginValue = beginValue;

        this.endValue = endValue;

        this.propName = propName;
    }

    public override void DoAnimationImp()
    {
        // propName must name a public property on the runtime type of target; otherwise
        // GetProperty returns null and SetValue throws.
        var type = target.GetType();

        var propInfo = type.GetProperty(propName);

        propInfo.SetValue(target, beginValue, null);

        // The config names propName and endValue; the returned tween is kept so DoAnimation can
        // wait on it.
        tween = Go.to(target, animDuration, new GoTweenConfig()
            .floatProp(propName, endValue)
            .setEaseType(easeType));
    }

    public override BaseAnimation GetReverseAnimation()
    {
        // The reverse copies the target, the swapped values and the duration, but not easeType or
        // completeHandler, which fall back to BackOut and null.
        return new FloatPropertyUpdateAnimation(target, endValue, beginValue, propName, animDuration);
    }
}

public class GUIAnchorScaleAnimation : BaseAnimation
{
    public GUIAnchor target;

    public Vector2 beginSize;

    public Vector2 endSize;

    public GUIAnchorScaleAnimation(GUIAnchor target, Vector2 beginSize, Vector2 endSize, float animDuration = 0.6f)
        : base(animDuration)
    {
        this.target = target;

        this.beginSize = beginSize;

        this.endSize = endSize;
    }


    override public void DoAnimationImp()
    {
        target.Size = beginSize;

        tween = Go.to(target, animDuration, new GoTweenConfig()
            .vector2Prop("Size", endSize)
            .setEaseType(easeType));
    }

    public override BaseAnimation GetReverseAnimation()
    {
        // No duration is passed, so the reverse runs for the constructor default of 0.6 seconds
        // whatever this instance's animDuration is; easeType and completeHandler are not copied
        // either.
        return new GUIAnchorScaleAnimation(target, endSize, beginSize);
    }
}

public class GUIAnchorSlideAnimation : BaseAnimation
{
    public GUIAnchor target;

    public Vector2 beginPos;

    public Vector2 endPos;

    public GUIAnchorSlideAnimation(GUIAnchor target, Vector2 beginPos, Vector2 endPos, float animDuration = 0.6f)
        : base(animDuration)
    {
        this.target = target;

        this.beginPos = beginPos;

        this.endPos = endPos;
    }


    override public void DoAnimationImp()
    {
        target.Position = beginPos;

        tween = Go.to(target, animDuration, new GoTweenConfig()
            .vector2Prop("Position", endPos)
            .setEaseType(easeType));
    }

    public override BaseAnimation GetReverseAnimation()
    {
        // As with the scale reverse, the duration falls back to 0.6 seconds and the handler and
        // ease type are not carried over.
        return new GUIAnchorSlideAnimation(target, endPos, beginPos);
    }
}

public class GoScaleAnimation : BaseAnimation
{
    public GameObject target;

    public Vector3 beginScale;

    public Vector3 endScale;

    public GoScaleAnimation(GameObject target, Vector3 beginScale, Vector3 endScale
        , float animDuration = 2.0f)
        : base(animDuration)
    {
        this.target = target;

        this.beginScale = beginScale;

        this.endScale = endScale;
    }


    override public void DoAnimationImp()
    {
        // When start and end nearly match, nothing is written and no tween is created, so on a
        // fresh instance DoAnimation finishes at once and fires the handler.
        if (Utils.NearlyEquals(endScale, beginScale))
        {
            return;
        }

        // Snapping to beginScale first means the tween always starts from a known value rather
        // than from the transform's current scale.
        target.transform.localScale = beginScale;

        tween = Go.to(target.transform, animDuration, new GoTweenConfig()
            .scale(endScale)
            .setEaseType(easeType));
    }
}

public class GoSlideAnimation : BaseAnimation
{
    public GameObject target;

    public Vector3 beginPos;

    public Vector3 endPos;

    public GoSlideAnimation(GameObject target, Vector3 beginPos, Vector3 endPos
        , float animDuration = 2.0f)
        : base(animDuration)
    {
        this.target = target;

        this.beginPos = beginPos;

        this.endPos = endPos;
    }


    override public void DoAnimationImp()
    {
        if (Utils.NearlyEquals(endPos, beginPos))
        {
            return;
        }

        target.transform.localPosition = beginPos;

        tween = Go.to(target.transform, animDuration, new GoTweenConfig()
            .localPosition(endPos)
            .setEaseType(easeType));
    }
}

public class UIPanelAlphaAnimation : FloatPropertyUpdateAnimation
{
    /// <summary>
    /// propName is fixed to "alpha", so the reflection in DoAnimationImp needs a public alpha
    /// property on the panel's runtime type.
    /// </summary>
    public UIPanelAlphaAnimation(UIPanel target, float beginAlpha, float endAlpha, float animDuration = 2.0f)
        : base(target, beginAlpha, endAlpha, "alpha", animDuration)
    {

    }

}

public class UIWidgetAlphaAnimation : FloatPropertyUpdateAnimation
{
    public UIWidgetAlphaAnimation(UIWidget target, float beginAlpha, float endAlpha, float animDuration = 2.0f)
        : base(target, beginAlpha, endAlpha, "alpha", animDuration)
    {
        
    }
}

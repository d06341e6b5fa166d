// Stand-in for GoKit's Go: starts and kills tweens, and advances them every frame from a hidden DontDestroyOnLoad object.
using System.Collections.Generic;
using UnityEngine;

public class Go : MonoBehaviour
{
    static Go _instance;
    static readonly List<AbstractGoTween> _tweens = new List<AbstractGoTween>();

    // Made on first use and kept across scene loads.
    static Go instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("GoKit");
                go.hideFlags = HideFlags.HideInHierarchy;
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<Go>();
            }
            return _instance;
        }
    }

    public static GoTween to(object target, float duration, GoTweenConfig config)
    {
        GoTween tween = new GoTween(target, duration, config);
        addTween(tween);
        return tween;
    }

    static void addTween(AbstractGoTween tween)
    {
        _ = instance;
        _tweens.Add(tween);
    }

    public static bool removeTween(AbstractGoTween tween)
    {
        if (tween == null || !_tweens.Contains(tween))
        {
            return false;
        }
        tween.destroy();
        _tweens.Remove(tween);
        return true;
    }

    public static void killAllTweensWithTarget(object target)
    {
        foreach (AbstractGoTween t in _tweens.ToArray())
        {
            GoTween gt = t as GoTween;
            if (gt != null && ReferenceEquals(gt.target, target))
            {
                removeTween(t);
            }
        }
    }

    public static void killAllTweens()
    {
        foreach (AbstractGoTween t in _tweens.ToArray())
        {
            removeTween(t);
        }
    }

    void Update()
    {
        // Every tween advances by Time.deltaTime in Update here; GoKit also offers late, fixed and
        // unscaled updates and a time scale.
        float dt = Time.deltaTime;
        // Callbacks may start or kill tweens while this runs.
        foreach (AbstractGoTween t in _tweens.ToArray())
        {
            GoTween gt = t as GoTween;
            if (gt != null && gt.targetGone)
            {
                t.destroy();
            }
            t.update(dt);
            if (t.isDone)
            {
                _tweens.Remove(t);
            }
        }
    }
}

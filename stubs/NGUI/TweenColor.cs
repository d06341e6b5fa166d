// Stand-in for NGUI's TweenColor: tweens the colour of the widget on an object.
using UnityEngine;

/// <summary>
/// Only a UIWidget here; NGUI's TweenColor also colours a SpriteRenderer, Light or material.
/// </summary>
public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    public Color value
    {
        get
        {
            UIWidget w = GetComponent<UIWidget>();
            return w != null ? w.color : Color.white;
        }
        set
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) w.color = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Color.Lerp(from, to, factor);
    }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor comp = UITweener.Begin<TweenColor>(go, duration);
        comp.from = comp.value;
        comp.to = color;
        return comp;
    }
}

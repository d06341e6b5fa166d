/*
 * A label that wraps its text in underline tags before NGUI processes it, unless the text already
 * starts with one, and resizes its collider automatically.
 */
using UnityEngine;

/// <summary>
/// 하이퍼링크
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class Hyperlink : UILabel
{
    public Hyperlink()
    {
        autoResizeBoxCollider = true;
    }

    protected override void ProcessText(bool legacyMode, bool full)
    {
        if (!text.StartsWith("[u]"))
            text = "[u]" + text + "[/u]";

        base.ProcessText(legacyMode, full);
    }
}

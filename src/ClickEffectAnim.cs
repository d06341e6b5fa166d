/*
 * Plays a click pulse on a GameObject: a tween drives the "_Mult" float on the materials of the
 * SpriteRenderers found under it when Add is called. The float goes from 1 up to 2 and back. Only
 * when a callback is given does completion call it and put back the recorded materials.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class ClickEffectAnim : MonoBehaviour
{
    public static void Add(GameObject go,Action callback=null)
    {
        var srs = go.GetComponentsInChildren<SpriteRenderer>();
        var oldMats = new Dictionary<SpriteRenderer, Material>();
        var config = new GoTweenConfig();
        config.addTweenProperty(new FloatCallbackTweenProterty(1, 2, (obj) =>
        {
            try
            {
                foreach (var sr in srs)
                {
                    if (!oldMats.ContainsKey(sr))
                    {
                        // Records the shared material once per renderer, before sr.material makes
                        // a per-renderer copy, so onComplete can restore it.
                        oldMats.Add(sr, sr.sharedMaterial);
                    }
                    sr.material.SetFloat("_Mult", obj);
                }
            }
            catch (Exception)
            {
            }
        }, false));
        config.loopType = GoLoopType.PingPong;
        // PingPong with two iterations runs 1 to 2, then 2 back to 1.
        config.setIterations(2);
        if (callback!=null)
        {
            config.onComplete(obj =>
            {
                callback();
                foreach (var sr in srs)
                {
                    if (sr==null)
                    {
                        return;
                    }
                    sr.material = oldMats[sr];
                }
                oldMats.Clear();
            });
        }
        Go.to(go, 0.2f, config);
    }
}

/*
 * Keeps a global on/off flag for each render type, all starting on, plus a registry of live
 * RenderSwitch objects. Setting a flag pushes it to every registered switch of that type. Switches
 * also read the flags themselves when they initialise or become enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwitchManager
{
    private static SwitchManager mInstance;
    public static SwitchManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new SwitchManager();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// The constructor also sets the static instance, so creating one directly replaces the one
    /// that Instance returns.
    /// </summary>
    public SwitchManager()
    {
        mInstance = this;
        Init();
    }

    private int mCurBeginId = 1;
    private Dictionary<int, RenderSwitch> mAllRenderSw = new Dictionary<int, RenderSwitch>();
    private Dictionary<RenderType, bool> mRenderSetting = new Dictionary<RenderType, bool>();

    private void Init()
    {
        System.Array enums = System.Enum.GetValues(typeof(RenderType));
        for (var i = 0; i < enums.Length; ++i)
        {
            RenderType t = (RenderType)enums.GetValue(i);
            mRenderSetting.Add(t, true);
        }
    }

    public void AddRenderSwitch(RenderSwitch renderSw) {
        // The counter is pre-incremented, so the first id handed out is 2, and ids only grow.
        var id = ++mCurBeginId;
        renderSw.SetId(id);
        mAllRenderSw.Add(id, renderSw);
    }

    public void RemoveRenderSwitch(int id)
    {
        mAllRenderSw.Remove(id);
    }

    public void SetRenderState(RenderType type, bool isShow)
    {
        // An unchanged value returns early, so no switch is touched needlessly.
        if (mRenderSetting[type] == isShow)
            return;

        mRenderSetting[type] = isShow;
        var enumerator = mAllRenderSw.GetEnumerator();
        while (enumerator.MoveNext())
        {
            var sw = enumerator.Current.Value;
            if (sw.Type == type)
            {
                sw.SetActive(isShow);
            }
        }
    }

    public bool GetRenderState(RenderType type)
    {
        return mRenderSetting[type];
    }
}

// Stand-in for NGUI's SpringPanel: springs a panel (and the clip offset with it) to a target position over a few frames.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    UIPanel mPanel;

    void Start()
    {
        mPanel = GetComponent<UIPanel>();
    }

    void Update()
    {
        AdvanceTowardsPosition();
    }

    void AdvanceTowardsPosition()
    {
        Transform t = transform;
        float delta = RealTime.deltaTime;
        bool trigger = false;
        Vector3 before = t.localPosition;
        Vector3 after = Vector3.Lerp(before, target, NGUIMath.SpringLerp(strength, delta));

        if ((after - target).sqrMagnitude < 0.01f)
        {
            after = target;
            enabled = false;
            trigger = true;
        }
        t.localPosition = after;

        Vector3 offset = after - before;
        // After moving, NGUI's SpringPanel also updates the scroll view's scrollbars; this stub
        // only shifts the clip offset.
        if (mPanel == null) mPanel = GetComponent<UIPanel>();
        if (mPanel != null)
        {
            Vector2 co = mPanel.clipOffset;
            co.x -= offset.x;
            co.y -= offset.y;
            mPanel.clipOffset = co;
        }

        if (trigger && onFinished != null) onFinished();
    }

    // Starts (or retargets) the spring on go toward pos.
    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }
}

// Stand-in for NGUI's UICenterOnChild: springs the scroll view above it so that one of this object's children sits in the middle of the view.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    [SerializeField] float springStrength = 8f;
    public OnCenterCallback onCenter;

    UIScrollView mScrollView;
    GameObject mCenteredObject;

    public GameObject centeredObject { get { return mCenteredObject; } }

    void Start()
    {
        // This stub recentres only here and when called; NGUI's also recentres after each drag of
        // the scroll view.
        Recenter();
    }

    // Centres on the active child nearest the middle of the view.
    public void Recenter()
    {
        if (mScrollView == null) mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        if (mScrollView == null || mScrollView.panel == null) return;
        Vector3 center = PanelCenter(mScrollView.panel);

        Transform closest = null;
        float min = float.MaxValue;
        Transform trans = transform;
        for (int i = 0; i < trans.childCount; ++i)
        {
            Transform t = trans.GetChild(i);
            if (!t.gameObject.activeInHierarchy) continue;
            float sqr = (t.position - center).sqrMagnitude;
            if (sqr < min)
            {
                min = sqr;
                closest = t;
            }
        }
        CenterOn(closest, center);
    }

    public void CenterOn(Transform target)
    {
        if (mScrollView == null) mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        if (mScrollView == null || mScrollView.panel == null) return;
        CenterOn(target, PanelCenter(mScrollView.panel));
    }

    static Vector3 PanelCenter(UIPanel panel)
    {
        Vector4 clip = panel.finalClipRegion;
        return panel.cachedTransform.TransformPoint(new Vector3(clip.x, clip.y, 0f));
    }

    void CenterOn(Transform target, Vector3 panelCenter)
    {
        if (target == null || mScrollView == null || mScrollView.panel == null) return;
        Transform panelTrans = mScrollView.panel.cachedTransform;
        mCenteredObject = target.gameObject;

        Vector3 cp = panelTrans.InverseTransformPoint(target.position);
        Vector3 cc = panelTrans.InverseTransformPoint(panelCenter);
        Vector3 localOffset = cp - cc;
        if (!mScrollView.canMoveHorizontally) localOffset.x = 0f;
        if (!mScrollView.canMoveVertically) localOffset.y = 0f;
        localOffset.z = 0f;

        mScrollView.currentMomentum = Vector3.zero;
        // NGUI's hands its onFinished callback to the spring; this stub has none.
        SpringPanel.Begin(mScrollView.panel.cachedGameObject, panelTrans.localPosition - localOffset, springStrength);

        if (onCenter != null) onCenter(mCenteredObject);
    }
}

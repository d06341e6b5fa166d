// Stand-in for NGUI's UIRect: the base of widgets and panels, holding the four edge anchors and the alpha.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    // One edge anchor: a target transform, a relative point on it (0..1) and an absolute pixel offset.
    public class AnchorPoint
    {
        public Transform target;
        public float relative = 0f;
        public int absolute = 0;
        public UIRect rect;

        public AnchorPoint() { }

        public AnchorPoint(float relative)
        {
            this.relative = relative;
        }

        public void SetTarget(Transform t)
        {
            target = t;
            rect = (t != null) ? t.GetComponent<UIRect>() : null;
        }
    }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint(1f);
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint(1f);

    Transform mTrans;
    GameObject mGo;

    public Transform cachedTransform
    {
        get
        {
            if (mTrans == null) mTrans = transform;
            return mTrans;
        }
    }

    public GameObject cachedGameObject
    {
        get
        {
            if (mGo == null) mGo = gameObject;
            return mGo;
        }
    }

    public abstract float alpha { get; set; }

    bool isAnchored
    {
        get { return leftAnchor.target || rightAnchor.target || bottomAnchor.target || topAnchor.target; }
    }

    // Places the anchored edges against their targets (in the parent's space, as NGUI does for
    // unrotated UI): edge = target edge lerped by relative, plus absolute.
    public virtual void UpdateAnchors()
    {
        if (isAnchored) OnAnchor();
    }

    protected virtual void OnAnchor() { }

    // The four edges of an anchor target in this rect's parent space, as (left, bottom, right, top).
    protected Vector4 GetTargetEdges(AnchorPoint ap)
    {
        Transform parent = cachedTransform.parent;
        UIWidget w = ap.target.GetComponent<UIWidget>();
        Vector3 bl, tr;
        if (w != null)
        {
            Vector4 r = w.localRect;
            bl = ap.target.TransformPoint(new Vector3(r.x, r.y, 0f));
            tr = ap.target.TransformPoint(new Vector3(r.z, r.w, 0f));
        }
        else
        {
            bl = tr = ap.target.position;
        }
        if (parent != null)
        {
            bl = parent.InverseTransformPoint(bl);
            tr = parent.InverseTransformPoint(tr);
        }
        return new Vector4(bl.x, bl.y, tr.x, tr.y);
    }

    protected virtual void Update()
    {
        OnUpdate();
    }

    protected virtual void OnUpdate() { }
}

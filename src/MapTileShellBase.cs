/*
 * Base for pooled map tile views. It keeps the level label and background, one optional attached
 * part object and a battle effect, and adapts them to the map's Normal, Changing and Mark display
 * states. Subclasses override SetMapShowState, the battle effect methods and OnRecycle, calling
 * the base versions so these shared parts stay in step. AttachPart and DetachPart track the single
 * part under partObjPraent, and the cached renderer list is dropped whenever the part is detached
 * or the shell is recycled.
 */
using UnityEngine;
using proto_structs;

public abstract class MapTileShellBase : MonoBehaviour
{
    public TextMesh lblLevel;
    public SpriteRenderer sprLevelBg;

    public GameObject hideUiRootMarkState;
    public Vector3 levelBgCenterPos;
    public GameObject pfbBattlingEffect;
    public GameObject partObjPraent;

    public Coord coord;
    
    private Vector3 mLevelBgOriPos;
    /// <summary>
    /// SpriteRenderers under partObjPraent, filled lazily by UpdateShowHide and cleared on detach
    /// or recycle so a new part's renderers are picked up.
    /// </summary>
    private SpriteRenderer[] mRenders;
    public bool IsInUse = false;

    private GameObject mGoBattlingEffect;
    private GameObject mPartObj;
    public uint PartKey = 0;

    public abstract MapViewTileType ViewTileType
    {
        get;
    }

    public string prefab_name = string.Empty;


    /// <summary>
    /// Unity calls Awake once when the object is created, so positions captured by Init persist
    /// across recycling.
    /// </summary>
    private void Awake()
    {
        Init();
    }

    protected virtual void Init()
    {
        if (sprLevelBg == null)
        {
            return;
        }

        mLevelBgOriPos = sprLevelBg.transform.localPosition;
    }

    public virtual void OnRecycle()
    {
        // The battle effect is destroyed and the part returned to the pool before the shell is
        // marked free and its key reset.
        RmBattlingEffect();
        RecyclePart();
        IsInUse = false;
        mRenders = null;
        PartKey = 0;
    }

    public virtual void OnHeartBeat()
    {
    }

    public void RecyclePart()
    {
        if (HasPart == false)
        {
            return;
        }

        GameObject partObj = DetachPart();
        if (partObj != null)
        {
            // The part goes back to ObjectPoolManager under its GameObject name.
            ObjectPoolManager.Instance().ReturnObject(partObj.gameObject.name, partObj.gameObject);
        }
    }

    public virtual void ShowInUi()
    {
        // Hides the child object named UI.
        Transform tran = transform.FindChild("UI");
        tran.gameObject.SetActive(false);
    }
    

    public void SetLevel(uint level)
    {
        lblLevel.text = level.ToString();
    }

    public virtual void SetPitch(float eulurX)
    {
        transform.localEulerAngles = new Vector3(eulurX, 0, 0);
    }

    public virtual void ShowBattlingEffect()
    {
        // Instantiated at most once per shell and destroyed in RmBattlingEffect, so repeated calls
        // keep a single effect.
        if (mGoBattlingEffect == null)
        {
            mGoBattlingEffect = (GameObject)Instantiate(pfbBattlingEffect);
            Utils.AddChildAndReset(gameObject, mGoBattlingEffect, true, true);
            Utils.ShowEffect(mGoBattlingEffect, true);
        }
    }

    public virtual void RmBattlingEffect()
    {
        if (mGoBattlingEffect != null)
        {
            NGUITools.Destroy(mGoBattlingEffect);
            mGoBattlingEffect = null;
        }
    }

    private void UpdateShowHide(MapView.MapShowState tileState, float progressRate)
    {
        if (mRenders == null)
        {
            mRenders = partObjPraent.GetComponentsInChildren<SpriteRenderer>(true);
        }

        switch (tileState)
        {
            // The part and the UI hidden in Mark state show only in Normal state, with renderers
            // restored to full alpha; Changing and Mark hide both.
            case MapView.MapShowState.Normal:
                Utils.SetActive(partObjPraent, true);
                Utils.SetActive(hideUiRootMarkState, true);
                Utils.UpdateRendersAlpha(mRenders, 1.0f);
                break;
            case MapView.MapShowState.Changing:
                Utils.SetActive(partObjPraent, false);
                Utils.SetActive(hideUiRootMarkState, false);
                break;
            case MapView.MapShowState.Mark:
                Utils.SetActive(partObjPraent, false);
                Utils.SetActive(hideUiRootMarkState, false);
                break;
        }
    }

    protected void UpdatePosByState(MapView.MapShowState tileState, float progressRate, Transform trans, Vector3 oriPos, Vector3 centerPos)
    {
        switch (tileState)
        {
            case MapView.MapShowState.Normal:
                trans.localPosition = oriPos;
                break;
            case MapView.MapShowState.Changing:
                // progressRate runs from the Mark end to the Normal end: 0 gives centerPos, 1
                // gives oriPos and 0.5 the midpoint.
                trans.localPosition = Vector3.Lerp(centerPos, oriPos, progressRate);
                break;
            case MapView.MapShowState.Mark:
                trans.localPosition = centerPos;
                break;
        }
    }

    protected void UpdateScaleByState(MapView.MapShowState tileState, float progressRate, Transform trans, float nearScale, float farScale)
    {
        switch (tileState)
        {
            case MapView.MapShowState.Normal:
                trans.localScale = new Vector3(nearScale, nearScale, nearScale);
                break;
            case MapView.MapShowState.Changing:
                // Same direction as positions: with far 0.5 and near 1, a rate of 0.4 gives 0.7;
                // Mathf.Lerp clamps the rate to 0..1.
                float sc = Mathf.Lerp(farScale, nearScale, progressRate);
                trans.localScale = new Vector3(sc, sc, sc);
                break;
            case MapView.MapShowState.Mark:
                trans.localScale = new Vector3(farScale, farScale, farScale);
                break;
        }
    }

    public virtual void SetMapShowState(MapView.MapShowState state, float processRate)
    {
        UpdateShowHide(state, processRate);
        if(sprLevelBg != null)
        {
            UpdatePosByState(state, processRate, sprLevelBg.transform, mLevelBgOriPos, levelBgCenterPos);
        }
    }

    public void SetMapCameraForwardAndPos(Vector3 forward, Vector3 pos)
    {
        if (sprLevelBg == null)
        {
            return;
        }

        // The background scales with the tile's depth along the camera's forward axis divided by
        // the map factor, so 50 units ahead with a factor of 100 gives 0.5.
        float value = Vector3.Dot(forward, transform.position - pos) / MapView.Current.MapTileLevelScaleFact;
        sprLevelBg.transform.localScale = new Vector3(value, value, value);
    }

    public virtual void AttachPart(GameObject tilePart)
    {
        // Only one part may be attached, so the parent must be empty.
        Utils.Assert(partObjPraent.transform.childCount == 0, "Has exits part");
        mPartObj = tilePart;
        Utils.AddChildAndReset(partObjPraent, mPartObj, false, false);
    }

    public virtual GameObject DetachPart()
    {
        // Only forgets the part and the renderer cache; it does not unparent the object, which is
        // left to the caller.
        GameObject partObj = mPartObj;
        mPartObj = null;
        mRenders = null;
        return partObj;
    }

    public bool HasPart
    {
        get { return mPartObj != null; }
    }

    protected GameObject GetPart()
    {
        return mPartObj;
    }
}

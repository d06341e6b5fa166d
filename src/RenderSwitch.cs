/*
 * Shows or hides all sprite, skinned-mesh and mesh renderers under an object, following the global
 * on/off setting for its render type. Init registers the object with SwitchManager, which assigns
 * an id and pushes later setting changes through SetActive. OnEnable re-syncs with the setting,
 * and OnDestroy unregisters by id.
 */
using UnityEngine;


public class RenderSwitch : MonoBehaviour
{
    private enum RenderState
    {
        Null,
        Open,
        Close
    }

    /// <summary>
    /// Id assigned by SwitchManager; it stays 0 until Init registers this object.
    /// </summary>
    private int mId = 0;

    public RenderType Type { get { return mRenderType; } }
    private RenderType mRenderType;

    private bool mHasInit = false;

    private RenderState mState;

    public bool IsOpen = false;

    public void Init(RenderType renderType)
    {
        mRenderType = renderType;
        mHasInit = true;

        SwitchManager.Instance.AddRenderSwitch(this);
        Refresh();
    }

    public void SetId(int id) {
        this.mId = id;
    }

    public void SetActive(bool active)
    {
        // Inactive objects are skipped and keep their renderers as they were; OnEnable reapplies
        // the current setting when the object becomes active again.
        if (!gameObject.activeInHierarchy)
            return;

        SetState(active ? RenderState.Open : RenderState.Close);
    }

    public void Refresh()
    {
        SetActive(SwitchManager.Instance.GetRenderState(mRenderType));
    }

    private void SetState(RenderState state)
    {
        mState = state;
        bool isOpen = mState == RenderState.Open;
        IsOpen = isOpen;

        SetSpriteRender(isOpen);
        SetSkeletonMeshRender(isOpen);
        SetMeshRender(isOpen);
    }

    private void SetSpriteRender(bool isOpen)
    {
        // Inactive children are included, so renderers under disabled objects are switched too.
        SpriteRenderer[] renderers = gameObject.GetComponentsInChildren<SpriteRenderer>(true);
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].enabled = isOpen;
        }
    }

    private void SetSkeletonMeshRender(bool isOpen)
    {
        SkinnedMeshRenderer[] renderers = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true);
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].enabled = isOpen;
        }
    }

    private void SetMeshRender(bool isOpen)
    {
        MeshRenderer[] renderers = gameObject.GetComponentsInChildren<MeshRenderer>(true);
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].enabled = isOpen;
        }
    }

    void OnEnable()
    {
        // Before Init the render type is not set yet, so there is nothing meaningful to look up.
        if (!mHasInit)
            return;

        bool isOpen = SwitchManager.Instance.GetRenderState(mRenderType);
        SetActive(isOpen);
    }

    void OnDestroy()
    {
        SwitchManager.Instance.RemoveRenderSwitch(mId);
    }
}

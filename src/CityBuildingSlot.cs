/*
 * Holds one building position in the city and owns whatever is parented under it: the
 * CityBuilding, scaffolds and short-lived effects. The building and the slot link to each other
 * through AddBuilding. Timed effects are removed by a coroutine that runs on the slot itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class CityBuildingSlot : MonoBehaviour
{
    public int buildingIndex = 0;
    [HideInInspector]
    public CityBuilding building;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// Walks the children from the last index to the first, so removing one child does not shift
    /// the indices still to be visited.
    /// </summary>
    public void Clear() {
        for (int i = transform.childCount - 1; i >= 0; i--) {
            NGUITools.Destroy(transform.GetChild(i).gameObject);
        }
    }

    public void AddBuilding(CityBuilding building) {
        if (building != null) {
            // Parents the building under the slot and sets both back-references. A null building
            // is ignored, and the previous building reference is left unchanged.
            Utils.AddChildAndReset(gameObject, building.gameObject, true, true); this.building = building; building.slot = this;
        }
    }

    /// <summary>
    /// Before the scaffold is attached, this hides the renderers of each child whose name contains
    /// "building", except for the names listed. The renderers are only disabled, not destroyed. The
    /// scaffold is parented after the loop, so the loop never hides the scaffold itself.
    /// </summary>
    public void AddScaffold(GameObject scaffold) {
        if (scaffold != null) {
            foreach (Transform trans in this.transform) {
                if (trans.name.Contains("building") && !trans.name.Contains("fortress") && !trans.name.Contains("wall")
                && !trans.name.Contains("sentry") && !trans.name.Contains("economycenter") && !trans.name.Contains("militarycenter")
                && !trans.name.Contains("building_lv0") && !trans.name.Contains("hallofwar") && !trans.name.Contains("officerquarter")
                && !trans.name.Contains("researchcenter")) {
                        // GetComponentsInChildren is called without true, so renderers on inactive
                        // objects are not disabled.
                        SpriteRenderer[] allsprite = trans.GetComponentsInChildren<SpriteRenderer>();
                    for(int index = 0; index < allsprite.Length; index++)
                    {
                        allsprite[index].enabled = false;
                    }
                        MeshRenderer[] meshRenderer = trans.GetComponentsInChildren<MeshRenderer>();
                    for (int index = 0; index < meshRenderer.Length; index++)
                    {
                        meshRenderer[index].enabled = false;
                    }
                }
            }
            Utils.AddChildAndReset(gameObject, scaffold, true, true);
        }
    }

    public void AddEffect(GameObject effect) {
        Utils.AddChildAndReset(gameObject, effect, true, true);

        ParticleSystem[] psList = effect.GetComponentsInChildren<ParticleSystem>(true);
        foreach (ParticleSystem ps in psList) {
            ps.Play();
        }

        // The coroutine belongs to this slot, so deactivating or destroying the slot stops it
        // before the effect is destroyed.
        StartCoroutine(DelayDestroy(effect, 2f));
    }

    private IEnumerator DelayDestroy(Object obj, float duration) {
        yield return new WaitForSeconds(duration);
        Destroy(obj);
    }

    /// <summary>
    /// Falls back to the slot's own position when no building is attached.
    /// </summary>
    public Vector3 GetCollectAnimationPos() {
        if (building != null)
            return building.GetCollectFlagPos(); else
            return transform.position;
    }
}

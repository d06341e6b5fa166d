/*
 * Drives the visual state of one building placed in the city: its level label, its
 * resource-collection flag with fill sprite and text, and its particle effects. Awake finds the
 * parts it needs by name among all descendants. After that, SetData and SetResData push server
 * data into those parts, and the Play and Hide methods switch the effects. Because of
 * ExecuteInEditMode, Awake also runs in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CityBuilding : MonoBehaviour {
    [HideInInspector]
    public CityBuildingSlot slot;
    [HideInInspector]
    public proto_structs.Building building;
    [HideInInspector]
    public CityProxy.BuildingLockStatus status = CityProxy.BuildingLockStatus.UNLOCKED;

    [HideInInspector]
    public TextMesh lblLevel;

    [HideInInspector]
    public BoxCollider collider;
    [HideInInspector]
    public GameObject levelUpFlag;
    public GameObject icon_upgrade;
    public GameObject HUDMountPoint;
	public GameObject HUDMountPoint2;

    private GameObject goResCollect;

    private TextMesh lblResInfo;
    private FanSprite sprResRate;
    private GameObject ResCollectAnim;
    private GameObject BuildingCompleteAnim;

    /// <summary>
    /// Matches children by exact name, inactive ones included; if several descendants share a name,
    /// the last one visited wins. Any part that isn't found stays null, and every later method
    /// checks for that null.
    /// </summary>
    private void Awake() {
        Transform[] children = transform.GetComponentsInChildren<Transform>(true);
        foreach (Transform child in children) {
            switch (child.name) {
                case ("lblLevel"): lblLevel = child.GetComponent<TextMesh>(); break;
                case ("ResCollectFlag"): goResCollect = child.gameObject; break;
                case ("sprResRate"): sprResRate = child.GetComponent<FanSprite>(); break;
                case ("lblResInfo"): lblResInfo = child.GetComponent<TextMesh>(); break;
                case ("ResCollectAnim"): ResCollectAnim = child.gameObject; break;
                case ("ef_building_complete"): BuildingCompleteAnim = child.gameObject; break;
                case ("collider"): collider = child.GetComponent<BoxCollider>(); break;
                case ("levelUpFlag"): levelUpFlag = child.gameObject; break;
            }
        }
        // The level-up flag always starts hidden, whatever state the prefab was saved in.
        if (levelUpFlag != null)
            levelUpFlag.SetActive(false);
    }

    public void SetData(proto_structs.Building building) {
        this.building = building;

        if (lblLevel != null) {
            // Writes the level as plain text, so level 7 shows "7".
            lblLevel.text = string.Empty + building.level;
        }
        // When AppEnv.BuildingFunctionNotAviYet is true for this building's name, the label's
        // parent object is hidden as well. This covers any background drawn with the label.
        if (AppEnv.BuildingFunctionNotAviYet(building.name) && null != lblLevel) {
            Utils.SetActive(lblLevel.transform.parent.gameObject, false);
        }
    }

    /// <summary>
    /// Shows the flag only when collectable reaches minCollectable. For example, 30, 120, 10 shows
    /// "30/120" with a fill of 0.25, while 5, 120, 10 hides it. With capacity 0 the float division
    /// gives Infinity, or NaN when collectable is also 0, and does not throw.
    /// </summary>
    public void SetResData(int collectable, int capacity, int minCollectable) {
        if (goResCollect == null)
            return;

        if (collectable < minCollectable) {
            goResCollect.SetActive(false);
        } else {
            goResCollect.SetActive(true);
            if (lblResInfo) {
                lblResInfo.text = collectable + "/" + capacity;
            }
            if (sprResRate) {
                sprResRate.fillRate = (float)collectable / (float)capacity;
            }
        }
    }

	public void HideAllEffect()
    {
        if (goResCollect != null)
            goResCollect.SetActive(false);

        if (ResCollectAnim != null)
            ResCollectAnim.SetActive(false);

        if (BuildingCompleteAnim != null)
            BuildingCompleteAnim.SetActive(false);
    }

    /// <summary>
    /// Plays the particles under the collect effect without activating its root object, unlike
    /// PlayCompleteAnim.
    /// </summary>
    public void PlayResCollectAnim() {
        if (ResCollectAnim == null)
            return;

        ParticleSystem[] psList = ResCollectAnim.GetComponentsInChildren<ParticleSystem>(true);
        foreach (ParticleSystem ps in psList) {
            ps.Play();
        }
    }

    public void PlayCompleteAnim()
    {
        if (BuildingCompleteAnim != null)
        {
            BuildingCompleteAnim.SetActive(true);
            ParticleSystem[] psList = BuildingCompleteAnim.GetComponentsInChildren<ParticleSystem>(true);
            foreach (ParticleSystem ps in psList)
            {
                ps.Play();
            }
        }
    }

    /// <summary>
    /// Returns the fill sprite's world position when the flag exists, and Vector3.zero otherwise.
    /// CityBuildingSlot.GetCollectAnimationPos passes this value on.
    /// </summary>
    public Vector3 GetCollectFlagPos() {
        if (goResCollect != null)
            return sprResRate.transform.position; else
            return Vector3.zero;
    }
}

/*
 * Scene-level controller of the city. It creates and holds the BuildingManager, the click
 * handling, the zombie managers, the damage effect and the camera height limit. The managers must
 * be created in order: InitBuildingManager before InitInteractive, and both before the first
 * LateUpdate, which uses buildingManager without a null check. The battling and wall-collapsed
 * flags are kept here for the UI and are passed on to the BuildingManager. The last CityView to
 * run Awake is published through Current.
 */
using UnityEngine;


public class CityView : MonoBehaviour
{
    private const string SlotPrefix = "Slot";

    public const float HIGH_DETAIL_CAMERAY = 10.0f;
    public const float MIDDLE_DETAIL_CAMERAY = 10.0f;
    public const float LOW_DETAIL_CAMERAY = 8.0f;

    public Camera CityCamera;
    public PhotoShopBlendAlphaRange DamageEffect;
    public Transform BuildingsRoot;
    public ResourceCollectionGroup resColloctAnim;

    [HideInInspector]
    public BuildingManager buildingManager;

    [HideInInspector]
    public ZombieManager zombieManager;

    /// <summary>
    /// 新手引导末期 PVE 使用
    /// </summary>
    [HideInInspector]
    public ZombieManagerFTE zombieManagerFte;

    /// <summary>
    /// 该属性用来确定本城是否正在战斗中。用于UI根据该属性进行隐藏（倒数计时 > 防御等级）
    /// </summary>
    private bool _battling = false;

    /// <summary>
    /// 该属性用来确定本城的城墙是否倒塌。
    /// </summary>
    private bool _isCityWallCollapsed = false;

    //手势相关
    private CityViewInteractive cityviewInteractive;
    public static CityView Current = null;

    public CityViewInteractive GetInteractive()
    {
        return cityviewInteractive;
    }


    private void Awake() {
        Current = this;
    }

    /// <summary>
    /// Input runs first, so a click in this frame is handled before the buildings update.
    /// </summary>
    void LateUpdate() {
        if (cityviewInteractive != null)
        {
            cityviewInteractive.LateUpdate();
        }
        buildingManager.Update();
    }

    public void InitBuildingManager() {
        // Repeated calls reuse the first manager, so slots are not created twice.
        if (buildingManager == null)
        {
            buildingManager = new BuildingManager(BuildingsRoot, resColloctAnim, CityCamera);
        }
    }

    public void InitInteractive() {
        if (cityviewInteractive == null)
        {
            // Takes the buildingManager that exists at this moment. If it is called before
            // InitBuildingManager, clicks and slot lookups get null.
            cityviewInteractive = new CityViewInteractive(CityCamera, buildingManager);
        }
    }


    public void InitZombieManager() {
        // Outside the new-player flow only; FTE uses CreateZombieManagerFte instead.
        if (AppEnv.IsFTE == false)
        {
            App.ResMgr.Load<GameObject>("ZombieManager", (GameObject prefab) => {
                var go = GameObject.Instantiate(prefab) as GameObject;
                go.name = "ZombieManager";
                // zombieManager stays null until this callback runs.
                this.zombieManager = go.GetComponent<ZombieManager>();
            }, (string error) => {
                Debug.LogError(error);
            });
        }
    }

    void Start() {
        UpdateDetailLevel();
        // A waiting scene-loaded handler takes priority. Only without one does the main UI open
        // and the follow-up steps run.
        if (App.GUIMgr.CitySceneLoadedHandler != null) {
            App.GUIMgr.CitySceneLoadedHandler();
        } else {
            App.GUIMgr.SwitchChrome(Chrome.ChromeType.MainChrome, () => {
                // 同步建筑HUD:升级中..
                if (buildingManager != null)
                {
                    buildingManager.SyncCollectAnimationPos();
                }
                // The flag makes firstEnterCity post only once, on the first city entry after
                // login.
                if (!App.ProxyMgr.ApplicationProxy.isFirstLoginFinish)
                {
                    App.ProxyMgr.ApplicationProxy.isFirstLoginFinish = true;
                  
                    App.EventMgr.PostLuaEvent("firstEnterCity", true, 1, "string");
                }

            }, true);
        }
	}

    public CityBuildingSlot GetSlot(int index) {
        return this.buildingManager.GetSlot(index);
    }

    public void LoadDamageEffect() {
        DamageEffect.enabled = true;
    }

    public void UnloadDamageEffect() {
        DamageEffect.enabled = false;
    }

    public void SetBattling(bool battling) {
        // Entering battle passes 5 to UnloadScaffold. Leaving battle does not put anything back.
        this._battling = battling;
        if (this._battling)
        {
            //卸载路障
            this.buildingManager.UnloadScaffold(5);
        }
    }

    public bool IsBattling() {
        return this._battling;
    }

    public void SetCityWallCollapsed(bool isWallCollapsed, bool playEffect) {
        this._isCityWallCollapsed = isWallCollapsed;
        this.buildingManager.SetWallCollapsed(isWallCollapsed, playEffect);
    }

    public bool IsCityWallCollapsed()
    {
        return this._isCityWallCollapsed;
    }

    public void UpdateDetailLevel()
    {
        SceneCameraMgr scm = this.GetComponent<SceneCameraMgr>();
        // Levels 3, 2 and 1 cap the camera height at 10, 10 and 8. Any other value keeps the
        // current cap. ResetCamera runs in every case, and a SceneCameraMgr must be on this
        // object.
        if (App.GameSettingMgr.SceneDetailLevel == 3)
        {
            scm.MaxCameraY = HIGH_DETAIL_CAMERAY;
        }
        else if (App.GameSettingMgr.SceneDetailLevel == 2)
        {
            scm.MaxCameraY = MIDDLE_DETAIL_CAMERAY;
        }
        else if (App.GameSettingMgr.SceneDetailLevel == 1)
        {
            scm.MaxCameraY = LOW_DETAIL_CAMERAY;
        }
        scm.ResetCamera();
    }

    public void CheckIfCityInFire()
    {
        // The fire effect shows only when the city has no special status and its defense is below
        // the maximum. For example, a defense of 800 of 1000 shows it, and 1000 of 1000 hides it.
        if (App.ProxyMgr.CityProxy.city.cityStatus == proto_structs.CityStatusType.CITYSTATUS_NONE)
        {
            if (App.ProxyMgr.CityProxy.GetCityNowDefense() < App.ProxyMgr.CityProxy.GetCityMaxDefense())
            {
                this.LoadDamageEffect();
            }
            else
            {
                this.UnloadDamageEffect();
            }
        }
        else
        {
            this.UnloadDamageEffect();
        }
    }

    //在战斗场景中显示僵尸动画
    public void CreateZombieManager() {
        App.ResMgr.Load<GameObject>("ZombieManager", (GameObject prefab) => {
            var go = GameObject.Instantiate(prefab) as GameObject;
            go.name = "ZombieManager";
            this.zombieManager = go.GetComponent<ZombieManager>();
        }, (string error) => {
            Debug.LogError(error);
        });
    }

    /// <summary>
    /// FTE 使用
    /// </summary>
    public void CreateZombieManagerFte() {
        App.ResMgr.Load<GameObject>("ZombieManagerFTE", prefab => {
                var go = GameObject.Instantiate(prefab) as GameObject;
                go.name = "ZombieManagerFTE";
                this.zombieManagerFte = go.GetComponent<ZombieManagerFTE>();
            },
            error => Debug.LogError(error));
    }

    public void ZombieManagerFteCreateZombie() {
        // Unlike the other FTE helpers, this one assumes the FTE manager has already been created.
        this.zombieManagerFte.CreatZombieFte();
    }

    public void SetWallGunEffect(bool isShow) {
        if (this.zombieManagerFte != null) {
            zombieManagerFte.SetWallGunEffect(isShow);
        }
    }

    public void ChangeZombieManagerFteStatus(ZombieRaidStateFte newState) {
        if (this.zombieManagerFte != null) {
            this.zombieManagerFte.ChangeStatus(newState);
        }
    }

    public void CleanZombieManagerFte() {
        if (this.zombieManagerFte != null) {
            this.zombieManagerFte.Clean();
        }
    }

    public GameObject GetZombieGiftBox() {
        if (this.zombieManagerFte != null) {
            return zombieManagerFte.GetGiftBox();
        }
        return null;
    }

    public void SetZombieManagerCanPickUpGiftBox(bool isCan) {
        if (this.zombieManagerFte != null) {
            this.zombieManagerFte.SetCanPickUpGiftBox(isCan);
        }
    }

    /// <summary>
    /// Also unloads the prefab resource. The field is not reset, but it compares equal to null
    /// after the destroy, so later FTE calls skip it.
    /// </summary>
    public void UnloadZombieManagerFte() {
        if (this.zombieManagerFte != null) {
            GameObject.DestroyImmediate(this.zombieManagerFte.gameObject);
            App.ResMgr.Unload("ZombieManagerFTE", typeof(GameObject));
        }
    }
}

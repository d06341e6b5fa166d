/*
 * Controls the city wall: the archer towers, built from a bitmask, the blast effect for a damaged
 * wall, and the gun-fire effects. In another player's city battle, it also shows the defender's
 * wall level. Towers go through InitCityTowers and DisposeCityTowers as a pair, and a
 * towerInitialized flag keeps that pairing. The last wall to run Awake is published through
 * cur_instance.
 */
using System;
using GDSKit;
using System.Collections.Generic;
using UnityEngine;

public class CityBuildingWall : MonoBehaviour
{
    public const int GUN_COUNT = 5;
    /// <summary>
    /// 城门所在塔的索引（从左到右0-5）
    /// </summary>
    private const int FrontPiece = 5;

    public GameObject blastEffectRoot;

    public GameObject[] gunFireEffectList;
    private static int[] zombieTargetCountList;

    public static CityBuildingWall cur_instance = null;

    private bool towerInitialized = false;
    private GameObject objBlastEffects;

    private void Awake()
    {
        // If several walls exist, the one that ran Awake last is the one stored here.
        cur_instance = this;
    }

    public static readonly Vector3[] ARROW_POS_LIST = new Vector3[]
    {
        new Vector3(-2.474823f, 0.7000003f, -6.347694f), new Vector3(-1.300001f, 0.6999998f, -7.599999f), new Vector3(-3.400001f, 0.8000001f, -5.2f),
        new Vector3(-2.366305f, 0.6000003f, -6.370949f), new Vector3(-1.700001f, 0.6999999f, -7.2f), new Vector3(-3.817748f, 0.7f, -4.706474f),
        new Vector3(-5.1f, 0.7000003f, -3.800001f), new Vector3(-5.1f, 0.7000003f, -3.800001f), new Vector3(-3.3f, 0.7f, -5.300001f),
        new Vector3(-4.031239f, 0.7f, -4.455543f), new Vector3(-1.6f, 0.6999999f, -7.3f), new Vector3(-1.400001f, 0.6999998f, -7.5f),
        new Vector3(-2.577988f, 0.7000003f, -6.199903f), new Vector3(-4.182116f, 0.699f, -4.283659f), new Vector3(-3.400001f, 0.7f, -5.400001f),
        new Vector3(-3.3f, 0.8000001f, -5.6f), new Vector3(-4.9f, 0.7000002f, -4f), new Vector3(0f, 0.6999997f, -8.8f),
        new Vector3(-1.1f, 0.6999999f, -7.8f), new Vector3(-0.2000003f, 0.6999997f, -8.7f), new Vector3(-2.3f, 0.6999999f, -6.6f),
        new Vector3(-0.4000006f, 0.5999998f, -8.3f), new Vector3(-0.3000011f, 0.6999997f, -8.5f), new Vector3(-2.7f, 0.7f, -6.1f),
    };

	public static Vector3 towerLocalSacle = new Vector3(0.44f, 0.44f, 0.44f);

    /// <summary>
    /// The CityBuilding on the same object shows the defender's wall level, not the local player's.
    /// It does this through a temporary Building named "wall", and that component must be present.
    /// </summary>
    void Start() {
        if (IsInOtherPlayerCityBattle()) {
            var building = new proto_structs.Building();
            building.level = BattleV3.BattleViewNew.Instance.BattleData.defender.wall_lvl;
            building.name = "wall";
            CityBuilding cityBuilding = this.gameObject.GetComponent<CityBuilding>();
            cityBuilding.SetData(building);
            
        }
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }
    

    /// <summary>
    /// 初始化单个箭塔的位置、缩放和颜色
    /// </summary>
    public static void InitSingleTower(GameObject tower, int index, int factionID = 1)
    {
        // Reparents while keeping the world position, then overwrites the position with the list
        // entry. The index must lie within the 24 entries of ARROW_POS_LIST.
        tower.transform.SetParent(BattleV3.BattleViewNew.Instance.ActorRoot.transform, true);
        tower.transform.position = ARROW_POS_LIST[index];
        tower.transform.localScale = CityBuildingWall.towerLocalSacle;
        tower.transform.eulerAngles = Vector3.zero;

        float hueVal = 255;
        if (BattleV3.BattleViewNew.Instance != null)
        {
            // A factionID of 1 counts as the current player when the squad hue is chosen. The hue
            // sets only the green channel; red and blue are fixed.
            bool isCurPlayer = factionID == 1;
            hueVal = BattleV3.BattleUtil.SquadHUE(isCurPlayer);
        }
        SpriteRenderer photoshopSrpite = tower.GetComponentInChildren<SpriteRenderer>();
        photoshopSrpite.color = new Color(242.0f / 255.0f, hueVal / 255.0f, 229.2f / 255.0f);
    }

    public void InitCityTowers() {
        // Towers are built only once per init/dispose pair, and only in the city scene.
        if (towerInitialized || App.SceneMgr.CurrentSceneId != SceneId.scn_city)
        {
            return;
        }
        var wall = App.ProxyMgr.CityProxy.GetBuilding(BuildingType.Wall.ToString().ToLower());
        var building_info = building_wall.GetInstance((int)wall.level);

        // archer_counts is read as a bitmask. Each set bit among the low 24 bits places one tower.
        int archer_layout = building_info.archer_counts;
        
        Vector3 dirCameraForward = CityView.Current.CityCamera.transform.forward;

        App.ResMgr.LoadAsync<GameObject>(this, "towerman", (GameObject obj) => {
            //遍历archer_layout 从左边开始构建箭塔，archer_layout 33222为33222000,所以是倒序排列
            for (int i = 23; i >= 0; i--) {
                int temp = archer_layout >> i & 0x01;
                if (temp == 0) {
                    continue;
                }
                var tower = GameObject.Instantiate(obj);
                tower.name = "arrow_tower_city_" + i;
                InitSingleTower(tower, 23 - i, 1);
                this.towerManList.Add(tower);
            }
        }, (string err) => {
            Debug.LogError("###InitCityTowers failed: " + err);
        });
        // The flag is set as soon as the load is requested, not when it finishes. A second call
        // made while the load is still pending therefore returns early.
        towerInitialized = true;
    }

    /// <summary>
    /// Destroys every tower built so far and resets the flag, so InitCityTowers can build again,
    /// for example after the wall level changes.
    /// </summary>
    public void DisposeCityTowers() {
        if (!towerInitialized)
            return;


        foreach (var tower in towerManList)
        {
            if (tower != null)
            {
                tower.transform.SetParent(null);
                GameObject.DestroyImmediate(tower);
            }
        }
        this.towerManList.Clear();

        towerInitialized = false;
    }

    /// <summary>
    /// The effect is loaded and instantiated only the first time. Later damaged calls just
    /// reactivate it. A damaged call with playBlastEffect false changes nothing.
    /// </summary>
    public void SetDamaged(bool damaged, bool playBlastEffect = true)
    {
        if (damaged)
        {
            if (playBlastEffect)
            {
                if (null == this.objBlastEffects)
                {
                    var effect = App.ResMgr.LoadSync<GameObject>("ef_battle_wall_blast");
                    this.objBlastEffects = GameObject.Instantiate(effect) as GameObject;
                    Utils.AddChildAndReset(this.blastEffectRoot, objBlastEffects, false, false);
                }
                this.objBlastEffects.SetActive(true);
            }
        }
        else
        {
            if (null != this.objBlastEffects)
            {
                // After DestroyImmediate, the field compares equal to null under Unity's
                // overloaded operator, so the next damaged call creates the effect again.
                GameObject.DestroyImmediate(this.objBlastEffects);
            }
        }
    }

    /// <summary>
    /// Entry i of target_list turns gun effect i on when it is positive and off otherwise.
    /// </summary>
    public void ShowGunFireEffect(int[] target_list) {
        if (this.gunFireEffectList == null || this.gunFireEffectList.Length == 0) {
            return;
        }
        for (int i = 0; i < target_list.Length; i++) {
            Utils.SetActive(this.gunFireEffectList[i], target_list[i] > 0);
        }
    }

    //判定是不是另一个玩家的战斗中
    private bool IsInOtherPlayerCityBattle() {
        // True only in the city battle scene while a battle view with battle data exists.
        return (null != App.SceneMgr && App.SceneMgr.IsInCityBattleScene && null != BattleV3.BattleViewNew.Instance && !(null == BattleV3.BattleViewNew.Instance.BattleData));
    }

    private List<GameObject> towerManList = new List<GameObject>();
    private Dictionary<int, List<GameObject>> _damagedGoMap = new Dictionary<int, List<GameObject>>();
}

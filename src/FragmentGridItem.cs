/*
 * Draws one fragment cell in a grid: the general icon clipped to a shared outline, a
 * quality-tinted frame, an "xN" count, a selection frame, a glow for quality 3 and above, and an
 * upgrade hint. SetData must run before SetNumber or a click, since both read vo. The hint is
 * recomputed from needUpgradeFlag and the composable check each time the data or the count
 * changes.
 */
using GDSKit;
using System;
using System.Collections.Generic;
using UnityEngine;

public class FragmentGridItem : MonoBehaviour {

    public PolygonSprite sprGeneral;
    public UISprite sprQualityFrame;
    public UISprite sprSelectedFrame;
    public UILabel lblNumber;

    public GeneralColor generalColor;

    public GameObject effect_template;   //  US246品质高光效果模板

    public GameObject upgradeHintFlag;

    GameObject obj_quality_effect;       //  参数模板副本
    bool _needUpgradeFlag = false;

    /// <summary>
    /// Static and shared by every cell; each cell applies it once in Awake rather than on each
    /// SetData.
    /// </summary>
    static List<Vector2> polys = new List<Vector2> {
                new Vector2(1, 0),
                new Vector2(0.292f, 0),
                new Vector2(0, 0.292f),
                new Vector2(0, 1),
                new Vector2(0.708f, 1),
                new Vector2(1, 0.708f),
            };

    public Action<string> hdlClick;

    public FragmentVO vo;

    /// <summary>
    /// 显示规则
    /// 有碎片、无将领
    /// </summary>
    public bool needUpgradeFlag {
        get {
            return _needUpgradeFlag;
        }
        set {
            _needUpgradeFlag = value;
        }
    }

    void Awake() {
        sprGeneral.ClearAndAddPolygon(polys);
    }

    public void SetData(FragmentVO vo) {
        this.vo = vo;
        sprGeneral.spriteName = "gnr_icon_" + vo.generalGDS.general_name.ToLower();
        lblNumber.text = "x" + vo.fragmentNumber;
        // Quality indexes colors 1-based, the same as the effect tint below.
        sprQualityFrame.color = generalColor.colors[vo.generalGDS.general_quality - 1];
        SetEffectData(vo.generalGDS.general_quality);
        UpdateUpgradeFlag();
    }

    /// <summary>
    /// 同步碎片数量
    /// </summary>
    public void SetNumber(int number) {
        // Needs SetData first. The count is written into the same FragmentVO object the caller
        // passed in, so the caller also sees the new number.
        Utils.AssertNotNull(vo);
        vo.fragmentNumber = number;
        lblNumber.text = "x" + vo.fragmentNumber;
        UpdateUpgradeFlag();
    }

    /// <summary>
    /// 刷新UpgradeFlag
    /// </summary>
    void UpdateUpgradeFlag() {
        if (null != upgradeHintFlag) {
            if (null != vo && needUpgradeFlag) { // 碎片在队列&设定标记
                upgradeHintFlag.SetActive(UpgradeHintFunc.IsFragmentComposable(vo.fragmentGDS.general_fragment_name));
            } else {
                upgradeHintFlag.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 碎片点击事件
    /// </summary>
    public void OnFragmentClick() {
        if (null != hdlClick) {
            // The handler receives the fragment's name, not the VO.
            hdlClick(vo.fragmentGDS.general_fragment_name);
        }
    }

    /// <summary>
    /// 设置选中态
    /// </summary>
    public void SetSelected(bool selected) {
        Utils.SetActive(sprSelectedFrame.gameObject, selected);
    }
        
    /// <summary>
    ///  US246 品质高光效果
    /// </summary>
    void SetEffectData (int quality) {
        // 品质不足时不显示
        if (quality >= 3) {
            // Instantiated lazily once and reused; later calls only re-show and recolor it.
            if (!obj_quality_effect) {
                obj_quality_effect = GameObject.Instantiate(effect_template) as GameObject;
                Utils.AddChild (gameObject, obj_quality_effect, true, true);
                obj_quality_effect.transform.localScale = Vector3.one;
                obj_quality_effect.transform.localPosition = new Vector3(69f, -69f, 0f);
            }
            Utils.SetActive (obj_quality_effect, true);
            
            var meshFilters = obj_quality_effect.transform.GetComponentsInChildren<MeshFilter>();
            for (int i = 0; i < meshFilters.Length; i++) {
                // Reading MeshFilter.mesh gives this filter its own mesh instance, so recoloring
                // leaves the template and other cells untouched.
                Mesh mesh = meshFilters[i].mesh;
                List<Color> Colors = new List<Color>();

                // Every vertex gets the same quality color; quality 4 paints all of them with
                // colors[3].
                for (int mcoli = 0; mcoli < mesh.vertexCount; mcoli ++) {
                    Colors.Add(generalColor.colors[quality - 1]);
                }
                mesh.colors = Colors.ToArray();
            }
        } else if (obj_quality_effect) {
            // Below quality 3 an existing effect is hidden, not destroyed, so a later
            // higher-quality SetData reuses it.
            Utils.SetActive (obj_quality_effect, false); 
        }
    }

    /// <summary>
    /// 数据结构
    /// </summary>
    public class FragmentVO {
        /// <summary>
        /// 碎片信息
        /// </summary>
        public general_fragment_state fragmentGDS;
        /// <summary>
        /// 碎片数量
        /// </summary>
        public int fragmentNumber;
        /// <summary>
        /// 武将信息
        /// </summary>
        public general_stats generalGDS;
    }
}

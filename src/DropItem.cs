/*
 * Shows one reward, cost or drop entry as an icon tile with an optional count, name, quality frame
 * and quality glow. The owner calls SetData with a DropItemVO; a switch on its drop type picks the
 * icon source and the colors and can reset vo.quality to 0. A quality above 2 then turns on a
 * lazily built effect child tinted through mesh vertex colors, and UpdateStyle lays out the labels
 * for the style. The stored VO is read again by OnClick and ShowGeneralDetail to open a general
 * detail dialog or an item info dialog.
 */
using UnityEngine;
using System.Collections;
using proto_structs;
using System.Collections.Generic;

/// <summary>
/// Every tile exists in two visual modes that are switched per call: the common icon (icon or
/// texIcon inside commonIcon) and the fragment icon (sprFragment inside fragmentIcon), with only
/// one root active at a time when both roots are assigned.
/// </summary>
public class DropItem : MonoBehaviour {

    /// <summary>
    /// Public static tile size values that other code can read for layout; nothing in this class
    /// reads them.
    /// </summary>
    public static float Width = 140;
    public static float Height = 140;

    public UISprite icon;
    public LoadTexture texIcon;

    public UISprite frame;
    public UILabel count;
    public UILabel lblCountBesides;
    public UILabel lblName;
    public UIGrid gridLabel;

    public UILabel lblCount_cost;
    public GameObject commonIcon;
    public GameObject fragmentIcon;

    public PolygonSprite sprFragment;
    public PolygonSprite sprBg;
    public UISprite sprQualityFrame;

    public GameObject luckyDraw;
    public UILabel lblCount_luckyDraw;
    public UIAtlas generalAtlas;
    public UIAtlas equipmentAtlas;

    public GameObject common_effect_temp;
    public GameObject fragment_effect_temp;

    /// <summary>
    /// The default count color, used unless a resource gain or a loss color is chosen in SetData.
    /// </summary>
    public static Color defaultCountCol = new Color(1, 0.972549f, 0.7921569f);
    /// <summary>
    /// Applied only to the count of a RESOURCE drop when the count is positive.
    /// </summary>
    public static Color countResGainCol = new Color(0.08235294f, 0.8431373f, 0.2509804f);
    public static Color countResLoseCol = new Color(0.9803922f, 0.7333333f, 0.1882353f);
    /// <summary>
    /// The last VO passed to SetData; UpdateStyle, OnClick, ShowGeneralDetail and the count label
    /// read it, so they need SetData to have run first.
    /// </summary>
    DropItemVO _vo;
    /// <summary>
    /// When false, OnClick opens no dialog at all; it defaults to true.
    /// </summary>
    public bool showItemToaster {
        get { return _showItemToaster; }
        set { _showItemToaster = value; }
    }
    bool _showItemToaster = true;
    /// <summary>
    /// Glow effect instances built from the templates on first need and kept for later SetData
    /// calls, so reusing a tile never duplicates them.
    /// </summary>
    GameObject obj_effect_common;
    GameObject obj_effect_fragment;
    /// <summary>
    /// Read only by WaitUntilItemShow to poll the tile's alpha; it is null if the GameObject has no
    /// UIWidget component.
    /// </summary>
    UIWidget widget;
    //polygon
    private static List<Vector2> polys = new List<Vector2> {                
        new Vector2(1.0f,  0.0f),    
        new Vector2(0.292f,  0.0f),    
        new Vector2( 0.0f, 0.292f),   
        new Vector2( 0.0f, 1.0f),
        new Vector2(0.708f, 1.0f),
        new Vector2( 1.0f , 0.708f),
    };

    /// <summary>
    /// Cuts two opposite corners off the fragment sprite and the background sprite. The polys list
    /// gives six vertices in unit coordinates that trace a square with its (0,0) and (1,1) corners
    /// clipped.
    /// </summary>
    private void Awake() {

        if (sprFragment != null)
        {
            sprFragment.ClearAndAddPolygon(polys);
        }


        if (sprBg != null)
        {
            sprBg.ClearAndAddPolygon(polys);
        }
        widget = gameObject.GetComponent<UIWidget>();

    }

    /// <summary>
    /// SetData can overwrite this scale later: UpdateStyle sets a fixed localScale for the Cost,
    /// CountBesidesIcon and CountBesidesIconNoScale styles.
    /// </summary>
    public void SetLocalScale(Vector3 localScale){
        transform.localScale = localScale;
    }
    /// <summary>
    /// Fills the tile from the VO in a fixed order: icon and colors per drop type, glow effect,
    /// frame, style layout, count text, cost label, name, then grid reposition. It mutates
    /// vo.quality for several types, and it activates the GameObject at the end even if the tile
    /// was hidden.
    /// </summary>
    public void SetData(DropItemVO vo) {

        _vo = vo;
        // Color.clear acts as the "leave the label's color unchanged" marker checked before
        // lblName.color is set, so a drop type missing from the switch keeps the label's current
        // color.
        Color nameColor = Color.clear;   // 名字颜色与品阶色共用
        Color countColor = defaultCountCol;
        bool frameActive = true;
        bool isShowQualityEffect = true;

        // A drop type with no case here leaves both icon roots and icon sprites as they were, with
        // the frame active and the quality glow rules still applied.
        switch(vo.mDropType) {
            case DropItemVO.DropType.GENERAL:
                if (commonIcon != null)
                {
                    commonIcon.SetActive(true);
                }
                if (fragmentIcon != null)
                {
                    fragmentIcon.SetActive(false);
                }

                icon.atlas = generalAtlas;
                icon.gameObject.SetActive(true);
                texIcon.gameObject.SetActive(false);
                // General portraits come from generalAtlas by a lowercased name key; a general
                // named "Abc" gives "gnr_icon_abc".
                icon.spriteName = "gnr_icon_" + vo.mGeneralInfo.name.ToLower();

                nameColor = Utils.getQualityColor(vo.quality);
                break;

            case DropItemVO.DropType.ITEM:
                if (commonIcon != null)
                {
                    commonIcon.SetActive(true);
                }

                if (fragmentIcon != null)
                {
                    fragmentIcon.SetActive(false);
                }

                icon.gameObject.SetActive(false);
                texIcon.gameObject.SetActive(true);
                texIcon.spriteName = vo.mItemInfo.iconName;

                nameColor = Utils.getQualityColor(vo.quality);
                break;
        
            case DropItemVO.DropType.RESOURCE:
                if (commonIcon != null)
                {
                    commonIcon.SetActive(true);
                }
                if (fragmentIcon != null)
                {
                    fragmentIcon.SetActive(false);
                }

                icon.gameObject.SetActive(false);
                texIcon.gameObject.SetActive(true);

                //  图标资源相关
                texIcon.spriteName = vo.mItemInfo.iconName; 

                // The name color comes from quality 0 even before vo.quality is reset below, so
                // resources always use the base quality color.
                nameColor = Utils.getQualityColor(0);
                // A zero count keeps the default color here, but the count-text step further down
                // still switches any count at or below 0 to the loss color.
                if (vo.count != 0)
                {
                    countColor = vo.count > 0 ? countResGainCol : countResLoseCol;
                }
                // Forcing quality 0 turns off the glow effect and gives the frame the base quality
                // color further down; the VO itself is changed, so callers that reuse it see the
                // new quality.
                vo.quality = 0;
                frameActive = true;
                break;

            case DropItemVO.DropType.FRAGMENT:
                if (commonIcon != null)
                {
                    commonIcon.SetActive(false);
                }
                if (fragmentIcon != null)
                {
                    fragmentIcon.SetActive(true);

                    // Hides the optional "rbg" child of the fragment root whenever a fragment is
                    // shown.
                    Transform rbg = fragmentIcon.transform.FindChild("rbg");
                    if(rbg != null) {
                        rbg.gameObject.SetActive(false);
                    }
                }

                // The fragment piece shows the same general portrait sprite as the GENERAL case,
                // but it is drawn in the cut-corner polygon sprite.
                sprFragment.atlas = generalAtlas;

                sprFragment.spriteName = "gnr_icon_" + vo.mGeneralInfo.name.ToLower();
                sprQualityFrame.color = Utils.getQualityColor(vo.quality);
                nameColor = Utils.getQualityColor(vo.quality);
                // Fragment types use the fragment glow instead of the common glow when their
                // quality is above 2.
                isShowQualityEffect = false;
                break;
            case DropItemVO.DropType.GENERAL_EXP:
                if (commonIcon != null) {
                    commonIcon.SetActive(true);
                }
                if (fragmentIcon != null) {
                    fragmentIcon.SetActive(false);
                }

                icon.gameObject.SetActive(false);
                texIcon.gameObject.SetActive(true);

                // 图标资源相关
                texIcon.spriteName = vo.mItemInfo.iconName;

                // EXP-like currencies share the resource pattern of a texture icon and quality 0,
                // but their count keeps the default color when positive.
                vo.quality = 0;

                frameActive = true;
                nameColor = Utils.getQualityColor(vo.quality);
                break;
            case DropItemVO.DropType.GENERAL_EXPLOIT:
                if (commonIcon != null) {
                    commonIcon.SetActive(true);
                }
                if (fragmentIcon != null) {
                    fragmentIcon.SetActive(false);
                }

                icon.gameObject.SetActive(false);
                texIcon.gameObject.SetActive(true);

                // 图标资源相关
                texIcon.spriteName = vo.mItemInfo.iconName;

                vo.quality = 0;

                frameActive = true;
                nameColor = Utils.getQualityColor(vo.quality);
                break;
            case DropItemVO.DropType.GENERAL_SOUL:
                if (commonIcon != null) {
                    commonIcon.SetActive(true);
                }
                if (fragmentIcon != null) {
                    fragmentIcon.SetActive(false);
                }

                icon.gameObject.SetActive(false);
                texIcon.gameObject.SetActive(true);

                // 图标资源相关
                texIcon.spriteName = vo.mItemInfo.iconName;

                vo.quality = 0;

                frameActive = true;
                nameColor = Utils.getQualityColor(vo.quality);
                break;
            case DropItemVO.DropType.VIP_EXP:
                if(commonIcon != null) {
                    commonIcon.SetActive(true);
                }
                if(fragmentIcon != null) {
                    fragmentIcon.SetActive(false);
                }

                icon.gameObject.SetActive(false);
                texIcon.gameObject.SetActive(true);

                // 图标资源相关
                texIcon.spriteName = vo.mItemInfo.iconName;

                vo.quality = 0;

                frameActive = true;
                nameColor = Utils.getQualityColor(vo.quality);
                break;
            case DropItemVO.DropType.ALLIANCE_CONTRIBUTION:
                if(commonIcon != null) {
                    commonIcon.SetActive(true);
                }
                if(fragmentIcon != null) {
                    fragmentIcon.SetActive(false);
                }

                icon.gameObject.SetActive(false);
                texIcon.gameObject.SetActive(true);

                // 图标资源相关
                texIcon.spriteName = vo.mItemInfo.iconName;

                vo.quality = 0;

                frameActive = true;
                nameColor = Utils.getQualityColor(vo.quality);
                break;
            case DropItemVO.DropType.ARENA_SCORE:
                if(commonIcon != null) {
                    commonIcon.SetActive(true);
                }
                if(fragmentIcon != null) {
                    fragmentIcon.SetActive(false);
                }

                icon.gameObject.SetActive(false);
                texIcon.gameObject.SetActive(true);

                // 图标资源相关
                texIcon.spriteName = vo.mItemInfo.iconName;

                vo.quality = 0;

                frameActive = true;
                nameColor = Utils.getQualityColor(vo.quality);
                break;

            case DropItemVO.DropType.EQUIPMENT:
                if (commonIcon != null)
                {
                    commonIcon.SetActive(true);
                }

                if (fragmentIcon != null)
                {
                    fragmentIcon.SetActive(false);
                }

                icon.atlas = equipmentAtlas;
                icon.gameObject.SetActive(true);
                texIcon.gameObject.SetActive(false);

                GDSKit.equipment_list dfile = vo.mEquipmentInfo.mEquipment;
                // The equipment icon name comes from the equipment list entry's quality and part,
                // not from vo.quality.
                icon.spriteName = EquipmentProxy.GetEquipmentIconName(dfile.equipment_quality, (EquipmentPostion)dfile.equipment_part);

                frameActive = true;
                nameColor = Utils.getQualityColor(vo.quality);
                break;

            case DropItemVO.DropType.EQUIPMENT_FRAGMENT:
                if (commonIcon != null)
                {
                    commonIcon.SetActive(false);
                }

                if (fragmentIcon != null)
                {
                    fragmentIcon.SetActive(true);

                    Transform rbg = fragmentIcon.transform.FindChild("rbg");
                    if(rbg != null) {
                        rbg.gameObject.SetActive(false);
                    }


                }

                sprFragment.atlas = equipmentAtlas;
                // sprFragment is dereferenced here before the null check below, so that check only
                // guards the SetActive call.
                sprFragment.spriteName = EquipmentProxy.GetEquipmentFragmentIconName((EquipmentPostion)vo.mEquipmentInfo.mEquipment.equipment_part);

                if(sprFragment != null) {
                    sprFragment.gameObject.SetActive(true);
                }
                sprQualityFrame.color = Utils.getQualityColor(vo.quality);

                frameActive = true;
                nameColor = Utils.getQualityColor(vo.quality);
                isShowQualityEffect = false;
                break;



        }


        // vo.quality here already has the per-type resets applied, so every quality-0 type gets
        // the base color and no glow.
        Color color = Utils.getQualityColor(vo.quality);

        // Only qualities 3 and above get a glow; the two glows are mutually exclusive, and each is
        // built from its template once, parented to this tile and reset to zero position and unit
        // scale.
        if (vo.quality > 2) {

            if (isShowQualityEffect == true) {

                if (obj_effect_fragment) {
                    Utils.SetActive(obj_effect_fragment, false);
                }

                if (!obj_effect_common) {
                    obj_effect_common = Instantiate(common_effect_temp) as GameObject;
                    Utils.AddChild(gameObject, obj_effect_common, true, true);

                    obj_effect_common.transform.localPosition = Vector3.zero;
                    obj_effect_common.transform.localScale = Vector3.one;
                }
                Utils.SetActive(obj_effect_common, true);
                SetEffectColor(obj_effect_common, color);
            } else {

                if (obj_effect_common) {
                    Utils.SetActive(obj_effect_common, false);
                }

                if (!obj_effect_fragment) {
                    obj_effect_fragment = Instantiate(fragment_effect_temp) as GameObject;
                    Utils.AddChild(gameObject, obj_effect_fragment, true, true);

                    obj_effect_fragment.transform.localPosition = Vector3.zero;
                    obj_effect_fragment.transform.localScale = Vector3.one;
                }
                Utils.SetActive(obj_effect_fragment, true);
                SetEffectColor(obj_effect_fragment, color);
            }
        } else {
            if (obj_effect_common) {
                Utils.SetActive(obj_effect_common, false);
            }

            if (obj_effect_fragment) {
                Utils.SetActive(obj_effect_fragment, false);
            }
        }

        //框颜色
        frame.color = color;
        // frameActive is true on every path through the switch above, so the frame ends up active
        // for every drop type.
        frame.gameObject.SetActive(frameActive);

        // Runs before the count text is written, so in the LuckyDraw style the "x"+count text that
        // UpdateStyle sets is replaced by countStr below when isShowCount is true.
        UpdateStyle();

        UILabel.NumShowType showType = UILabel.NumShowType.Short;
        // Gold is shown in full format while everything else uses the short number format.
        if (vo.itemType == ItemType.ITEM_GOLD)
        {
            showType = UILabel.NumShowType.Full;

        }

        //显示数量
        string countStr = string.Empty;
        // A positive count gets an "x" prefix except for resources; for example 5 potions become
        // "x5", while 5 of a resource becomes just the formatted 5. A zero or negative count has
        // no prefix and always takes the loss color.
        if (vo.count > 0)
        {
            countStr = (vo.mDropType == DropItemVO.DropType.RESOURCE ? string.Empty : "x") + UILabel.FormateNumberText(vo.count.ToString(), showType);
        }
        else
        {
            countStr = UILabel.FormateNumberText(vo.count.ToString(), showType);
            countColor = countResLoseCol;
        }
        // Each style routes the count to a different label: below the icon, beside the icon, or
        // the lucky-draw badge at the bottom right.
        if(vo.isShowCount == true) {
            switch(vo.style) {
                case DropItemVO.DropStyle.CountBelowIcon:
                case DropItemVO.DropStyle.LuckyDraw:
                    count.text = countStr;
                    count.color = countColor;
                    Utils.SetActive(count.gameObject, true);
                    break;
                case DropItemVO.DropStyle.CountBesidesIcon:
                case DropItemVO.DropStyle.CountBesidesIconNoScale:
                case DropItemVO.DropStyle.SmallIconWithCountAtRight:
                    lblCountBesides.text = countStr;
                    lblCountBesides.color = countColor;
                    Utils.SetActive(lblCountBesides.gameObject, true);
                    break;
                // This style also hides the below-icon, beside-icon and cost labels, because
                // UpdateStyle has no case for it and would leave them untouched.
                case DropItemVO.DropStyle.CountRightBottom:
                    lblCount_luckyDraw.text = countStr;
                    luckyDraw.SetActive(true);
                    lblCount_luckyDraw.gameObject.SetActive(true);
                    Utils.SetActive(count.gameObject, false);
                    Utils.SetActive(lblCountBesides.gameObject, false);
                    lblCount_cost.gameObject.SetActive(false);

                    break;
                default:
                    if(count != null) {
                        Utils.SetActive(count.gameObject, false);
                    }
                    if(lblCountBesides != null) {
                        Utils.SetActive(lblCountBesides.gameObject, false);
                    }
                    break;
            }
        } else {
            if (count != null)
            {
                Utils.SetActive(count.gameObject, false);
            }
            if (lblCountBesides != null)
            {
                Utils.SetActive(lblCountBesides.gameObject, false);
            }
        }
        // The cost label shows owned against required with a sufficiency color; owning 3 of a
        // required 5 shows "3/5" colored by getItemCountColor(false).
        if(lblCount_cost != null && vo.style == DropItemVO.DropStyle.Cost) {
            lblCount_cost.text = vo.GetOwnCount() + "/" + vo.count;
            lblCount_cost.color = Utils.getItemCountColor(vo.GetOwnCount() >= vo.count);
        }

        //名字
        if(lblName != null) {
            lblName.text = vo.name;
            if(nameColor != Color.clear)
            {
                lblName.color = nameColor;
            }
            // The name label is shown only when the name is non-empty and the VO asks for it, but
            // its text and color are set either way.
            Utils.SetActive(lblName.gameObject, !string.IsNullOrEmpty(vo.name) && vo.isShowName);

        }

        if (gridLabel != null)
        {
            // The grid is repositioned after the label visibility changes so that the visible
            // labels close up.
            gridLabel.Reposition();
        }

        gameObject.SetActive(true);
    }


    /// <summary>
    /// Opens the general detail dialog for the stored VO's general; the go argument is not read,
    /// and _vo.mGeneralInfo must be set.
    /// </summary>
    public void ShowGeneralDetail(GameObject go) {

        App.GUIMgr.OpenDialog(GUIDialogId.GeneralDetail, GeneralProxy.CreateOriginalGeneral(_vo.mGeneralInfo.name));
    }

    /// <summary>
    /// Tints the glow by writing one color per vertex into every MeshFilter's mesh under the
    /// effect. Reading MeshFilter.mesh gives the renderer its own mesh instance, so this tint does
    /// not change the template's shared mesh; a 24-vertex mesh gets 24 copies of the quality color.
    /// </summary>
    void SetEffectColor(GameObject obj_effect, Color quality_color) {
        MeshFilter[] mfSelect = obj_effect.transform.GetComponentsInChildren<MeshFilter>();
        for (int k = 0; k < mfSelect.Length; k++) {
            Mesh meshTemp = mfSelect[k].mesh;

            List<Color> list_color = new List<Color>();

            for (int i = 0; i < meshTemp.vertexCount; i++) {
                list_color.Add(quality_color);
            }

            meshTemp.colors = list_color.ToArray();
        }
    }

    /// <summary>
    /// Sets label visibility and scale for the VO's style; styles with no case here, such as
    /// CountRightBottom, leave every widget as it was, and several cases dereference lblCount_cost,
    /// lblCountBesides, gridLabel and luckyDraw without null checks.
    /// </summary>
    void UpdateStyle() {
        switch(_vo.style) {
            case DropItemVO.DropStyle.CountBelowIcon:
                lblCount_cost.gameObject.SetActive(false);
                lblCountBesides.gameObject.SetActive(false);
                this.gridLabel.gameObject.SetActive(true);
                luckyDraw.SetActive(false);
                break;
            case DropItemVO.DropStyle.Cost:
                // Cost and CountBesidesIcon shrink the whole tile to 0.58 and NoScale to 0.86,
                // replacing any scale set through SetLocalScale.
                gameObject.transform.localScale = new Vector3(0.58f, 0.58f, 0.58f);
                lblCount_cost.gameObject.SetActive(true);
                lblCountBesides.gameObject.SetActive(false);
                this.gridLabel.gameObject.SetActive(false);
                luckyDraw.SetActive(false);
                break;

            case DropItemVO.DropStyle.CountBesidesIcon:
                gameObject.transform.localScale = new Vector3(0.58f, 0.58f, 0.58f);
                lblCount_cost.gameObject.SetActive(false);
                lblCountBesides.gameObject.SetActive(true);
                this.gridLabel.gameObject.SetActive(false);
                luckyDraw.SetActive(false);
                break;
            case DropItemVO.DropStyle.CountBesidesIconNoScale:
                gameObject.transform.localScale = new Vector3(0.86f, 0.86f, 0.86f);
                lblCount_cost.gameObject.SetActive(false);
                lblCountBesides.gameObject.SetActive(true);
                this.gridLabel.gameObject.SetActive(false);
                luckyDraw.SetActive(false);
                break;
            // The lucky-draw badge root is hidden while its count label follows isShowCount;
            // generals never show the below-icon count in this style.
            case DropItemVO.DropStyle.LuckyDraw:
                luckyDraw.SetActive(false);

                lblCount_cost.gameObject.SetActive(false);
                lblCountBesides.gameObject.SetActive(false);
                this.gridLabel.gameObject.SetActive(true);
                count.gameObject.SetActive(true);
                lblName.gameObject.SetActive(_vo.isShowName);
                lblCount_luckyDraw.gameObject.SetActive(_vo.isShowCount);
                if(_vo.mDropType == DropItemVO.DropType.GENERAL) {
                    count.gameObject.SetActive(false);
                }

                count.text = "x" + _vo.count;

                break;
            case DropItemVO.DropStyle.NoCount:
                lblCount_cost.gameObject.SetActive(false);
                lblCountBesides.gameObject.SetActive(false);
                this.gridLabel.gameObject.SetActive(false);
                luckyDraw.SetActive(false);
                break;
            case DropItemVO.DropStyle.SmallIconWithCountAtRight:
                lblCount_cost.gameObject.SetActive(false);
                lblCountBesides.gameObject.SetActive(true);
                // Doubles the beside-icon label so it stays readable on a small tile, and the
                // scale stays on the label for later SetData calls.
                lblCountBesides.transform.localScale = new Vector3(2f, 2f, 2f);
                this.gridLabel.gameObject.SetActive(false);
                luckyDraw.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Waits one frame at a time until the tile's alpha is non-zero, then turns on the chosen glow;
    /// it needs widget and the chosen effect object to exist.
    /// </summary>
    IEnumerator WaitUntilItemShow(bool isCommonType) {
        while(widget.alpha == 0) {
            yield return null;
        }
        if(isCommonType == true) {
            Utils.SetActive(obj_effect_common, true);
        } else {
            Utils.SetActive(obj_effect_fragment, true);
        }
    }

    /// <summary>
    /// Click handling for the tile; it relies on _vo set by SetData and does nothing when
    /// showItemToaster is false.
    /// </summary>
    void OnClick() {
        if(showItemToaster == true) {
            if(_vo.mDropType == DropItemVO.DropType.GENERAL && !string.IsNullOrEmpty(_vo.mGeneralInfo.name)) {
                // If a general detail dialog is already open, it is closed and reopened so that it
                // shows this general, waiting only for the animation lock.
                GUIMgr.GUIDialogItem dlg = App.GUIMgr.GetDialog(GUIDialogId.GeneralDetail);
                if(dlg == null) {
                    App.GUIMgr.OpenDialog(GUIDialogId.GeneralDetail, GeneralProxy.CreateOriginalGeneral(_vo.mGeneralInfo.name));
                } else {
                    App.GUIMgr.CloseDialog(GUIDialogId.GeneralDetail, null, GUIMgr.GUIDialogWaitOption.IfFailIgnore);
                    App.GUIMgr.OpenDialog(GUIDialogId.GeneralDetail, GeneralProxy.CreateOriginalGeneral(_vo.mGeneralInfo.name), null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
                }
            } else if(_vo.mDropType == DropItemVO.DropType.FRAGMENT && !string.IsNullOrEmpty(_vo.mGeneralInfo.name)
            || _vo.mDropType == DropItemVO.DropType.ITEM && !string.IsNullOrEmpty(_vo.mItemInfo.itemName)
            || _vo.mDropType == DropItemVO.DropType.EQUIPMENT
            || _vo.mDropType == DropItemVO.DropType.EQUIPMENT_FRAGMENT
            ) {
            // Fragments, named items and both equipment types share the item info dialog, which
            // receives the whole VO; other drop types do nothing on click.
            App.GUIMgr.OpenDialog(GUIDialogId.ItemInfo, _vo);
            }
        }
    }
}

/*
 * Shows either the enhancement panel or the evolve panel for one general. SetData caches the
 * general and its info, then returns early while the object is inactive; OnEnable replays the
 * cache. If GeneralProxy reports that the general should evolve, the panel compares current stats
 * with next-evolve stats and fills a reusable cost grid with fragments and items. The evolve
 * button is enabled only when every cost is met. Otherwise it shows growth-rate enhancement: the
 * required growth value against the player's growth points, a max-level message when the proxy
 * returns -1, and an animated use-item button when enhancing is unaffordable.
 */
using UnityEngine;
using System.Collections.Generic;
using GDSKit;
using proto_structs;

public class GeneralEnhancement : MonoBehaviour {

    /// <summary>
    /// 掉落物品的预设
    /// </summary>
    public GameObject dropItemTemplate;
    /// <summary>
    /// 通用的属性显示视图
    /// </summary>
    public GeneralProps generalProps;
    
    /// <summary>
    /// 强化区域根节点
    /// </summary>
    public GameObject enhanceArea;
    /// <summary>
    /// 当前已经提供的成长值
    /// </summary>
    public UILabel totalEnhanceValue;
    /// <summary>
    /// 需要的成长值
    /// </summary>
    public UILabel needEnhanceValue;
    /// <summary>
    /// 强化按钮
    /// </summary>
    public UIButton btnEnhance;
    /// <summary>
    /// 当前选中武将强化次数还需强化几次可进阶提示
    /// </summary>
    public UILabel leftTimesTip;

    /// <summary>
    /// 进阶区域根节点
    /// </summary>
    public GameObject evolveArea;
    /// <summary>
    /// 进阶按钮
    /// </summary>
    public UIButton btnEvolve;
    /// <summary>
    /// 进阶需求容器根节点
    /// </summary>
    public UIGrid costGrid;
    /// <summary>
    /// 进阶物品直接使用按钮
    /// </summary>
    public UIButton btnUseItemEvolve;
    /// <summary>
    /// 进阶物品直接使用按钮动画
    /// </summary>
    public Animator aniBtnUseItem;
    /// <summary>
    /// 掉落物品图标大小
    /// </summary>
    public float dropItemScale = 0.58f;
    /// <summary>
    /// 掉落物品图标下的文字大小
    /// </summary>
    public int dropItemFontSize = 30;

    public TooltipBtn tooltip_enhance;
    public TooltipBtn tooltip_evolve;
    public UILabel lblTotalEnhanceValue;
    public UILabel lblEnhance;
    public UILabel lblEvolve;
    public UILabel lblCost;
    public UILabel lbEnhanceTop;
    /// <summary>
    /// Kept so OnEnable can redraw the last general after the panel is reactivated.
    /// </summary>
    GeneralProxy.GeneralFinalInfo mGeneralInfo;
    proto_structs.General mGeneral;

    void Start() {
        lblTotalEnhanceValue.text = DI18n.T("common.own");
        lblEnhance.text = DI18n.T("button.enhance");
        lblEvolve.text = DI18n.T("button.evolve");
        lblCost.text = DI18n.T("common.require");
        tooltip_enhance.msg = DI18n.T("hints.general.enhance");
        tooltip_evolve.msg = DI18n.T("hints.general.evolve");
    }

    void OnEnable() {
        if (mGeneral != null) {
            SetData(mGeneral, mGeneralInfo);
        }
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    public void SetData(General general, GeneralProxy.GeneralFinalInfo generalInfo) {
        mGeneralInfo = generalInfo;
        mGeneral = general;
        // The data is stored before this early return, so a call made while hidden is drawn later
        // by OnEnable.
        if (!gameObject.activeInHierarchy) {
            return;
        }
        GeneralProxy generalProxy = App.ProxyMgr.GeneralProxy;
        general_evolve gde;

        // gde is filled here and read again in the enhance branch for the remaining-times tip; it
        // may be null in either branch.
        if (generalProxy.IsGeneralShouldEvolve(mGeneral, mGeneralInfo, out gde)) {
            lbEnhanceTop.gameObject.SetActive(false);
            enhanceArea.SetActive(false);

            List<string> needProps = new List<string>();
            needProps.Add("attack");
            needProps.Add("defense");
            needProps.Add("life");
            needProps.Add("growrate");
            needProps.Add("leadership");
            // Below 10 evolves, the preview uses evolveTimes + 1. At 10 or more, futureStatusInfo
            // is null and only current stats are passed.
            bool enhanceable = general.evolveTimes < 10;
            var curStatusInfo = generalInfo.CreateCompatibleInfoDict(general, true);
            var futureStatusInfo = enhanceable ? generalInfo.CreateCompatibleInfoDict(general, general.level, general.enhanseTimes, general.evolveTimes + 1, true) : null;
            if (gde != null) {
                generalProps.SetData(curStatusInfo, futureStatusInfo, true, needProps);
                evolveArea.SetActive(true);


                bool canEvolve = true;
                // Snapshot of the existing cost slots, so PutIntoCostGrid can reuse them by
                // position instead of instantiating new ones.
                List<Transform> existingDropItems = new List<Transform>();
                for (int i = 0; i < costGrid.transform.childCount; i++) {
                    existingDropItems.Add(costGrid.transform.GetChild(i));
                }
                int index = 0;
                // Slot 0 is always the general's own fragments, named general.name + "_fragment",
                // with the count taken from gde.
                DropItemVO dummyVO = DropItemVO.CreatDropItemVO(ItemType.ITEM_GENERAL_FRAGMENTS,
                    general.name + "_fragment", gde.general_revolution_fragment_need,
                    DropItemVO.DropStyle.Cost, true, false);
                canEvolve = PutIntoCostGrid(index, existingDropItems, dummyVO);
                ++index;
                foreach (var need in gde.generl_revolution_item_need) {
                    dummyVO = DropItemVO.CreatDropItemVO(ItemType.ITEM_NORMAL, need.item_name, need.item_quantity,
                        DropItemVO.DropStyle.Cost, true, false);
                    // Once any cost is short, canEvolve stays false, but the remaining items are
                    // still placed so every requirement is shown. For example, if the fragments
                    // are short, canEvolve is false, yet both item slots still render.
                    if (canEvolve) {
                        canEvolve = PutIntoCostGrid(index, existingDropItems, dummyVO);
                    }
                    else {
                        PutIntoCostGrid(index, existingDropItems, dummyVO);
                    }
                    ++index;
                }
                // Hides slots left over from a larger earlier list. With 5 old children and 3
                // costs, children 3 and 4 are hidden.
                for (; index < existingDropItems.Count; ++index) {
                    existingDropItems[index].gameObject.SetActive(false);
                }

                costGrid.repositionNow = true;
                btnEvolve.isEnabled = canEvolve;
            }
            else {
                generalProps.SetData(curStatusInfo, futureStatusInfo, true, null);
                evolveArea.SetActive(false);
            }
        }
        else {
            evolveArea.SetActive(false);

            List<string> needProps = new List<string>();
            needProps.Add("growrate");
            var curStatusInfo = generalInfo.CreateCompatibleInfoDict(general, true);
            // Leadership is dropped from the current stats here; it is dropped from the future
            // stats only in the non-max branch below.
            curStatusInfo.Remove("leadership");
            bool enhanceable = general.enhanseTimes < 50;
            // Below 50 enhancements, the preview uses enhanseTimes + 1; otherwise futureStatusInfo
            // is null.
            var futureStatusInfo = enhanceable ? generalInfo.CreateCompatibleInfoDict(general, general.level, general.enhanseTimes + 1, general.evolveTimes, true) : null;

            int needCount = generalProxy.GetCurNeedGrowthValue(mGeneral, mGeneralInfo);
            leftTimesTip.gameObject.SetActive(true);
            // -1 from GetCurNeedGrowthValue means no enhancement cost applies, so the enhance area
            // is replaced by the max-level label.
            if (-1 == needCount) {
                generalProps.SetData(curStatusInfo, futureStatusInfo, true, null);
                enhanceArea.SetActive(false);
                lbEnhanceTop.gameObject.SetActive(true);
                lbEnhanceTop.text = DI18n.T("dialog.general.enhance.max_level");
            }
            else {
                lbEnhanceTop.gameObject.SetActive(false);
                futureStatusInfo.Remove("leadership");
                generalProps.SetData(curStatusInfo, futureStatusInfo, true, needProps);
                enhanceArea.SetActive(true);

                needEnhanceValue.text = needCount.ToString();
                long growthPoint = App.ProxyMgr.PlayerProxy.player.growthPoint;
                totalEnhanceValue.text = growthPoint.ToString();
                // Here gde exists, but evolving is not due yet, so the tip compares enhanced_times
                // with the growth level that evolving needs.
                if (gde != null) {
                    var dict = new Dictionary<string, object>();
                    dict.Add("enhanced_times", general.enhanseTimes);
                    dict.Add("need_enhance_time", gde.generl_revolution_need_gowth_level);
                    leftTimesTip.text = DI18n.T("dialog.general.evolve.need.enhance", dict);
                }
                else {
                    leftTimesTip.gameObject.SetActive(false);
                }
                // Enabled when the player's growth points cover the cost. For example, 120 owned
                // against 100 needed enables the button; 80 does not.
                btnEnhance.isEnabled = growthPoint >= needCount;

                // The use-item hint animates only when enhancing is unaffordable and an
                // evolve-type item is owned. Otherwise the animator is stopped and the scale is
                // reset to one, so the button is not left at an animated size.
                if (!btnEnhance.isEnabled && CheckGeneralEvolveItemAction()) {
                    aniBtnUseItem.enabled = true;
                }
                else {
                    aniBtnUseItem.enabled = false;
                    aniBtnUseItem.transform.localScale = Vector3.one;
                }

            }

        }

    }

    /// <summary>
    /// Walks the owned item keys, looks up each item's config, and returns true at the first one
    /// whose item_type equals 8.
    /// </summary>
    private bool CheckGeneralEvolveItemAction() {
        foreach (var pair in App.ProxyMgr.PlayerItemProxy.itemsDict) {
            GDSKit.item item = GDSKit.item.GetInstance(pair.Key);
            if (item.item_type.Equals(8)) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Reuses the child at index if one exists and reactivates it; otherwise it instantiates
    /// dropItemTemplate under costGrid. Then it applies the VO and dropItemFontSize to every count
    /// label, and reports whether the owned count covers vo.count.
    /// </summary>
    private bool PutIntoCostGrid(int index, List<Transform> drops, DropItemVO vo) {
        GameObject newDrop = null;
        if (index < drops.Count) {
            newDrop = drops[index].gameObject;
            newDrop.SetActive(true);
        }
        else {
            newDrop = GameObject.Instantiate(dropItemTemplate) as GameObject;
            Utils.AddChildAndReset(costGrid.gameObject, newDrop, true, true);
        }
        DropItem dropItem = newDrop.GetComponent<DropItem>();
        dropItem.SetData(vo);
        dropItem.lblCount_cost.fontSize = dropItemFontSize;
        dropItem.count.fontSize = dropItemFontSize;
        dropItem.lblCount_luckyDraw.fontSize = dropItemFontSize;
        dropItem.lblCountBesides.fontSize = dropItemFontSize;

        // For example, owning 30 against a cost of 40 returns false, which makes the evolve button
        // disabled.
        return vo.GetOwnCount() >= vo.count;
    }


}
